using System;
using System.Diagnostics;
using MELSALIX.Helper;

namespace MELSALIX.Model
{
    /// <summary>
    /// The magnitude response of each output channel (its PEQ bands and its crossover), shown in
    /// the plot window.
    /// </summary>
    public static class ComputeResponse
    {
        /// <summary>
        /// Constants.PLOT_POINTS frequencies, log-spaced from 10 Hz to 20 kHz.
        /// </summary>
        public static double[] Frequencies()
        {
            double[] f = new double[Constants.PLOT_POINTS];
            double ratio = Math.Log(20000.0 / 10.0) / (Constants.PLOT_POINTS - 1);
            for (int i = 0; i != f.Length; i++)
                f[i] = 10.0 * Math.Exp(i * ratio);
            return f;
        }

        /// <summary>
        /// Gain in dB at frequency f of a biquad {B0, B1, B2, A1, A2}, with A1 and A2 sign-flipped
        /// as PEQ_2_x_7.CalcCoef gives them: H(z) = (B0 + B1 z^-1 + B2 z^-2) / (1 - A1 z^-1 - A2 z^-2).
        /// </summary>
        public static double Biquad_dB(double[] c, double f)
        {
            double w = 2 * Math.PI * f / Constants.Sample_Rate;
            double c1 = Math.Cos(w), s1 = Math.Sin(w), c2 = Math.Cos(2 * w), s2 = Math.Sin(2 * w);
            double num_re = c[0] + c[1] * c1 + c[2] * c2;
            double num_im = -(c[1] * s1 + c[2] * s2);
            double den_re = 1 - c[3] * c1 - c[4] * c2;
            double den_im = c[3] * s1 + c[4] * s2;
            return 10 * Math.Log10((num_re * num_re + num_im * num_im) / (den_re * den_re + den_im * den_im));
        }

        /// <summary>
        /// One channel's response at the given frequencies: channel 0 or 1 of the PEQ, then the
        /// crossover of its pair.
        /// </summary>
        public static double[] Channel_Response(PEQ_2_x_7 peq, int channel, CascadedCrossover crossover, double[] frequencies)
        {
            double[] dB = new double[frequencies.Length];
            double[] A = new double[3];
            double[] B = new double[3];
            for (int band = 0; band != LocalConstants.Max_EQ_BANDS; band++)
            {
                PEQ_2_x_7.CalcCoef(peq.freq[channel, band], peq.boost[channel, band], peq.q[channel, band], ref A, ref B);
                double[] c = { B[0], B[1], B[2], A[1], A[2] };
                for (int i = 0; i != frequencies.Length; i++)
                    dB[i] += Biquad_dB(c, frequencies[i]);
            }
            foreach (double[] stage in crossover.Stage_Coefficients())
                for (int i = 0; i != frequencies.Length; i++)
                    dB[i] += Biquad_dB(stage, frequencies[i]);
            return dB;
        }

        /// <summary>
        /// Computes the six channels' responses and hands them to the plot, when it is open.
        /// </summary>
        public static void ComputePeqGains()
        {
            var vm = Utils.vm;
            if (vm == null || vm.plot_control == null)
                return;
            var performance = Utils.mainview.performance;
            Stopwatch total = Stopwatch.StartNew();
            Stopwatch sw = Stopwatch.StartNew();
            double[] f = Frequencies();
            PEQ_2_x_7[] peqs = { vm.PEQ_CH1_CH2, vm.PEQ_CH3_CH4, vm.PEQ_CH5_CH6 };
            CascadedCrossover[] crossovers = { vm.CascadedCrossover_CH1_CH2, vm.CascadedCrossover_CH3_CH4, vm.CascadedCrossover_CH5_CH6 };
            double[][] responses = new double[6][];
            for (int ch = 0; ch != 6; ch++)
                responses[ch] = Channel_Response(peqs[ch / 2], ch % 2, crossovers[ch / 2], f);
            performance.Time_0 = sw.Elapsed.TotalMilliseconds;
            sw.Restart();
            for (int ch = 0; ch != 6; ch++)
                vm.plot_control.Set_Response(ch, f, responses[ch]);
            performance.Time_1 = sw.Elapsed.TotalMilliseconds;
            performance.Time_5 = total.Elapsed.TotalMilliseconds;
        }
    }
}
