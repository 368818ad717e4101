/*
 * Loads toolbar buttons from XML, lays them out in rows on the bound control, paints them and
 * turns left-button releases into clicks. BindControl must be set before layout, drawing or clicks
 * can work. RefreshSize must run after FromXML, since new buttons have empty bounds and cannot be
 * hit until laid out. A click updates push or toggle state, requests a repaint, then calls
 * OnButtonClick. SetPushed and SetButtonEnable change a button by command name and repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace XDesignerGUI {
    // buttons drawn in rows on the bound control, read from a toolbars element of appresource.xml
    public class XToolbar {
        protected List<XToolButton> myButtons = new List<XToolButton>();
        protected Control myBindControl;
        protected XToolButton myHoverButton;
        protected Rectangle myViewBounds;
        public XImageList ImageList { get; set; }
        public ToolTip ToolTip { get; set; }
        public bool AutoResize { get; set; }
        public Color BackColor { get; set; } = SystemColors.Control;
        public XToolbarHandler OnButtonClick;
        public List<XToolButton> Buttons { get { return myButtons; } }
        public Rectangle ViewBounds { get { return myViewBounds; } }
        public Control BindControl {
            set {
                myBindControl = value;
                myBindControl.Paint += (s, e) => Draw(e.Graphics);
                myBindControl.MouseMove += BindControl_MouseMove;
                // A click comes from MouseUp alone: releasing the left button over a button
                // triggers it.
                myBindControl.MouseUp += (s, e) => { XToolButton b = GetButtonAt(e.Location); if (b != null && e.Button == MouseButtons.Left) Click(b); };
                // With AutoResize on, a resize lays the rows out again, which can also change the
                // control's height.
                myBindControl.Resize += (s, e) => { if (AutoResize) RefreshSize(); };
            }
        }

        // <group name=""> holding <button command text tooltip type="push|toggle" pushed enable/>
        public void FromXML(XmlElement RootElement) {
            // Replaces all buttons, and a null root leaves the toolbar empty. Group is the
            // enclosing group element's name. A type other than push or toggle makes a plain
            // button, and any enable value except false, including none, leaves it enabled.
            myButtons.Clear();
            if (RootElement == null) return;
            foreach (XmlElement node in RootElement.SelectNodes("group/button")) {
                string strType = node.GetAttribute("type");
                // myOwner, Group and IsPushButton are set before Pushed, so a pushed button
                // releases earlier push buttons of its group. When several in a group say pushed,
                // the last one wins.
                myButtons.Add(new XToolButton { myOwner = this,
                    Command = node.GetAttribute("command"), Text = node.GetAttribute("text"), ToolTip = node.GetAttribute("tooltip"),
                    Group = ((XmlElement)node.ParentNode).GetAttribute("name"), IsPushButton = strType == "push", IsToggle = strType == "toggle",
                    Pushed = node.GetAttribute("pushed") == "true", Enable = node.GetAttribute("enable") != "false"
                });
            }
        }
        /// <summary>
        /// Returns the first button with that command. GetPushed gives false for an unknown
        /// command.
        /// </summary>
        public XToolButton GetButton(string strCommand) { return myButtons.Find(b => b.Command == strCommand); }
        public bool GetPushed(string strCommand) { XToolButton b = GetButton(strCommand); return b != null && b.Pushed; }
        /// <summary>
        /// Unknown commands are ignored. Setting true goes through the Pushed setter, so a push
        /// button releases its group mates; setting false releases only this one.
        /// </summary>
        public void SetPushed(string strCommand, bool bolPushed) {
            XToolButton b = GetButton(strCommand);
            if (b == null) return;
            b.Pushed = bolPushed;
            UpdateButtonState();
        }
        public void SetButtonEnable(string strCommand, bool bolEnable) {
            XToolButton b = GetButton(strCommand);
            if (b != null) b.Enable = bolEnable;
            UpdateButtonState();
        }
        public void UpdateButtonState() { if (myBindControl != null) myBindControl.Invalidate(); }

        // lays the buttons out in rows across the free width of the bound control
        public void RefreshSize() {
            if (myBindControl == null) return;
            int intWidth = myBindControl.ClientSize.Width;
            // Visible right-docked children take width from the rows: a 400-wide control with a
            // 50-wide one leaves 350.
            foreach (Control c in myBindControl.Controls) if (c.Visible && c.Dock == DockStyle.Right) intWidth -= c.Width;
            int x = 2, y = 2, intBottom = 0;
            using (Graphics g = myBindControl.CreateGraphics())
                for (int i = 0; i < myButtons.Count; i++) {
                    XToolButton b = myButtons[i];
                    // Each button is its measured text plus 12 pixels wide and 24 high; rows are
                    // 26 apart.
                    int w = (int)g.MeasureString(b.Text, myBindControl.Font).Width + 12;
                    // The 6-pixel gap goes between neighbors whose groups differ, so groups are
                    // runs in list order, not gathered by name.
                    int intGroup = i > 0 && b.Group != myButtons[i - 1].Group ? 6 : 0;
                    // A button wraps when it would pass the free width, unless it already starts a
                    // row, so an over-wide button is still placed. The group gap is dropped at a
                    // row start. With width 200, x 150 and w 60, 210 > 200, so it moves to x 2 on
                    // the next row.
                    if (x + intGroup + w > intWidth && x > 2) { x = 2; y += 26; intGroup = 0; }
                    b.Bounds = new Rectangle(x + intGroup, y, w, 24);
                    x = b.Bounds.Right + 1;
                    // The last button is always in the lowest row, since rows only move down.
                    intBottom = b.Bounds.Bottom;
                }
            // Two rows give 2 + 26 + 24 + 2 = 54; with no buttons the height is 2.
            myViewBounds = new Rectangle(0, 0, intWidth, intBottom + 2);
            // Only a top-docked control with AutoResize takes the view height plus 2.
            if (AutoResize && myBindControl.Dock == DockStyle.Top) myBindControl.Height = myViewBounds.Height + 2;
            myBindControl.Invalidate();
        }
        XToolButton GetButtonAt(Point p) { return myButtons.Find(b => b.Bounds.Contains(p)); }
        void BindControl_MouseMove(object sender, MouseEventArgs e) {
            XToolButton b = GetButtonAt(e.Location);
            // Work happens only when the hovered button changes, so moving within one button
            // neither resets the tooltip nor repaints.
            if (b == myHoverButton) return;
            myHoverButton = b;
            // Uses the button's tooltip, or its text when the tooltip is empty, and clears it off
            // the buttons.
            if (ToolTip != null) ToolTip.SetToolTip(myBindControl, b == null ? null : (b.ToolTip.Length > 0 ? b.ToolTip : b.Text));
            myBindControl.Invalidate();
        }
        // a click pushes a push button, flips a toggle, then tells OnButtonClick
        public void Click(XToolButton b) {
            // A disabled button changes nothing and OnButtonClick is not called.
            if (!b.Enable) return;
            if (b.IsPushButton) SetPushed(b.Command, true);
            else if (b.IsToggle) { b.Pushed = !b.Pushed; UpdateButtonState(); }
            // The handler runs after the state change, so it reads the new Pushed value; plain
            // buttons only reach the handler.
            if (OnButtonClick != null) OnButtonClick(this, b);
        }
        void Draw(Graphics g) {
            using (SolidBrush back = new SolidBrush(BackColor)) g.FillRectangle(back, myBindControl.ClientRectangle);
            foreach (XToolButton b in myButtons) {
                Rectangle r = b.Bounds;
                // Pushed buttons get a white fill and a sunken border, a hovered unpushed one a
                // raised border, and the rest none.
                if (b.Pushed) g.FillRectangle(Brushes.White, r);
                if (b.Pushed || b == myHoverButton) ControlPaint.DrawBorder3D(g, r, b.Pushed ? Border3DStyle.SunkenOuter : Border3DStyle.RaisedInner);
                // Images come from the image list by command name and are drawn 16x16 at the left;
                // disabled buttons keep their image but get gray text.
                Image img = ImageList == null ? null : ImageList.GetImage(b.Command);
                if (img != null) g.DrawImage(img, r.X + 2, r.Y + 4, 16, 16);
                TextRenderer.DrawText(g, b.Text, myBindControl.Font, r, b.Enable ? SystemColors.ControlText : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
