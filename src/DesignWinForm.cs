/*
 * Represents a designer window element that reads and writes its caption, id, background colour
 * and dialog flag through a property package, writes extra size attributes to XML, and builds a
 * real Windows Form at run time. CreateControl copies these settings onto a new Form and then
 * passes the child element list to WinFormDesignDocument.CreateWindowsControls, which adds the
 * child controls. The icon drawn in the designer comes from the shared static ICONImage.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using XDesignerDom;
using XDesignerProperty;
using System.Xml;
using System.Text;

namespace XDesigner.WinForm
{
	/// <summary>
	/// WIN32窗体
	/// </summary>
	public class DesignWinForm : XDesignerDom.ControlBase.DesignWinFormBase,IWinFormElement
	{
		/// <summary>
		/// Shared by every window element; CustomDraw copies it into the instance icon before each
		/// paint, so assigning it once affects all windows.
		/// </summary>
		public static Image ICONImage = null;
		/// <summary>
		/// 载入属性
		/// </summary>
		/// <param name="Loader"></param>
		/// <returns></returns>
		public override bool LoadProperties(XDesignerProperty.IPropertyPackage Loader)
		{
			// Bounds are read unconditionally, while the other values are replaced only when the
			// package marks them modified, so untouched properties keep their current state.
			base.ReadBounds(Loader);
			if(Loader.HasModified("backcolor"))
				intBackColor = Loader.GetColor("backcolor",SystemColors.ControlText);
			if(Loader.HasModified("caption"))
				this.strText = Loader.GetString("caption");
			if(Loader.HasModified("id"))
				strID= Loader.GetString("id");
			if(Loader.HasModified("dialogstyle"))
				bolDialogStyle = Loader.GetBoolean("dialogstyle",false);
			// Resize runs only when the package reports FromUI, so the window's layout follows
			// edits made in the property UI.
			if(Loader.FromUI)
			{
				Resize();
			}
			return true;
		}

		/// <summary>
		/// 保存属性
		/// </summary>
		/// <param name="Saver"></param>
		/// <returns></returns>
		public override bool SaveProperties(XDesignerProperty.IPropertyPackage Saver)
		{
			base.WriteBounds(Saver);
			// The defaults passed here (false, SystemColors.ControlText) are the same ones
			// LoadProperties uses, so a save followed by a load returns the same values.
			Saver.SetBoolean("dialogstyle",bolDialogStyle,false);
			Saver.SetColor("backcolor",intBackColor,SystemColors.ControlText);
			Saver.SetString("caption",this.strText);
			Saver.SetString("id",strID);
			return true;
		}
		public override bool InitDesignProperty()
		{
			// With a parent, the count of its elements of this type becomes a suffix; if
			// GetElementsCount returns 2, the caption ends in 2 and the id is NewWindow2.
			if(myParent!=null)
			{
				int I = myParent.GetElementsCount(this.GetType());
				strText="新增窗体"+I;
				strID="NewWindow"+I;
			}
			else
			{
				strText="新增窗体";
				strID="NewWindow";
			}
			return true;
		}

		/// <summary>
		/// 转换成XML
		/// </summary>
		/// <param name="RootElement"></param>
		/// <returns></returns>
		public override bool ToXML(System.Xml.XmlElement RootElement)
		{
			// The extra attributes are written only when the base serialization succeeds; docname
			// dereferences myOwnerDocument, so the element must belong to a document by then.
			if(base.ToXML (RootElement))
			{
				RootElement.SetAttribute("docname",this.myOwnerDocument.Name);
				RootElement.SetAttribute("clientwidth",this.ClientWidth.ToString());
				RootElement.SetAttribute("clientheight",this.ClientHeight.ToString());
				return true;
			}
			else
				return false;
		}

		protected DockStyle intDockStyle = DockStyle.None;

		public DesignWinForm()
		{
		}

		public override string TagName
		{
			get
			{
				return "window";
			}
		}

		#region 实现IVisualElement 成员

		/// <summary>
		/// A new DesignFormLayout is created on every access rather than cached.
		/// </summary>
		protected override DesignLayoutManager LayoutManager
		{
			get
			{
				return new DesignFormLayout(); 
			}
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
		#endregion

		#region 画控件外观

		protected override void CustomDraw(DesignPaintEventArgs e) 
		{
			this.myIcon = DesignWinForm.ICONImage;
			base.CustomDraw(e);		
		}
		#endregion

		#region IWinFormElement 成员

		public Control CreateControl()
		{
			// CenterParent centres the form on the owner passed to ShowDialog; ShowInTaskbar
			// starts true and is switched off again for dialog style.
			Form form = new Form();
			form.StartPosition =  FormStartPosition.CenterParent;
			form.ShowInTaskbar = true;
			// The outer size comes from Width and Height; ClientWidth and ClientHeight are only
			// written out in ToXML.
			form.Size = new System.Drawing.Size(this.Width, this.Height);
			form.Name = strID;
			form.Text = strText;
			form.BackColor = intBackColor;
			if(bolDialogStyle)
			{
				form.ShowInTaskbar = false;
				form.MinimizeBox = false;
				form.MaximizeBox = false;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
			}
			// Children are added after the form's own properties are set; the helper skips nested
			// window elements.
			WinFormDesignDocument.CreateWindowsControls(form, this.myItems);
			return form;
		}
		#endregion

	}
}
