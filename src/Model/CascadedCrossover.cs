using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using MELSALIX.Helper;
using MELSALIX.Model;
using MELSALIX.ViewModel;

namespace MELSALIX
{
    /// <summary>
    /// The high or low pass crossover of one channel pair: up to four cascaded stages (one
    /// first-order stage for odd orders, biquads for the rest) in the pair's EQ1940Dual block,
    /// whose stage frequencies and Qs come from Value_Lookup.
    /// </summary>
    public class CascadedCrossover : NotifyObjectBase
    {
        /// <summary>
        /// The filter order less one: the row index of Value_Lookup.
        /// </summary>
        public enum Slopes { dB_6, dB_12, dB_18, dB_24, dB_30, dB_36, dB_42, dB_48 };

        /// <summary>
        /// In the order of Value_Lookup's blocks.
        /// </summary>
        public enum Damping { Bessel, Linkwitz_Riley, Minus_3_5_dB, Minus_6_dB, Minus_9_dB, Minus_12_dB, Minus_15_dB, Butterworth };

        internal const int STAGES = 4;

        MainViewModel vm;
        readonly int start_address;
        readonly Value_Lookup lookup = new Value_Lookup();
        bool _high_pass = true;
        double _frequency = 100;
        Slopes _slope = Slopes.dB_24;
        Damping _damping = Damping.Linkwitz_Riley;

        public CascadedCrossover(MainViewModel _vm, int _start_address)
        {
            vm = _vm;
            start_address = _start_address;
            Name = "Crossover";
            Slope_List = new List<ComboBoxItemSlope>
            {
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_6, ValueSlopeString = LocalConstants._6_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_12, ValueSlopeString = LocalConstants._12_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_18, ValueSlopeString = LocalConstants._18_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_24, ValueSlopeString = LocalConstants._24_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_30, ValueSlopeString = LocalConstants._30_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_36, ValueSlopeString = LocalConstants._36_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_42, ValueSlopeString = LocalConstants._42_DB },
                new ComboBoxItemSlope { ValueSlopeEnum = Slopes.dB_48, ValueSlopeString = LocalConstants._48_DB },
            };
        }

        /// <summary>
        /// The record's tag; Firmware's Force_Corrupt_File changes it so the stored record fails
        /// to load.
        /// </summary>
        public string Name { get; set; }

        public List<ComboBoxItemSlope> Slope_List { get; }

        public List<string> Damping_List { get; } = new List<string>
        {
            "Bessel", "Linkwitz-Riley", "-3.5 dB", "-6 dB", "-9 dB", "-12 dB", "-15 dB", "Butterworth"
        };

        public string Header => "#" + Name + ",High_Pass,Frequency,Slope,Damping," + Constants.Line_Terminator;

        public string Serialize
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2:f1},{3},{4},", Name, _high_pass, _frequency, (int)_slope, (int)_damping) + Constants.Line_Terminator;
            }
            set
            {
                Set_serialize(value);
            }
        }

        /// <summary>
        /// Parses what Serialize wrote; any other tag, a missing or bad field, or a damping and
        /// slope pair that is not offered throws before anything changes.
        /// </summary>
        private void Set_serialize(string input)
        {
            string[] fields = input.Split(Constants.Seperator);
            if (fields[0] != "Crossover")
                throw new Exception("Invalid Format for Crossover");
            bool high_pass = Boolean.Parse(fields[1]);
            double frequency = Double.Parse(fields[2], CultureInfo.InvariantCulture);
            Slopes slope = (Slopes)Int32.Parse(fields[3]);
            Damping damping = (Damping)Int32.Parse(fields[4]);
            if (!Offered(damping, slope))
                throw new Exception("Crossover not offered");
            _high_pass = high_pass;
            _frequency = frequency;
            _slope = slope;
            _damping = damping;
            OnPropertyChanged("High_Pass");
            OnPropertyChanged("Low_Pass");
            OnPropertyChanged("Frequency");
            OnPropertyChanged("Filter_Slope");
            OnPropertyChanged("Damping_Index");
            Send();
        }

        public bool High_Pass
        {
            get => _high_pass;
            set
            {
                _high_pass = value;
                OnPropertyChanged("High_Pass");
                OnPropertyChanged("Low_Pass");
                Send();
            }
        }

        public bool Low_Pass
        {
            get => !_high_pass;
            set => High_Pass = !value;
        }

        public double Frequency
        {
            get => _frequency;
            set
            {
                _frequency = Math.Min(20000, Math.Max(20, value));
                OnPropertyChanged("Frequency");
                Send();
            }
        }

        /// <summary>
        /// A slope that Value_Lookup does not offer with the current damping is refused.
        /// </summary>
        public Slopes Filter_Slope
        {
            get => _slope;
            set
            {
                if (Offered(_damping, value))
                {
                    _slope = value;
                    Send();
                }
                else
                    vm.status.Status_2 = Damping_List[(int)_damping] + " is not offered at that slope";
                OnPropertyChanged("Filter_Slope");
            }
        }

        /// <summary>
        /// The damping as its index in Damping_List; refused like Filter_Slope.
        /// </summary>
        public int Damping_Index
        {
            get => (int)_damping;
            set
            {
                if (value >= 0 && Offered((Damping)value, _slope))
                {
                    _damping = (Damping)value;
                    Send();
                }
                else if (value >= 0)
                    vm.status.Status_2 = Damping_List[value] + " is not offered at that slope";
                OnPropertyChanged("Damping_Index");
            }
        }

        /// <summary>
        /// Value_Lookup marks a pair that is not offered with -1.
        /// </summary>
        internal bool Offered(Damping damping, Slopes slope)
        {
            double[] freq = new double[STAGES];
            double[] q = new double[STAGES];
            lookup.Get_Filter_Values(damping, slope, ref freq, ref q);
            return freq[0] >= 0 && q[0] >= 0;
        }

        /// <summary>
        /// The current stages' coefficients, as Calc_Stages gives them.
        /// </summary>
        internal double[][] Stage_Coefficients()
        {
            double[] freq = new double[STAGES];
            double[] q = new double[STAGES];
            lookup.Get_Filter_Values(_damping, _slope, ref freq, ref q);
            return Calc_Stages(_high_pass, _frequency, _slope, freq, q);
        }

        /// <summary>
        /// Coefficients {B0, B1, B2, A1, A2} of the four stages, with A1 and A2 sign-flipped as in
        /// PEQ_2_x_7.CalcCoef. An odd order starts with a first-order stage; stage i uses the
        /// frequency f / fmod[i] (low pass) or f * fmod[i] (high pass) and the Q qmod[i]; unused
        /// stages pass through.
        /// </summary>
        internal static double[][] Calc_Stages(bool high_pass, double f, Slopes slope, double[] fmod, double[] qmod)
        {
            int order = (int)slope + 1;
            int stages = (order + 1) / 2;
            double[][] coefs = new double[STAGES][];
            for (int i = 0; i != STAGES; i++)
            {
                if (i >= stages)
                {
                    coefs[i] = new double[] { 1, 0, 0, 0, 0 };
                    continue;
                }
                double stage_freq = high_pass ? f * fmod[i] : f / fmod[i];
                stage_freq = Math.Min(stage_freq, 0.49 * Constants.Sample_Rate);
                double omega = 2 * Math.PI * stage_freq / Constants.Sample_Rate;
                if (i == 0 && order % 2 == 1)
                {
                    double k = Math.Tan(omega / 2);
                    double a1 = (1 - k) / (1 + k);
                    if (high_pass)
                        coefs[i] = new double[] { 1 / (1 + k), -1 / (1 + k), 0, a1, 0 };
                    else
                        coefs[i] = new double[] { k / (1 + k), k / (1 + k), 0, a1, 0 };
                    continue;
                }
                double sn = Math.Sin(omega);
                double cs = Math.Cos(omega);
                double alpha = sn / (2 * qmod[i]);
                double a0 = 1 + alpha;
                double b0 = high_pass ? (1 + cs) / 2 : (1 - cs) / 2;
                double b1 = high_pass ? -(1 + cs) : 1 - cs;
                coefs[i] = new double[] { b0 / a0, b1 / a0, b0 / a0, 2 * cs / a0, -(1 - alpha) / a0 };
            }
            return coefs;
        }

        /// <summary>
        /// Sends the four stages to the pair's EQ1940Dual block, five words a stage.
        /// </summary>
        internal void Send()
        {
            Stopwatch sw = Stopwatch.StartNew();
            double[][] coefs = Stage_Coefficients();
            Utils.mainview.performance.Time_4 = sw.Elapsed.TotalMilliseconds;
            sw.Restart();
            for (int i = 0; i != STAGES; i++)
            {
                byte[] values = new byte[20];
                for (int w = 0; w != 5; w++)
                    Array.Copy(Utils.FloatToByteArray(coefs[i][w]), 0, values, 4 * w, 4);
                Utils.SafeLoad_Addr_Data_M(start_address + 5 * i, 5, values, true);
            }
            Utils.mainview.performance.Time_3 = sw.Elapsed.TotalMilliseconds;
            ComputeResponse.ComputePeqGains();
        }
    }
}
