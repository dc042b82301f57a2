/*
 * Holds the parametric EQ settings for two channels of a device, with up to seven bands per
 * channel, each band having a center frequency, a boost and a Q. Every change is pushed to the
 * device as biquad coefficients. Each band property setter clamps its value, stores it in the
 * shared freq, boost and q arrays, raises a change notification and calls Send, which turns the
 * band into five coefficients through CalcCoef and writes them at that band's address.
 * Set_Addresses must fill the address table before any send reaches its proper slot. While Linked
 * is true, every channel 1 setter also copies its value into the matching channel 2 property. The
 * Serialize property saves and restores all values as one comma-separated record, and Update
 * resends every band.
 */
using MELSALIX.Helper;
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using MELSALIX.ViewModel;

namespace MELSALIX.Model
{
    /// <summary>
    /// Extends NotifyObjectBase so bound controls refresh through OnPropertyChanged. The property
    /// names passed to it are literal strings and must match the property names exactly, for
    /// example "Boost_CH1_B3".
    /// </summary>
    public class PEQ_2_x_7 : NotifyObjectBase
    {
        /// <summary>
        /// Gives access to product_selector, which GridEnabled, GridLength_Band_7,
        /// Channel_Six_Enabled and EQ_Tab_Name read. Of these, only GridLength_Band_7 checks
        /// product_selector for null.
        /// </summary>
        internal MainViewModel vm;
        /// <summary>
        /// Backing field for Linked. Set_serialize writes it directly, so loading a linked record
        /// does not copy channel 1 into channel 2.
        /// </summary>
        bool _linked = false;
        /// <summary>
        /// Device address of each band's five coefficient words, indexed [channel, band]. Every
        /// entry is 0 until Set_Addresses runs.
        /// </summary>
        int[,] address = new int[2, LocalConstants.Max_EQ_BANDS];        
        /// <summary>
        /// Band gain in dB, indexed [channel, band] with channel 0 for CH1 and 1 for CH2. It starts
        /// at 0, which CalcCoef treats as a flat pass-through.
        /// </summary>
        internal double[,] boost = new double[2, LocalConstants.Max_EQ_BANDS];
        /// <summary>
        /// Center frequency in Hz per [channel, band]. The setters keep it between 20 and 20000,
        /// but Set_serialize stores parsed values without that clamp.
        /// </summary>
        internal double[,] freq = new double[2, LocalConstants.Max_EQ_BANDS];
        /// <summary>
        /// Filter Q per [channel, band]. The setters keep it between Constants.Min_Q and 24.0, and
        /// Set_serialize again bypasses that range.
        /// </summary>
        internal double[,] q = new double[2, LocalConstants.Max_EQ_BANDS];

        /// <summary>
        /// Seeds every band of both channels with the default frequency and Q from
        /// Constants.EQ_Freq and Constants.EQ_Q, which therefore need at least Max_EQ_BANDS entries
        /// each. Boost stays at 0, and nothing is sent to the device here.
        /// </summary>
        public PEQ_2_x_7(MainViewModel _vm)
        {
            vm = _vm;
            Name = "PEQ";

            // set default slider values : upper band frequences are higher
            for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                for (int j = 0; j != 2; j++)
                {
                    freq[j, i] = Constants.EQ_Freq[i];
                    q[j, i] = Constants.EQ_Q[i];
                }
            }
        }

        /// <summary>
        /// Pushes the current coefficients of every band of both channels to the device, one Send
        /// per band and channel. It then tells the view to re-evaluate whether the seventh band
        /// column is shown. Set_serialize calls it once loading is done.
        /// </summary>
        internal void Update()
        {
            // The arrays are recreated only when boost is null. Recreating them resets every value
            // to 0, so freq and q are reset along with boost.
            if (boost == null)
            {
                boost = new double[2, LocalConstants.Max_EQ_BANDS];
                freq = new double[2, LocalConstants.Max_EQ_BANDS];
                q = new double[2, LocalConstants.Max_EQ_BANDS];
            }

            for( var i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                Send(0, i);
                Send(1, i);
            }
            OnPropertyChanged("GridLength_Band_7");
        }

        /// <summary>
        /// Set to "PEQ" by the constructor and used here only as the first column of Header.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Builds the column-name line in the same field order that Get_serialize writes: all
        /// channel 1 bands as Freq, Gain, Q triples, then all channel 2 bands, then Linked. For
        /// channel 1 band 1 the names are CH1_Freq_B1, CH1_Gain_B1 and CH1_Q_B1. The first column
        /// is "#" followed by Name, so with the constructor default it reads "#PEQ".
        /// </summary>
        public string Header
        {
            get
            {
                string header = "#" + Name + ",";

                for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
                {
                    header += String.Format("CH1_Freq_B{0}{1}", i + 1, ',');
                    header += String.Format("CH1_Gain_B{0}{1}", i + 1, ',');
                    header += String.Format("CH1_Q_B{0}{1}", i + 1, ',');
                }

                for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
                {
                    header += String.Format("CH2_Freq_B{0}{1}", i + 1, ',');
                    header += String.Format("CH2_Gain_B{0}{1}", i + 1, ',');
                    header += String.Format("CH2_Q_B{0}{1}", i + 1, ',');
                }

                header += "Linked,";

                header += Constants.Line_Terminator;

                return header;
            }
        }
        /// <summary>
        /// Produces one record: the tag PEQ_2_x_7, three fields per band for channel 1 then channel
        /// 2, the Linked flag, a trailing comma and Constants.Line_Terminator. If Max_EQ_BANDS is
        /// 7, that is 1 + 21 + 21 + 1 = 44 fields before the terminator.
        /// </summary>
        private string Get_serialize()
        {
            string serializeStr = "PEQ_2_x_7,";

            for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                // Frequency is written with one decimal and gain and Q with two, so a
                // save-and-load cycle rounds values, for example a Q of 1.4142 becomes 1.41.
                // Numbers are written and parsed in the invariant culture, so the decimal point
                // never becomes a comma, the field separator.
                serializeStr += String.Format(CultureInfo.InvariantCulture, "{0:f1}{1}", freq[0, i], ',');
                serializeStr += String.Format(CultureInfo.InvariantCulture, "{0:f2}{1}", boost[0, i], ',');
                serializeStr += String.Format(CultureInfo.InvariantCulture, "{0:f2}{1}", q[0, i], ',');
            }

            for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                serializeStr += String.Format(CultureInfo.InvariantCulture, "{0:f1}{1}", freq[1, i], ',');
                serializeStr += String.Format(CultureInfo.InvariantCulture, "{0:f2}{1}", boost[1, i], ',');
                serializeStr += String.Format(CultureInfo.InvariantCulture, "{0:f2}{1}", q[1, i], ',');
            }

            // bool.ToString writes True or False, and Boolean.Parse in Set_serialize reads that
            // back. No culture is needed for this field.
            serializeStr += String.Format("{0}{1}", _linked.ToString(), ',');

            serializeStr += Constants.Line_Terminator;

            return serializeStr;
        }
        /// <summary>
        /// Reads a record in the layout Get_serialize writes, using a running index over the split
        /// fields. Values go straight into the arrays, skipping the setters' clamping and linking,
        /// and nothing reaches the device until Update at the end. A wrong tag throws before
        /// anything changes. Too few fields raise an index exception and an unparsable number
        /// raises a FormatException, each leaving the arrays partly overwritten.
        /// </summary>
        private void Set_serialize(string input)
        {
            // A null value is ignored, and all current settings are kept.
            if (input == null)
                return;

            // Text after the final comma, which is the Line_Terminator, becomes one extra element
            // that is never read.
            string[] utilArr = input.Split(',');

            // The first field must be exactly the tag Get_serialize writes. Any other leading
            // field raises an exception before any value is touched.
            if (utilArr[0] != "PEQ_2_x_7")
                throw new Exception("Invalid Format for PEQ_2_x_7");

            int utilArr_idx = 1; // skip config name in array

            for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                // Fields are read in the order they were written, frequency then gain then Q, so
                // the index advances by three per band.
                freq[0, i] = Double.Parse(utilArr[utilArr_idx++], CultureInfo.InvariantCulture);
                boost[0, i] = Double.Parse(utilArr[utilArr_idx++], CultureInfo.InvariantCulture);
                q[0, i] = Double.Parse(utilArr[utilArr_idx++], CultureInfo.InvariantCulture);

                // Notifications are raised per band so bound sliders show the loaded values. The
                // device itself is only updated by the Update call at the end.
                OnPropertyChanged("Freq_CH1_B" + (i + 1));
                OnPropertyChanged("Boost_CH1_B" + (i + 1));
                OnPropertyChanged("Q_CH1_B" + (i + 1));
            }

            for (int i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                freq[1, i] = Double.Parse(utilArr[utilArr_idx++], CultureInfo.InvariantCulture);
                boost[1, i] = Double.Parse(utilArr[utilArr_idx++], CultureInfo.InvariantCulture);
                q[1, i] = Double.Parse(utilArr[utilArr_idx++], CultureInfo.InvariantCulture);

                OnPropertyChanged("Freq_CH2_B" + (i + 1));
                OnPropertyChanged("Boost_CH2_B" + (i + 1));
                OnPropertyChanged("Q_CH2_B" + (i + 1));
            }

            // At this point utilArr_idx points just past the last channel 2 Q field, which is
            // where the Linked flag sits.
            _linked = Boolean.Parse(utilArr[utilArr_idx]);
            OnPropertyChanged("Linked");
            // GridEnabled depends on _linked, so it is announced again together with Linked.
            OnPropertyChanged("GridEnabled");

            OnPropertyChanged("GridLength_Band_7");

            // Sends every band once all values are in place, so the device receives the loaded
            // settings in one pass.
            Update();
        }
        /// <summary>
        /// Exposes saving and loading as one string property. Reading it builds the record;
        /// assigning it parses the record and resends every band.
        /// </summary>
        public string Serialize
        {
            get
            {
                return Get_serialize();
            }
            set
            {
                Set_serialize(value);
            }
        }

        /// <summary>
        /// Lays out the address table so each band occupies five consecutive words, matching the
        /// five coefficients Send writes. Band i of a channel therefore starts at that channel's
        /// start address plus 5 × i; for example, a channel 1 start of 100 puts band 3 (i = 2) at
        /// 110. The method also records start_channel in Channel. It must run before the first
        /// Send, because until then every entry is 0.
        /// </summary>
        internal void Set_Addresses(int ch1_start_address, int ch2_start_address, int start_channel)
        {
            // The table is recreated only if it is missing. An existing table is overwritten entry
            // by entry in the loop below.
            if (address == null)
                address = new int[2, LocalConstants.Max_EQ_BANDS];

            // configure where this EQ PEQ is centered on the global map of channels
            this.Channel = start_channel;

            for (var i = 0; i != LocalConstants.Max_EQ_BANDS; i++)
            {
                address[0, i] = ch1_start_address + i * 5;
                address[1, i] = ch2_start_address + i * 5;
            }
        }
        /// <summary>
        /// Setting this to true copies every channel 1 band into channel 2 through the channel 2
        /// setters, so each of the 21 assignments clamps and sends its band separately. Setting it
        /// to false leaves both channels as they are. While it stays true, the channel 1 setters
        /// keep the copy current.
        /// </summary>
        public bool Linked
        {
            get { return _linked; }
            set
            {
                _linked = value;

                OnPropertyChanged("Linked");
                OnPropertyChanged("GridEnabled");

                // The copy happens only when linking is turned on. Channel 2 values are
                // overwritten, not merged.
                if (value)
                {
                    Boost_CH2_B1 = Boost_CH1_B1;
                    Boost_CH2_B2 = Boost_CH1_B2;
                    Boost_CH2_B3 = Boost_CH1_B3;
                    Boost_CH2_B4 = Boost_CH1_B4;
                    Boost_CH2_B5 = Boost_CH1_B5;
                    Boost_CH2_B6 = Boost_CH1_B6;
                    Boost_CH2_B7 = Boost_CH1_B7;

                    Freq_CH2_B1 = Freq_CH1_B1;
                    Freq_CH2_B2 = Freq_CH1_B2;
                    Freq_CH2_B3 = Freq_CH1_B3;
                    Freq_CH2_B4 = Freq_CH1_B4;
                    Freq_CH2_B5 = Freq_CH1_B5;
                    Freq_CH2_B6 = Freq_CH1_B6;
                    Freq_CH2_B7 = Freq_CH1_B7;

                    Q_CH2_B1 = Q_CH1_B1;
                    Q_CH2_B2 = Q_CH1_B2;
                    Q_CH2_B3 = Q_CH1_B3;
                    Q_CH2_B4 = Q_CH1_B4;
                    Q_CH2_B5 = Q_CH1_B5;
                    Q_CH2_B6 = Q_CH1_B6;
                    Q_CH2_B7 = Q_CH1_B7;
                }
            }
        }
        public bool GridEnabled
        {
            // 3 or 4 device doesn't include PEQ. 
            // 6X6 only enabled if not linked
            get
            {
                // Products with fewer than 6 output channels always get false. Otherwise the
                // result is the inverse of _linked.
                if (vm.product_selector.Output_Channels < 6)
                    return false;
                else
                    return !_linked;
            }
        }

        /// <summary>
        /// Gives the width of the seventh band column. Zero width hides it when no product is
        /// selected or the product has at most 6 PEQ bands; one star share shows it otherwise.
        /// Update and Set_serialize raise its change notification.
        /// </summary>
        public System.Windows.GridLength GridLength_Band_7
        {
            get
            {
                if (vm.product_selector == null)
                    return new System.Windows.GridLength(0);

                if (vm.product_selector.Max_PEQ_Bands <= 6)
                    return new System.Windows.GridLength(0);
                else
                    return new System.Windows.GridLength(1,GridUnitType.Star);
            }
        }

        // 4 or 6 channel configuration, won't change while app is active
        public int Channel { get; set; }

        // used for # of 2x7 peq configurations on 4 channels
        public bool Channel_Six_Enabled
        {
            // Returns false only when Channel is 4 and the product does not have exactly 6 output
            // channels; any other Channel value gives true. For example, Channel 4 with 4 outputs
            // gives false, while Channel 4 with 6 outputs gives true.
            get
            {
                if (Channel == 4)
                {
                    if (vm.product_selector.Output_Channels != 6)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                    return true;
            }
        }

        public string EQ_Tab_Name
        {
            get
            {
                // Any output count other than exactly 6 gets the single-channel label.
                if (vm.product_selector.Output_Channels != 6)
                    return "CH5 PEQ";
                else
                    return "CH5-CH6 PEQ";
            }
        }
        /// <summary>
        /// Formatted for display with a leading plus sign, so a Max_boost of 12 would read "+12".
        /// EQ_Min_Boost returns the raw number instead.
        /// </summary>
        public string EQ_Max_Boost
        {
            get
            {
                return String.Format("+{0}", LocalConstants.Max_boost);
            }
        }

        public double EQ_Min_Boost
        {
            get
            {
                return LocalConstants.Min_boost;
            }
        }

        #region Boost
        /// <summary>
        /// Each boost setter clamps the value to Min_boost..Max_boost, stores it, notifies and
        /// sends the band, then copies it to channel 2 when linked. The copy reads back through the
        /// getter, so channel 2 receives the clamped value. A linked change therefore causes two
        /// Sends for one band.
        /// </summary>
        public double Boost_CH1_B1
        {
            get
            {
                // Only this getter recreates missing arrays; every other property indexes the
                // arrays directly.
                if (boost == null)
                {
                    boost = new double[2, LocalConstants.Max_EQ_BANDS];
                    freq = new double[2, LocalConstants.Max_EQ_BANDS];
                    q = new double[2, LocalConstants.Max_EQ_BANDS];
                }
                return boost[0, 0];
            }
            set
            {
                // A value outside the range is pinned to the nearest limit, not rejected.
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 0] = value;
                OnPropertyChanged("Boost_CH1_B1");

                // The device is written on every assignment, even when the value has not changed.
                Send(0, 0);

                if (Linked)
                {
                    Boost_CH2_B1 = Boost_CH1_B1;
                }
            }
        }

        /// <summary>
        /// Follows the same clamp, store, notify, send and link steps as Boost_CH1_B1, applied to
        /// band 2.
        /// </summary>
        public double Boost_CH1_B2
        {
            get
            {
                return boost[0, 1];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 1] = value;
                OnPropertyChanged("Boost_CH1_B2");

                Send(0, 1);

                if (Linked)
                {
                    Boost_CH2_B2 = Boost_CH1_B2;
                }
            }
        }
        public double Boost_CH1_B3
        {
            get
            {
                return boost[0, 2];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 2] = value;
                OnPropertyChanged("Boost_CH1_B3");

                Send(0, 2);

                if (Linked)
                {
                    Boost_CH2_B3 = Boost_CH1_B3;
                }
            }
        }
        public double Boost_CH1_B4
        {
            get
            {
                return boost[0, 3];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 3] = value;
                OnPropertyChanged("Boost_CH1_B4");

                Send(0, 3);

                if (Linked)
                {
                    Boost_CH2_B4 = Boost_CH1_B4;
                }
            }
        }
        public double Boost_CH1_B5
        {
            get
            {
                return boost[0, 4];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 4] = value;
                OnPropertyChanged("Boost_CH1_B5");

                Send(0, 4);

                if (Linked)
                {
                    Boost_CH2_B5 = Boost_CH1_B5;
                }
            }
        }
        public double Boost_CH1_B6
        {
            get
            {
                return boost[0, 5];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 5] = value;
                OnPropertyChanged("Boost_CH1_B6");

                Send(0, 5);

                if (Linked)
                {
                    Boost_CH2_B6 = Boost_CH1_B6;
                }
            }
        }
        public double Boost_CH1_B7
        {
            get
            {
                return boost[0, 6];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[0, 6] = value;
                OnPropertyChanged("Boost_CH1_B7");

                Send(0, 6);

                if (Linked)
                {
                    Boost_CH2_B7 = Boost_CH1_B7;
                }
            }
        }
        #endregion Boost

        #region Freq
        /// <summary>
        /// Frequency setters clamp to 20..20000 Hz, so 5 becomes 20 and 25000 becomes 20000. The
        /// band is then sent and, if linked, mirrored to channel 2.
        /// </summary>
        public double Freq_CH1_B1
        {
            get
            {
                return freq[0, 0];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0, 0] = value;
                OnPropertyChanged("Freq_CH1_B1");

                Send(0, 0);

                if (Linked)
                {
                    Freq_CH2_B1 = Freq_CH1_B1;
                }
            }
        }
        public double Freq_CH1_B2
        {
            get
            {
                return freq[0, 1];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0,  1] = value;
                OnPropertyChanged("Freq_CH1_B2");

                Send(0, 1);

                if (Linked)
                {
                    Freq_CH2_B2 = Freq_CH1_B2;
                }
            }
        }
        public double Freq_CH1_B3
        {
            get
            {
                return freq[0,  2];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0,  2] = value;
                OnPropertyChanged("Freq_CH1_B3");

                Send(0, 2);

                if (Linked)
                {
                    Freq_CH2_B3 = Freq_CH1_B3;
                }
            }
        }
        public double Freq_CH1_B4
        {
            get
            {
                return freq[0,  3];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0,  3] = value;
                OnPropertyChanged("Freq_CH1_B4");

                Send(0, 3);

                if (Linked)
                {
                    Freq_CH2_B4 = Freq_CH1_B4;
                }
            }
        }
        public double Freq_CH1_B5
        {
            get
            {
                return freq[0,  4];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0,  4] = value;
                OnPropertyChanged("Freq_CH1_B5");

                Send(0, 4);

                if (Linked)
                {
                    Freq_CH2_B5 = Freq_CH1_B5;
                }
            }
        }
        public double Freq_CH1_B6
        {
            get
            {
                return freq[0,  5];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0,  5] = value;
                OnPropertyChanged("Freq_CH1_B6");

                Send(0, 5);

                if (Linked)
                {
                    Freq_CH2_B6 = Freq_CH1_B6;
                }
            }
        }
        public double Freq_CH1_B7
        {
            get
            {
                return freq[0,  6];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[0,  6] = value;
                OnPropertyChanged("Freq_CH1_B7");

                Send(0, 6);

                if (Linked)
                {
                    Freq_CH2_B7 = Freq_CH1_B7;
                }
            }
        }
        #endregion Freq

        #region Q
        /// <summary>
        /// Q setters clamp to Constants.Min_Q..24.0 before sending. CalcCoef halves Q internally,
        /// so a stored 24.0 gives beta = sin(omega) / 24.
        /// </summary>
        public double Q_CH1_B1
        {
            get
            {
                return q[0, 0];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                this.q[0, 0] = value;
                OnPropertyChanged("Q_CH1_B1");

                Send(0, 0);

                if (Linked)
                {
                    Q_CH2_B1 = Q_CH1_B1;
                }
            }
        }
        public double Q_CH1_B2
        {
            get
            {
                return q[0, 1];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                q[0, 1] = value;
                OnPropertyChanged("Q_CH1_B2");

                Send(0, 1);

                if (Linked)
                {
                    Q_CH2_B2 = Q_CH1_B2;
                }
            }
        }     
        public double Q_CH1_B3
        {
            get
            {
                return q[0, 2];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                q[0, 2] = value;
                OnPropertyChanged("Q_CH1_B3");

                Send(0, 2);

                if (Linked)
                {
                    Q_CH2_B3 = Q_CH1_B3;
                }
            }
        }
        public double Q_CH1_B4
        {
            get
            {
                return q[0, 3];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                q[0, 3] = value;
                OnPropertyChanged("Q_CH1_B4");

                Send(0, 3);

                if (Linked)
                {
                    Q_CH2_B4 = Q_CH1_B4;
                }
            }
        }
        public double Q_CH1_B5
        {
            get
            {
                return q[0, 4];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                q[0, 4] = value;
                OnPropertyChanged("Q_CH1_B5");

                Send(0, 4);

                if (Linked)
                {
                    Q_CH2_B5 = Q_CH1_B5;
                }
            }
        }
        public double Q_CH1_B6
        {
            get
            {
                return q[0, 5];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                q[0, 5] = value;
                OnPropertyChanged("Q_CH1_B6");

                Send(0, 5);

                if (Linked)
                {
                    Q_CH2_B6 = Q_CH1_B6;
                }
            }
        }
        public double Q_CH1_B7
        {
            get
            {
                return q[0, 6];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);

                q[0, 6] = value;
                OnPropertyChanged("Q_CH1_B7");

                Send(0, 6);

                if (Linked)
                {
                    Q_CH2_B7 = Q_CH1_B7;
                }
            }
        }
        #endregion Q

        #region Boost Ch 2
        /// <summary>
        /// The channel 2 setters perform the same clamp, store, notify and send as channel 1 but
        /// never copy back. A linked update therefore ends after one copy.
        /// </summary>
        public double Boost_CH2_B1
        {
            get
            {
                return boost[1, 0];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 0] = value;
                OnPropertyChanged("Boost_CH2_B1");
                Send(1, 0);
            }
        }

        public double Boost_CH2_B2
        {
            get
            {
                return boost[1, 1];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 1] = value;
                OnPropertyChanged("Boost_CH2_B2");
                Send(1, 1);
            }
        }
        public double Boost_CH2_B3
        {
            get
            {
                return boost[1, 2];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 2] = value;
                OnPropertyChanged("Boost_CH2_B3");
                Send(1, 2);
            }
        }
        public double Boost_CH2_B4
        {
            get
            {
                return boost[1, 3];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 3] = value;
                OnPropertyChanged("Boost_CH2_B4");
                Send(1, 3);
            }
        }
        public double Boost_CH2_B5
        {
            get
            {
                return boost[1, 4];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 4] = value;
                OnPropertyChanged("Boost_CH2_B5");
                Send(1, 4);
            }
        }
        public double Boost_CH2_B6
        {
            get
            {
                return boost[1, 5];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 5] = value;
                OnPropertyChanged("Boost_CH2_B6");
                Send(1, 5);
            }
        }
        public double Boost_CH2_B7
        {
            get
            {
                return boost[1, 6];
            }
            set
            {
                value = Math.Max(LocalConstants.Min_boost, value);
                value = Math.Min(LocalConstants.Max_boost, value);

                boost[1, 6] = value;
                OnPropertyChanged("Boost_CH2_B7");
                Send(1, 6);
            }
        }
        #endregion Boost

        #region Freq Ch 2
        /// <summary>
        /// Channel 2 frequency uses the same 20..20000 Hz clamp. While Linked is true, a later
        /// change to channel 1 band 1 overwrites any value set here.
        /// </summary>
        public double Freq_CH2_B1
        {
            get
            {
                return freq[1,0];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 0] = value;
                OnPropertyChanged("Freq_CH2_B1");
                Send(1, 0);
            }
        }
        public double Freq_CH2_B2
        {
            get
            {
                return freq[1,1];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 1] = value;
                OnPropertyChanged("Freq_CH2_B2");
                Send(1, 1);
            }
        }
        public double Freq_CH2_B3
        {
            get
            {
                return freq[1,2];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 2] = value;
                OnPropertyChanged("Freq_CH2_B3");
                Send(1, 2);
            }
        }
        public double Freq_CH2_B4
        {
            get
            {
                return freq[1,3];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 3] = value;
                OnPropertyChanged("Freq_CH2_B4");
                Send(1, 3);
            }
        }
        public double Freq_CH2_B5
        {
            get
            {
                return freq[1,4];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 4] = value;
                OnPropertyChanged("Freq_CH2_B5");
                Send(1, 4);
            }
        }
        public double Freq_CH2_B6
        {
            get
            {
                return freq[1,5];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 5] = value;
                OnPropertyChanged("Freq_CH2_B6");
                Send(1, 5);
            }
        }
        public double Freq_CH2_B7
        {
            get
            {
                return freq[1,6];
            }

            set
            {
                value = Math.Max(20, value);
                value = Math.Min(20000, value);

                freq[1, 6] = value;
                OnPropertyChanged("Freq_CH2_B7");
                Send(1, 6);
            }
        }
        #endregion Freq

        #region Q Ch 2
        /// <summary>
        /// Stores the clamped Q for channel 2 band 1 and sends it. Like the other channel 2
        /// setters, it is also the target of Linked copies.
        /// </summary>
        public double Q_CH2_B1
        {
            get
            {
                return q[1,0];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 0] = value;
                OnPropertyChanged("Q_CH2_B1");
                Send(1, 0);
            }
        }
        public double Q_CH2_B2
        {
            get
            {
                return q[1,1];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 1] = value;
                OnPropertyChanged("Q_CH2_B2");
                Send(1, 1);
            }
        }
        public double Q_CH2_B3
        {
            get
            {
                return q[1,2];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 2] = value;
                OnPropertyChanged("Q_CH2_B3");
                Send(1, 2);
            }
        }
        public double Q_CH2_B4
        {
            get
            {
                return q[1,3];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 3] = value;
                OnPropertyChanged("Q_CH2_B4");
                Send(1, 3);
            }
        }
        public double Q_CH2_B5
        {
            get
            {
                return q[1,4];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 4] = value;
                OnPropertyChanged("Q_CH2_B5");
                Send(1, 4);
            }
        }
        public double Q_CH2_B6
        {
            get
            {
                return q[1,5];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 5] = value;
                OnPropertyChanged("Q_CH2_B6");
                Send(1, 5);
            }
        }
        public double Q_CH2_B7
        {
            get
            {
                return q[1,6];
            }

            set
            {
                value = Math.Max(Constants.Min_Q, value);
                value = Math.Min(24.0, value);
                q[1, 6] = value;
                OnPropertyChanged("Q_CH2_B7");
                Send(1, 6);
            }
        }
        #endregion Q Ch 2s

        /// <summary>
        /// Converts one band into biquad coefficients and writes them as one block of five 4-byte
        /// floats in the order B0, B1, B2, A1, A2. A0 is folded in by CalcCoef and is not sent. The
        /// block goes to address[channel, band], the five-word slot laid out by Set_Addresses. The
        /// transfer time is recorded, and ComputeResponse.ComputePeqGains runs after every band
        /// write.
        /// </summary>
        private void Send(int channel,int band)
        {
            // CalcCoef fills these arrays in place. A[0] is set only when boost is non-zero, and
            // it is never sent.
            double[] A = new double[3];
            double[] B = new double[3];

            CalcCoef(freq[channel,band], boost[channel,band], q[channel,band], ref A, ref B);

            byte[] values = new byte[20];

            // Offsets 0, 4, 8, 12 and 16 place the five values back to back in the 20-byte buffer,
            // matching the count of 5 passed to the load call.
            Array.Copy(Utils.FloatToByteArray(B[0]), 0, values, 0, 4);
            Array.Copy(Utils.FloatToByteArray(B[1]), 0, values, 4, 4);
            Array.Copy(Utils.FloatToByteArray(B[2]), 0, values, 8, 4);
            Array.Copy(Utils.FloatToByteArray(A[1]), 0, values, 12, 4);
            Array.Copy(Utils.FloatToByteArray(A[2]), 0, values, 16, 4);

            // Only the device write is timed, and the result goes into performance.Time_2.
            Stopwatch transfer = Stopwatch.StartNew();
            Utils.SafeLoad_Addr_Data_M(address[channel,band], 5, values, true);
            Utils.mainview.performance.Time_2 = transfer.Elapsed.TotalMilliseconds;

            // Runs once per band, so a call that changes many bands, such as Update, runs it once
            // for each band sent.
            ComputeResponse.ComputePeqGains();
        }

        /// <summary>
        /// Computes a peaking biquad from center frequency, gain in dB and Q, normalised so the
        /// leading denominator term is 1. A[1] and A[2] are stored negated relative to the
        /// denominator terms −2·cos and 1 − beta/g. A recursion using them therefore adds, rather
        /// than subtracts, the weighted past outputs.
        /// </summary>
        public static void CalcCoef(double freq, double Boost, double Q, ref double[] A, ref double[] B)
        {
            // omega is the center frequency as an angle per sample. It scales with
            // Constants.Sample_Rate, so the same frequency yields different coefficients at a
            // different rate.
            double omega = 2 * Math.PI * freq / Constants.Sample_Rate;
            double sn = Math.Sin(omega);
            double cs = Math.Cos(omega);

            // A gain of exactly 0 dB returns a pass-through (B0 = 1, all else 0) without touching
            // A[0]. Any other value, however small, takes the full formula.
            if (Boost == 0)
            {
                B[0] = 1.0;
                B[1] = B[2] = 0.0;
                A[1] = A[2] = 0.0;
                return;
            }

            // Halving Q before the division makes beta equal sin(omega) / Q; for Q = 2, beta is
            // sin(omega) / 2.
            Q *= 0.5;
            double beta = sn / (2 * Q);
            // Despite its name, this holds a linear factor: the square root of the amplitude gain.
            // +6 dB gives 10^0.15 ≈ 1.413, and −6 dB gives about 0.708, which turns the peak into
            // a cut.
            double dbGain = Math.Pow(10, (Boost) / 40);

            // Worked example with beta = 0.1 and +6 dB: A0 = 1 + 0.1/1.413 ≈ 1.071, and A[2] = −(1
            // − 0.0708)/1.071 ≈ −0.868. Below, B0 = (1 + 0.1413)/1.071 ≈ 1.066 and B2 = (1 −
            // 0.1413)/1.071 ≈ 0.802.
            A[0] = 1 + (beta / dbGain);
            A[1] = (2 * cs) / A[0];
            A[2] = -(1 - (beta / dbGain)) / A[0];

            // A[1] and A[2] divide by A[0] directly, while the B terms multiply by this
            // reciprocal; both give the same normalisation.
            double recip = 1.0 / A[0];

            B[0] = (1 + (beta * dbGain)) * recip;
            B[1] = (-2 * cs) * recip;
            B[2] = (1 - (beta * dbGain)) * recip;
        }
        /// <summary>
        /// Sets every band of both channels to 0 dB through the setters, so each band becomes
        /// pass-through and is sent, while frequencies and Q stay as they are. With Linked on, each
        /// channel 1 assignment also zeroes channel 2, so the channel 2 bands are written twice.
        /// </summary>
        internal void Flat()
        {
            Boost_CH1_B1 = 0;
            Boost_CH1_B2 = 0;
            Boost_CH1_B3 = 0;
            Boost_CH1_B4 = 0;
            Boost_CH1_B5 = 0;
            Boost_CH1_B6 = 0;
            Boost_CH1_B7 = 0;

            Boost_CH2_B1 = 0;
            Boost_CH2_B2 = 0;
            Boost_CH2_B3 = 0;
            Boost_CH2_B4 = 0;
            Boost_CH2_B5 = 0;
            Boost_CH2_B6 = 0;
            Boost_CH2_B7 = 0;
        }

        /// <summary>
        /// Restores the constructor's default Q for each band through the setters, so values are
        /// clamped and each band is resent. Entries 0 to 6 of Constants.EQ_Q map to bands 1 to 7,
        /// and boost and frequency are untouched.
        /// </summary>
        internal void Default_Q()
        {
            Q_CH1_B1 = Constants.EQ_Q[0];
            Q_CH1_B2 = Constants.EQ_Q[1];
            Q_CH1_B3 = Constants.EQ_Q[2];
            Q_CH1_B4 = Constants.EQ_Q[3];
            Q_CH1_B5 = Constants.EQ_Q[4];
            Q_CH1_B6 = Constants.EQ_Q[5];
            Q_CH1_B7 = Constants.EQ_Q[6];

            Q_CH2_B1 = Constants.EQ_Q[0];
            Q_CH2_B2 = Constants.EQ_Q[1];
            Q_CH2_B3 = Constants.EQ_Q[2];
            Q_CH2_B4 = Constants.EQ_Q[3];
            Q_CH2_B5 = Constants.EQ_Q[4];
            Q_CH2_B6 = Constants.EQ_Q[5];
            Q_CH2_B7 = Constants.EQ_Q[6];
        }

        /// <summary>
        /// Works like Default_Q but for center frequencies from Constants.EQ_Freq. With Linked on,
        /// channel 2 is first set by the link copies and then again by its own assignments, both
        /// times to the same values.
        /// </summary>
        internal void Default_Freq()
        {
            Freq_CH1_B1 = Constants.EQ_Freq[0];
            Freq_CH1_B2 = Constants.EQ_Freq[1];
            Freq_CH1_B3 = Constants.EQ_Freq[2];
            Freq_CH1_B4 = Constants.EQ_Freq[3];
            Freq_CH1_B5 = Constants.EQ_Freq[4];
            Freq_CH1_B6 = Constants.EQ_Freq[5];
            Freq_CH1_B7 = Constants.EQ_Freq[6];

            Freq_CH2_B1 = Constants.EQ_Freq[0];
            Freq_CH2_B2 = Constants.EQ_Freq[1];
            Freq_CH2_B3 = Constants.EQ_Freq[2];
            Freq_CH2_B4 = Constants.EQ_Freq[3];
            Freq_CH2_B5 = Constants.EQ_Freq[4];
            Freq_CH2_B6 = Constants.EQ_Freq[5];
            Freq_CH2_B7 = Constants.EQ_Freq[6];
        }
    }
}
