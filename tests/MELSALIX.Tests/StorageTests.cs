/*
 * Round-trips a profile's settings text through the compressed, padded byte block of one flash
 * slot. Also checks that a crossover record is rejected when its tag is wrong or when it names a
 * filter that is not offered.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MELSALIX.Helper;
using MELSALIX.Model;
using Xunit;

namespace MELSALIX.Tests
{
    public class StorageTests
    {
        public StorageTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        /// <summary>
        /// A profile's settings text in the order MainViewModel.Serialize_All writes it to flash.
        /// </summary>
        static string Profile_Text()
        {
            var peq = new PEQ_2_x_7(null);
            peq.boost[0, 2] = 4.5;
            var crossover = new CascadedCrossover(null, DSP_Constants.EQ1940Dual10B1);
            // Three PEQ records, three crossover records and a gain record, with no headers, as
            // Serialize_All writes them when to_disk is false.
            return peq.Serialize + peq.Serialize + peq.Serialize
                + crossover.Serialize + crossover.Serialize + crossover.Serialize
                + "Gain_6,-10.0," + Constants.Line_Terminator;
        }

        [Fact]
        public void Settings_survive_the_flash_slot_with_its_erased_padding()
        {
            string text = Profile_Text();
            // A culture whose decimal separator is the field separator writes the same text.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.Equal(text, Profile_Text());
            MemoryStream compressed = Utils.Zip(new MemoryStream(Encoding.UTF8.GetBytes(text)));
            // The zipped text is padded out to the full slot size with 0xFF, the value of erased
            // flash, so the last byte is padding.
            byte[] slot = Utils.StreamToByteArray(compressed, Constants.FLASH_SETTINGS_SIZE);
            Assert.Equal(Constants.FLASH_SETTINGS_SIZE, slot.Length);
            Assert.Equal(0xFF, slot[slot.Length - 1]);

            // Unzipping has to end at the compressed data and ignore the padding after it.
            Stream back = Utils.UnZip_Array_to_Stream(ref slot);
            Assert.Equal(text, new StreamReader(back, Encoding.ASCII).ReadToEnd());
        }

        [Fact]
        public void An_erased_slot_does_not_unzip()
        {
            byte[] erased = Enumerable.Repeat((byte)0xFF, Constants.FLASH_SETTINGS_SIZE).ToArray();
            // A slot of only 0xFF bytes, as after erasing, is not compressed data and throws
            // InvalidDataException rather than giving empty settings.
            Assert.Throws<InvalidDataException>(() => Utils.UnZip_Array_to_Stream(ref erased));
        }

        [Fact]
        public void A_crossover_record_under_another_tag_or_not_offered_does_not_load()
        {
            var crossover = new CascadedCrossover(null, DSP_Constants.EQ1940Dual10B1);
            string record = crossover.Serialize.TrimEnd(';', '\r');
            Assert.StartsWith("Crossover,True,100.0,3,1,", record);

            crossover.Name = "Forced_Broken";
            string broken = crossover.Serialize.TrimEnd(';', '\r');
            // Assert.Throws matches the exact type, so after Name changes, loading the record must
            // throw Exception itself and not a subclass.
            Assert.Throws<Exception>(() => crossover.Serialize = broken);

            Assert.False(crossover.Offered(CascadedCrossover.Damping.Linkwitz_Riley, CascadedCrossover.Slopes.dB_6));
            Assert.True(crossover.Offered(CascadedCrossover.Damping.Linkwitz_Riley, CascadedCrossover.Slopes.dB_12));
            Assert.Throws<Exception>(() => crossover.Serialize = "Crossover,True,100.0,0,1,");
            // A record cut off after three fields fails with an index out of range rather than
            // with the setter's own Exception.
            Assert.Throws<IndexOutOfRangeException>(() => crossover.Serialize = "Crossover,True,100.0");
        }
    }
}
