/*
 * Pairs a Group enum value with a string, both settable without any checks.
 */
namespace MELSALIX.Model
{
    public class ComboBoxItemGroup
    {
        public enum Group { Group_0, Group_1, Group_2, Group_3, Group_4, Group_5 };
        public Group ValueGroupEnum { get; set; }
        public string ValueGroupString { get; set; }
    }
}
