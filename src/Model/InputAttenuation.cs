using System;
using System.Linq;
using System.Text;
using MELSALIX.Helper;
using MELSALIX.ViewModel;

namespace MELSALIX.Model
{
    /// <summary>
    /// The 64-byte block at FLASH_ATTENUATION_LOCATION: [0..3] the input attenuation of profiles 1
    /// to 4, [4] the length of the unit's friendly name, [5..63] the name in ASCII.
    /// </summary>
    public class InputAttenuation : NotifyObjectBase
    {
        const int BLOCK_SIZE = 64;
        const int NAME_OFFSET = 5;
        MainViewModel vm;

        public InputAttenuation(MainViewModel _vm)
        {
            vm = _vm;
        }

        /// <summary>
        /// Index of the input sensitivity (LocalConstants.Input_Sensitivity_0..3).
        /// </summary>
        public int Attenuation { get; set; }

        byte[] Read_Block()
        {
            byte[] block = new byte[BLOCK_SIZE];
            if (!Utils.GetFlash(Constants.FLASH_ATTENUATION_LOCATION, ref block, BLOCK_SIZE, Utils.Flash_Device.EE_DEVICE_0, false))
                return null;
            return block;
        }

        /// <summary>
        /// Reads the friendly name and the current profile's attenuation; without a readable block
        /// (or a stored name) the current ones are given back.
        /// </summary>
        public void Get_Name_Attenuation(out string name, out int attenuation)
        {
            name = vm.product_selector.Friendly_Name;
            byte[] block = Read_Block();
            if (block != null)
            {
                int profile = vm.storage_helper.Current_Profile;
                if (block[profile] != 0xFF)
                    Attenuation = block[profile];
                if (block[4] > 0 && block[4] <= BLOCK_SIZE - NAME_OFFSET)
                    name = Encoding.ASCII.GetString(block, NAME_OFFSET, block[4]);
            }
            attenuation = Attenuation;
        }

        /// <summary>
        /// Stores the friendly name and the attenuation of the profile being saved.
        /// </summary>
        public void Set_Name_Attenuation(int profile, string name)
        {
            byte[] block = Read_Block() ?? Enumerable.Repeat((byte)0xFF, BLOCK_SIZE).ToArray();
            block[profile] = (byte)Attenuation;
            byte[] text = Encoding.ASCII.GetBytes(name ?? "");
            int length = Math.Min(text.Length, BLOCK_SIZE - NAME_OFFSET);
            block[4] = (byte)length;
            Array.Copy(text, 0, block, NAME_OFFSET, length);
            Utils.WriteBlocks(Constants.FLASH_ATTENUATION_LOCATION, BLOCK_SIZE, Utils.Flash_Device.EE_DEVICE_0, block, false);
        }
    }
}
