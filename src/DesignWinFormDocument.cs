/*
 * Root design document for Windows-form design: it maps tag names to new elements, limits which
 * tags each parent may hold, maps element types to tool image indexes, and turns window elements
 * into live forms. GetOwnerForm walks parent links up to the enclosing window and is the shared
 * path used by Form, GetControlCount and ExecuteLink. Link elements live directly under the
 * document, and ElementLocationChange refreshes their bounds whenever an element at either end
 * moves.
 */
using XDesignerDom;
using System.Windows.Forms;

namespace XDesigner.WinForm
{
	/// <summary>
	/// WinformDesignDocument 
	/// </summary>
	public class WinFormDesignDocument : XDesignerDom.DesignDocument
	{
		/// <summary>
		/// Returns the current object when it is itself a window, otherwise the window containing
		/// it, or null when none encloses it.
		/// </summary>
		public DesignWinForm Form
		{
			get
			{
				if(this.myCurrentObject is DesignWinForm )
					return (DesignWinForm)myCurrentObject;
				return GetOwnerForm(this.myCurrentObject);
			}
		}
		/// <summary>
		/// 创建Windows窗体上的控件
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="items"></param>
		public static void CreateWindowsControls(Control parent,DesignElementList items)
		{
			// Only IWinFormElement items produce controls; nested window elements are skipped so a
			// window is never added as a child control, and a null result from CreateControl is
			// ignored.
			foreach(object O in items)
			{
				if(O is IWinFormElement)
				{
					IWinFormElement me = (IWinFormElement)O;
					if(me is DesignWinForm)
					{
						continue;
					}
					Control myControl = me.CreateControl ();
					if(myControl!=null)
					{
						myControl.Visible = true;
						// Rectangle elements get their ID and Bounds applied after CreateControl,
						// overriding any name and bounds the control set itself.
						if(me is DesignRectangleElement)
						{
							DesignRectangleElement element = (DesignRectangleElement)me;
							myControl.Name = element.ID;
							myControl.Bounds = element.Bounds;
						}
						parent.Controls.Add(myControl);
					}
				}
			}			
		}
	

		/// <summary>
		/// For each link whose first end is the given element, the window owning the second end is
		/// built, shown modally and disposed; several matching links open their windows one after
		/// another.
		/// </summary>
		public void ExecuteLink(DesignElement element)
		{
			foreach(object O in this.myItems)
			{
				if(O is DesignFormLink )
				{
					DesignFormLink item = (DesignFormLink)O;
					if(item.Element1 == element )
					{
						DesignWinForm win = GetOwnerForm(item.Element2); 
						if(win!=null)
						{
							Form form = (Form)win.CreateControl ();
							form.ShowDialog ();
							form.Dispose ();
						}
					}
				}
			}
		}
		/// <summary>
		/// 获取控件数
		/// </summary>
		/// <param name="element"></param>
		/// <returns></returns>
		public int GetControlCount(DesignElement element)
		{
			// Returns 1 rather than 0 when there is no element or no enclosing window, so
			// generated names then get the suffix 1.
			if(element==null)
				return 1;
			DesignWinForm win=GetOwnerForm(element); 
			if(win==null)
				return 1;
			else
				return win.GetElementsCount(element.GetType ());
		}
		public WinFormDesignDocument()
		{
			this.Width = 300;
			this.Height = 300;
		}
		
		public override string TagName
		{
			get
			{
				return "winformdesign";
			}
		}

		public override void ElementLocationChange(DesignElement element)
		{
			//说明:联接对象的大小是自动调整以包覆联接两端的对象
			//     当联接两端的对象移动时需要强行调整联接对象的大小
			//     因为当联接对象为焦点对象时，重画时会强行调整联结的大小并可能重画联接
			//     的父容器，所以此处不做重绘操作
			foreach(object O in this.myItems )
			{
				if(O is DesignLinkElement)
				{
					DesignLinkElement L = (DesignLinkElement)O;
					// Invalidate runs both before and after RefreshBounds so the link's old area
					// and its new area are both marked for redraw.
					if(element.EqualsOrContains (L.Element1) || element.EqualsOrContains(L.Element2))
					{
						L.Invalidate();
						L.RefreshBounds();
						L.Invalidate();
					}
				}
			}
		}
		public override bool CanCreateElement(DesignElementContainer vParent, string vTagName)
		{
			//此处限制主对象(Document对象)只可接纳链接对象
			//而其他的对象不可接纳链接对象
			//------------------------------------------
			//如果整个平台需要接纳多个可视元素树，仍可通过继承
			//DesignElementContainer的子类实现
			//此处没有考虑友好性，只是提供了元素树--命名，对象--命名空间
			//的能力但并没有提供树--对象，命名空间--树管理的能力
			if(vParent==this)
			{
				// At document level only links and windows are accepted, so CanCreateElement(this,
				// "button") is false; in the else branch vParent is never this, so link is refused
				// and every other tag is accepted.
				return (vTagName == "link" || vTagName=="window" );
			}
			else
			{
				if(vTagName == "link" )
					return vParent==this;
				else
					return true;
			}
		}
		/// <summary>
		/// These indexes follow the order of the bitmap names in
		/// frmFormDesigner2.GetAppImageListLoadInfo, e.g. a button maps to 3 and button.bmp is the
		/// fourth entry; unmatched types give -1.
		/// </summary>
		public override int GetImageIndex(DesignElement element)
		{
			if(element is WinFormDesignDocument)
				return 0;
			else if(element is DesignWinForm)
				return 1;
			else if(element is DesignLabelControl)
				return 2;
			else if(element is DesignButton)
				return 3;
			else if(element is DesignTextBox)
				return 4;
			else if(element is DesignCheckBox)
				return 5;
			else if(element is DesignRadio)
				return 6;
			else if(element is DesignComboBox)
				return 7;
			else if(element is DesignListBox)
				return 8;
			else if(element is DesignProgressbar)
				return 9;
			else if(element is DesignPictureBox)
				return 10;
			else if(element is DesignGroupBox)
				return 11;
			else if(element is DesignPanelControl)
				return 12;
			else if(element is DesignLinkElement)
				return 13;
			else 
				return -1;
		}

		/// <summary>
		/// An unknown tag returns null; otherwise the element is attached to this document before
		/// it is returned, which InitDesignProperty implementations rely on when they cast their
		/// owner document.
		/// </summary>
		public override DesignElement CreateElement(string vTagName)
		{
			DesignElement element=null;
			switch (vTagName )
			{
				case "button":
					element = new DesignButton();
					break;
				case "checkbox":
					element = new DesignCheckBox ();
					break;
				case "radio":
					element = new DesignRadio ();
					break;
				case "textbox":
					element = new DesignTextBox ();
					break;
				case "window":
					element = new DesignWinForm ();
					break;
				case "progressbar":
					element = new DesignProgressbar ();
					break;
				case "groupbox":
					element = new DesignGroupBox ();
					break;
				case "combobox":
					element = new DesignComboBox ();
					break;
				case "label":
					element = new DesignLabelControl ();
					break;
				case "listbox":
					element = new DesignListBox ();
					break;
				case "panel":
					element = new DesignPanelControl ();
					break;
				case "picturebox":
					element = new DesignPictureBox ();
					break;
				case "link":
					element = new DesignFormLink ();
					break;
			}
			if(element!=null)
				element.OwnerDocument = this;
			return element;
		}

		/// <summary>
		/// Climbs the Parent chain; the e == e.Parent check stops on an element that is its own
		/// parent, which would otherwise loop forever, and running out of parents also yields null.
		/// </summary>
		public DesignWinForm GetOwnerForm(DesignElement e)
		{
			if(e==null)
				return null;
			while(e!=null)
			{
				if(e is DesignWinForm )
					return (DesignWinForm)e;
				if(e == e.Parent)
					return null;
				e = e.Parent;
			}
			return null;
		}

	}
}
