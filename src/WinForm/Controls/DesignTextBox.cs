/*
 * Text box design element that adds a dock setting to its stored properties and builds a
 * configured WinForms TextBox from its design-time state.
 */
using System.Windows.Forms;
using System.Drawing;
using XDesignerDom;
using XDesignerProperty;
using XDesignerDom.ControlBase;

namespace XDesigner.WinForm
{
	public class DesignTextBox : DesignTextBoxBase,IWinFormElement
	{
		#region IWinFormElement 成员

		public Control CreateControl()
		{
			TextBox textbox = new TextBox();
			textbox.Text = strText;
			textbox.Name = strID;
			textbox.ForeColor = TextColor;
			textbox.BackColor = BackColor;
			textbox.Font = myFont;
			textbox.BorderStyle = this.intBorderStyle;
			textbox.Multiline = this.bolMultiline;
			// Password style always masks with '*'; alignment maps Center to Center, Far to Right
			// and anything else, including Near, to Left.
			if (this.PasswordStyle)
				textbox.PasswordChar = '*';
			if (this.Align == StringAlignment.Center)
				textbox.TextAlign = HorizontalAlignment.Center;
			else
				if (this.Align == StringAlignment.Far)
				textbox.TextAlign = HorizontalAlignment.Right;
			else
				textbox.TextAlign = HorizontalAlignment.Left;
			textbox.Bounds = myBounds;
			textbox.Enabled = this.Enable;
			// Bounds are set before Dock, so any dock style other than None lets the parent's
			// layout override them.
			textbox.Dock = this.DockStyle;
			return textbox;
		}
		#endregion
		protected DockStyle intDockStyle = DockStyle.None;

		public override bool LoadProperties(IPropertyPackage Loader)
		{
			base.LoadProperties(Loader);
			// Unlike the window element, dockstyle is read without a HasModified check, with None
			// as the default passed to GetEnum.
			intDockStyle = (DockStyle)Loader.GetEnum("dockstyle",DockStyle.None);
			return true;
		}

		public override bool SaveProperties(IPropertyPackage Saver)
		{
			base.SaveProperties(Saver);
			Saver.SetEnum("dockstyle",intDockStyle,DockStyle.None);
			return true;
		}

		public System.Windows.Forms.DockStyle DockStyle
		{
			get
			{
				return this.intDockStyle;
			}
			set
			{
				this.intDockStyle = value;
			}
		}

		public override bool InitDesignProperty()
		{
			// The owner document is cast to WinFormDesignDocument, so the element must already
			// belong to one; a count of 3 gives the id Textbox3.
			int I = ((WinFormDesignDocument)this.myOwnerDocument).GetControlCount(this);
			strID = "Textbox" + I;
			strText = "文本框" + I;
			return true;
		}

		public override string TagName
		{
			get
			{
				return "textbox";
			}
		}

	}
}
