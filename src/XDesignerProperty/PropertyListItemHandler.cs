/*
 * Callback signature that receives a property list and one of its items.
 */
namespace XDesignerProperty {
    public delegate void PropertyListItemHandler(PropertyList list, PropertyListItem item);
}
