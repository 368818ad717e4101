/*
 * A list type that holds design elements and adds no members.
 */
using System.Collections.Generic;

namespace XDesignerDom {
    public class DesignElementList : List<DesignElement> { }
}
