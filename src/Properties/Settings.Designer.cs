//------------------------------------------------------------------------------
// The user settings of Properties/Settings.settings, in the form its generator writes.
//------------------------------------------------------------------------------

namespace MELSALIX.Properties {

    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Multiple_Meters_Open {
            get {
                return ((bool)(this["Multiple_Meters_Open"]));
            }
            set {
                this["Multiple_Meters_Open"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool Plot_Window_Open {
            get {
                return ((bool)(this["Plot_Window_Open"]));
            }
            set {
                this["Plot_Window_Open"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100,100")]
        public global::System.Windows.Point Plot_Window_Location {
            get {
                return ((global::System.Windows.Point)(this["Plot_Window_Location"]));
            }
            set {
                this["Plot_Window_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Last_Tabitem {
            get {
                return ((int)(this["Last_Tabitem"]));
            }
            set {
                this["Last_Tabitem"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Last_Profile {
            get {
                return ((int)(this["Last_Profile"]));
            }
            set {
                this["Last_Profile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string LastFile {
            get {
                return ((string)(this["LastFile"]));
            }
            set {
                this["LastFile"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public int New_Product_ID {
            get {
                return ((int)(this["New_Product_ID"]));
            }
            set {
                this["New_Product_ID"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("9119")]
        public int New_Vendor_ID {
            get {
                return ((int)(this["New_Vendor_ID"]));
            }
            set {
                this["New_Vendor_ID"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int Factory_count {
            get {
                return ((int)(this["Factory_count"]));
            }
            set {
                this["Factory_count"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300,250")]
        public global::System.Windows.Size Input_Meter_Size {
            get {
                return ((global::System.Windows.Size)(this["Input_Meter_Size"]));
            }
            set {
                this["Input_Meter_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100,100")]
        public global::System.Windows.Point Input_Meter_Location {
            get {
                return ((global::System.Windows.Point)(this["Input_Meter_Location"]));
            }
            set {
                this["Input_Meter_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300,250")]
        public global::System.Windows.Size Post_Mixer_Meter_Size {
            get {
                return ((global::System.Windows.Size)(this["Post_Mixer_Meter_Size"]));
            }
            set {
                this["Post_Mixer_Meter_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("420,100")]
        public global::System.Windows.Point Post_Mixer_Meter_Location {
            get {
                return ((global::System.Windows.Point)(this["Post_Mixer_Meter_Location"]));
            }
            set {
                this["Post_Mixer_Meter_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300,250")]
        public global::System.Windows.Size Post_EQ_Meter_Size {
            get {
                return ((global::System.Windows.Size)(this["Post_EQ_Meter_Size"]));
            }
            set {
                this["Post_EQ_Meter_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100,370")]
        public global::System.Windows.Point Post_EQ_Meter_Location {
            get {
                return ((global::System.Windows.Point)(this["Post_EQ_Meter_Location"]));
            }
            set {
                this["Post_EQ_Meter_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300,250")]
        public global::System.Windows.Size Output_Meter_Size {
            get {
                return ((global::System.Windows.Size)(this["Output_Meter_Size"]));
            }
            set {
                this["Output_Meter_Size"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("420,370")]
        public global::System.Windows.Point Output_Meter_Location {
            get {
                return ((global::System.Windows.Point)(this["Output_Meter_Location"]));
            }
            set {
                this["Output_Meter_Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Green")]
        public string Meter_level_0_brush {
            get {
                return ((string)(this["Meter_level_0_brush"]));
            }
            set {
                this["Meter_level_0_brush"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("YellowGreen")]
        public string Meter_level_1_brush {
            get {
                return ((string)(this["Meter_level_1_brush"]));
            }
            set {
                this["Meter_level_1_brush"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Yellow")]
        public string Meter_level_2_brush {
            get {
                return ((string)(this["Meter_level_2_brush"]));
            }
            set {
                this["Meter_level_2_brush"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Red")]
        public string Meter_level_3_brush {
            get {
                return ((string)(this["Meter_level_3_brush"]));
            }
            set {
                this["Meter_level_3_brush"] = value;
            }
        }
    }
}
