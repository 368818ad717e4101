/*
 * Entry point that shows a splash window while the main designer form is built, then runs the
 * designer's message loop; any exception escaping startup or the loop is shown in an error dialog.
 */
using System;
using System.Windows.Forms;
using XDesigner.WinForm ;
using XDesignerGUI;

namespace XWinFormDesignerDemo
{
	/// <summary>
	/// XWinFormStartApplication 的摘要说明。
	/// </summary>
	public class XWinFormStartApplication
	{
		[STAThread]
		static void Main() 
		{
			try
			{
				XDesigner.dlgFlash _flash = new XDesigner.dlgFlash ();
				
				_flash.ShowInTaskbar =false;
				_flash.Show ();
				_flash.Refresh ();
				XDesigner.frmDesignerBase frmMain =null ;
				frmMain = new XDesigner.WinForm.frmFormDesigner2 ();
				frmMain.Show ();
				// The splash closes once the main form is shown, and AfterLoad runs before
				// Application.Run starts the loop.
				_flash.Close ();
				frmMain.AfterLoad ();
				Application.Run (frmMain);
			}
			catch(Exception exc)
			{
				SystemDebug.Instance.SourceException = exc;
				SystemDebug.Instance.UserMessage = "出现未处理的错误";
				SystemDebug.Instance.ShowErrorDialog();
			}
		}

	}
}
