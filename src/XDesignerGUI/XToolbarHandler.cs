/*
 * Callback for a toolbar click, given the toolbar and the clicked button.
 */
namespace XDesignerGUI {
    public delegate void XToolbarHandler(XToolbar toolbar, XToolButton button);
}
