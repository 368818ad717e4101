/*
 * Passes status text, command strings and progress updates straight through to the frmDesignerBase
 * it was built with. It keeps no state of its own besides that owner.
 */
namespace XDesigner {
    // the script's window object: the main form
    public class DesignerVBAWindow {
        protected frmDesignerBase myOwner;
        public DesignerVBAWindow(frmDesignerBase owner) { myOwner = owner; }
        public string Status { get { return myOwner.Status; } set { myOwner.Status = value; } }
        public bool HandleCommand(string strCommand) { return myOwner.HandleCommand(strCommand); }
        public void ShowProgress(int intValue, int intTotal) { myOwner.ShowProgress(intValue, intTotal); }
        public void HideProgress() { myOwner.HideProgress(); }
    }
}
