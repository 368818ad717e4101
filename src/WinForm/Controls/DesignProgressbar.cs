/*
 * Design-time progress bar that keeps a minimum, maximum and value and turns them into a WinForms
 * ProgressBar. It can also step its value around the range in a loop. Loading repaints the element
 * when the change comes from the property UI, and AddValue reports its change through
 * UIPropertyChange.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using XDesignerDom;
using XDesignerDom.ControlBase;
using XDesignerProperty;

namespace XDesigner.WinForm {
    public class DesignProgressbar : DesignProgressbarBase, IWinFormElement {
        public Control CreateControl() {
            ProgressBar pb = new ProgressBar();
            // Value is assigned last, after both bounds. ProgressBar throws
            // ArgumentOutOfRangeException if Value lies outside Minimum to Maximum.
            pb.Maximum = this.intMaximum;
            pb.Minimum = this.intMinimum;
            pb.Value = intValue;
            pb.Name = this.strID;
            pb.Bounds = this.myBounds;
            pb.Dock = DockStyle;
            return pb;
        }

        protected DockStyle intDockStyle = DockStyle.None;
        public DockStyle DockStyle {
            get { return intDockStyle; }
            set { intDockStyle = value; }
        }
        /// <summary>
        /// Each numeric key applies only when modified. The defaults 100, 0 and 0 match those
        /// passed on save.
        /// </summary>
        public override bool LoadProperties(IPropertyPackage Loader) {
            if (Loader.HasModified("maximum")) intMaximum = Loader.GetInteger("maximum", 100);
            if (Loader.HasModified("minimum")) intMinimum = Loader.GetInteger("minimum", 0);
            if (Loader.HasModified("value")) intValue = Loader.GetInteger("value", 0);
            if (Loader.HasModified("id")) strID = Loader.GetString("id");
            if (Loader.HasModified("dockstyle")) intDockStyle = (DockStyle)Loader.GetEnum("dockstyle", DockStyle.None);
            base.ReadBounds(Loader);
            // Repaints at once only for edits made through the property UI.
            if (Loader.FromUI) this.Invalidate();
            return true;
        }

        public override bool SaveProperties(IPropertyPackage Saver) {
            base.WriteBounds(Saver);
            Saver.SetEnum("dockstyle", intDockStyle, DockStyle.None);
            Saver.SetInteger("maximum", intMaximum, 100);
            Saver.SetInteger("minimum", intMinimum, 0);
            Saver.SetInteger("value", intValue, 0);
            Saver.SetString("id", strID);
            return true;
        }
        public override bool InitDesignProperty() {
            int iNum = (myOwnerDocument as WinFormDesignDocument).GetControlCount(this);
            strID = "Progressbar" + iNum;
            return true;
        }

        public override string TagName { get { return "progressbar"; } }
        public void AddValue(int vStep) {
            int intRange = intMaximum - intMinimum;
            // Wraps the value within min to max-1, using a double modulo so that negative steps
            // also wrap. With min 0, max 100, value 95 and step 10, (95+10)%100 gives 5. With step
            // -10 from 5, (-5%100+100)%100 gives 95. An empty or inverted range resets the value
            // to min.
            intValue = intRange > 0 ? intMinimum + ((intValue - intMinimum + vStep) % intRange + intRange) % intRange : intMinimum;
            this.UIPropertyChange();
        }
    }
}
