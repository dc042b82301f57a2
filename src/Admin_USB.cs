/*
 * Runs the USB admin and factory setup actions of the amplifier tool as WPF commands, each a
 * RelayCommand bound to a private Execute method. init_factory is the main path. It requires the
 * attached unit to report the unconfigured product ID and forces the target vendor and product ID
 * through vm.firmware. It then resets the device and finds it again, opens the hex image, and
 * writes two to four profile files from Documents\Disconnected into profile slots 0 to 3.
 * New_Product_ID and New_Vendor_ID live in Settings.Default, and Execute_Reset checks the
 * rediscovered ID against them, so both must be set before a reset. The polling timer vm.timer is
 * stopped around device writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using MELSALIX.Helper;
using MELSALIX.Properties;
using MELSALIX.ViewModel;
using HidSharp;
using static MELSALIX.Helper.Utils;
using static System.Threading.Thread;
using Application = System.Windows.Forms.Application;
using Cursors = System.Windows.Input.Cursors;
using Mouse = System.Windows.Input.Mouse;
using MessageBox = System.Windows.MessageBox;
using RelayCommand = MELSALIX.Helper.RelayCommand;
using Settings = MELSALIX.Properties.Settings;


namespace MELSALIX
{
    /// <summary>
    /// Change notification for the ID properties goes through OnPropertyChanged, which this class
    /// calls without declaring.
    /// </summary>
    internal class Admin_USB: NotifyObjectBase
    {
        public ICommand Button_Force_USB_ID { get; }
        public ICommand Button_Reset { get; }
        public ICommand Button_Find_Product_ID { get; }
        public ICommand Button_Erase_Flash { get; }
        public ICommand Button_init_Stage_4 { get; }
        public ICommand Button_init_Stage_6 { get; }
        public ICommand Button_init_Clarion_XC_7420 { get; }
        public ICommand Button_init_Clarion_XC_7520 { get; }
        public ICommand Button_init_UBuy_4x6 { get; }
        public ICommand Button_Open_Log { get; }

        public ICommand Button_Test_Flash_1 { get; }
        public ICommand Button_Test_Flash_2 { get; }

        public ICommand Button_init_PSM { get; }
        public ICommand Button_Set_PID { get; }

        /// <summary>
        /// Stores the main view model, which every handler reads through vm, and wires each command
        /// to its handler. Button_init_UBuy_4x6 is bound to Execute_Button_init_UBuy_6x6.
        /// </summary>
        public Admin_USB(MainViewModel _vm)
        {
            vm= _vm;

            Button_Test_Flash_1 = new RelayCommand(Execute_Button_Test_Flash_1);
            Button_Test_Flash_2 = new RelayCommand(Execute_Button_Test_Flash_2);

            Button_Force_USB_ID = new RelayCommand(Execute_Force_USB_ID);
            Button_Reset = new RelayCommand(Execute_Reset);
            Button_Find_Product_ID = new RelayCommand(Execute_Find_Product_ID);
            Button_Erase_Flash = new RelayCommand(Execute_Button_Erase_Flash);
            Button_init_Stage_4 = new RelayCommand(Execute_Button_init_Stage_4);
            Button_init_Stage_6 = new RelayCommand(Execute_Button_init_Stage_6);
            Button_init_PSM = new RelayCommand(Execute_Button_init_PSM);

            Button_Open_Log = new RelayCommand(Execute_Button_Open_log);
            Button_init_Clarion_XC_7420 = new RelayCommand(Execute_Button_init_Clarion_XC_7420);
            Button_init_Clarion_XC_7520 = new RelayCommand(Execute_Button_init_Clarion_XC_7520);
            Button_init_UBuy_4x6 = new RelayCommand(Execute_Button_init_UBuy_6x6);
            Button_Set_PID = new RelayCommand(Execute_Set_PID);
        }

        /// <summary>
        /// Writes the persisted New_Product_ID through Set_PID and reports an error only when the
        /// firmware call returns false.
        /// </summary>
        private void Execute_Set_PID(object obj)
        {
            if (!Set_PID(New_Product_ID))
                MessageBox.Show("Could not write the product ID", "Error");
        }

        private void Execute_Button_Test_Flash_1(object obj)
        {
            Utils.Test_Flash(Utils.Flash_Device.EE_DEVICE_0);
        }

        private void Execute_Button_Test_Flash_2(object obj)
        {
            Utils.Test_Flash(Utils.Flash_Device.EE_DEVICE_1);
        }

        /// <summary>
        /// This handler and the Clarion 7520, Stage 4 and Stage 6 handlers only set
        /// Utils.product_name. Unlike the PSM and UBuy handlers, they never call init_factory.
        /// </summary>
        private void Execute_Button_init_Clarion_XC_7420(object obj)
        {
            Utils.product_name = Utils.Product_Name.CLarion_XC_7420;
        }

        private void Execute_Button_init_Clarion_XC_7520(object obj)
        {
            Utils.product_name = Utils.Product_Name.CLarion_XC_7520;
        }


        private void Execute_Button_init_PSM(object obj)
        {
            Utils.product_name = Utils.Product_Name.PSM;
            // PSM passes all four init files, so profile slots 0 to 3 are all written.
            init_factory(Constants.ARC_PSM_PID, LocalConstants.Init_File_0, LocalConstants.Init_File_1, LocalConstants.Init_File_2, LocalConstants.Init_File_3);
        }
        private void Execute_Button_init_Stage_4(object obj)
        {
            Utils.product_name = Utils.Product_Name.Stage_4;
        }

        private void Execute_Button_init_UBuy_6x6(object obj)
        {
            Utils.product_name = Utils.Product_Name.Ubuy_6X6;
            // The last two file names are null, so init_factory writes only profile slots 0 and 1
            // for this product.
            init_factory(Constants.PRIVONIX_6X6_PID, LocalConstants.Init_File_0, LocalConstants.Init_File_1, null, null);
        }

        private void Execute_Button_init_Stage_6(object obj)
        {
            Utils.product_name = Utils.Product_Name.Stage_6;

        }       

        /// <summary>
        /// These visibility properties are fixed values with no change notification, so only the
        /// Arc init button is ever shown.
        /// </summary>
        public Visibility Enable_Init_Arc_Button =>
            Visibility.Visible;

        public Visibility Enable_Init_Stage_Button =>
            Visibility.Collapsed;

        public Visibility Enable_Init_Clarion_Button =>
            Visibility.Collapsed;

        public Visibility Enable_Init_Ubuy_4_6_Button =>
            Visibility.Collapsed;
        public Visibility Debugger_Visibility =>
            vm.Debugger_Visibility;

        /// <summary>
        /// Backing field for Old_Vendor_ID. Unlike the New_* IDs, it is held only in memory.
        /// </summary>
        int _old_vendor_id;
        MainViewModel vm;

        /// <summary>
        /// Returns false and stops at the first failed step, mostly after a message box. It returns
        /// true without writing profiles or raising the factory count when product_selector.PID is
        /// not above the unconfigured ID after the reset.
        /// </summary>
        internal bool init_factory(int pid, string profile_1_file_name, string profile_2_file_name,
            string profile_3_file_name = null, string profile_4_file_name = null)
        {
            // find the Product ID
            Utils.Write_Log_file("Find Execute_Find_Product_ID()");
            // The true argument is ignored by Execute_Find_Product_ID.
            Execute_Find_Product_ID(true);

            // A product ID of -1 from the product selector is treated as no device.
            if (Old_Product_ID == -1)
            {
                MessageBox.Show("No USB Connection", "Notice");
                return false;
            }

            // These IDs must be set before Execute_Force_USB_ID and Execute_Reset, which write and
            // then look for exactly this vendor/product pair. Setting New_Product_ID also saves
            // user settings.
            New_Product_ID = pid;
            New_Vendor_ID = LocalConstants.ZentevoVendorID;
            Old_Vendor_ID  = LocalConstants.ZentevoVendorID;

            // Answering Yes still reaches the next check, which fails unless pid equals the
            // unconfigured ID itself.
            if (Old_Product_ID == pid)
            {
                if (MessageBox.Show("Amplifier is already set to the correct product ID, continue Init?", "Notice",
                        MessageBoxButton.YesNo) == MessageBoxResult.No)
                    return false;
            }

            if (Old_Product_ID != LocalConstants.HID_Unconfigured_ProductID)
            {
                MessageBox.Show($"Product Id is {Old_Product_ID}, but should be 1", "Error");
                return false;
            }

            vm.Status_Label = "Force PID = " + New_Product_ID;
            // Processes pending Windows messages so the status text can update before the blocking
            // USB calls below.
            Application.DoEvents();

            Utils.Write_Log_file("Execute_Force_USB_ID()");
            // This returns silently when USB.count is above one, and init_factory still goes on to
            // the reset.
            Execute_Force_USB_ID();

            // restart USB device
            Utils.Write_Log_file("Execute_Reset()");
            vm.Status_Label = "Resetting";
            Application.DoEvents();

            // Execute_Reset reports failure only through vm.status.Status_2, so the vendor device
            // scan below is the next real gate.
            Execute_Reset();

            // find all devices of the vendor

            var devices = USB.Check_Devices(LocalConstants.ZentevoVendorID);
            if (devices.Count == 0)
            {
                MessageBox.Show($"Could not find device with USB ID = {New_Product_ID}", "Error");
                return false;
            }

            USB.Find_First2(devices);

            // The profiles below carry the image to the unit, so a missing or bad hex file stops.
            if (!vm.firmware.openHex())
                return false;
            vm.remote_volume.vm = vm;

            //if factory .. 
            if (vm.product_selector.PID > LocalConstants.HID_Unconfigured_ProductID)
            {
                var baseDocs = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) as string;
                baseDocs = Path.Combine(baseDocs, "Disconnected");
                var profile_1_path = Path.Combine(baseDocs, profile_1_file_name);
                var profile_2_path = Path.Combine(baseDocs, profile_2_file_name);
       

                vm.Status_Label = "Initializing Profile 1";
                Application.DoEvents();
                Utils.Write_Log_file("Profile 0: OpenZipSetttingsFromDisk()");
                // Save_Profile takes only a slot index, so each one runs directly after its
                // matching Open_Settings_From_Disk call. Profile 1 goes to slot 0, profile 2 to
                // slot 1, and so on.
                var res = vm.storage_helper.Open_Settings_From_Disk(profile_1_path);
                if (res == false)
                {
                    Utils.Write_Log_file("Open_Settings_From_Disk(profile_1) failed.");
                    // On failure the factory log is closed before returning. Slots already saved
                    // in this run stay written.
                    Utils.Close_Factory_Log();
                    MessageBox.Show($"Open_Settings_From_Disk({profile_1_path} failed", "Error");
                    return false;
                }

                Utils.Write_Log_file("Save_Profile(0)");
                vm.storage_helper.Save_Profile(0);

                vm.Status_Label = "Initializing Profile 2";
                Application.DoEvents();

                Utils.Write_Log_file("Profile 1: Open_Settings_From_Disk(profile_2)");
                res = vm.storage_helper.Open_Settings_From_Disk(profile_2_path);
                if (res == false)
                {
                    Utils.Write_Log_file("Open_Settings_From_Disk(profile_2) failed.");
                    Utils.Close_Factory_Log();
                    var _msg = $"Open_Settings_From_Disk({profile_2_path} failed";
                    MessageBox.Show(_msg, "Error");
                    return false;
                }

                Utils.Write_Log_file("Save_Profile(1)");
                vm.storage_helper.Save_Profile(1);

                // Slot numbers are fixed. A fourth file given without a third would still be saved
                // to slot 3 and leave slot 2 untouched.
                if (profile_3_file_name != null)
                {
                    vm.Status_Label = "Initializing Profile 3";
                    Application.DoEvents();

                    var profile_3_path = Path.Combine(baseDocs, profile_3_file_name);

                    Utils.Write_Log_file("Profile 2: Open_Settings_From_Disk(profile_3)");
                    res = vm.storage_helper.Open_Settings_From_Disk(profile_3_path);
                    if (res == false)
                    {
                        Utils.Write_Log_file("Open_Settings_From_Disk(profile_3) failed.");
                        Utils.Close_Factory_Log();
                        var _msg = $"Open_Settings_From_Disk({profile_3_path} failed";
                        MessageBox.Show(_msg, "Error");
                        return false;
                    }

                    Utils.Write_Log_file("Save_Profile(2)");
                    vm.storage_helper.Save_Profile(2);
                }
                if (profile_4_file_name != null)
                {
                    vm.Status_Label = "Initializing Profile 4";
                    Application.DoEvents();

                    var profile_4_path = Path.Combine(baseDocs, profile_4_file_name);

                    Utils.Write_Log_file("Profile 3: OpenZipSetttingsFromDisk(profile_4)");
                    res = vm.storage_helper.Open_Settings_From_Disk(profile_4_path);
                    if (res == false)
                    {
                        Utils.Write_Log_file("Open_Settings_From_Disk(profile_4) failed.");
                        var _msg = $"Open_Settings_From_Disk({profile_4_path} failed";
                        MessageBox.Show(_msg, "Error");
                        Utils.Close_Factory_Log();
                        return false;
                    }

                    Utils.Write_Log_file("Save_Profile(3)");
                    vm.storage_helper.Save_Profile(3);
                }


                Utils.Write_Log_file("Execute_Reset()");
                // New IDs are unchanged since the first reset, so this reset looks for the same
                // product ID.
                Execute_Reset();
                // Post-increment puts the count from before this run in the log. With
                // Factory_count at 41, the line reads "total = 41" and 42 is saved.
                var msg = string.Format("Finished, total = {0}\r\n\r\n", Settings.Default.Factory_count++);
                Settings.Default.Save();
                Utils.Write_Log_file(msg);
                Utils.IsDirty = false;
            }

            return true;
        }

        private void Execute_Button_Open_log(object obj)
        {
            Utils.Open_Log(vm.logfile_path, "factory.log");
        }

        /// <summary>
        /// Proceeds only when exactly one device with the vendor ID is present. Zero or several
        /// devices end with a notice.
        /// </summary>
        internal void Execute_Button_Erase_Flash(object obj = null)
        {
            List<HidDevice> devices;
            devices = USB.Check_Devices(LocalConstants.ZentevoVendorID);
            switch (devices.Count)
            {
                case 0:
                    MessageBox.Show("No devices found", "Notice");
                    return;

                case 1:
                    USB.Find_Any(devices);
                    break;

                default:
                    MessageBox.Show("More than one device found, cannot continue", "Notice");
                    return;
            }

            if (!USB.Connected)
            {
                MessageBox.Show ("USB is not connected", "Error");
                Write_Log_file("Execute_Button_Erase_Flash - USB not connected");
                return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            
            // A FLASH_SIZE block of 0xFF, the erased flash value, written over each device from
            // address 0.
            var block = new byte[Constants.FLASH_SIZE];
            
            for (int i = 0; i != Constants.FLASH_SIZE; i++)
            {
                block[i] = 0xFF;
            }

           
            // Device 0 failing stops the erase before device 1 is touched and clears the wait
            // cursor.
            if (!Utils.WriteBlocks(0, Constants.FLASH_SIZE, Utils.Flash_Device.EE_DEVICE_0, block, false))
            {
                MessageBox.Show("Error erasing flash device 0", "Error");
                Mouse.OverrideCursor = null;
                Write_Log_file("EE_DEVICE_0 failed");
                return;
            }

            // A device 1 failure is logged, but the reset and cursor restore still run.
            if (!Utils.WriteBlocks(0, Constants.FLASH_SIZE, Utils.Flash_Device.EE_DEVICE_1, block, false))
            {
                MessageBox.Show("Error erasing flash device 1", "Error");
                Write_Log_file("EE_DEVICE_1 failed");
            }

            // wait >100ms
            Execute_Reset();

            // Execute_Reset has already cleared the cursor on both of its paths. This line clears
            // it again.
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// The timer is restarted whatever Set_ID returns. Unlike Execute_Force_USB_ID, there is no
        /// multiple-device check, and the result is returned to the caller.
        /// </summary>
        public bool Set_PID(int pid)
        {
            vm.timer.Stop();
            vm.Check_Connected(false, true);

            var rsl
                = vm.firmware.Set_ID(New_Vendor_ID, pid);

            vm.timer.Start();

            return rsl;
        }


        /// <summary>
        /// With more than one counted device it warns and leaves the product selector unchanged.
        /// </summary>
        void Execute_Find_Product_ID(object obj = null)
        {
            if (USB.count > 1)
            {
                MessageBox.Show("You have more than one device connected", "Warning");
                return;
            }

            USB.Find_Product_Id(false);
        }

        /// <summary>
        /// Sends the reset report, then blocks the calling thread for 5000 ms so the device can
        /// re-enumerate. If the write fails, the timer stays stopped. If the device comes back
        /// under the New_Vendor_ID with a product ID other than New_Product_ID, Status_2 shows
        /// "Failed" and the timer also stays stopped.
        /// </summary>
        internal void Execute_Reset(object obj = null)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            vm.timer.Stop();
            var ba = Utils.New_Report(Constants.CMD_RESET);

            if (!USB.Write(ref ba))
            {
                vm.status.Status_2 = "Failed";
                Mouse.OverrideCursor = null;
                return;
            }

            vm.status.Status_2 = "Waiting for restart...";
            Thread.Sleep(5000);

            // find it again...this is NOT the old PID
            if (USB.Find_PID(New_Vendor_ID) == New_Product_ID)
            {
                vm.timer.Start();
            }
            else
            {
                vm.status.Status_2 = "Failed";
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// The result of Set_ID is discarded, so callers cannot tell whether the IDs were written.
        /// </summary>
        void Execute_Force_USB_ID(object obj = null)
        {
            if (USB.count > 1)
            {
                MessageBox.Show("You have more than one device connected", "Warning");
                return;
            }

            vm.timer.Stop();
            vm.firmware.Set_ID(New_Vendor_ID, New_Product_ID);
            vm.timer.Start();
        }

        /// <summary>
        /// Formats the selector PID as hex with at least two digits, then in decimal. For example,
        /// 26 gives "Expected PID: 0x1A (26)".
        /// </summary>
        public string label_expected_PID =>
            $"Expected PID: 0x{vm.product_selector.PID:X2} ({vm.product_selector.PID})";

        /// <summary>
        /// Read-only view of product_selector.PID. It raises no change notification of its own.
        /// </summary>
        public int Old_Product_ID => vm.product_selector.PID;

        /// <summary>
        /// init_factory sets this to the vendor constant. Nothing in this class reads it back.
        /// </summary>
        public int Old_Vendor_ID
        {
            get { return _old_vendor_id; }
            set
            {
                _old_vendor_id = value;
                OnPropertyChanged(nameof(Old_Vendor_ID));
            }
        }

        /// <summary>
        /// Stored in user settings and saved on every set, so the last target product ID survives
        /// restarts. init_factory overwrites it on each run.
        /// </summary>
        public int New_Product_ID
        {
            get { return Settings.Default.New_Product_ID; }
            set
            {
                Settings.Default.New_Product_ID = value;
                OnPropertyChanged(nameof(New_Product_ID));
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Persisted like New_Product_ID. Set_PID, Execute_Force_USB_ID and Execute_Reset all use
        /// this vendor ID.
        /// </summary>
        public int New_Vendor_ID
        {
            get { return Settings.Default.New_Vendor_ID; }
            set
            {
                Settings.Default.New_Vendor_ID = value;
                OnPropertyChanged(nameof(New_Vendor_ID));
                Settings.Default.Save();
            }
        }




    }
}
