/*
 * Main designer window for Windows-form design, binding the shared designer shell to a
 * WinFormDesignDocument. Toolbar buttons start element creation by tag name, with separate
 * handling for pointer, move and link. The run command and code generation both find the window
 * that owns the current selection through GetOwnerForm. Code comes either from an XSLT template
 * chosen in cboTemplate or from the window's own source view, and the image list file order lines
 * up with the document's GetImageIndex values.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using XDesignerProperty;
using XDesignerGUI;
using XDesignerDom;
using XDesigner;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor;


namespace XDesigner.WinForm
{
	/// <summary>
	/// frmFormDesigner2 的摘要说明。
	/// </summary>
	internal class frmFormDesigner2 : frmDesignerBase
	{
		private WinFormDesignDocument myFormDesignDocument = new WinFormDesignDocument ();

		protected override void InitDesignDocument ()
		{
			// Points the base class's document field at the form-design document so the shared
			// shell works on it.
			myDesignDocument = myFormDesignDocument;
		}

		protected override string ResAppName
		{
			get
			{
				return "formdesigner";
			}
		}

		protected override string GetDemoFileName()
		{
			return "formdemo.xml";
		}

		public override void AfterLoad ()
		{
			// The template list is filled from frm_*.xml files before base.AfterLoad runs.
			this.Icon = new Icon(GetResourceStream("XDesigner.WinForm.FormDesign.ico"));
			myControl.FillTemplateList(cboTemplate,"frm_*.xml");
			base.AfterLoad ();
		}


		protected override void myDocument_OnCurrentChanged(object sender, System.EventArgs e)
		{	
			// Run is enabled only while the selection sits inside some window.
			myToolbar.GetButton("run").Enable = (myFormDesignDocument.GetOwnerForm(myFormDesignDocument.CurrentObject ) != null);
			myToolbar.UpdateButtonState();
		}
		protected override void myDocument_OnChange(DesignDocument document,DesignElement element, int ChangeMode)
		{
			myScaleViewer.RefreshView ();
			if (ChangeMode == 0)
			{
				myToolbar.GetButton("point").Pushed = true;
				myToolbar.UpdateButtonState();
			}
		}
		protected override void cmdCreateCode_Click(object sender, System.EventArgs e)
		{
			DesignWinForm win = myFormDesignDocument.GetOwnerForm(myFormDesignDocument.CurrentObject);
			if (win == null)
			{
				myText.Text = GetStringRes("selectwindowalert");
				myText.Visible = true;
				myWeb.Visible  = false;
				myText.SetHighlighting("");
			}
			else
			{
				string fileName = null;
				// Index 0 selects the built-in source view; any later entry is loaded from the
				// startup folder as its text plus .xml, e.g. entry "frm_cs" loads frm_cs.xml.
				if(cboTemplate.SelectedIndex>0)
				{
					fileName = System.IO.Path.Combine (System.Windows.Forms.Application.StartupPath,cboTemplate.Text +".xml");
					myTransform.LoadXSLTDocument(fileName );
					if(myTransform.Transform(win))
					{
						ShowCreatedCode(myTransform.Result , null);
					}
					else
					{
						ShowCreatedCode(myTransform.ErrorMessage , null);
						cmdSaveCode.Enabled = false ;
					}
				}
				else
				{
					ShowSourceCode(win);
				}
			}
	
		}
		protected override void CreateButtonClick(XToolbar toolbar, XToolButton button)
		{
			// Every toolbar click turns drag-move off first; only the move button turns it back
			// on, according to its pushed state.
			myFormDesignDocument.MouseDragMove = false;
			if(button.Command == "move")
			{
				myFormDesignDocument.MouseDragMove = button.Pushed;
				return;
			}
			if(button.Command=="point")
				myFormDesignDocument.EndCreateElement();
			else
			if(button.Command=="link")
				myFormDesignDocument.BeginCreateElement("link",this.myFormDesignDocument,ReversibleShapeStyle.Line);
			else
				myFormDesignDocument.BeginCreateElement(button.Command );
		}

		public override bool HandleCommand(string vCommand,object Arg1,object Arg2,object Arg3)
		{
			if(vCommand=="run")
			{
				DesignWinForm win = myFormDesignDocument.GetOwnerForm(myFormDesignDocument.CurrentObject);
				if(win!=null)
				{
					// Shown modally with this window as owner, so CenterParent centres it here;
					// the using block disposes it afterwards.
					using(Form form = (Form)win.CreateControl ())
					{
						form.ShowDialog (this);
					}
				}

				// run is reported as handled even when no window is selected.
				return true;
			}
			return base.HandleCommand (vCommand,Arg1,Arg2,Arg3);
		}

		protected override void GetAppImageListLoadInfo(ImageListLoadInfo info)
		{
			info.UseResource = true;
			info.RootPath = "XDesigner.image.";
			// Position N must match the index WinFormDesignDocument.GetImageIndex returns for that
			// element type.
			info.FileNames = new string[] {"design.bmp","form.bmp","label.bmp","button.bmp","textbox.bmp","checkbox.bmp","radio.bmp","combox.bmp",
											  "listbox.bmp","progressbar.bmp","picturebox.bmp","group.bmp","panel.bmp","link.bmp"};
		}

	}
}
