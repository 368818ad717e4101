/*
 * Reads and writes named property values. Each typed getter takes a default for a missing value,
 * and each setter takes a default the package may use to skip the write. HasModified tells whether
 * a name was marked changed; FromUI is true for the packages PropertyList builds.
 */
using System;
using System.Drawing;

namespace XDesignerProperty {
    public interface IPropertyPackage {
        bool FromUI { get; }
        bool HasModified(string strName);
        string GetString(string strName);
        void SetString(string strName, string strValue);
        Color GetColor(string strName, Color DefaultValue);
        void SetColor(string strName, Color Value, Color DefaultValue);
        bool GetBoolean(string strName, bool DefaultValue);
        void SetBoolean(string strName, bool Value, bool DefaultValue);
        int GetInteger(string strName, int DefaultValue);
        void SetInteger(string strName, int Value, int DefaultValue);
        Enum GetEnum(string strName, Enum DefaultValue);
        void SetEnum(string strName, Enum Value, Enum DefaultValue);
    }
}
