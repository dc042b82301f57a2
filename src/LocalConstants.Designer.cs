namespace MELSALIX {
    internal class LocalConstants {
        
        internal const ushort HID_Unconfigured_ProductID = 1;
        
        internal const ushort ZentevoVendorID = 9119;
        
        internal const ushort bootloaderProductID = 5;
        
        internal const string _ALL_PASS = "All Pass    ";
        
        internal const string _6_DB = " 6 dB/Oct   ";
        
        internal const string _12_DB = "12 db/Oct   ";
        
        internal const string _18_DB = "18 dB/Oct   ";
        
        internal const string _24_DB = "24 dB/Oct   ";
        
        internal const string _30_DB = "30 dB/Oct   ";
        
        internal const string _36_DB = "36 dB/Oct   ";
        
        internal const string _42_DB = "42 dB/Oct   ";
        
        internal const string _48_DB = "48 dB/Oct   ";
        
        internal const string All_Pass_Image = "/image/AP-0.gif";
        
        internal const string HP_12_Image = "/image/HP_12H.gif";
        
        internal const string HP_24_Image = "/image/HP_24H.gif";
        
        internal const string HP_36_Image = "/image/HP_36H.gif";
        
        internal const string HP_48_Image = "/image/HP_48H.gif";
        
        internal const string LP_12_Image = "/image/LP_12L.gif";
        
        internal const string LP_24_Image = "/image/LP_24L.gif";
        
        internal const string LP_36_Image = "/image/LP_36L.gif";
        
        internal const string LP_48_Image = "/image/LP_48L.gif";
        
        internal const string Linkwitz = "Linkwitz Riley   ";
        
        internal const string Bessel = "Bessel           ";
        
        internal const string Butterworth = "Butterworth      ";
        
        internal const string Chebyshev_01 = "Chebyshev .01 dB ";
        
        internal const string Chebyshev_10 = "Chebyshev .10 dB ";
        
        internal const string Chebyshev_25 = "Chebyshev .25 dB ";
        
        internal const string Chebyshev_50 = "Chebyshev .50 dB ";
        
        internal const string Variable = "Variable Q       ";
        
        internal const bool USE_ACK = true;
        
        internal const int MaxDelay = 246;
        
        internal const string Dialog_Filter = "Arc settings files(*.psm)|*.psm|(Excel *.csv)|*.csv|All files(*.*)|*.*";
        
        internal const double Max_boost = 24D;
        
        internal const double Min_boost = -24D;
        
        internal const double MAX_MIXER_GAIN = 6D;
        
        internal const int Max_EQ_BANDS = 7;
        
        internal const string HEX_FILE = "E2Prom_1_9_EX_DAC.Hex";
        
        internal const int Input_Channels = 6;
        
        internal const string File_Extension = "PSM";
        
        internal const string Init_File_0 = "0_factory_arc_psm.psm";
        
        internal const string Init_File_1 = "1_factory_arc_psm.psm";
        
        internal const string Init_File_2 = "2_factory_arc_psm.psm";
        
        internal const string Init_File_3 = "3_factory_arc_psm.psm";
        
        internal const string Default_File_Name = "default.psm";
        
        internal const string Input_Sensitivity_0 = ".5 Volts";
        
        internal const string Input_Sensitivity_1 = "1 Volt";
        
        internal const string Input_Sensitivity_2 = "2 Volts";
        
        internal const string Input_Sensitivity_3 = "4 Volts";
    }
}
