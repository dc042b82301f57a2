/*
 * Drives device maintenance from a firmware tab: loading and flashing firmware records through the
 * bootloader, flashing and checking a DSP hex image, sending raw I2C writes and writing product
 * and vendor ids. The UI binds to the command properties wired in the constructor and to notifying
 * properties such as TextViewer, which collects progress text. Programming starts in
 * program_from_local, which steers the device into its bootloader. programFromLocalDEC then reads
 * the file into memory, and programFromLocal parses each text record and hands it to ProgramData,
 * which sends an erase for each new 256-byte page before the write. The record loop shares state
 * through instance fields (the 32-byte data buffer, lastErased, lineNumber, count and the parsed
 * addresses), so one programming run must finish before another starts. The Simulate flag skips
 * the USB traffic so the flow runs without hardware.
 */
using MELSALIX.Helper;
using MELSALIX.ViewModel;
using ExpressionDark;
using HidSharp;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shell;



namespace MELSALIX
{
    /// <summary>
    /// Created with the main view and its view model, which it keeps for all device work and binds
    /// as the firmware tab's command and text source.
    /// </summary>
    public class Firmware : Helper.NotifyObjectBase
    {
        /// <summary>
        /// The view is brought forward before programming and owns the firmware tab. The view model
        /// supplies the timer, the device check, the storage helper and the status fields.
        /// </summary>
        private MainView mv;
        private MainViewModel vm;

        /// <summary>
        /// Command codes for the programming modes; program_from_local passes Program when it calls
        /// programFromLocal.
        /// </summary>
        public enum ProgrammingType
        {
            Program = 0x81,
            ERASE = 0x82,
            VERIFY = 0x87,
            STATUS = 0x8F
        };

        public ICommand Button_Program_From_Local { get; }
        public ICommand Button_Close_Firmware { get; }
        public ICommand Button_Flash_Hex { get; }
        public ICommand Button_Read_Hex { get; }
        public ICommand Button_Start_Bootloader { get; }
        public ICommand Button_Reset_DSP { get; }
        public ICommand Button_GetAck { get; }
        public ICommand Button_Import_Sigma_Studio_Code { get; }
        public ICommand Force_Corrupt_File { get; }
        public ICommand Clear_Corrupt_File { get; }
        public ICommand Button_Send_I2C { get; }
        public Apex.MVVM.Command Button_Today { get; private set; }
        public ICommand Button_Start_Remote { get; }
        public ICommand Button_Update_Product_List { get; }

        /// <summary>
        /// Each click opens a new modeless window on the shared view model; nothing is kept, so
        /// repeated clicks open separate windows.
        /// </summary>
        private void Execute_Import_Sigma_Studio_Code(object obj)
        {
            var import_sigma_studio = new Import.Import_SigmaStudio(vm);
            import_sigma_studio.Show();
        }

        public Firmware(MainView _mv, MainViewModel _vm)
        {
            mv = _mv;
            vm = _vm;
            // Each command maps to exactly one Execute_ method of this class.
            Button_Program_From_Local = new Apex.MVVM.Command(Execute_Program_From_Local);
            Button_Close_Firmware = new Apex.MVVM.Command(Execute_Close_Firmware);
            Button_Start_Bootloader = new Apex.MVVM.Command(Execute_Start_Bootloader);
            Button_Flash_Hex = new Apex.MVVM.Command(Execute_Button_Flash_Hex);
            Button_Read_Hex = new Apex.MVVM.Command(Execute_Button_Read_Hex);
            Button_Reset_DSP = new Apex.MVVM.Command(Execute_Button_Reset_DSP);
            Button_Send_I2C = new Apex.MVVM.Command(Execute_Button_Send_I2C);
            Button_GetAck = new Apex.MVVM.Command(Execute_Button_GetAck);
            Button_Import_Sigma_Studio_Code = new Apex.MVVM.Command(Execute_Import_Sigma_Studio_Code);
            Force_Corrupt_File = new Apex.MVVM.Command(Execute_Force_Corrupt_File);
            Clear_Corrupt_File = new Apex.MVVM.Command(Execute_Clear_Corrupt_File);
            Button_Start_Remote = new Apex.MVVM.Command(Execute_Start_Remote);
            Button_Update_Product_List = new Apex.MVVM.Command(Execute_Button_Update_Product_List);
            // Assigning through the property raises its change notification, so bound controls
            // show profile 0 from the start.
            Flash_Hex_Profile = 0;
        }

        private void Execute_Force_Corrupt_File(object obj)
        {
            // Renames the crossover to a marker name; Clear_Corrupt_File puts the name back to
            // Crossover.
            vm.CascadedCrossover_CH1_CH2.Name = "Forced_Broken";
        }

        private void Execute_Clear_Corrupt_File(object obj)
        {
            vm.CascadedCrossover_CH1_CH2.Name = "Crossover";
        }

        #region Debugging 
        /// <summary>
        /// Shared record buffer: programFromLocal fills it with each record's bytes and passes it
        /// to ProgramData, which copies Count bytes from it, so a record longer than 32 bytes
        /// cannot fit.
        /// </summary>
        byte[] data = new byte[32];
        byte[] dataStatus = new byte[32];

        #endregion
        #region I2C
        /// <summary>
        /// Sends the current I2C data again, through the I2C_Data setter.
        /// </summary>
        public void Execute_Button_Send_I2C(object obj)
        {
            // Self-assignment is enough because the setter transmits on every assignment, even
            // when the value is unchanged.
            I2C_Data = I2C_Data;
        }

        string _debug_string = "Status";


        #endregion

        #region ADDRESS
        /// <summary>
        /// Copied unchanged into byte 3 of each I2C write report, so a change takes effect on the
        /// next send.
        /// </summary>
        byte _i2c_address = 0x40;
        public byte I2C_Address
        {
            get
            {
                return _i2c_address;
            }
            set
            {
                _i2c_address = value;
                OnPropertyChanged("I2C_Address");
            }
        }
        /// <summary>
        /// Shows the last reply code, or Err when the USB write failed; it reads ? until the first
        /// send.
        /// </summary>
        string _i2c_result = "?";
        public string I2C_Result
        {
            get => _i2c_result;
            set
            {
                _i2c_result = value;
                OnPropertyChanged("I2C_Result");
            }
        }
        string _i2c_data = "0100";
        public string I2C_Data
        {
            get
            {
                return _i2c_data;
            }
            // Setting this property sends the data immediately: spaces and commas are stripped,
            // then the report carries CMD_WRITE_IC1, the current I2C_Address, the length and the bytes, and
            // the reply code is shown in I2C_Result.
            set
            {
                _i2c_data = value;
                // Example: "01 00" and "01,00" both become "0100" before conversion, and the
                // notification below makes the bound field show this cleaned string.
                _i2c_data = _i2c_data.Replace(" ", string.Empty);
                _i2c_data = _i2c_data.Replace(",", string.Empty);
                var data = Utils.StringToByteArray(_i2c_data);
                OnPropertyChanged("I2C_Data");

                byte[] dataout = Utils.New_Report(Constants.CMD_WRITE_IC1);

                // Report layout: byte 3 holds the address, byte 4 the payload length and the
                // payload starts at byte 5.
                dataout[3] = I2C_Address;
                dataout[4] = (byte)data.Length;
                Array.Copy(data, 0, dataout, 5, data.Length);
                if (!USB.Write(ref dataout))
                {
                    I2C_Result = "Err";
                    return;
                }
                byte result;
                // The byte filled by GetAck2 is shown in decimal, so a reply of 0x01 appears as 1.
                USB.GetAck2(out result);
                I2C_Result = result.ToString();
            }

        }
        #endregion

        #region Firmware

        void Force_Bootloader_Reset()
        {
            // The write's result is ignored; program_from_local then waits five seconds and
            // searches for the device again.
            byte[] data = Utils.New_Report(Constants.CMD_START_APP);
            USB.Write(ref data);

        }
        internal bool Set_ID(int vendorID, int productID)
        {
            Mouse.OverrideCursor = Cursors.Wait;

            // Block layout: product id then vendor id, both high byte first, the marker pair AA
            // 55, and in byte 6 the byte-wrapped sum of bytes 0 to 5; the other 57 bytes stay
            // zero. Example: product 0x1234 and vendor 0x5678 give 12 34 56 78 AA 55, whose sum
            // 0x213 stores 0x13.
            byte[] data = new byte[64];
            data[0] = (byte)(productID >> 8);
            data[1] = (byte)productID;
            data[2] = (byte)(vendorID >> 8);
            data[3] = (byte)vendorID;
            data[4] = 0xAA;
            data[5] = 0x55;
            for (int i = 0; i != 6; i++)
                data[6] += data[i];
            // All 64 bytes go to the product id location of EE_DEVICE_0, and the result of
            // WriteBlocks is returned as is.
            bool status = Utils.WriteBlocks((int)Constants.FLASH_PRODUCTID_LOCATION, 64, Utils.Flash_Device.EE_DEVICE_0, data);
            Mouse.OverrideCursor = null;
            return status;
        }

        internal bool program_from_local(string path)
        {
            // Programming addresses the first device found, so more than one connected unit stops
            // it before anything is sent.
            if (USB.count > 1)
            {
                DarkMessageBox.Show("You have more than one device connected", "Warning");
                return false;
            }
            // The id found here is compared against the bootloader's product id in the branch
            // below.
            int pid = USB.Find_First2(USB.Check_Devices(LocalConstants.ZentevoVendorID));
            mv.BringIntoView();
            mv.Focus();
            // DoEvents lets the window repaint after being brought forward, before the blocking
            // work that follows.
            System.Windows.Forms.Application.DoEvents();
            // The timer stays stopped while programming and is started again only on the
            // bootloader-missing path, after a successful reconnect, or at the end of a simulated
            // run.
            vm.timer.Stop();
            if (!Simulate)
            {
                // The result of the device search decides the path: the bootloader's id programs at
                // once, a higher id first sends CMD_JMP_BOOTLOADER and searches again after two
                // seconds, and a lower one aborts with the button instructions.
                if (pid != LocalConstants.bootloaderProductID)
                {
                    if (pid > LocalConstants.bootloaderProductID)
                    {
                        TextViewer = "\nWaiting to enter bootloader..\n";
                        byte[] data = Utils.New_Report(Constants.CMD_JMP_BOOTLOADER);
                        USB.Write(ref data);
                        Thread.Sleep(2000);
                        pid = vm.Check_Connected(true, true);
                    }
                    else
                    {
                        System.Windows.MessageBox.Show("Could not find bootloader.\nPlease use a paper clip and hold the bootloader button in for two seconds.", "Error");
                        vm.timer.Start();
                        return true;
                    }
                }
            }
            // A declined confirmation or any failed record returns false here with the timer still
            // stopped.
            if (!programFromLocalDEC(path))
            {
                return false;
            }

            if (!Simulate)
            {
                Force_Bootloader_Reset();
                // The five-second wait comes before the search, so a unit that takes longer to
                // restart is reported as not reconnected.
                System.Threading.Thread.Sleep(5000);
                pid = vm.Check_Connected(true, true);
                // An id below 6 counts as no device found; in that case the timer is left stopped.
                if (pid < 6)
                {
                    TextViewer += "\nCould not re-connect\nPlease restart this application.\n";
                }
                else
                {
                    TextViewer += "\nDone.\n";
                    vm.timer.Start();
                }
            }
            else
                vm.timer.Start();
            return true;
        }

        internal void Execute_Program_From_Local(object obj = null)
        {
            // The meters are closed even if the dialog is then cancelled.
            vm.Execute_Close_All_Meters_Commnd(null);
            OpenFileDialog ofd = new OpenFileDialog();
            string dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // The dialog opens in the product's document folder under the user's Documents folder.
            dir = Path.Combine(dir, vm.product_selector.Document_Folder);
            ofd.InitialDirectory = dir;
            ofd.Filter = "Dec  files (*.dec)|*.dec|All files (*.*)|*.*";

            if (ofd.ShowDialog() == true)
                program_from_local(ofd.FileName);
        }

        public bool programFromLocalDEC(string fileName)
        {
            FileStream fs = null;
            try
            {
                // The file is copied into a MemoryStream and closed before programming, so it is
                // not held open during the long device run.
                fs = new FileStream(fileName, FileMode.Open);
                MemoryStream ms = new MemoryStream();
                // Read and write in 4K chunks.
                byte[] buffer = new byte[1024 * 4];
                while (true)
                {
                    int bytesRead = fs.Read(buffer, 0, buffer.Length);
                    // Read returns 0 only at end of file, which ends the copy; a short read just
                    // writes fewer bytes.
                    if (bytesRead == 0) break;
                    ms.Write(buffer, 0, bytesRead);
                }
                fs.Close();
                return programFromLocal(ms, ProgrammingType.Program);

            }
            catch (Exception ex)
            {
                // Open or read errors, such as a missing file, show the exception text and return
                // false.
                System.Windows.MessageBox.Show(ex.Message);
                return false;
            }
        }

        private void bootloader_timer_Tick(object sender, EventArgs e)
        {
            // Appends one dash per tick as a progress mark.
            TextViewer += "-";
        }

        /// <summary>
        /// Reader over the in-memory firmware and the record being parsed; both are replaced at the
        /// start of each programFromLocal run.
        /// </summary>
        StreamReader sr_bootloader;
        string line_bootloader;

        /// <summary>
        /// lineNumber counts parsed records for the error message and the DoEvents pacing;
        /// lastErased holds the page address of the last erase sent by ProgramData.
        /// </summary>
        int lineNumber = 0;
        uint lastErased = 0;

        public bool programFromLocal(Stream ms, ProgrammingType pt, int bytesPerRecord = 32)
        {
            // No page matches this value, so the first record's page, page zero included, is
            // announced.
            lastErased = uint.MaxValue;
            lineNumber = 0;
            count = 0;
            try
            {
                // Rewinds so a stream left at its end, as programFromLocalDEC hands it over after
                // writing, is parsed from the start.
                ms.Position = 0;
                sr_bootloader = new StreamReader(ms);
                string firstLine;
                // The first line is read before the confirmation and the second replaces the
                // viewer text, so two header lines precede the records and the Erasing text is
                // overwritten at once.
                firstLine = sr_bootloader.ReadLine();
                firstLine += "\n";
                if (MessageBox.Show("This will erase and reprogram the device.  Please do not interrupt the process.\n  Continue?", "Notice", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                    return false;
                TextViewer += "\nErasing... \n";
                TextViewer = "\n" + sr_bootloader.ReadLine() + "\n";

                Mouse.OverrideCursor = Cursors.Wait;
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                sw.Start();
                try
                {
                    // Record layout, all hex: two characters of count, six of start address, six
                    // of end address, then count byte pairs from character 14. Example:
                    // 02000100000101ABCD gives count 2, start 0x000100, end 0x000101 and the bytes
                    // AB CD.
                    while ((line_bootloader = sr_bootloader.ReadLine()) != null)
                    {
                        // Empty lines are skipped without being counted, so lineNumber follows
                        // records, not file lines.
                        if (line_bootloader == "")
                            continue;

                        parameter = line_bootloader.Substring(0, 2);
                        count = Convert.ToUInt16(parameter, 16);

                        parameter = line_bootloader.Substring(2, 6);
                        startAddress = Convert.ToUInt32(parameter, 16);
                        parameter = line_bootloader.Substring(8, 6);
                        endAddress = Convert.ToUInt32(parameter, 16);
                        // A count above 32, or a line shorter than its count claims, throws, and
                        // the inner catch reports it.
                        for (int i = 0; i != count; i++)
                        {
                            parameter = line_bootloader.Substring(i * 2 + 14, 2);
                            this.data[i] = Convert.ToByte(parameter, 16);
                        }

                        lineNumber++;
                        bool result;
                        if (!Simulate)
                        {
                            result = ProgramData(startAddress, endAddress, (ushort)count, this.data);
                        }
                        else
                        {
                            result = true;
                            Thread.Sleep(20);
                        }
                        // DoEvents runs only while bit 3 of lineNumber is clear: records 1 to 7
                        // yes, 8 to 15 no, 16 to 23 yes, so the UI updates in alternating runs of
                        // eight.
                        if ((lineNumber & 0x08) == 0)
                            System.Windows.Forms.Application.DoEvents();
                        // The first failed record stops the run; records already written stay
                        // written and no start command is sent.
                        if (!result)
                        {
                            TextViewer += " Failed";
                            Mouse.OverrideCursor = null;
                            return false;
                        }
                    }
                    Mouse.OverrideCursor = null;
                    sw.Stop();
                }
                catch (Exception ex)
                {
                    // lineNumber is raised only after a record parses, so for a parse error the
                    // number shown is that of the preceding record.
                    System.Windows.MessageBox.Show(string.Format("Line: {0}, StartAddress {1:X4}", lineNumber, startAddress) + ex.Message);
                    Mouse.OverrideCursor = null;
                    return false;
                }

                Mouse.OverrideCursor = null;
            }
            catch (Exception ex)
            {
                // Catches failures outside the record loop, such as reading the header lines.
                System.Windows.MessageBox.Show(ex.Message);
                Mouse.OverrideCursor = null;
                return false;
            }
            // The completion text and the CMD_START_APP command follow only a run without failure.
            TextViewer += "\nProgramming complete!\n";
            // Sent only after every record succeeded; the two-second pause follows even in a
            // simulated run.
            byte[] data = Utils.New_Report(Constants.CMD_START_APP);
            if (!Simulate)
                USB.Write(ref data);
            Thread.Sleep(2000);
            return true;
        }

        private bool ProgramData(uint StartAddress, uint EndAddress, ushort Count, byte[] Data)
        {
            byte[] data;
            byte[] result;
            // Records are grouped by 256-byte page, bits 8 to 23 of the start address. Example:
            // start 0x000123 gives page 0x000100; a later record at 0x0001F0 sends no erase, one
            // at 0x000200 does.
            if ((StartAddress & 0x00FFFF00) != lastErased)
            {
                // Recorded before the device replies; a failed erase returns false, and
                // programFromLocal then stops.
                lastErased = StartAddress & 0x00FFFF00;
                TextViewer += string.Format("\r\nProgram: 0x{0:X4}", lastErased);
                data = Utils.New_Report(Constants.CMD_Erase_Address);
                // The page address is sent twice, big-endian, as start in bytes 3 to 6 and as end
                // in bytes 7 to 10; bytes 3 and 7 are always zero because the mask clears the top
                // byte.
                data[3] = (byte)(lastErased >> 24);
                data[4] = (byte)(lastErased >> 16);
                data[5] = (byte)(lastErased >> 8);
                data[6] = (byte)(lastErased);
                data[7] = (byte)(lastErased >> 24);
                data[8] = (byte)(lastErased >> 16);
                data[9] = (byte)(lastErased >> 8);
                data[10] = (byte)(lastErased);
                if (!Simulate)
                {
                    if (!USB.Write(ref data))
                        return false;

                    // A reply whose byte 2 is 0x01 counts as success; any other value, or no
                    // reply, fails the record.
                    result = USB.Read();
                    if (result == null)
                        return false;

                    if (result[2] != 0x01)
                        return false;
                }
            }
            data = Utils.New_Report(Constants.CMD_Bytes_Program);
            // Write report: start address in bytes 3 to 6 and end address in bytes 7 to 10, both
            // big-endian, a zero in byte 11, the count in byte 12 and the data from byte 13.
            data[3] = (byte)(StartAddress >> 24);
            data[4] = (byte)(StartAddress >> 16);
            data[5] = (byte)(StartAddress >> 8);
            data[6] = (byte)(StartAddress);
            data[7] = (byte)(EndAddress >> 24);
            data[8] = (byte)(EndAddress >> 16);
            data[9] = (byte)(EndAddress >> 8);
            data[10] = (byte)(EndAddress);
            data[11] = 0;
            data[12] = (byte)Count;
            Array.Copy(Data, 0, data, 13, Count);
            // In simulation this returns false before any write; programFromLocal does not call it
            // while Simulate is set.
            if (Simulate) return false;
            if (!USB.Write(ref data))
                return false;

            result = USB.Read();
            if (result == null)
                return false;

            if (result[2] != 0x01)
                return false;

            return true;
        }

        /// <summary>
        /// Parse state of the current record, shared by programFromLocal's loop and its error
        /// message.
        /// </summary>
        int count;
        string parameter;
        UInt32 startAddress, endAddress;

        /// <summary>
        /// Sleeps 30 ms on a thread-pool thread and then yields 1, keeping the calling thread free
        /// during the wait.
        /// </summary>
        async Task<int> SomeDelay()
        {
            int retval = 1;
            await Task.Run(() =>
            {
                Thread.Sleep(30);
                return;
            });
            return retval;
        }

        async Task<int> updateTextAscync(string s)
        {
            // The delay starts before Debug_Text is set, so the caller resumes about 30 ms after
            // the update.
            Task<int> result = SomeDelay();
            Debug_Text = s;
            await result;
            return 0;
        }

        private void Execute_Button_Update_Product_List(object obj = null)
        {
            // Repeats the device search that program_from_local uses and discards the id it
            // returns.
            USB.Find_First2(USB.Check_Devices(LocalConstants.ZentevoVendorID));
        }

        /// <summary>
        /// Profile index passed to ResetDSP and FlashHex.
        /// </summary>
        int _flash_hex_profile;
        public int Flash_Hex_Profile
        {
            get => _flash_hex_profile;
            set
            {
                _flash_hex_profile = value;
                OnPropertyChanged("Flash_Hex_Profile");
            }
        }
        

        private void Execute_Button_Reset_DSP(object obj)
        {
            // Two ResetDSP calls for the selected profile, with second argument 2 and then 1.
            Utils.ResetDSP(Flash_Hex_Profile, 2);
            Utils.ResetDSP(Flash_Hex_Profile, 1);
        }

        private void Execute_Button_Flash_Hex(object obj)
        {
            // The dialog starts in the application folder with the default hex file name filled
            // in; FlashHex runs only when openHex parsed the chosen file.
            string path = System.AppDomain.CurrentDomain.BaseDirectory;

            
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Hex  files (*.hex)|*.hex|All files (*.*)|*.*";
            ofd.FileName = LocalConstants.HEX_FILE;
            ofd.InitialDirectory = path;
            if (ofd.ShowDialog() == true)
            {
                if (openHex(ofd.FileName))
                    vm.storage_helper.FlashHex(Flash_Hex_Profile);
            }
        }

        private void Execute_Button_Read_Hex(object obj)
        {
            // Needs a connected device and a parsable default hex file in the application folder;
            // if either is missing it returns without a message.
            if (!USB.Connected)
                return;
            if (!openHex())
                return;
            uint address = 0;
            byte[] data_a = new byte[Constants.DSP_HEX_SIZE];
            // Reads DSP_HEX_SIZE bytes from address 0 of EE_DEVICE_0 into data_a.
            if (!Utils.GetFlash(address, ref data_a, Constants.DSP_HEX_SIZE, Utils.Flash_Device.EE_DEVICE_0, false))
            {
                DarkMessageBox.Show("GetFlash", "Error");
                return;
            }
            // Clearing through TextViewerCR leaves a single newline. The rows are then appended to
            // _text_viewer directly, and only the TextViewer += after each row raises the change
            // notification.
            TextViewerCR = "";

            // Rows of eight lowercase hex bytes, each prefixed by a four-digit row number from 1,
            // such as 0001 00 1f ...; bytes after the last full row are not listed.
            int lc = 1, width = 8;
            for (int j = 0; j != Constants.DSP_HEX_SIZE / width; j++)
            {
                _text_viewer += string.Format("{0:d4} ", lc);
                for (int i = 0; i != width; i++)
                {
                    _text_viewer += (string.Format("{0:x2} ", data_a[i + j * width]));
                }
                lc += 1;
                TextViewer += "\r\n";
            }
            // Compares every byte of the file image against flash and stops at the first mismatch;
            // OK is reported only on a full match.
            for (address = 0; address != Constants.DSP_HEX_SIZE; address++)
            {
                if (Utils.WorkingImage[address] != data_a[address])
                {
                    // Rows are numbered from 1, so the row listing this address is address / 8 + 1.
                    DarkMessageBox.Show(string.Format("Data error at address {0:x4}, line {1}", address, address / width + 1));
                    return;
                }
            }
            TextViewerCR += "The files are OK";
        }

        internal bool openHex()
        {
            string path = System.AppDomain.CurrentDomain.BaseDirectory;
            // BaseDirectory ends with a separator, so plain concatenation gives a path in the
            // application folder; the parse runs through vm.firmware.
            return vm.firmware.openHex(path + LocalConstants.HEX_FILE);
        }
        /// <summary>
        /// Only lines starting with "0x" are data; the last character of each is dropped, and empty
        /// fields between commas are skipped. Any other line is ignored. False when the file cannot
        /// be read or parsed; WorkingImage then keeps its old contents.
        /// </summary>
        internal bool openHex(string FileName)
        {
            StreamReader sr=null;
            int lc = 0;
            try
            {
                sr = new StreamReader(FileName);

                char[] split_char = { ',' };
                // image is replaced before parsing, so after a failure it holds only what was read
                // up to the error.
                Utils.image = new System.Collections.ArrayList();

                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith("0x"))
                    {
                        lc += 1;
                        // Example: "0x00, 0x1F," loses its last comma and splits into "0x00" and "
                        // 0x1F"; HexNumber allows the surrounding space, giving bytes 00 and 1F.
                        line = line.Remove(line.Length - 1);
                        string[] values = line.Split(split_char);
                        for (int i = 0; i != values.Length; i++)
                        {
                            byte c = 0;
                            if (values[i] != "")
                            {
                                c = Byte.Parse(values[i].Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
                                Utils.image.Add(c);
                            }
                        }

                    }
                }
                // lc counts data lines and is reported only while the debugger panel is visible.
                if (vm.Debugger_Visibility == Visibility.Visible)
                    vm.status.Status_2 = "Read " + lc.ToString() + " lines";
                // Copies image.Count bytes into WorkingImage; bytes past that count keep their
                // earlier values, and a file larger than WorkingImage throws, so the method
                // returns false.
                Array.Copy((byte[])(Utils.image.ToArray(typeof(byte))), Utils.WorkingImage, Utils.image.Count);
            }
            catch (Exception ex)
            {
                
                // lc names the data line being parsed, counted from 1 over 0x lines only, not the
                // line number in the file.
                MessageBox.Show(ex.Message + " at line #" + lc.ToString(), "Error");
                if (sr != null)
                    sr.Close();
                return false;
            }
            if (sr != null)
                sr.Close();
            return true;
        }

        private bool GetRemoteFlash(int address, ref byte[] v1, int v2)
        {
            return true;
        }

        bool _simulate;
        /// <summary>
        /// When set, programming skips the device checks and every USB write and read, and sleeps
        /// 20 ms per record instead.
        /// </summary>
        public bool Simulate
        {
            get 
            {
                return _simulate;
            }
            set
            {
                _simulate = value;
                OnPropertyChanged("Simulate");
            } 
        }

        /// <summary>
        /// Shared by TextViewer and TextViewerCR and written directly by Execute_Button_Read_Hex,
        /// so all three feed the same text.
        /// </summary>
        internal string _text_viewer;
        public string TextViewer
        {
            set
            {
                // Three exact lowercase entries act as switches: one hides the debugger panel and
                // stores the text as typed, the other two show the panel and store a fixed reply
                // instead. Any other value is stored unchanged.
                if (value == "i'm done".ToLower())
                    vm.Debugger_Visibility = System.Windows.Visibility.Collapsed;
                else if (value == "i like girls".ToLower())
                {
                    value = "I knew that you did!";
                    vm.Debugger_Visibility = System.Windows.Visibility.Visible;
                }
                else if (value == "Fenchurch".ToLower())
                {
                    value = "I knew that you did!";
                    vm.Debugger_Visibility = System.Windows.Visibility.Visible;
                }

                _text_viewer = value;                
                OnPropertyChanged("TextViewer");
            }
            get
            {
                return _text_viewer;
            }
        }

        public string TextViewerCR
        {
            set
            {
                // Replaces the whole text with value plus a newline, so += appends: with text A,
                // TextViewerCR += "OK" gives AOK and a newline. It raises TextViewer's
                // notification because both read the same field.
                _text_viewer = value + "\n";
                OnPropertyChanged("TextViewer");
            }
            get
            {
                return _text_viewer;
            }
        }

        public int About_Row_Span
        {
            get
            {
                // A fixed span of 6 rows for the bound layout.
                return 6;
            }
        }

        private void Execute_Close_Firmware(object obj)
        {
            // Hides the firmware tab and moves to the first tab, so the hidden tab is not left
            // selected.
            mv.tabitem_firmware.Visibility = Visibility.Collapsed;
            mv.tabControl.SelectedIndex = 0;

        }

        public string Debug_Text
        {
            // Backed by _debug_string, which starts as Status; updateTextAscync sets it.
            get => _debug_string;
            set
            {
                _debug_string = value;
                OnPropertyChanged("Debug_Text");
            }
        }

        /// <summary>
        /// Tells the unit to jump to its bootloader (CMD_JMP_BOOTLOADER), as program_from_local does.
        /// </summary>
        private void Execute_Start_Bootloader(object obj)
        {
            byte[] data = Utils.New_Report(Constants.CMD_JMP_BOOTLOADER);
            // The waiting text replaces the viewer only when the write succeeded.
            if (USB.Write(ref data))
                TextViewer = "\nWaiting to enter bootloader..\n";
        }

        private void Execute_Start_Remote(object obj)
        {

        }

        #endregion

        public async Task ShowMessage(string message)
        {
            // The append runs on a thread-pool thread, so the change notification is raised off
            // the caller's thread; awaiting returns once the text is set.
            await Task.Run(() =>
            {
                TextViewerCR += message;
            });
        }

        private void Execute_Button_GetAck(object obj)
        {
            // Nothing from this call is shown or stored in this class.
            USB.GetAck();
        }
    }
}
