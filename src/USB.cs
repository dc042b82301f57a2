// *****************************************************************
// * Version 2.0; 8/13/2014
// *****************************************************************

using System.Windows;
using System;

namespace MELSALIX
{
    using HidSharp;
    using Helper;
    using System.Collections.Generic;
    using System.Linq;
    using System.Timers;
    using System.Windows.Forms;

    // ***********************************************************************
    // **********************  Top level class  ******************************
    // ***********************************************************************

    /// <summary>
    /// USB class handles the exchange of packets with a 8-bit microcontroller
    /// </summary>
    internal static class USB
    {
        internal enum Errors { OK, Timed_out, Not_connected, Unexpected, unknown_error, checksum_error };

        internal static ViewModel.MainViewModel vm;

        internal static int count;

        /// <summary>
        /// Returns bool indicating whether there is a connection to Arc device
        /// </summary>
        static internal bool Connected
        {
            // note that this property is not only set by boolean
            // but also checks the HID stream
            get
            {
                // Expired forces a disconnected state even while a stream is still held open.
                if (vm.product_selector.Hid_Stream == null || Expired) return false;
                return true;
            }
        }
        /// <summary>
        /// Used to find connect to a specific product device and configure properties
        /// </summary>
        /// <param name="find_unconfigured"></param>
        /// <returns></returns>
        static internal int Find_Product_Id(bool find_unconfigured = false)
        {
            // Timer is stopped while the product list is rebuilt, so its handler never sees a
            // half-filled list; every exit path below restarts it.
            vm.timer.Stop();
            count = 0;
            List<HidDevice> devices;

            devices = Check_Devices(LocalConstants.ZentevoVendorID);
            // Check_Devices can return null, which would throw here before the Count test.
            if (devices.Count == 0)
            {
                vm.timer.Start();
                return -1;
            }
            HidStream stream = null;

            int pid = 0;

            if (devices != null)
            {
                vm.product_selector.Clear_Products();
                // Only the first matching device is tried; pid is always 0, so further devices are
                // ignored.
                if (devices[pid].TryOpen(out stream))
                {
                    // count++ passes 0 and leaves count at 1.
                    vm.product_selector.AddProduct(devices[0].ProductID, count++, stream, devices[0], vm.product_selector.Friendly_Name);
                    vm.timer.Start();
                    return devices[pid].ProductID;
                }
            }
            vm.timer.Start();
            return -1;
        }

        /// <summary>
        /// Loader used to enumerate HID devices
        /// </summary>
        static HidDeviceLoader loader = new HidDeviceLoader();
        /// <summary>
        /// Used to Check for USB devices with specified Vendor id.
        /// Creates collection of found devices
        /// </summary>
        /// <param name="VendorID"></param>
        /// <returns></returns>
        static internal List<HidDevice> Check_Devices(int VendorID = LocalConstants.ZentevoVendorID)
        {
            List<HidDevice> collector = new List<HidDevice>();
            HidDevice[] devices = loader.GetDevices().ToArray();
            // ToArray never yields null, so this branch does not fire in practice.
            if (devices == null) return null;
            // enumerates all devices found searching for all devices with a identifiable product id
            foreach (HidDevice device in devices)
            {
                if (device.VendorID == VendorID)
                {
                    collector.Add(device);
                }
            }
            return collector;
        }

        static internal int usb_connected_device = 0;
        static internal bool Expired = false;

        /// <summary>
        /// Find any device 
        /// </summary>
        /// <param name="devices"></param>
        static internal int Find_Any(List<HidDevice> devices)
        {
            // Every device that opens is added; devices that fail TryOpen are skipped silently.
            vm.product_selector.Clear_Products();
            HidStream stream = null;
            count = 0;
            foreach (HidDevice device in devices)
            {
                if (device.TryOpen(out stream))
                {
                    // Post-increment passes the old count as the index while the name uses the new
                    // one, so index 0 is named "Init1".
                    vm.product_selector.AddProduct(device.ProductID, count
                        ++, stream, device, "Init" + (count).ToString());
                }
            }

            // Throws on an empty list. The returned id is from devices[0] even if that device
            // failed to open.
            return devices[0].ProductID;
        }
        /// <summary>
        /// Used to find the first feasible device we can enumerate and grab the hid
        /// stream for operations.
        /// </summary>
        /// <param name="devices"></param>
        static internal int Find_First2(List<HidDevice> devices)
        {
            vm.product_selector.Clear_Products();
            int retCode = -1;
            HidStream stream = null;
            count = 0;
            foreach (HidDevice device in devices)
            {
                if (device.TryOpen(out stream))
                {
                    int product_id = device.ProductID;
                    // Only product ids -1, 1, 5 and 20 are kept; any other opened device is
                    // skipped and its stream closed.
                    if (product_id != -1 && product_id != LocalConstants.HID_Unconfigured_ProductID &&
                        product_id != LocalConstants.bootloaderProductID && product_id != Constants.ARC_PSM_PID)
                    {
                        stream.Close();
                        continue;
                    }
                    // Index is count before the increment, name is after: first device is index 0,
                    // "Amp #1".
                    vm.product_selector.AddProduct(device.ProductID, count++, stream, device, "Amp #" + (count).ToString());
                }
            }
            if (count > 0)
            {
                vm.product_selector.OnPropertyChanged("ProductList");
                vm.product_selector.OnPropertyChanged("Selection_Int");
                vm.product_selector.SetProperties();

                // Returns the id of the selected product, the first device that was kept.
                retCode = vm.product_selector.PID;
            }
            else
            {
                // With no usable device a placeholder with id -1 and a null stream is added, so
                // Connected reports false.
                vm.product_selector.AddProduct(-1, 0, null, null, "Simulated");
            }
            return retCode;
        }
        /// <summary>
        /// Check if matching product id exists with passed parameters
        /// </summary>
        /// <param name="VendorID"></param>
        /// <param name="ProductID"></param>
        /// <returns></returns>
        static internal bool Find_PID(int VendorID, int ProductID)
        {
            // Enumerates all HID devices each call; use the VendorID overload when only presence
            // by vendor matters.
            HidDevice[] devices = loader.GetDevices().ToArray();
            // enumerates all devices found searching for all devices with a identifiable product id
            foreach (HidDevice device in devices)
            {
                if ((device.ProductID == ProductID) && (device.VendorID == VendorID))
                {
                    return true;
                }
            }
            return false;
        }

        static internal int Find_PID(int VendorID)
        {
            HidDevice[] devices = loader.GetDevices().ToArray();
            // enumerates all devices found searching for all devices with a identifiable product id
            foreach (HidDevice device in devices)
            {
                if (device.VendorID == VendorID)
                {
                    return device.ProductID;
                }
            }
            // 0 means no device with this vendor id; the first match wins when several are
            // present.
            return 0;
        }

        static internal bool Get_ID(out int vendorID, out int productID)
        {
            vendorID = 0;
            productID = 0;

            byte[] array = new byte[64];
            // get flash memory at 7800
            Utils.GetFlash(Constants.FLASH_PRODUCTID_LOCATION, ref array, 64, Utils.Flash_Device.EE_DEVICE_0, false);
            productID = array[0] << 8;
            productID = productID + array[1];
            vendorID = array[2] << 8;
            vendorID = vendorID + array[3];
            // Always returns true; a failed read leaves whatever the buffer holds, so zeros give
            // ids of 0.
            return true;
        }

        static internal void Close()
        {
            if (vm.product_selector.Hid_Stream != null)
            {
                vm.product_selector.Hid_Stream.Close();
                // Only the device is cleared; Hid_Stream keeps the closed stream, so Connected can
                // still return true afterwards.
                vm.product_selector.Hid_Device = null;
            }
        }

        // Write 65 bytes
        // Returns true if we were able to write to the array to the 
        // hid stream.
        internal static bool Write(ref byte[] array)
        {
            if (!Connected) return false;
            try
            {
                vm.product_selector.Hid_Stream.Write(array);
                vm.packets.Log("W", array);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        // Read 65 bytes
        static internal byte[] Read()
        {
            if (!Connected) return null;
            try
            {
                byte[] buffer = vm.product_selector.Hid_Stream.Read();
                vm.packets.Log("R", buffer);
                return buffer;
            }
            catch
            {
                return null;
            }
        }

        static internal Errors GetAck2(out byte error_code)
        {
            error_code = 0xff;
            if (!Connected) return Errors.Not_connected;
            Errors retCode = Errors.OK;
            try
            {
                byte[] array = Read();
                // Read returns null on timeout as well as on any other failure.
                if (array == null)
                    return Errors.Timed_out;

                // Bytes 3-4 are little-endian; only the low byte survives the cast into
                // error_code.
                int checksum = array[3] + (array[4] << 8);
                error_code = (byte)checksum;

                // 0xCC in byte 1 marks an acknowledgement; any other reply is Unexpected but still
                // fills error_code.
                if (array[1] != Constants.CMD_ACK)
                    return Errors.Unexpected;
                return Errors.OK;
            }
            catch (Exception ex)
            {
                // Timeouts are told apart by matching the exception message text, so a changed or
                // localized message counts as unknown_error.
                if (ex.Message == "Operation timed out.")
                    retCode = Errors.Timed_out;
                else
                    retCode = Errors.unknown_error;
            }
            return retCode;
        }

        // Get a 2 byte acknowledgement
        static internal Errors GetAck()
        {
            if (!Connected) return Errors.Not_connected;
            Errors retCode = Errors.OK;
            try
            {
                byte[] array = Read();
                // Read returns null on timeout as well as on any other failure, so both report
                // Timed_out.
                if (array == null)
                    return Errors.Timed_out;
                // Checksum is computed but not checked; any non-null reply counts as OK.
                int checksum = array[3] + (array[4] << 8);
                return Errors.OK;
            }
            catch (Exception ex)
            {
                if (ex.Message == "Operation timed out.")
                    retCode = Errors.Timed_out;
                else
                    retCode = Errors.unknown_error;
            }
            return retCode;
        }

        // Sends a 2 byte ack packet '\xa5','\xcc' - no response
        static internal bool SendAck()
        {
            if (!Connected) return false;
            try
            {
                // Byte 0 is the HID report id; payload A5 CC follows in bytes 1-2, and the other
                // 62 bytes stay zero.
                byte[] array = Utils.New_Report(Constants.CMD_ACK);
                return Write(ref array);
            }
            catch
            {
                return false;
            }
        }
    }
}
