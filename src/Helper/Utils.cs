using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Input;
using ExpressionDark;
using MELSALIX.ViewModel;

namespace MELSALIX.Helper
{
    /// <summary>
    /// Shared state and the unit's protocol. Every report is 65 bytes: [0] report id 0x00,
    /// [1] CMD_START 0xA5, [2] the command, then its arguments as described above each sender.
    /// A reply with CMD_ACK 0xCC in [1] is an acknowledgement (USB.GetAck2).
    /// </summary>
    public static class Utils
    {
        public enum Product_Name { PSM, Stage_4, Stage_6, CLarion_XC_7420, CLarion_XC_7520, Ubuy_6X6 };

        /// <summary>
        /// EE_DEVICE_0 is the settings chip (profiles, ids, names), EE_DEVICE_1 the DSP image chip.
        /// </summary>
        public enum Flash_Device { EE_DEVICE_0, EE_DEVICE_1 };

        public static MainView mainview;
        public static MainViewModel vm;
        public static bool IsDirty;
        public static Product_Name product_name;
        public static ArrayList image = new ArrayList();
        /// <summary>
        /// The DSP boot image written to a profile's slot of the image chip.
        /// </summary>
        public static byte[] WorkingImage = new byte[Constants.DSP_HEX_SIZE];

        /// <summary>
        /// Flash bytes carried by one report.
        /// </summary>
        internal const int FLASH_CHUNK = 32;

        static StreamWriter factory_log;

        internal static byte[] New_Report(byte command)
        {
            byte[] report = new byte[Constants.PACKET_SIZE];
            report[0] = Constants.CMD_REPORT_ID;
            report[1] = Constants.CMD_START;
            report[2] = command;
            return report;
        }

        static void Put_Address(byte[] report, Flash_Device device, uint address, int length)
        {
            report[3] = (byte)device;
            report[4] = (byte)(address >> 16);
            report[5] = (byte)(address >> 8);
            report[6] = (byte)address;
            report[7] = (byte)length;
        }

        internal static bool Acknowledged()
        {
            byte error_code;
            return USB.GetAck2(out error_code) == USB.Errors.OK;
        }

        // CMD_GET_MEMORY_BLOCK: [3] device, [4..6] address (big-endian), [7] length (at most
        // FLASH_CHUNK). The reply holds [2] CMD_GET_MEMORY_BLOCK, [3..7] the request's device,
        // address and length, and [8..] the bytes read.
        static byte[] Read_Chunk(uint address, int length, Flash_Device device)
        {
            byte[] report = New_Report(Constants.CMD_GET_MEMORY_BLOCK);
            Put_Address(report, device, address, length);
            if (!USB.Write(ref report))
                return null;
            byte[] reply = USB.Read();
            if (reply == null || reply.Length < 8 + length || reply[2] != Constants.CMD_GET_MEMORY_BLOCK)
                return null;
            for (int i = 3; i != 8; i++)
                if (reply[i] != report[i])
                    return null;
            byte[] chunk = new byte[length];
            Array.Copy(reply, 8, chunk, 0, length);
            return chunk;
        }

        /// <summary>
        /// Reads length bytes of a flash chip into data. With verify each chunk is read twice and
        /// must match. False when not connected or when any read fails.
        /// </summary>
        public static bool GetFlash(uint address, ref byte[] data, uint length, Flash_Device device, bool verify)
        {
            if (!USB.Connected) return false;
            for (uint done = 0; done < length; done += FLASH_CHUNK)
            {
                int n = (int)Math.Min(FLASH_CHUNK, length - done);
                byte[] chunk = Read_Chunk(address + done, n, device);
                if (chunk == null)
                    return false;
                if (verify)
                {
                    byte[] again = Read_Chunk(address + done, n, device);
                    if (again == null || !again.SequenceEqual(chunk))
                        return false;
                }
                Array.Copy(chunk, 0, data, done, n);
            }
            return true;
        }

        // CMD_SET_MEMORY_BLOCK: [3] device, [4..6] address (big-endian), [7] length (at most
        // FLASH_CHUNK), [8..] the bytes. The unit acknowledges each report.
        /// <summary>
        /// Writes length bytes of data to a flash chip, one acknowledged chunk per report. With
        /// verify each chunk is read back and compared. False when not connected or when any
        /// write, acknowledgement or read-back fails.
        /// </summary>
        public static bool WriteBlocks(int address, int length, Flash_Device device, byte[] data, bool verify = true)
        {
            if (!USB.Connected) return false;
            for (int done = 0; done < length; done += FLASH_CHUNK)
            {
                int n = Math.Min(FLASH_CHUNK, length - done);
                byte[] report = New_Report(Constants.CMD_SET_MEMORY_BLOCK);
                Put_Address(report, device, (uint)(address + done), n);
                Array.Copy(data, done, report, 8, n);
                if (!USB.Write(ref report) || !Acknowledged())
                    return false;
                if (verify)
                {
                    byte[] back = Read_Chunk((uint)(address + done), n, device);
                    if (back == null || !back.SequenceEqual(data.Skip(done).Take(n)))
                        return false;
                }
            }
            return true;
        }

        // CMD_WRITE_ADDR_DATA_IC1_M: [3] 1 to load the words through the DSP's safeload registers
        // (they take effect together), 0 to write them directly, [4..5] first parameter address
        // (big-endian), [6] word count, [7..] the 4-byte words. The unit acknowledges.
        /// <summary>
        /// Writes count 4-byte DSP parameters starting at parameter address, in one report.
        /// </summary>
        public static bool SafeLoad_Addr_Data_M(int address, int count, byte[] values, bool safeload)
        {
            byte[] report = New_Report(Constants.CMD_WRITE_ADDR_DATA_IC1_M);
            report[3] = (byte)(safeload ? 1 : 0);
            report[4] = (byte)(address >> 8);
            report[5] = (byte)address;
            report[6] = (byte)count;
            Array.Copy(values, 0, report, 7, count * 4);
            if (!USB.Write(ref report))
                return false;
            return Acknowledged();
        }

        /// <summary>
        /// The DSP's parameter word: 5.23 fixed point, big-endian. 1.0 is 00 80 00 00.
        /// </summary>
        public static byte[] FloatToByteArray(double value)
        {
            int word = (int)Math.Round(value * (1 << 23));
            return new byte[] { (byte)(word >> 24), (byte)(word >> 16), (byte)(word >> 8), (byte)word };
        }

        // CMD_RESET_DSP: [3] profile, [4] mode: 0 holds the DSP in reset, 1 runs it, 2 boots the
        // image of profile (1 to 4) from the image chip. The unit acknowledges.
        public static bool ResetDSP(int profile, int mode)
        {
            byte[] report = New_Report(Constants.CMD_RESET_DSP);
            report[3] = (byte)profile;
            report[4] = (byte)mode;
            if (!USB.Write(ref report))
                return false;
            return Acknowledged();
        }

        // CMD_READ_METERS: [3] stage (0 input, 1 post-mixer, 2 post-EQ, 3 output). The reply holds
        // [2] CMD_READ_METERS, [3] the stage, and from [4] the six channel levels, each a signed
        // big-endian 16-bit count of tenths of a dB relative to full scale.
        /// <summary>
        /// Reads the six levels (dB) of one stage; false when not connected or on a bad reply.
        /// </summary>
        public static bool Read_Meters(int stage, double[] levels)
        {
            byte[] report = New_Report(Constants.CMD_READ_METERS);
            report[3] = (byte)stage;
            if (!USB.Write(ref report))
                return false;
            byte[] reply = USB.Read();
            if (reply == null || reply.Length < 16 || reply[2] != Constants.CMD_READ_METERS || reply[3] != stage)
                return false;
            for (int ch = 0; ch != 6; ch++)
                levels[ch] = (short)((reply[4 + 2 * ch] << 8) | reply[5 + 2 * ch]) / 10.0;
            return true;
        }

        /// <summary>
        /// Compresses the stream. The result starts with the compressed length (4 bytes,
        /// big-endian), so the data can be read back from a flash slot padded with 0xFF.
        /// </summary>
        public static MemoryStream Zip(MemoryStream input)
        {
            var compressed = new MemoryStream();
            using (var deflate = new DeflateStream(compressed, CompressionLevel.Optimal, true))
            {
                input.Position = 0;
                input.CopyTo(deflate);
            }
            int length = (int)compressed.Length;
            var output = new MemoryStream();
            output.Write(new byte[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length }, 0, 4);
            compressed.Position = 0;
            compressed.CopyTo(output);
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// Reads back what Zip wrote, ignoring what follows it. Throws on a blank or corrupt slot.
        /// </summary>
        public static Stream UnZip_Array_to_Stream(ref byte[] data)
        {
            int length = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
            if (length <= 0 || length > data.Length - 4)
                throw new InvalidDataException("No settings stored");
            var output = new MemoryStream();
            using (var deflate = new DeflateStream(new MemoryStream(data, 4, length), CompressionMode.Decompress))
            {
                deflate.CopyTo(output);
            }
            output.Position = 0;
            return output;
        }

        /// <summary>
        /// The stream's bytes in an array of size bytes, the rest 0xFF as erased flash.
        /// </summary>
        public static byte[] StreamToByteArray(MemoryStream ms, int size)
        {
            byte[] data = Enumerable.Repeat((byte)0xFF, size).ToArray();
            byte[] content = ms.ToArray();
            Array.Copy(content, data, content.Length);
            return data;
        }

        /// <summary>
        /// "0100" gives { 0x01, 0x00 }.
        /// </summary>
        public static byte[] StringToByteArray(string hex)
        {
            return Convert.FromHexString(hex);
        }

        /// <summary>
        /// Shows the 16-bit sum of the image's bytes in the status line; profile -1 names none.
        /// </summary>
        public static void Show_Checksum(ref byte[] image, int profile)
        {
            int sum = 0;
            foreach (byte b in image)
                sum += b;
            if (profile < 0)
                vm.status.Status_2 = string.Format("Image checksum 0x{0:X4}", sum & 0xFFFF);
            else
                vm.status.Status_2 = string.Format("Profile {0} image checksum 0x{1:X4}", profile + 1, sum & 0xFFFF);
        }

        /// <summary>
        /// Keeps the link to the unit alive during long work.
        /// </summary>
        public static void KeepAlive()
        {
            USB.SendAck();
        }

        /// <summary>
        /// Writes a pattern over the whole chip, reads it back and reports the first mismatch or
        /// OK; the chip is left erased (0xFF).
        /// </summary>
        public static void Test_Flash(Flash_Device device)
        {
            if (!USB.Connected)
            {
                DarkMessageBox.Show("USB is not connected", "Notice");
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;
            byte[] pattern = new byte[Constants.FLASH_SIZE];
            for (int i = 0; i != pattern.Length; i++)
                pattern[i] = (byte)(i ^ (i >> 8));
            string result;
            byte[] back = new byte[Constants.FLASH_SIZE];
            if (!WriteBlocks(0, Constants.FLASH_SIZE, device, pattern, false))
                result = "Write failed";
            else if (!GetFlash(0, ref back, Constants.FLASH_SIZE, device, false))
                result = "Read failed";
            else
            {
                int first = Enumerable.Range(0, pattern.Length).FirstOrDefault(i => pattern[i] != back[i], -1);
                result = first < 0 ? "OK" : string.Format("Mismatch at 0x{0:X4}: wrote {1:X2}, read {2:X2}", first, pattern[first], back[first]);
            }
            WriteBlocks(0, Constants.FLASH_SIZE, device, Enumerable.Repeat((byte)0xFF, Constants.FLASH_SIZE).ToArray(), false);
            Mouse.OverrideCursor = null;
            vm.status.Status_2 = device + ": " + result;
            DarkMessageBox.Show(result, "Test " + device);
        }

        /// <summary>
        /// Appends a timestamped line to factory.log in vm.logfile_path, opening it on first use.
        /// </summary>
        public static void Write_Log_file(string text)
        {
            if (factory_log == null)
            {
                Directory.CreateDirectory(vm.logfile_path);
                factory_log = new StreamWriter(Path.Combine(vm.logfile_path, "factory.log"), true);
            }
            factory_log.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}", DateTime.Now, text);
            factory_log.Flush();
        }

        public static void Close_Factory_Log()
        {
            if (factory_log != null)
                factory_log.Close();
            factory_log = null;
        }

        /// <summary>
        /// Opens the log file with the program the system has for it.
        /// </summary>
        public static void Open_Log(string folder, string name)
        {
            string path = Path.Combine(folder, name);
            if (!File.Exists(path))
            {
                DarkMessageBox.Show(path + " does not exist", "Notice");
                return;
            }
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}
