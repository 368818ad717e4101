/*
 * Tests whether text holds anything besides white space. Null counts as blank.
 */
namespace XDesignerCommon {
    public class StringFormatHelper {
        public static bool HasContent(string strText) { return strText != null && strText.Trim().Length > 0; }
        public static bool IsBlankString(string strText) { return !HasContent(strText); }
    }
}
