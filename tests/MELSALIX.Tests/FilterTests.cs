/*
 * Checks the filter maths against known audio results: single EQ bands from PEQ_2_x_7.CalcCoef,
 * crossover stages from CascadedCrossover.Calc_Stages with the factors Value_Lookup gives, and the
 * fixed-point words Utils.FloatToByteArray makes. A cascade's response is taken as the sum of its
 * stages' Biquad_dB values, since the stages' gains multiply.
 */
using System;
using System.Linq;
using MELSALIX;
using MELSALIX.Helper;
using MELSALIX.Model;
using Xunit;

namespace MELSALIX.Tests
{
    public class FilterTests
    {
        /// <summary>
        /// Reorders the coefficients into the five-value form that Biquad_dB and Calc_Stages use
        /// (B0, B1, B2, A1, A2), leaving out A[0]; a pass-through band is {1, 0, 0, 0, 0}.
        /// </summary>
        static double[] Band(double freq, double boost, double q)
        {
            double[] A = new double[3];
            double[] B = new double[3];
            PEQ_2_x_7.CalcCoef(freq, boost, q, ref A, ref B);
            return new[] { B[0], B[1], B[2], A[1], A[2] };
        }

        [Fact]
        public void A_flat_band_passes_through_and_a_boost_reaches_its_gain_at_its_centre()
        {
            Assert.Equal(new double[] { 1, 0, 0, 0, 0 }, Band(1000, 0, 1.4));
            double[] boosted = Band(1000, 6, 1.4);
            Assert.Equal(6, ComputeResponse.Biquad_dB(boosted, 1000), 6);
            Assert.Equal(0, ComputeResponse.Biquad_dB(boosted, 20), 1);
            Assert.Equal(-9, ComputeResponse.Biquad_dB(Band(200, -9, 2), 200), 6);
        }

        [Fact]
        public void Band_words_are_5_23_fixed_point_big_endian()
        {
            // In 5.23 form one unit is 2^23 = 8388608 = 0x800000, so the pass-through coefficient
            // 1.0 becomes 00 80 00 00.
            Assert.Equal(new byte[] { 0x00, 0x80, 0x00, 0x00 }, Utils.FloatToByteArray(Band(1000, 0, 1.4)[0]));
            double b1 = Band(1000, 6, 1.4)[1];
            Assert.True(b1 < -1);
            byte[] word = Utils.FloatToByteArray(b1);
            // A negative coefficient is stored in two's complement, so its top byte is 0xFF;
            // shifting that byte into bit 24 of an int restores the sign, and dividing by 2^23
            // gives the value back.
            Assert.Equal(0xFF, word[0]);
            int value = (word[0] << 24) | (word[1] << 16) | (word[2] << 8) | word[3];
            Assert.Equal(b1, value / 8388608.0, 6);
        }

        [Fact]
        public void Lookup_gives_the_four_stage_factors_of_a_damping_and_slope()
        {
            double[] freq = new double[4];
            double[] q = new double[4];
            new Value_Lookup().Get_Filter_Values(CascadedCrossover.Damping.Minus_6_dB, CascadedCrossover.Slopes.dB_42, ref freq, ref q);
            Assert.Equal(new[] { 3.9060, 1.9840, 1.2150, 0.9921 }, freq);
            Assert.Equal(new[] { 1.0000, 1.0920, 2.5770, 8.8490 }, q);
        }

        static double[] Crossover_dB(bool high_pass, double f, CascadedCrossover.Damping damping, CascadedCrossover.Slopes slope, params double[] at)
        {
            double[] fmod = new double[4];
            double[] qmod = new double[4];
            new Value_Lookup().Get_Filter_Values(damping, slope, ref fmod, ref qmod);
            double[][] stages = CascadedCrossover.Calc_Stages(high_pass, f, slope, fmod, qmod);
            return at.Select(x => stages.Sum(stage => ComputeResponse.Biquad_dB(stage, x))).ToArray();
        }

        [Theory]
        [InlineData(CascadedCrossover.Slopes.dB_18, 18)]
        [InlineData(CascadedCrossover.Slopes.dB_24, 24)]
        public void Crossovers_are_flat_in_their_pass_band_and_fall_by_their_slope(CascadedCrossover.Slopes slope, double per_octave)
        {
            // A 200 Hz low-pass must be flat at 20 Hz, a decade below; 1600 and 3200 Hz lie three
            // and four octaves above, where the drop between them is the nominal slope within 1.5
            // dB.
            double[] low = Crossover_dB(false, 200, CascadedCrossover.Damping.Bessel, slope, 20, 1600, 3200);
            Assert.Equal(0, low[0], 1);
            Assert.InRange(low[1] - low[2], per_octave - 1.5, per_octave + 1.5);

            // This is the mirror case: a 4000 Hz high-pass is checked at 20000 Hz and between 250
            // and 125 Hz, and its pass band is held only to the nearest dB.
            double[] high = Crossover_dB(true, 4000, CascadedCrossover.Damping.Bessel, slope, 20000, 250, 125);
            Assert.Equal(0, high[0], 0);
            Assert.InRange(high[1] - high[2], per_octave - 1.5, per_octave + 1.5);
        }

        [Fact]
        public void Linkwitz_Riley_is_6_dB_down_at_the_crossover_frequency_and_Butterworth_3_dB()
        {
            var lr = CascadedCrossover.Damping.Linkwitz_Riley;
            var bw = CascadedCrossover.Damping.Butterworth;
            // -6.02 dB is 20·log10(0.5) and -3.01 dB is 20·log10(1/√2), the gains Linkwitz-Riley
            // and Butterworth filters have at their cutoff.
            Assert.Equal(-6.02, Crossover_dB(false, 1000, lr, CascadedCrossover.Slopes.dB_24, 1000)[0], 1);
            Assert.Equal(-6.02, Crossover_dB(true, 1000, lr, CascadedCrossover.Slopes.dB_12, 1000)[0], 1);
            Assert.Equal(-3.01, Crossover_dB(false, 1000, bw, CascadedCrossover.Slopes.dB_24, 1000)[0], 1);
            Assert.Equal(-3.01, Crossover_dB(true, 1000, bw, CascadedCrossover.Slopes.dB_18, 1000)[0], 1);
        }

        [Fact]
        public void Unused_stages_pass_through()
        {
            // With a 12 dB slope only the first stage is used, so the other three must come back
            // as pass-through bands; the first stage, with Q 0.7071 and factor 1, is expected 3.01
            // dB down at 1000 Hz.
            double[] fmod = { 1, 1, 1, 1 };
            double[] qmod = { 0.7071, 1, 1, 1 };
            double[][] stages = CascadedCrossover.Calc_Stages(false, 1000, CascadedCrossover.Slopes.dB_12, fmod, qmod);
            Assert.All(stages.Skip(1), stage => Assert.Equal(new double[] { 1, 0, 0, 0, 0 }, stage));
            Assert.Equal(-3.01, ComputeResponse.Biquad_dB(stages[0], 1000), 1);
        }

        [Fact]
        public void A_peq_boost_shows_its_gain_at_its_frequency_in_the_channel_response()
        {
            // A null view model is enough to build these parts; boost[1, 4] adds 6 dB on the
            // second channel, which shows at EQ_Freq[4], while channel index 0 stays flat and the
            // new crossover cuts 20 Hz below -20 dB.
            var peq = new PEQ_2_x_7(null);
            peq.boost[1, 4] = 6;
            var crossover = new CascadedCrossover(null, DSP_Constants.EQ1940Dual10B1);
            double[] f = ComputeResponse.Frequencies();
            Assert.Equal(Constants.PLOT_POINTS, f.Length);
            Assert.Equal(10, f[0], 6);
            Assert.Equal(20000, f[f.Length - 1], 6);

            double[] at = { Constants.EQ_Freq[4], 20 };
            double[] channel_2 = ComputeResponse.Channel_Response(peq, 1, crossover, at);
            double[] channel_1 = ComputeResponse.Channel_Response(peq, 0, crossover, at);
            Assert.Equal(6, channel_2[0], 1);
            Assert.Equal(0, channel_1[0], 1);
            Assert.True(channel_2[1] < -20);
        }
    }
}
