/*
 * Moves the device settings among three places: the view model, text files on disk, and four
 * numbered slots in device flash. Saving serializes through vm.Serialize_All and then either
 * writes the text to a file, or zips it and writes it to the chosen slot together with
 * Utils.WorkingImage as a DSP image. Loading runs in reverse: a Recall_Profile_N setter calls
 * OpenSettings, which reads and unzips the slot and passes the text to vm.DeSerialize_All through
 * DeserializeFromStream, while opening a file reads the text directly.
 * Properties.Settings.Default.LastFile and Last_Profile, together with Utils.IsDirty, are the
 * state these paths share.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MELSALIX.Helper
{
    /// <summary>
    /// Exposes the file and profile commands and the recall toggles for binding. All of its work
    /// goes through the MainViewModel passed to the constructor.
    /// </summary>
    public class Storage_helper : NotifyObjectBase
    {
        internal ViewModel.MainViewModel vm;
        /// <summary>
        /// Backing fields for the four recall toggles. Each setter changes only its own flag and
        /// leaves the other three as they are.
        /// </summary>
        bool recall_profile_0;
        bool recall_profile_1;
        bool recall_profile_2;
        bool recall_profile_3;
        /// <summary>
        /// Index of the profile last passed to OpenSettings by a recall setter. It is 0 until then
        /// and is read back through Current_Profile.
        /// </summary>
        public int _profile_num;

        public ICommand Menu_Exit { get; }
        public ICommand Menu_Save_As { get; }
        public ICommand Menu_Open_As { get; }
        public ICommand Menu_Save { get;  }

        public ICommand Button_Save_Profile_0 { get;  }
        public ICommand Button_Save_Profile_1 { get;  }
        public ICommand Button_Save_Profile_2 { get;  }
        public ICommand Button_Save_Profile_3 { get;  }

        private Visibility _profile_2_visibility;
        private Visibility _profile_3_visibility;

        public Storage_helper( ViewModel.MainViewModel _vm)
        {
            vm = _vm;

            Menu_Save_As = new RelayCommand(Execute_Save_As_Command);
            Menu_Open_As = new RelayCommand(Execute_Open_As_Command);
            Menu_Save = new RelayCommand(Execute_Save_Command);

            // The constructor sets these fields rather than the Recall_Profile_0 property, so
            // construction raises no change notice and reads nothing from flash.
            recall_profile_0 = true;
            recall_profile_1 = false;
            recall_profile_2 = false;
            recall_profile_3 = false;

            Button_Save_Profile_0 = new RelayCommand(Execute_Button_Save_Profile_0_Command);
            Button_Save_Profile_1 = new RelayCommand(Execute_Button_Save_Profile_1_Command);
            Button_Save_Profile_2 = new RelayCommand(Execute_Button_Save_Profile_2_Command);
            Button_Save_Profile_3 = new RelayCommand(Execute_Button_Save_Profile_3_Command);

            Menu_Exit = new RelayCommand(Execute_Menu_Exit);

            // Profiles 3 and 4 start hidden; only the Profile_2_Visibility and
            // Profile_3_Visibility setters show them.
            _profile_2_visibility = Visibility.Collapsed;
            _profile_3_visibility = Visibility.Collapsed;
        }



        private void Execute_Menu_Exit(object obj)
        {
            vm.mv.Close();
        }
        /// <summary>
        /// Loads a settings file. It calls vm.firmware.openHex first, keeps every line not starting
        /// with '#', and joins the kept lines with no separator, so lines "#v1", "a,b;" and "c;"
        /// give "a,b;c;". It returns false only when reading throws, after showing the message. A
        /// deserialization that reports false still returns true, with a notice.
        /// </summary>
        internal bool Open_Settings_From_Disk(string FileName)
        {
            StreamReader file_stream = null;
            string lines = "";
            vm.firmware.openHex();
            try
            {
                using (file_stream = new StreamReader(FileName, false))
                {
                    string line;
                    while ((line = file_stream.ReadLine()) != null)
                    {
                        if (line.StartsWith("#") == false)
                        {
                            lines += line;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExpressionDark.DarkMessageBox.Show(e.Message, "Notice");
                if (file_stream != null)
                    file_stream.Close();
                return false;
            }
            if (file_stream != null)
                file_stream.Close();

            if (lines != null)
            {
                // Saves the caller's override cursor and restores it after deserializing, so a
                // Wait cursor set by the caller stays until the caller resets it.
                Cursor mouse_image = Mouse.OverrideCursor;

                if (vm.DeSerialize_All(lines) == false)
                {
                    MessageBox.Show("New software detected" + Environment.NewLine + "Please check your settings, then save.", "Notice");
                }

                Mouse.OverrideCursor = mouse_image;
            }
            return true;
        }
        /// <summary>
        /// Opens a settings file chosen in a dialog. When LastFile is empty, the first try starts
        /// in Documents\Document_Folder, creating it if missing; otherwise it starts at LastFile.
        /// Any exception inside the try, including one thrown while loading, clears LastFile and
        /// shows the dialog once more with no initial directory, this time outside any handler.
        /// </summary>
        void Execute_Open_As_Command(object obj)
        {
            OpenFileDialog fileopen = new OpenFileDialog();
            string path="";
            Cursor mouse_image = Mouse.OverrideCursor;
            bool retry = false;

            try
            {
                if (Properties.Settings.Default.LastFile == "")
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    path = path + "\\" + vm.product_selector.Document_Folder;
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }
                else
                {
                    path = Properties.Settings.Default.LastFile;
                }
                fileopen.InitialDirectory = path;
                fileopen.Filter = "Fabrikam settings files(*.psm)|*.psm|(Excel *.csv)|*.csv|All files(*.*)|*.*";
                if (fileopen.ShowDialog() == true)
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    if (Open_Settings_From_Disk(fileopen.FileName))
                    {
                        // LastFile changes only when the file was read without an exception.
                        Properties.Settings.Default.LastFile = fileopen.FileName;
                    }
                    Mouse.OverrideCursor = mouse_image;
                    // Opening marks the settings dirty, while the save commands clear the flag.
                    // The temporary mute is then lifted, and the button label is reset with a
                    // change notice raised by name.
                    Utils.IsDirty = true;
                    vm.mutes.Temporary_Mute = false;
                    vm.Mute_All_Content = "Mute All";
                    vm.OnPropertyChanged("Mute_All_Content");
                }
            }
            catch (Exception)
            {
                Properties.Settings.Default.LastFile = "";
                retry = true;
            }
            if (!retry)
                return;


            fileopen.InitialDirectory = "";
            if (fileopen.ShowDialog() == true)
            {
                Mouse.OverrideCursor = Cursors.Wait;
                if (Open_Settings_From_Disk(fileopen.FileName))
                {
                    Properties.Settings.Default.LastFile = fileopen.FileName;
                }
                Mouse.OverrideCursor = mouse_image;
                vm.mutes.Temporary_Mute = false;
                vm.Mute_All_Content = "Mute All";
                vm.OnPropertyChanged("Mute_All_Content");

                Utils.IsDirty = true;
            }
        }

        /// <summary>
        /// Uses the same directory choice as the open command. LastFile is set before the write and
        /// IsDirty is cleared after it, even when Save_Settings_To_Disk has shown a write error,
        /// because that method catches its own exceptions. A failure in the try repeats the dialog
        /// once with no initial directory but, unlike the open command, leaves LastFile as it was.
        /// </summary>
        private void Execute_Save_As_Command(object obj)
        {
            SaveFileDialog savefile = new SaveFileDialog();
            string path;
            bool retry = false;
            try
            { 
                if (Properties.Settings.Default.LastFile == "")
                {
                    path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    path = path + "\\" + vm.product_selector.Document_Folder;
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                }
                else
                {
                    path = Properties.Settings.Default.LastFile;
                }


                savefile.InitialDirectory = path;
                savefile.Filter = "Fabrikam settings files(*.psm)|*.psm|(Excel *.csv)|*.csv|All files(*.*)|*.*";
                if (savefile.ShowDialog() == true)
                {
                    Properties.Settings.Default.LastFile = savefile.FileName;
                    Save_Settings_To_Disk(savefile.FileName);
                    Utils.IsDirty = false;
                }
            }
            catch
            {
                retry = true;
            }
            if (!retry)
                return;

            savefile.InitialDirectory = "";
            if (savefile.ShowDialog() == true)
            {
                Properties.Settings.Default.LastFile = savefile.FileName;
                Save_Settings_To_Disk(savefile.FileName);
                Utils.IsDirty = false;

            }
        }

        /// <summary>
        /// With no LastFile this behaves as Save As; otherwise it overwrites the last file without
        /// showing a dialog.
        /// </summary>
        private void Execute_Save_Command(object obj)
        {
            if (Properties.Settings.Default.LastFile == "")
            {
                Execute_Save_As_Command(null);
                return;
            }
            Save_Settings_To_Disk(Properties.Settings.Default.LastFile);
            Utils.IsDirty = false;
        }

        /// <summary>
        /// Writes vm.Serialize_All(true) as the whole file, replacing any previous contents. A null
        /// result shows an error and writes nothing. An I/O exception is shown rather than
        /// rethrown, so callers cannot tell that the write failed.
        /// </summary>
        private void Save_Settings_To_Disk(string path)
        {
            string output_string;
            StreamWriter file_stream = null;
            output_string = vm.Serialize_All(true);
            if (output_string == null)
            {
                ExpressionDark.DarkMessageBox.Show("Serialization Error", "Error");
                return;
            }
            try
            {
                using (file_stream = new StreamWriter(path, false))
                {
                    file_stream.Write(output_string);
                    file_stream.Close();
                }
            }
            catch (Exception e)
            {
                ExpressionDark.DarkMessageBox.Show(e.Message, "Error");
                if (file_stream != null)
                    file_stream.Close();
            }
        }



        public Visibility Profile_2_Visibility
        {
            get
            {
                return _profile_2_visibility;
            }
            set
            {
                _profile_2_visibility = value;
                OnPropertyChanged("Profile_2_Visibility");
            }
        }
        public Visibility Profile_3_Visibility
        {
            get
            {
                return _profile_3_visibility;
            }
            set
            {
                _profile_3_visibility = value;
                OnPropertyChanged("Profile_3_Visibility");
            }
        }

        /// <summary>
        /// Reads the whole stream as UTF-8 and passes it to vm.DeSerialize_All. When that returns
        /// false, the default file from Documents\Document_Folder is loaded instead and then
        /// written to device profiles 1 and 2 by Save_Profile(0) and Save_Profile(1); each of these
        /// shows a USB notice instead if the device is not connected. The method returns true on
        /// every path.
        /// </summary>
        internal bool DeserializeFromStream(Stream stream)
        {
            Utils.KeepAlive();
            StreamReader reader = new StreamReader(stream, Encoding.UTF8, false, 4096);
            string value = reader.ReadToEnd();
           

            if (vm.DeSerialize_All(value) == false)
            {
                MessageBox.Show("New software detected. Stored presets deleted." + Environment.NewLine +
                    "Setting Main Gain to -60dB. Crossovers set to High Pass." + Environment.NewLine +
                    "This process takes about 10-30 seconds.", "Notice");
                string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                path = path + "\\" + vm.product_selector.Document_Folder;
                path += "\\" + LocalConstants.Default_File_Name;
                if (Open_Settings_From_Disk(path))
                {
                    Properties.Settings.Default.LastFile = path;
                }
                vm.Mute_All_Content = "Mute All";
                vm.OnPropertyChanged("Mute_All_Content");
                Save_Profile(0);
                Save_Profile(1);
            }
            Utils.IsDirty = false;
            return true;
        }
        /// <summary>
        /// Loads settings slot `profile` from the device. The order of steps matters: the hex is
        /// opened and Show_Checksum is called before the profile check, the DSP is reset around
        /// deserialization while the temporary mute is on, and Last_Profile is saved only after a
        /// successful load. A PID below 6, such as BOOTLOADER_PID 0x05, returns true at once
        /// without touching flash.
        /// </summary>
        bool OpenSettings(int profile)
        {
            vm.firmware.openHex();
            if (vm.product_selector.PID < 6)
            {
                return true;
            }
            Utils.Show_Checksum(ref Utils.WorkingImage,profile);
            // A negative profile returns false here, after Show_Checksum has already been called
            // with it.
            if (profile < 0) return false;
            Mouse.OverrideCursor = Cursors.Wait;
            Stream decompressed=null;
            vm.Mute_All_Content = "Mute All";
            vm.OnPropertyChanged("Mute_All_Content");
            Utils.KeepAlive();
            // Without USB, the cursor is cleared, Show_Checksum is called with -1, and false is
            // returned.
            if (USB.Connected)
            {
                decompressed = OpenZipSetttingsFromFlash(profile);
            }
            else
            {
                Mouse.OverrideCursor = null;
                Utils.Show_Checksum(ref Utils.WorkingImage, -1);
                return false;
            }
            if (decompressed != null)
            {
                // Temporary_Mute stays on through deserialization and the DSP resets. It is lifted
                // after the friendly name is read, just before remote_volume.Update.
                vm.mutes.Temporary_Mute = true;
                Utils.ResetDSP(0, 0); 
                if (vm.storage_helper.DeserializeFromStream(decompressed) == false)
                {
                    ExpressionDark.DarkMessageBox.Show(string.Format("Could not open {0}",profile+1));
                    vm.mutes.Temporary_Mute = false;
                    Mouse.OverrideCursor = null;
                    return false;
                }
                // After deserialization, ResetDSP runs with profile+1, so slot index 2 is passed
                // as 3, and then once more with (0, 1).
                Utils.ResetDSP(profile+1, 2);
                Utils.ResetDSP(0, 1);
                Properties.Settings.Default.Last_Profile = profile;
                Properties.Settings.Default.Save();
                // The title is one-based, so profile 2 shows "Profile 3 loaded".
                vm.Title = string.Format("Profile {0} loaded", profile + 1);
                vm.OnPropertyChanged("Title");

                vm.remote_volume.Select_Remote(profile);
                // Assigns Master_Gain to itself so that its setter runs again with the value just
                // loaded.
                vm.gain_6.Master_Gain = vm.gain_6.Master_Gain;
            }
            else
            {
                // When the slot could not be read or unzipped, a message is shown, but the code
                // below still runs and the method still returns true.
                ExpressionDark.DarkMessageBox.Show(string.Format("Could not open {0}", profile + 1));
            }

            int attenuation;
            string friendly_name;
            // The friendly name is read back after every attempt, successful or not, and copied to
            // the product selector.
            vm.input_attenuation.Get_Name_Attenuation(out friendly_name, out attenuation);
            vm.product_selector.Friendly_Name = friendly_name;
            vm.mutes.Temporary_Mute = false;
            vm.remote_volume.Update(profile);
            Mouse.OverrideCursor = null;
            Utils.Show_Checksum(ref Utils.WorkingImage, -1);
            Utils.IsDirty = false;

         
           
            return true;
        }
        /// <summary>
        /// Serializes and zips the settings before checking USB, so that work happens even when
        /// nothing is written. With USB connected, the remote volume and boot gain are stored
        /// first. FlashHex then writes Utils.WorkingImage to the DSP image slot, the zipped
        /// settings go to the matching settings slot, and the friendly name is written last with
        /// the profile index.
        /// </summary>
        internal void Save_Profile(int profile)
        {
            MemoryStream ms = saveSettingsToStream();

            MemoryStream compressed = Utils.Zip(ms);
            Mouse.OverrideCursor = Cursors.Wait;
            if (USB.Connected)
            {
                vm.remote_volume.Save_Remote(profile);
                vm.gain_6.Force_Boot_Gain();
                FlashHex(profile);
                SaveZipSetttingsToFlash(profile, compressed);

                // The friendly name is read before Set_Name_Attenuation and assigned back
                // afterwards, so the selector keeps the same text.
                string friendly_name = vm.product_selector.Friendly_Name;
                vm.input_attenuation.Set_Name_Attenuation(profile, friendly_name);
                vm.product_selector.Friendly_Name = friendly_name;
                Utils.IsDirty = false;
            }
            else
            {
                ExpressionDark.DarkMessageBox.Show("USB is not connected", "Notice");
            }


            Mouse.OverrideCursor = null;
        }
        /// <summary>
        /// Serializes with Serialize_All(false), unlike the disk save, which passes true. It
        /// returns a UTF-8 MemoryStream at position 0 for Utils.Zip.
        /// </summary>
        internal MemoryStream saveSettingsToStream()
        {

            string output_string = vm.Serialize_All(false);
            MemoryStream stm = new MemoryStream(Encoding.UTF8.GetBytes(output_string));
            stm.Position = 0;
            return stm;
        }


        /// <summary>
        /// Asks for confirmation first; dialog titles are one-based, so profile 0 appears as "Save
        /// Profile 1". Last_Profile is set here, but Settings.Default.Save is not called, so the
        /// value persists only if it is saved elsewhere, as OpenSettings does.
        /// </summary>
        private void Execute_Button_Save_Profile_0_Command(object obj=null)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure?", "Save Profile 1", MessageBoxButton.OKCancel);
            if (result != MessageBoxResult.OK) return;
            Properties.Settings.Default.Last_Profile = 0;
            Save_Profile(0);
        }
        private void Execute_Button_Save_Profile_1_Command(object obj)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure?", "Save Profile 2", MessageBoxButton.OKCancel);
            if (result != MessageBoxResult.OK) return;
            Properties.Settings.Default.Last_Profile = 1;
            Save_Profile(1);
        }
        private void Execute_Button_Save_Profile_2_Command(object obj)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure?", "Save Profile 3", MessageBoxButton.OKCancel);
            if (result != MessageBoxResult.OK) return;
            Properties.Settings.Default.Last_Profile = 2;
            // Profiles 3 and 4 call Show_Checksum with -1 before saving, and FlashHex then calls
            // it again with the profile.
            Utils.Show_Checksum(ref Utils.WorkingImage, -1);
            Save_Profile(2);
        }
        private void Execute_Button_Save_Profile_3_Command(object obj)
        {
            MessageBoxResult result = MessageBox.Show("Are you sure?", "Save Profile 4", MessageBoxButton.OKCancel);
            if (result != MessageBoxResult.OK) return;
            Properties.Settings.Default.Last_Profile = 3;
            Utils.Show_Checksum(ref Utils.WorkingImage, -1);
            Save_Profile(3);
           
        }

        /// <summary>
        /// Copies the zipped stream into a FLASH_SETTINGS_SIZE (5632) byte array and writes that
        /// whole size on EE_DEVICE_0 at the slot's address: 0 → 0x2000, 1 → 0x3600, 2 → 0x4C00, 3 →
        /// 0x6200. Any other image_number writes nothing. The method returns true whenever USB is
        /// connected, whatever the write did.
        /// </summary>
        internal bool SaveZipSetttingsToFlash(int image_number, MemoryStream msZipped)
        {
            if (!USB.Connected) return false;
            byte[] data = Utils.StreamToByteArray(msZipped, Constants.FLASH_SETTINGS_SIZE);
            switch (image_number)
            {
                case 0:
                    Utils.WriteBlocks(Constants.FLASH_SETTINGS_LOCATION_1, Constants.FLASH_SETTINGS_SIZE, Utils.Flash_Device.EE_DEVICE_0, data, false);
                    break;
                case 1:
                    Utils.WriteBlocks(Constants.FLASH_SETTINGS_LOCATION_2, Constants.FLASH_SETTINGS_SIZE, Utils.Flash_Device.EE_DEVICE_0, data, false);
                    break;

                case 2:
                    Utils.WriteBlocks(Constants.FLASH_SETTINGS_LOCATION_3, Constants.FLASH_SETTINGS_SIZE, Utils.Flash_Device.EE_DEVICE_0, data, false);
                    break;

                case 3:
                    Utils.WriteBlocks(Constants.FLASH_SETTINGS_LOCATION_4, Constants.FLASH_SETTINGS_SIZE, Utils.Flash_Device.EE_DEVICE_0, data, false);
                    break;
            }
            
            
            return true;
        }
        /// <summary>
        /// Reads a full 5632-byte settings slot from EE_DEVICE_0 and unzips it. No USB, a failed
        /// GetFlash, and an exception during unzipping all return null, which OpenSettings reports
        /// as "Could not open".
        /// </summary>
        internal Stream OpenZipSetttingsFromFlash(int image_number)
        {
            if (!USB.Connected) return null;
            Stream decompressed;

            // An image_number outside 0..3 reads the fourth slot.
            int address = Constants.FLASH_SETTINGS_LOCATION_4;
            byte[] data_out = new byte[Constants.FLASH_SETTINGS_SIZE];
            switch (image_number)
            {
                case 0:
                    address = Constants.FLASH_SETTINGS_LOCATION_1;
                    break;

                case 1:
                    address = Constants.FLASH_SETTINGS_LOCATION_2;
                    break;

                case 2:
                    address = Constants.FLASH_SETTINGS_LOCATION_3;
                    break;

                case 3:
                    address = Constants.FLASH_SETTINGS_LOCATION_4;
                    break;

            }
          
            bool resp =Utils.GetFlash((uint)address, ref data_out, Constants.FLASH_SETTINGS_SIZE, Utils.Flash_Device.EE_DEVICE_0, false);
            if (resp == false) return null;

            try
            {
                decompressed = Utils.UnZip_Array_to_Stream(ref data_out);
            }
            catch
            {
                return null;
            }
            return decompressed;
        }

        /// <summary>
        /// Always returns the text "1", whatever profile is selected.
        /// </summary>
        public string Recall_Name
        {
            get
            {
                return 1.ToString();
            }
        }

        public int Current_Profile
        {
            get
            {
                return _profile_num;
            }
        }

        /// <summary>
        /// Setting true records 0 as the current profile and loads slot 0 through OpenSettings,
        /// ignoring its result. Setting true again reloads the slot, and setting false only clears
        /// the flag. Recall_Profile_1 to _3 work the same way for slots 1 to 3.
        /// </summary>
        public bool Recall_Profile_0
        {
            get
            {
                return recall_profile_0;
            }
            set
            {
                recall_profile_0 = value;
                OnPropertyChanged("Recall_Profile_0");
                if (value)
                {
                    _profile_num = 0;
                    OpenSettings(_profile_num);

                }
            }
        }
        public bool Recall_Profile_1
        {
            get
            {
                return recall_profile_1;
            }
            set
            {
                recall_profile_1 = value;
                OnPropertyChanged("Recall_Profile_1");
                if (value)
                {
                    _profile_num = 1;
                    OpenSettings(_profile_num);

                }
            }
        }
        public bool Recall_Profile_2
        {
            get
            {
                return recall_profile_2;
            }
            set
            {
                recall_profile_2 = value;
                OnPropertyChanged("Recall_Profile_2");
                if (value)
                {
                    _profile_num = 2;
                    OpenSettings(_profile_num);

                }
            }
        }

        public bool Recall_Profile_3
        {
            get
            {
                return recall_profile_3;
            }
            set
            {
                recall_profile_3 = value;
                OnPropertyChanged("Recall_Profile_3");
                if (value)
                {
                    _profile_num = 3;
                    OpenSettings(_profile_num);

                }
            }
        }

        /// <summary>
        /// Writes Utils.WorkingImage as a DSP image. Profile 4 goes to address 0 on EE_DEVICE_0,
        /// and profiles 0 to 3 go to 0x0000, 0x2000, 0x4000 and 0x6000 on EE_DEVICE_1. The view
        /// model timer is switched off for the write and then restored to its earlier state; the
        /// no-USB return comes before the timer is touched. Any other profile value writes nothing
        /// but still calls Show_Checksum.
        /// </summary>
        public void FlashHex(int profile)
        {
            if (!USB.Connected)
            {
                ExpressionDark.DarkMessageBox.Show("USB is not connected");
                return;
            }
            bool saved_timer = vm.timer.IsEnabled;
            vm.timer.IsEnabled = false;
            Utils.Show_Checksum(ref Utils.WorkingImage,profile);
            switch (profile)
            {
                case 4: // bootloader image
                    Utils.WriteBlocks(Constants.DSP_HEX_LOCATION_1, Constants.DSP_HEX_SIZE, Utils.Flash_Device.EE_DEVICE_0, Utils.WorkingImage, false);
                    break;
               case 0:
                    Utils.WriteBlocks(Constants.DSP_HEX_LOCATION_1, Constants.DSP_HEX_SIZE, Utils.Flash_Device.EE_DEVICE_1, Utils.WorkingImage, false);
                    break;
                case 1:
                    Utils.WriteBlocks(Constants.DSP_HEX_LOCATION_2, Constants.DSP_HEX_SIZE, Utils.Flash_Device.EE_DEVICE_1, Utils.WorkingImage, false);
                    break;

                case 2:
                    Utils.WriteBlocks(Constants.DSP_HEX_LOCATION_3, Constants.DSP_HEX_SIZE, Utils.Flash_Device.EE_DEVICE_1, Utils.WorkingImage, false);
                    break;

                case 3:
                    Utils.WriteBlocks(Constants.DSP_HEX_LOCATION_4, Constants.DSP_HEX_SIZE, Utils.Flash_Device.EE_DEVICE_1, Utils.WorkingImage, false);
                    break;
            }
            vm.timer.IsEnabled = saved_timer;
        }
    }
}
