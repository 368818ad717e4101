/*
 * A boolean property whose text follows the static CompressXML switch shared by all instances;
 * GetBoolean reads either form back.
 */
namespace XDesignerProperty {
    public class PropertyBooleanItem : PropertyListItem {
        // write true/false as 1/0
        public static bool CompressXML { get; set; }
        public override string ValueText { get { return CompressXML ? ((bool)Value ? "1" : "0") : ((bool)Value ? "true" : "false"); } }
    }
}
