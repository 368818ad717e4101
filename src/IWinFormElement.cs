/*
 * Contract for design elements that can produce a real Windows control with a dock setting.
 */
using System.Windows.Forms;

namespace XDesigner.WinForm
{
	/// <summary>
	/// 可生成Windows控件的设计元素
	/// </summary>
	public interface IWinFormElement
	{
		System.Windows.Forms.DockStyle DockStyle
		{
			get;
			set;
		}

		Control CreateControl();
	}
}
