/*
 * Parses a hex colour string after dropping a leading '#'. Any alpha digits in it are replaced by
 * full opacity.
 */
using System;
using System.Drawing;

namespace XDesignerCommon {
    public class StringConvertHelper {
        // "#RRGGBB" to an opaque colour
        public static Color ToColorValueAbs(string strValue) {
            return Color.FromArgb(255, Color.FromArgb(Convert.ToInt32(strValue.Trim().TrimStart('#'), 16)));
        }
    }
}
