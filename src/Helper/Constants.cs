/*
 * Collects the fixed numbers the rest of the program shares: USB packet sizes and timeouts,
 * command bytes, device product IDs, the address map of the two flash devices, and limits for
 * gains, delays and equalizer values. Most members are const and compile into their callers. The
 * fields not marked const (the EQ arrays, the channel counts, Min_Q and PLOT_POINTS) are ordinary
 * statics that code elsewhere can change at run time.
 */
using System;

namespace MELSALIX.Helper
{
    public static class Constants
    {

        internal const double Sample_Rate = 48000;
        internal const string Line_Terminator = ";\r";
        internal const char Seperator = ',';
        internal const int image_offset = 70;
        /// <summary>
        /// EQ_Freq and EQ_Q are parallel seven-entry arrays, where index i pairs a frequency with
        /// its Q; for example, index 4 is 1000 with Q 1.4. Because they are public static arrays,
        /// any caller can change their elements for the whole program.
        /// </summary>
        public static double[] EQ_Freq = { 100, 200, 400, 600, 1000, 5000, 8000 };
        public static double[] EQ_Q = { 1.4, 1.4, 1.4, 1.4, 1.4, 1.4, 1.4 };

        /// <summary>
        /// Matches the number written into Firmware_name. The two are separate literals, so
        /// changing one does not change the other.
        /// </summary>
        public const int EXPECTED_FIRMWARE_VERSION = 100032;
        public const int OLDEST_FIRMWARE_VERSION = 100021;            // oldest version to warn about old firmware
        public const string Firmware_name = "firmware_#100032.dec";
        public const int STAGE_4_PID = 0x101;
        public const int STAGE_6_PID = 0x102;
        public const int BOOTLOADER_PID = 0x05;
        /// <summary>
        /// Shares the value 200 with PRIVONIX_6X6_PID, so a test against either constant matches
        /// the same devices.
        /// </summary>
        public const int PRIVONIX_NTT360_4_PID = 200;
        public const int PRIVONIX_6X6_PID = 200;
        public const int Fennevio_PID = 201;
        public const int PRIVONIX_NXP_6_PID = 202;
        public const int CLARION_XC_7420_PID = 300;
        public const int CLARION_XC_7520_PID = 301;
        public const int CLARION_XC660DSP_PID = 302;
        public const int ARC_PSM_PID = 20;              // 8 channel processor
        public const int ARC_PS8_PID = 12;              // 8 channel amp



        /// <summary>
        /// Holds the same value as USB_PACKET_SIZE below, but the two are independent constants.
        /// </summary>
        public const int PACKET_SIZE = 65;

        // location within NVRAM in which various images are found
        public const int DSP_HEX_LOCATION_1 = (0x0000);     // location within both flash chips
        /// <summary>
        /// The four DSP image slots sit 0x2000 (DSP_HEX_SIZE) apart, so slot n starts at n × 0x2000
        /// and the fourth ends at 0x8000, exactly FLASH_SIZE.
        /// </summary>
        public const int DSP_HEX_LOCATION_2 = 0x2000;
        public const int DSP_HEX_LOCATION_3 = 0x4000;
        public const int DSP_HEX_LOCATION_4 = 0x6000;
        public const int DSP_HEX_SIZE = 0x2000;
        public const int FLASH_SIZE = 0x8000;


        // location within remote SPI memory device
        public const int DSP_HEX_BOOT_LOCATION =(0x0000);   // DSP bootloader image
        /// <summary>
        /// 5632 is 0x1600, or 22 blocks of 256 bytes. Each settings slot below begins one such size
        /// after the previous one.
        /// </summary>
        public const int FLASH_SETTINGS_SIZE = (5632);      // must be 256 byte multiple

        /// <summary>
        /// The slots are contiguous: 0x2000 + 0x1600 = 0x3600, + 0x1600 = 0x4C00, + 0x1600 =
        /// 0x6200, and the fourth ends at 0x7800, where the product ID area starts. Growing
        /// FLASH_SETTINGS_SIZE therefore makes the slots overlap each other and that area.
        /// </summary>
        public const int FLASH_SETTINGS_LOCATION_1 = 0x2000;
        public const int FLASH_SETTINGS_LOCATION_2 = 0x3600;
        public const int FLASH_SETTINGS_LOCATION_3 = 0x4C00;
        public const int FLASH_SETTINGS_LOCATION_4 = 0x6200;
        public const UInt32 FLASH_PRODUCTID_LOCATION = 0x7800;
        public const int FLASH_ATTENUATION_LOCATION = 0x7880;      // add 128 to store friendly name

        /// <summary>
        /// Four 64-byte regions (FLASH_REMOTE_VOLUME_SIZE) spaced 0x40 apart, running from 0x78C0
        /// to 0x79BF, all below FLASH_SIZE.
        /// </summary>
        public const int FLASH_REMOTE_VOLUME_LOCATION_0 = 0x78c0;
        public const int FLASH_REMOTE_VOLUME_LOCATION_1 = 0x7900;
        public const int FLASH_REMOTE_VOLUME_LOCATION_2 = 0x7940;
        public const int FLASH_REMOTE_VOLUME_LOCATION_3 = 0x7980;

        public const int FLASH_REMOTE_VOLUME_SIZE = 64;
        public const uint CAPABILITIES_SIZE = 512;

        /// <summary>
        /// Some command bytes share a value. CMD_START_APP and CMD_MEMORY_BLOCK_INIT are both 0x13,
        /// and CMD_GET_MEMORY_BLOCK and CMD_Bytes_Verify are both 0x12, so the byte alone does not
        /// tell them apart.
        /// </summary>
        public const byte CMD_GET_MEMORY_BLOCK = 0x12;
        public const byte CMD_MEMORY_BLOCK_INIT = 0x13;
        public const byte CMD_SET_MEMORY_BLOCK = 0x14;
        public const byte CMD_RESET_DSP = 0x15;
        public const byte CMD_UPDATE_REMOTE_VOLUME = 0x16;
        public const byte CMD_SET_DEFAULT_IMAGE = 0x17;
        public const byte CMD_SET_REMOTE_IMAGE = 0x18;
        public const byte CMD_WRITE_PORT = 0x19;
        public const byte CMD_START_APP = 0x13;
        public const byte CMD_RESET = 0xdc;
        public const byte CMD_SET_SX1502 = 0xf8;
        public const byte CMD_SEND_CHECKSUM = 0xef;
        public const byte CMD_WRITE_ADDR_DATA_IC1_M = 0xf0;
        public const byte CMD_WRITE_ADDR_DATA_IC1 = 0xf1;
        public const byte CMD_WRITE_IC1 = 0xf2;
        public const byte CMD_SET_I2C = 0xf6;





        public const double Mixer_Min = -130;
        public const double Mixer_Control_Min = 0;
        internal const double Max_turn_on_delay = 40.0;
        internal const double Min_turn_on_delay = 3.00;
        internal const double Max_turn_off_delay = 65.0;
        internal const double Min_turn_off_delay = 0.1;
        internal const double Delay_Small_Change = 0.01;
        internal const int Delay_Offset = 1520;
        internal static int OUTPUT_CHANNELS = 6;
        internal static int INPUT_CHANNELS = 6;


        internal static double Min_Q = 0.05;
        internal static int PLOT_POINTS = 512;

        public const int USB_PACKET_SIZE = 65;
        public const int USB_WRITE_TIMEOUT = 3000;
        public const int USB_READ_TIMEOUT = 3000;

        public const byte CMD_REPORT_ID = 0x00;
        public const byte CMD_STATUS_R = 0x24;
        public const byte CMD_GLOBAL_W = 0x27;
        public const byte CMD_BT_READ = 0xA4;
        public const byte CMD_JMP_MAIN = 0xA7;
        public const byte CMD_UPDATE_BT_REMOTE = 0xA8;
        /// <summary>
        /// ACK_OK and CMD_ERASE_EE_SECTOR are both 0xA9, and CMD_SET_MIXER and CMD_SEND_INTS below
        /// are both 0xD5.
        /// </summary>
        public const byte ACK_OK = 0xA9;
        public const byte CMD_ERASE_EE_SECTOR = 0xA9;
        public const byte CMD_SET_EQ_RELATIVE = 0xAE;
        public const byte CMD_GET_MEMORY_BLOCK_EX = 0xB0;
        public const byte CMD_MUTE_ALL = 0xBA;
        public const byte CMD_SET_REMOTE_PW = 0xC0;
        public const byte CMD_OUTPUT_INVERT = 0xCE;
        public const byte CMD_SET_AM = 0xCF;
        public const byte CMD_SELECT_PROFILE = 0xD1;
        public const byte CMD_SET_DELAY = 0xD3;
        public const byte CMD_SET_MIXER = 0xD5;
        public const byte CMD_FILTER_TRANSPOSED_CHAN = 0xD8;
        public const byte CMD_SPDIF = 0xC2;

        public const byte CMD_ACK = 0xcc;
        public const byte CMD_START = 0xa5;
        public const byte CMD_SET_PEQ = 0xd4;
        public const byte CMD_SEND_INTS = 0xd5;
        public const byte CMD_OUTPUT_GAINS = 0xDB;

        public const byte CMD_JMP_BOOTLOADER = 0xDD;
        public const byte CMD_GET_VERSION = 0xDE;
        public const byte CMD_TEST_1 = 0xBE;


        public const byte CMD_GET_I2C_BLOCK = 0xF7;
        public const byte CMD_READ_METERS = 0xe3;       // retrieve the input levels
        public const byte CMD_CODEC_AOUT = 0xE7;        // set the class D gain
        public const byte CMD_CODEC_AIN = 0xE8;
        public const byte CMD_INPUT_INVERT = 0xed;        // set the polarity

        public const byte CMD_Erase_Address = 0x01;
        public const byte CMD_Bytes_Program = 0x11;
        public const byte CMD_Bytes_Verify = 0x12;


        //loudness
        internal const double Master_Gain_Max = 6.0;
        /// <summary>
        /// Master_Gain_Min of -60 matches the -60dB main gain that the notice in
        /// Storage_helper.DeserializeFromStream announces.
        /// </summary>
        internal const double Master_Gain_Min = -60.0;
        internal const double Output_Gain_Max = 12.0;
        internal const double Output_Gain_Min = -60.0;
        internal const double Input_Gain_Max = 12.0;
        internal const double Input_Gain_Min = -64.0;


    }
}
