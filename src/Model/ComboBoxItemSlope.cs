/*
 * Pairs a CascadedCrossover slope value with a string and a Url.
 */
namespace MELSALIX.Model
{
    public class ComboBoxItemSlope
    {
        public CascadedCrossover.Slopes ValueSlopeEnum { get; set; }
        public string ValueSlopeString { get; set; }
        public string Url { get; set; }
    }
}
