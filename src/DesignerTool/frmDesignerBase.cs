/*
 * A Windows Forms base window for a graphical designer. It asks a subclass to create the design
 * document, then binds that one shared document to the design canvas, tree view, thumbnail viewer,
 * property list and toolbar, and sends every toolbar click through HandleCommand. Form_Load runs
 * InitForm, which loads the images, creates the document, wires its events and compiles the
 * startup script, so AfterLoad and all commands rely on myDesignDocument being set first. A script
 * tab edits VB script that is compiled into the document, and its methods are offered in a popup
 * menu. A code tab shows generated output, either as highlighted text or in an embedded web
 * browser.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Xml;
using System.ComponentModel;
using System.Windows.Forms;
using AxSHDocVw;

using XDesignerCommon;
using XDesignerGUI;
using XDesignerDom;
using XDesignerProperty;
using XDesignerScript;

using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace XDesigner
{
	/// <summary>
	/// frmDesignBase 的摘要说明。
	/// </summary>
	public class frmDesignerBase : System.Windows.Forms.Form
	{
	#region 私有成员
		protected System.Windows.Forms.TabControl myTab;
		protected System.Windows.Forms.TabPage tabDesign;
		protected XDesignerGUI.DesignEditControl ctlDesign;
		protected System.Windows.Forms.TabPage tabCode;
		protected ICSharpCode.TextEditor.TextEditorControl myText;
		protected AxSHDocVw.AxWebBrowser myWeb;
		protected System.Windows.Forms.Button cmdSaveCode;
		protected System.Windows.Forms.Button cmdCreateCode;
		protected System.Windows.Forms.ComboBox cboTemplate;
		protected System.Windows.Forms.Label label1;
		protected System.Windows.Forms.TabPage tabVBA;
		protected ICSharpCode.TextEditor.TextEditorControl txtScript;
		protected System.Windows.Forms.Panel panel3;
		protected System.Windows.Forms.Button cmdRun;
		protected System.Windows.Forms.Button cmdCompilte;
		protected System.Windows.Forms.Button cmdOutportScript;
		protected System.Windows.Forms.Splitter splitter1;
		protected System.Windows.Forms.StatusBar myStatusBar;
		public System.Windows.Forms.StatusBarPanel myStatuPanel;
		protected System.Windows.Forms.Panel pnlScaleViewer;
		protected System.Windows.Forms.Panel pnlList;
		protected System.Windows.Forms.Panel pnlPropertyList;
		protected System.Windows.Forms.Splitter splitter2;
		protected XDesignerGUI.DesignTreeView myTreeView;
		protected System.Windows.Forms.ToolTip myTooltip;
		protected System.Windows.Forms.Panel pnlToolbar;
		protected System.Windows.Forms.ProgressBar myProgress;
		protected System.Windows.Forms.StatusBarPanel myPnlInfo;
		protected System.Windows.Forms.Panel pnlCreateCode;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Holds myDesignDocument once InitForm runs; its result is what the code tab shows and
		/// what cmdSaveCode writes to disk.
		/// </summary>
		protected DocumentXSLTransform myTransform = new DocumentXSLTransform();
		protected PropertyList myPropertyList = new PropertyList();
		protected DesignerViewControl myControl = new DesignerViewControl();
		internal XDesignerGUI.XToolbar myToolbar = new XDesignerGUI.XToolbar();
		protected DocumentScaleViewer myScaleViewer = new DocumentScaleViewer();
		/// <summary>
		/// Null until a subclass's InitDesignDocument assigns it; InitForm uses it right after that
		/// call, so the override must set this field.
		/// </summary>
		protected DesignDocument myDesignDocument = null;
		protected XDesignerImageList imgToolbar = new XDesignerImageList();
		protected XDesignerImageList imgApp = new XDesignerImageList();
		/// <summary>
		/// Filled again by InitScriptMenu each time it is about to be shown, so it lists the
		/// methods of the latest compiled script.
		/// </summary>
		protected ContextMenu myRunScriptMenu = new ContextMenu();

	#endregion
	#region 公共方法

		public frmDesignerBase()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
	
		/// <summary>
		/// Setup order matters: application names and editors first, then the toolbar and image
		/// lists, then the document, and only then the views that display that document. Script
		/// compile errors are reported but do not stop the form from opening.
		/// </summary>
		public virtual void InitForm()
		{
			dlgFlash.SetStatus("正在初始化用户界面...");
			// ResAppName is null in this base class; C# turns null + ".vbs" into ".vbs", so
			// without an override the script file is ".vbs" in the startup folder.
			AppResource.Instance.AppName = ResAppName;
			AppInformation.Local.ProductName = ResAppName;
			AppInformation.Local.Description = GetStringRes("appname");
			SystemDebug.Instance.SystemName =GetStringRes("appname");
			AppInformation.Local.Save();
			this.BackColor = XDesignerCommon.StringConvertHelper.ToColorValueAbs("#A9D2FE");
			myText.SetHighlighting("VBNET");
			myText.Font = Control.DefaultFont;
			// Code page 936 is the Simplified Chinese (GBK) encoding.
			myText.Encoding = System.Text.Encoding.GetEncoding (936);
			myText.IndentStyle = ICSharpCode.TextEditor.Document.IndentStyle.Auto;
			myText.LineViewerStyle = ICSharpCode.TextEditor.Document.LineViewerStyle.None;
			myText.ShowEOLMarkers = false;
			myText.ShowInvalidLines = false;
			myText.ShowSpaces = false;
			myText.ShowTabs = false;
			myText.ShowVRuler = false;
			// The output editor starts with the same script text as the script editor, and
			// generated code replaces it later.
			myText.Text = FileHelper.LoadAnsiFile(this.GetFullFileName(ResAppName + ".vbs"));

			txtScript.SetHighlighting("VBNET");
			txtScript.Font = Control.DefaultFont;
			txtScript.Encoding = System.Text.Encoding.GetEncoding (936);
			txtScript.IndentStyle = ICSharpCode.TextEditor.Document.IndentStyle.Auto;
			txtScript.LineViewerStyle = ICSharpCode.TextEditor.Document.LineViewerStyle.None;
			txtScript.ShowEOLMarkers = false;
			txtScript.ShowInvalidLines = false;
			txtScript.ShowSpaces = false;
			txtScript.ShowTabs = false;
			txtScript.ShowVRuler = false;
			txtScript.Text = FileHelper.LoadAnsiFile(this.GetFullFileName(ResAppName + ".vbs"));


			myToolbar.BindControl = this.pnlToolbar;
			myToolbar.ImageList = this.imgToolbar;
			myToolbar.ToolTip = myTooltip;
			myToolbar.AutoResize = true;
			myToolbar.BackColor = XDesignerCommon.StringConvertHelper.ToColorValueAbs("#93D0CB");
			myToolbar.FromXML(AppResource.Instance.GetToolBarsElement("main"));
			// RefreshSize must come before the height is read, because the panel is sized to the
			// toolbar's bounds plus a 2-pixel margin.
			myToolbar.RefreshSize();
            pnlToolbar.Height = myToolbar.ViewBounds.Height + 2;
			myToolbar.OnButtonClick = new XDesignerGUI.XToolbarHandler(this.ButtonClick);
			// One info object serves both image lists; Clear resets it to its defaults between the
			// two loads so the application list does not keep the toolbar's paths.
			ImageListLoadInfo info = new ImageListLoadInfo();
			this.GetToolImageListLoadInfo(info);
			this.LoadImageList(imgToolbar,info);
			info.Clear();
			this.GetAppImageListLoadInfo(info);
			this.LoadImageList(imgApp,info);
			// Subclass hook that must create myDesignDocument; every line after this uses it.
			this.InitDesignDocument();
			myTransform.Document = myDesignDocument;
			myDesignDocument.Border.BackColor = myDesignDocument.DefaultBackColor;
			myDesignDocument.Desc = GetStringRes("defaultdocname");
			myDesignDocument.OnChange  += new OnChangeDelegate(this.myDocument_OnChange);
			myDesignDocument.OnCurrentChanged += new EventHandler(myDocument_OnCurrentChanged);
			myDesignDocument.ImageList = imgApp;
			((VBAEngineBase)myDesignDocument.VBAElement.Engine).SystemName = myControl.AppName;
			myDesignDocument.VBAElement.Engine.WindowObject = CreateVBAWindow();
			//初始化各鼠标模式------------------------
			myDesignDocument.MouseDragMove = true;
			// The earlier true is replaced here, so drag-move follows the saved pressed state of
			// the "move" button.
			myDesignDocument.MouseDragMove = myToolbar.GetPushed("move");

			ctlDesign.BackColor = System.Drawing.Color.FromArgb(0xff,54,76,117);
			ctlDesign.Document = myDesignDocument;
			ctlDesign.ScaleViewer = this.myScaleViewer;
			this.myTreeView.BackColor = XDesignerCommon.StringConvertHelper.ToColorValueAbs("#A9D2FE");
			this.myTreeView.Document = this.myDesignDocument;
			this.myScaleViewer.BindControl = this.pnlScaleViewer;
			this.myScaleViewer.Document = this.myDesignDocument;
			// The thumbnail panel is made as wide as the toolbar panel is tall, for example 50
			// when the toolbar height plus margin is 50.
			pnlScaleViewer.Width = this.pnlToolbar.ClientSize.Height;
			this.myScaleViewer.ViewBounds = new Rectangle(new Point(0),pnlScaleViewer.ClientSize);
			myControl.TreeView = myTreeView;
			myControl.Document = myDesignDocument;
			myControl.PropertyList = myPropertyList;
			myControl.AppName =GetStringRes("appname");
			myControl.OnRefreshTreeNode = new RefreshTreeNodeHandler(this.RefreshTreeNode);
			myControl.StatusText +=new EventHandler(myControl_StatusText);
			((VBAEngineBase)myDesignDocument.VBAElement.Engine).SystemName = myControl.AppName;
			myWeb.Dock = DockStyle.Fill;
			myText.Dock = DockStyle.Fill;
			// The code tab starts in text mode; ShowCreatedCode switches between the editor and
			// the browser.
			myWeb.Visible = false;
			myPropertyList.BindControl = this.pnlPropertyList;
			PropertyBooleanItem.CompressXML = false;
			myPropertyList.AddStringConvert(AppResource.Instance.GetStringTable("property"));
			this.myTreeView.ImageList =imgApp.CreateStdImageList();
			tabCode.Text = GetStringRes("outputcode");
			tabDesign.Text = GetStringRes("designpanel");
			tabVBA.Text = GetStringRes("scripttitle");
			myPnlInfo.Text = myControl.AppName;
			dlgFlash.SetStatus("正在编译脚本...");
			// Compiled without a success alert; a failure only shows an error message.
			try { CompiliteScript(false); }
			catch(Exception ex) { myControl.Alert("编译错误\r\n" + ex.ToString(),true); }
		}

		/// <summary>
		/// Opens the demo file named by the subclass when it exists in the startup folder, and then
		/// runs the script method window_load. If a demo name is given but the file is missing, no
		/// view refresh happens, but window_load still runs.
		/// </summary>
		public virtual void AfterLoad()
		{
			if (GetDemoFileName() != null)
			{
				string strFileName = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,GetDemoFileName ());

				if (System.IO.File.Exists (strFileName))
				{
					dlgFlash.SetStatus("正在加载演示文件 ...");
					myControl.FileName = strFileName;
					myControl.ReOpenFile();
					this.Text = myControl.FormCaption;
					this.RefreshView();
				}
			} 
			else
				RefreshView();
			myDesignDocument.ExecuteScriptMethod("window_load",null,null);
		}

		/// <summary>
		/// Disposes the designer container, which holds the tooltip.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDesignerBase));
			this.myTab = new System.Windows.Forms.TabControl();
			this.tabDesign = new System.Windows.Forms.TabPage();
			this.ctlDesign = new XDesignerGUI.DesignEditControl();
			this.tabCode = new System.Windows.Forms.TabPage();
			this.myText = new ICSharpCode.TextEditor.TextEditorControl();
			this.myWeb = new AxSHDocVw.AxWebBrowser();
			this.pnlCreateCode = new System.Windows.Forms.Panel();
			this.cmdSaveCode = new System.Windows.Forms.Button();
			this.cmdCreateCode = new System.Windows.Forms.Button();
			this.cboTemplate = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.tabVBA = new System.Windows.Forms.TabPage();
			this.txtScript = new ICSharpCode.TextEditor.TextEditorControl();
			this.panel3 = new System.Windows.Forms.Panel();
			this.cmdRun = new System.Windows.Forms.Button();
			this.cmdCompilte = new System.Windows.Forms.Button();
			this.cmdOutportScript = new System.Windows.Forms.Button();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.myStatusBar = new System.Windows.Forms.StatusBar();
			this.myStatuPanel = new System.Windows.Forms.StatusBarPanel();
			this.myPnlInfo = new System.Windows.Forms.StatusBarPanel();
			this.pnlToolbar = new System.Windows.Forms.Panel();
			this.pnlScaleViewer = new System.Windows.Forms.Panel();
			this.pnlList = new System.Windows.Forms.Panel();
			this.pnlPropertyList = new System.Windows.Forms.Panel();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.myTreeView = new XDesignerGUI.DesignTreeView();
			this.myProgress = new System.Windows.Forms.ProgressBar();
			this.myTooltip = new System.Windows.Forms.ToolTip(this.components);
			this.myTab.SuspendLayout();
			this.tabDesign.SuspendLayout();
			this.tabCode.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myWeb)).BeginInit();
			this.pnlCreateCode.SuspendLayout();
			this.tabVBA.SuspendLayout();
			this.panel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.myStatuPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.myPnlInfo)).BeginInit();
			this.pnlToolbar.SuspendLayout();
			this.pnlList.SuspendLayout();
			this.SuspendLayout();
			// 
			// myTab
			// 
			this.myTab.Controls.Add(this.tabDesign);
			this.myTab.Controls.Add(this.tabCode);
			this.myTab.Controls.Add(this.tabVBA);
			this.myTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myTab.Location = new System.Drawing.Point(228, 120);
			this.myTab.Name = "myTab";
			this.myTab.SelectedIndex = 0;
			this.myTab.Size = new System.Drawing.Size(572, 503);
			this.myTab.TabIndex = 9;
			// 
			// tabDesign
			// 
			this.tabDesign.Controls.Add(this.ctlDesign);
			this.tabDesign.Location = new System.Drawing.Point(4, 21);
			this.tabDesign.Name = "tabDesign";
			this.tabDesign.Size = new System.Drawing.Size(564, 478);
			this.tabDesign.TabIndex = 0;
			this.tabDesign.Text = "设计面板";
			// 
			// ctlDesign
			// 
			this.ctlDesign.AutoScroll = true;
			this.ctlDesign.BackColor = System.Drawing.Color.Silver;
			this.ctlDesign.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ctlDesign.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ctlDesign.Location = new System.Drawing.Point(0, 0);
			this.ctlDesign.Name = "ctlDesign";
			this.ctlDesign.Size = new System.Drawing.Size(564, 478);
			this.ctlDesign.TabIndex = 1;
			// 
			// tabCode
			// 
			this.tabCode.Controls.Add(this.myText);
			this.tabCode.Controls.Add(this.myWeb);
			this.tabCode.Controls.Add(this.pnlCreateCode);
			this.tabCode.Location = new System.Drawing.Point(4, 21);
			this.tabCode.Name = "tabCode";
			this.tabCode.Size = new System.Drawing.Size(564, 478);
			this.tabCode.TabIndex = 1;
			this.tabCode.Text = "输出代码";
			this.tabCode.Visible = false;
			// 
			// myText
			// 
			this.myText.Location = new System.Drawing.Point(120, 88);
			this.myText.Name = "myText";
			this.myText.Size = new System.Drawing.Size(384, 160);
			this.myText.TabIndex = 5;
			this.myText.Text = "";
			// 
			// myWeb
			// 
			this.myWeb.ContainingControl = this;
			this.myWeb.Enabled = true;
			this.myWeb.Location = new System.Drawing.Point(80, 136);
			this.myWeb.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("myWeb.OcxState")));
			this.myWeb.Size = new System.Drawing.Size(392, 256);
			this.myWeb.TabIndex = 6;
			// 
			// pnlCreateCode
			// 
			this.pnlCreateCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlCreateCode.Controls.Add(this.cmdSaveCode);
			this.pnlCreateCode.Controls.Add(this.cmdCreateCode);
			this.pnlCreateCode.Controls.Add(this.cboTemplate);
			this.pnlCreateCode.Controls.Add(this.label1);
			this.pnlCreateCode.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlCreateCode.Location = new System.Drawing.Point(0, 0);
			this.pnlCreateCode.Name = "pnlCreateCode";
			this.pnlCreateCode.Size = new System.Drawing.Size(564, 40);
			this.pnlCreateCode.TabIndex = 0;
			// 
			// cmdSaveCode
			// 
			this.cmdSaveCode.Location = new System.Drawing.Point(432, 8);
			this.cmdSaveCode.Name = "cmdSaveCode";
			this.cmdSaveCode.TabIndex = 3;
			this.cmdSaveCode.Text = "保存代码";
			this.cmdSaveCode.Click += new System.EventHandler(this.cmdSaveCode_Click);
			// 
			// cmdCreateCode
			// 
			this.cmdCreateCode.Location = new System.Drawing.Point(328, 8);
			this.cmdCreateCode.Name = "cmdCreateCode";
			this.cmdCreateCode.Size = new System.Drawing.Size(96, 23);
			this.cmdCreateCode.TabIndex = 2;
			this.cmdCreateCode.Text = "生成代码";
			this.cmdCreateCode.Click += new System.EventHandler(this.cmdCreateCode_Click);
			// 
			// cboTemplate
			// 
			this.cboTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTemplate.Location = new System.Drawing.Point(72, 9);
			this.cboTemplate.Name = "cboTemplate";
			this.cboTemplate.Size = new System.Drawing.Size(248, 20);
			this.cboTemplate.TabIndex = 1;
			this.cboTemplate.SelectedIndexChanged += new System.EventHandler(this.cboTemplate_SelectedIndexChanged);
			this.cboTemplate.MaxDropDownItems = 20;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "模板列表:";
			// 
			// tabVBA
			// 
			this.tabVBA.Controls.Add(this.txtScript);
			this.tabVBA.Controls.Add(this.panel3);
			this.tabVBA.Location = new System.Drawing.Point(4, 21);
			this.tabVBA.Name = "tabVBA";
			this.tabVBA.Size = new System.Drawing.Size(564, 478);
			this.tabVBA.TabIndex = 3;
			this.tabVBA.Text = "VBA";
			this.tabVBA.Visible = false;
			// 
			// txtScript
			// 
			this.txtScript.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtScript.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtScript.Encoding = ((System.Text.Encoding)(resources.GetObject("txtScript.Encoding")));
			this.txtScript.Location = new System.Drawing.Point(0, 40);
			this.txtScript.Name = "txtScript";
			this.txtScript.ShowEOLMarkers = true;
			this.txtScript.ShowSpaces = true;
			this.txtScript.ShowTabs = true;
			this.txtScript.ShowVRuler = true;
			this.txtScript.Size = new System.Drawing.Size(564, 438);
			this.txtScript.TabIndex = 0;
			// 
			// panel3
			// 
			this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel3.Controls.Add(this.cmdRun);
			this.panel3.Controls.Add(this.cmdCompilte);
			this.panel3.Controls.Add(this.cmdOutportScript);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(564, 40);
			this.panel3.TabIndex = 0;
			// 
			// cmdRun
			// 
			this.cmdRun.Location = new System.Drawing.Point(184, 8);
			this.cmdRun.Name = "cmdRun";
			this.cmdRun.TabIndex = 3;
			this.cmdRun.Text = "执行";
			this.cmdRun.Click += new System.EventHandler(this.cmdRun_Click);
			// 
			// cmdCompilte
			// 
			this.cmdCompilte.Location = new System.Drawing.Point(96, 8);
			this.cmdCompilte.Name = "cmdCompilte";
			this.cmdCompilte.TabIndex = 1;
			this.cmdCompilte.Text = "编译";
			this.cmdCompilte.Click += new System.EventHandler(this.cmdCompilte_Click);
			// 
			// cmdOutportScript
			// 
			this.cmdOutportScript.Location = new System.Drawing.Point(8, 8);
			this.cmdOutportScript.Name = "cmdOutportScript";
			this.cmdOutportScript.TabIndex = 0;
			this.cmdOutportScript.Text = "保存";
			this.cmdOutportScript.Click += new System.EventHandler(this.cmdOutportScript_Click);
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(224, 120);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(4, 503);
			this.splitter1.TabIndex = 8;
			this.splitter1.TabStop = false;
			// 
			// myStatusBar
			// 
			this.myStatusBar.Location = new System.Drawing.Point(0, 623);
			this.myStatusBar.Name = "myStatusBar";
			this.myStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							this.myStatuPanel,
																							this.myPnlInfo});
			this.myStatusBar.ShowPanels = true;
			this.myStatusBar.Size = new System.Drawing.Size(800, 22);
			this.myStatusBar.TabIndex = 6;
			this.myStatusBar.Text = "statusBar1";
			// 
			// myStatuPanel
			// 
			this.myStatuPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.myStatuPanel.Text = "状态";
			this.myStatuPanel.Width = 584;
			// 
			// myPnlInfo
			// 
			this.myPnlInfo.Text = "XDesigner";
			this.myPnlInfo.Width = 200;
			// 
			// pnlToolbar
			// 
			this.pnlToolbar.Controls.Add(this.pnlScaleViewer);
			this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlToolbar.Location = new System.Drawing.Point(0, 0);
			this.pnlToolbar.Name = "pnlToolbar";
			this.pnlToolbar.Size = new System.Drawing.Size(800, 120);
			this.pnlToolbar.TabIndex = 5;
			// 
			// pnlScaleViewer
			// 
			this.pnlScaleViewer.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.pnlScaleViewer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlScaleViewer.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlScaleViewer.Location = new System.Drawing.Point(640, 0);
			this.pnlScaleViewer.Name = "pnlScaleViewer";
			this.pnlScaleViewer.Size = new System.Drawing.Size(160, 120);
			this.pnlScaleViewer.TabIndex = 0;
			// 
			// pnlList
			// 
			this.pnlList.Controls.Add(this.pnlPropertyList);
			this.pnlList.Controls.Add(this.splitter2);
			this.pnlList.Controls.Add(this.myTreeView);
			this.pnlList.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlList.Location = new System.Drawing.Point(0, 120);
			this.pnlList.Name = "pnlList";
			this.pnlList.Size = new System.Drawing.Size(224, 503);
			this.pnlList.TabIndex = 7;
			// 
			// pnlPropertyList
			// 
			this.pnlPropertyList.AutoScroll = true;
			this.pnlPropertyList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlPropertyList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPropertyList.Location = new System.Drawing.Point(0, 228);
			this.pnlPropertyList.Name = "pnlPropertyList";
			this.pnlPropertyList.Size = new System.Drawing.Size(224, 275);
			this.pnlPropertyList.TabIndex = 2;
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Location = new System.Drawing.Point(0, 224);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(224, 4);
			this.splitter2.TabIndex = 1;
			this.splitter2.TabStop = false;
			// 
			// myTreeView
			// 
			this.myTreeView.Dock = System.Windows.Forms.DockStyle.Top;
			this.myTreeView.HideSelection = false;
			this.myTreeView.ImageIndex = -1;
			this.myTreeView.Location = new System.Drawing.Point(0, 0);
			this.myTreeView.Name = "myTreeView";
			this.myTreeView.SelectedImageIndex = -1;
			this.myTreeView.Size = new System.Drawing.Size(224, 224);
			this.myTreeView.TabIndex = 0;
			// 
			// myProgress
			// 
			this.myProgress.Location = new System.Drawing.Point(624, 624);
			this.myProgress.Name = "myProgress";
			this.myProgress.Size = new System.Drawing.Size(144, 16);
			this.myProgress.TabIndex = 10;
			this.myProgress.Visible = false;
			// 
			// frmDesignerBase
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(800, 645);
			this.Controls.Add(this.myTab);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.myProgress);
			this.Controls.Add(this.pnlList);
			this.Controls.Add(this.myStatusBar);
			this.Controls.Add(this.pnlToolbar);
			this.Name = "frmDesignerBase";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmDesignBase";
			this.Load += new System.EventHandler(this.Form_Load);
			this.myTab.ResumeLayout(false);
			this.tabDesign.ResumeLayout(false);
			this.tabCode.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.myWeb)).EndInit();
			this.pnlCreateCode.ResumeLayout(false);
			this.tabVBA.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.myStatuPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.myPnlInfo)).EndInit();
			this.pnlToolbar.ResumeLayout(false);
			this.pnlList.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	#endregion
	#region 保护方法
		/// <summary>
		/// In resource mode RootPath is joined to each name by plain string concatenation, because
		/// manifest resource names are not paths, and the full resource name becomes the image key.
		/// In file mode Path.Combine builds the path and the bare file name is the key. A null
		/// FileNames, which is the default after Clear, loads nothing.
		/// </summary>
		protected void LoadImageList(XDesignerGUI.XImageList ImgList,ImageListLoadInfo info)
		{
			if (info.FileNames == null) return;
			if (info.UseResource)
			{
				foreach(string strFileName in info.FileNames)
				{
					string strName = info.RootPath + strFileName;
					ImgList.Add(strName,this.GetType().Assembly.GetManifestResourceStream(strName));
				}
			}
			else
			{
				foreach(string strFileName in info.FileNames)
				{
					string strName = System.IO.Path.Combine(info.RootPath,strFileName);
					ImgList.Add(strFileName,strName);
				}
			}
		}

		/// <summary>
		/// Reads and writes the spring-sized first status bar panel.
		/// </summary>
		public string Status
		{
			get 
			{
				return myStatuPanel.Text;
			}
			set
			{
				myStatuPanel.Text = value;
			}
		}
		/// <summary>
		/// Resolves a name relative to the executable's folder, not the current directory.
		/// </summary>
		protected string GetFullFileName(string vFileName)
		{
			return System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,vFileName);
		}
		protected string GetStringRes(params string[] args)
		{
			return AppResource.Instance.GetStringRes(args);
		}

		/// <summary>
		/// The status string arrives as the sender argument, not as the control, so it is cast
		/// straight to String.
		/// </summary>
		private void myControl_StatusText(object sender, EventArgs e)
		{
			this.myStatuPanel.Text = (String)sender;
		}
		/// <summary>
		/// Any pending inline label edit is ended before a command runs, so the command sees the
		/// committed text. Pressed buttons in the "create" group switch the mouse mode, and every
		/// other button goes to HandleCommand. Any exception is shown in the error dialog together
		/// with the command name.
		/// </summary>
		protected virtual void ButtonClick(XDesignerGUI. XToolbar toolbar,XToolButton button)
		{
			try
			{
				this.myDesignDocument.EndLabelEdit();
				if (button.Group == "create" && button.IsPushButton == true)
				{
					CreateButtonClick (toolbar,button);
					return ;
				}
				CommandButtonClick(toolbar,button);
			}
			catch(Exception e)
			{
				SystemDebug.Instance.SourceException = e;
				SystemDebug.Instance.UserMessage = "执行命令 " + button.Command + " 错误";
				SystemDebug.Instance.ExceptionMemberName = "ButtonClick";
				SystemDebug.Instance.ShowErrorDialog();
			}
		}

		protected virtual void ShowAbout()
		{
			using (dlgAbout frm = new dlgAbout())
			{
				frm.AppName = myControl.AppName;
				frm.AppIcon = this.Icon;
				frm.Desc = AppResource.Instance.GetStringRes("about");
				frm.ShowDialog(this);
			}
		}
		protected System.IO.Stream GetResourceStream (string vName)
		{
			return this.GetType().Assembly.GetManifestResourceStream(vName);
		}
			
		/// <summary>
		/// Drag-move is turned off first, so only the "move" button turns it back on. "point"
		/// leaves creation mode, and any other command name is passed on as the kind of element to
		/// create.
		/// </summary>
		protected virtual void CreateButtonClick(XToolbar toolbar,XToolButton button)
		{
			myDesignDocument.MouseDragMove = false;
			if (button.Command == "move")
				myDesignDocument.MouseDragMove = button.Pushed ;
			else if (button.Command == "point")
				myDesignDocument.EndCreateElement();
			else 
				myDesignDocument.BeginCreateElement (button.Command);
		}

		/// <summary>
		/// The toolbar button's command string is the command name; the three extra arguments are
		/// not used.
		/// </summary>
		protected virtual void CommandButtonClick(XToolbar toolbar,XToolButton button)
		{
			HandleCommand (button.Command,null,null,null);
		}
		public bool HandleCommand (string vCommand)
		{
			return HandleCommand (vCommand,null,null,null);
		}

		/// <summary>
		/// Runs a named command on the current object's container and returns true only for a
		/// recognised name. A "vbs:" prefix runs a script method instead, for example "vbs:Init"
		/// calls Init, and returns at once without UpdateView.
		/// </summary>
		public virtual bool HandleCommand (string vCommand,Object Arg1,Object Arg2,Object Arg3)
		{
			if (vCommand == null ) return false;
			Boolean bolResult = false;
			Boolean bolProperty = false;
			if (vCommand.StartsWith("vbs:"))
			{
				vCommand = vCommand.Substring(4);
				myDesignDocument.ExecuteScriptMethod(vCommand,null,null);
				return true;
			}
			// When the current object is not a container, its parent is used, so the alignment
			// commands act on the siblings of the selection.
			DesignElementContainer myContainer = myDesignDocument.CurrentObject  as DesignElementContainer ;
			if (myContainer == null && myDesignDocument.CurrentObject != null)
				myContainer = myDesignDocument.CurrentObject.Parent;
			
			switch (vCommand)
			{
				case "aligngrid":
					bolResult = true;
					// AlignElements reports whether anything changed; that result decides whether
					// the container is repainted after the switch.
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignToGrid);
					break;
				case "alignleft":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignLeft);
					break;
				case "aligncenter":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignHorCenter);
					break;
				case "alignright":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignRight );
					break;
				case "aligntop":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignTop );
					break;
				case "alignlinecenter":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignVerCenter );
					break;
				case "alignbottom":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignBottom );
					break;
				case "alignwidth":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignWidth );
					break;
				case "aligngridsize":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignGridSize);
					break;
				case "alignheight":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignHeight );
					break;
				case "alignsize":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignSize );
					break;
				case "alignlinedis":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignHorOrderDis);
					break;
				case "biglinedis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignHorBigDis);
					break;
				case "smalllinedis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignHorSmallDis);
					break;
				case "removelinedis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignHorZeroDis);
					break;
				case "alignupdowndis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignVerOrderDis);
					break;
				case "bigupdowndis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignVerBigDis);
					break;
				case "smallupdowndis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignVerSmallDis);
					break;
				case "removeupdowndis":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.AlignVerZeroDis);
					break;
				case "boundscenter":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignHorBoundsCenter );
					break;
				case "boundslinecenter":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.AlignVerBoundsCenter  );
					break;
				case "bringfront":
					bolResult = true;
					bolProperty = myContainer.AlignElements(XDesignerDom.AlignActionStyle.MoveFront );
					// Z-order changes reorder the children, so the container's tree node is
					// rebuilt.
					this.myControl.RefreshTreeNode (myContainer);
					break;
				case "sendtoback":
					bolResult = true;
					bolProperty = myContainer.AlignElements (XDesignerDom.AlignActionStyle.MoveBack );
					this.myControl.RefreshTreeNode (myContainer);
					break;
				case "sortposition":
					bolResult = true;
					myContainer.SortPostion (10000);
					// Sorting counts as a change whatever it does, so the container is always
					// repainted.
					bolProperty = true;
					this.myControl.RefreshTreeNode (myContainer);
					break;
				case "zoomin":
					bolResult = true;
					// The zoom-in step passes 0.75 and the zoom-out step passes 1/0.75 (about
					// 1.333), so one step in each direction cancels out. Zooming in is disabled
					// once XZoom drops below 0.4, and zooming out once it passes 4.
					this.myDesignDocument.ViewScale.Zoom (0.75F);
					// Element bounds are recomputed for the new scale before the canvas and the
					// thumbnail redraw.
					myDesignDocument.FixBounds (true);
					this.ctlDesign.Refresh ();

					if (myDesignDocument.ViewScale.XZoom < 0.4) 
						this.myToolbar.SetButtonEnable ("zoomin",false);
					this.myToolbar.SetButtonEnable ("zoomout",true);
					this.myScaleViewer.RefreshView();

					break;
				case "zoomout":
					bolResult = true;
					this.myDesignDocument.ViewScale.Zoom (1.0F/0.75F);
					myDesignDocument.FixBounds (true);

					if (myDesignDocument.ViewScale.XZoom > 4) 
						this.myToolbar.SetButtonEnable ("zoomout",false);
					this.myToolbar.SetButtonEnable ("zoomin",true);
				
					this.myScaleViewer.RefreshView();

					break;
				case "clearzoom":
					bolResult = true;
					this.myDesignDocument.ViewScale.ClearZoom ();
					myDesignDocument.FixBounds (true);
					this.ctlDesign.Refresh ();
					this.myToolbar.SetButtonEnable ("zoomin",true);
					this.myToolbar.SetButtonEnable ("zoomout",true);
					this.myScaleViewer.RefreshView();
					break;
				case "preview":
					bolResult = true;
					// The thumbnail panel's visibility follows the pressed state of the preview
					// toggle button.
					this.pnlScaleViewer.Visible  = this.myToolbar.GetPushed ("preview");
					this.myScaleViewer.RefreshView();
					break;
				case "new":
					bolResult = true;
					// The caption and views are refreshed only when myControl reports that the new
					// document was actually created.
					if (myControl.NewFile()) 
					{
						this.Text = myControl.FormCaption;
						this.RefreshView ();
					}
					break;
				case "open":
					bolResult = true;
					if (myControl.OpenFile()) 
					{
						this.Text = myControl.FormCaption;
						this.RefreshView ();
					}
					break;
				case "save":
					bolResult = true;
					if (myControl.SaveFile()) 
					{
						this.Text = myControl.FormCaption;
						// Shows the saved file name through the "savealert" string resource.
						this.Status =  AppResource.Instance.GetStringRes("savealert",myControl.FileName); 
					}
					break;
				case "saveas":
					bolResult = true;
					if (myControl.SaveAs()) 
					{
						this.Text = myControl.FormCaption;
						this.Status = AppResource.Instance.GetStringRes("savealert",myControl.FileName); 
					}
					break;
				case "saveimage":
					bolResult = true;
					// A null name means no image was saved, so the status stays unchanged.
					String strFileName = myControl.SaveImage();
					if (strFileName != null) 
						this.Status = AppResource.Instance.GetStringRes("saveimagealert",strFileName); 
					break;
				case "delete":
					bolResult = true;
					// The tree is rebuilt only when the deletion returns a new selection list.
					DesignElementList fNewSelections = myDesignDocument.DeleteSelection ();
					if (fNewSelections != null) myControl.RefreshTreeView ();
					break;
				case "copy":
					bolResult = true;
					myDesignDocument.Copy ();
					break;
				case "paste":
					bolResult = true;
					if (myDesignDocument.Paste ())
						myControl.RefreshTreeView ();
					break;
				case "cut":
					bolResult = true;
					if (myDesignDocument.Cut () != null)
						myControl.RefreshTreeView ();
					break;
				case "font":
					bolResult = true;
					SetFont();
					break;
				case "textcolor":
					bolResult = true;
					SetTextColor ();
					break;
				case "about":
					bolResult = true;
					this.ShowAbout ();
					break;
				case "runscript":
					bolResult = true;
					// The menu appears just under the toolbar's runscript button, in coordinates
					// relative to the toolbar panel. It is skipped when the script is not
					// compiled.
					if (InitScriptMenu())
						myRunScriptMenu.Show (this.pnlToolbar,
							new Point(this.myToolbar.GetButton("runscript").Bounds.Left,
							this.myToolbar.GetButton("runscript").Bounds.Bottom));
					break;
			}
			// Repaints only when an alignment reported a change and a container exists; UpdateView
			// then runs for every non-script command, known or not.
			if (bolProperty && myContainer != null) myContainer.Invalidate();
			myDesignDocument.UpdateView ();
			return bolResult;
		}
		/// <summary>
		/// Keeps only the selected elements that carry a font and text color; the result is empty
		/// when nothing suitable is selected.
		/// </summary>
		private ArrayList GetFontables ()
		{
			ArrayList tmps = new ArrayList ();
			DesignElementList elements = this.myDesignDocument.SelectedItems ;
			foreach (Object element in elements)
				if (element is XDesignerDom.IFontable) 
					tmps.Add (element);
			return tmps;
		}
		/// <summary>
		/// The dialog starts with the first fontable element's font, and the chosen font goes to
		/// all of them. The document is resized afterwards because a font change can change element
		/// sizes, and it is marked modified. Nothing happens when no fontable element is selected
		/// or the dialog is cancelled.
		/// </summary>
		private void SetFont() 
		{ 
			ArrayList tmps = GetFontables ();
			if (tmps.Count > 0) 
			{
				using (FontDialog myFontDialog = new FontDialog ())
				{
					Font myFont = ((XDesignerDom.IFontable)tmps[0]).Font ;
					myFontDialog.Font = myFont; 
					if (myFontDialog.ShowDialog(this) == DialogResult.OK) 
					{
						foreach (XDesignerDom.IFontable element in tmps)
						{
							element.Font = myFontDialog.Font ;
							((DesignElement)element).Invalidate ();
						}

						this.myDesignDocument.RefreshSize ();
						this.myDesignDocument.Modified = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Works like SetFont but sets the text color, and does not resize the document.
		/// </summary>
		private void SetTextColor() 
		{ 
			ArrayList tmps = GetFontables ();
			if (tmps.Count > 0) 
			{
				using (ColorDialog myColorDialog = new ColorDialog())
				{
					Color myColor = ((XDesignerDom.IFontable)tmps[0]).TextColor;
					myColorDialog.Color = myColor;
					if (myColorDialog.ShowDialog(this) == DialogResult.OK) 
					{
						foreach (XDesignerDom.IFontable element in tmps) 
						{
							element.TextColor = myColorDialog.Color ;
							((DesignElement)element).Invalidate();
						}

						this.myDesignDocument.Modified = true;
					}
				}
			}
		}
		/// <summary>
		/// Tells LoadImageList where images come from: embedded resources (the default) or files
		/// under RootPath. Clear restores these defaults.
		/// </summary>
		public class ImageListLoadInfo
		{
			public String RootPath = null;
			public String[] FileNames = null;
			public Boolean UseResource = true;
			public void Clear ()
			{
				this.RootPath = null;
				this.FileNames = null;
				UseResource = true;
			}
		}

		/// <summary>
		/// 由子类重写,指定要访问的应用程序图像资源所属的应用程序名称,比如 应用程序的名称为UMLDesigner ,此时图像资源存放目录为主程序目录\UMLDesigner
		/// </summary>
		protected virtual string ResAppName {get {return null;}}

		/// <summary>
		/// 由子类重写,指定要创建的文档类型
		/// </summary>
		protected virtual void InitDesignDocument()
		{

		}

		/// <summary>
		/// 由子类重写,加载工具栏用到的图标所在的路径及图标文件名列表,要使用内存资源,FileNames列表中的文件名一定要包括完成的路径,如
		/// DomainUMLGraphics/unuse.bmp,创建执行文件目录下的子目录加入为内存资源的的方法如下:
		/// (1)在解决方案管理器中,选定要加入资源的目录,点击右键,点添加,点添加现有项,选择目录下要加入的文件,然后点添加
		/// (2)在加入目录下的每个文件点击右键弹出菜单,选择属性,先把生成操作修改为 嵌入的资源.
		/// (3)加入资源完成,重新生成就可以了
		/// 在初始化时通过 this.GetType().Assembly.GetManifestResourceStream("toolbar.bmp") 加载资源文件
		/// </summary>
		/// <param name="info">要加载的图像资源信息,使用内存资源必备的以有目录名称,比如:DomainUMLGraphics/toolbar.bmp</param>
		protected virtual void GetToolImageListLoadInfo(ImageListLoadInfo info)
		{

		}
		/// <summary>
		/// 由子类重写,加载文档对象属性表的图片
		/// /// 注意图标文件名包括子目录
		/// </summary>
		/// <param name="info"></param>
		protected virtual void GetAppImageListLoadInfo(ImageListLoadInfo info)
		{

		}

		public virtual int GetImageIndex(DesignElement element)
		{
			return myDesignDocument.GetImageIndex (element);
		}
		/// <summary>
		/// 重写此方法,根据节点对应的设计元素对象修改对应的树节点的属性
		/// </summary>
		/// <param name="myTreeNode">要修改的树节点对象的引用</param>
		/// <param name="element">与树节点相关的设计元素引用</param>
		/// <returns>如果处理了引发事件,则返回True,否则返回False</returns>
		protected virtual bool RefreshTreeNode (System.Windows.Forms.TreeNode myTreeNode,DesignElement element)
		{
			// The selected image is the same as the normal image, so a node's icon does not change
			// when it is selected.
			myTreeNode.ImageIndex = this.GetImageIndex(element);
			myTreeNode.SelectedImageIndex = myTreeNode.ImageIndex;
			myTreeNode.Text = element.LabelText ;
			return true;

		}
		/// <summary>
		/// 当文档被修改
		/// </summary>
		/// <param name="document">被修改的文档</param>
		/// <param name="element">
		/// 文档中发送改变的设计元素对象
		/// 如果是文档自己改变,则
		/// document == element
		/// </param>
		/// <param name="ChangeMode">改变方式,要查看类型说明请参考《XDesignDLL比较系统(2004)开发指南》说明</param>
		protected virtual void myDocument_OnChange(DesignDocument document,XDesignerDom.DesignElement element,int ChangeMode)
		{
			// The thumbnail is redrawn on every change. For ChangeMode 0 the toolbar goes back to
			// the "point" tool, and when the document itself changed the caption is read again.
			myScaleViewer.RefreshView ();
			if (ChangeMode == 0)
			{
				myToolbar.SetPushed ("point",true);
				myToolbar.UpdateButtonState ();
			}
			if (element == document)
				this.Text = this.myControl.FormCaption;
		}

		/// <summary>
		/// 当文档选择改变
		/// </summary>
		protected virtual void myDocument_OnCurrentChanged(Object sender,EventArgs e)
		{
		}
		/// <summary>
		/// Redraws every view bound to the document and updates the caption from myControl.
		/// </summary>
		protected virtual void RefreshView ()
		{
			this.Text = this.myControl.FormCaption;
			this.ctlDesign.Refresh ();
			this.myTreeView.RefreshView ();
			this.myScaleViewer.RefreshView ();
		}
		/// <summary>
		/// 获取演示文件名		
		/// </summary>
		/// <returns>返回演示文件名</returns>
		protected virtual string GetDemoFileName (){return null;}

		/// <summary>
		/// Returns false, and alerts the user, when the script engine has not compiled. Otherwise
		/// it clears the menu and adds one item for each script method, named after that method,
		/// and each item calls InvokeScriptMethodMenu_Click.
		/// </summary>
		protected Boolean InitScriptMenu ()
		{
			if (myDesignDocument.VBAElement.Engine.IsCompiled)
			{
				myRunScriptMenu.MenuItems.Clear();
				System.Reflection.MemberInfo[] methods = myDesignDocument.VBAElement.Engine.GetScriptMethods ();
				foreach(System.Reflection.MemberInfo method in methods)
				{
					MenuItem myMenuItem = new MenuItem (method.Name);
					myMenuItem.Click +=new EventHandler(this.InvokeScriptMethodMenu_Click);
					myRunScriptMenu.MenuItems.Add (myMenuItem);
				}
				return true;
			}
			else
				myControl.Alert(GetStringRes("scriptnotcompilte"),false);
			return false;
		}
		protected virtual void Form_Load(object sender, System.EventArgs e)
		{
			// Overrides that change startup should still call InitForm, or the document is never
			// created.
			InitForm ();
		}

		/// <summary>
		/// On first show the bar is placed over the status bar's second panel: its left edge is the
		/// status bar's left plus the first panel's width, and it is as wide as the info panel.
		/// Maximum is set before Value so that any value up to intTotal is accepted.
		/// </summary>
		public void ShowProgress (int intValue,int intTotal)
		{
			if (!this.myProgress.Visible) 
			{
				this.myProgress.Left = myStatusBar.Left + myStatuPanel.Width;
				this.myProgress.Top =  myStatusBar.Top + 3;
				this.myProgress.Width =  myPnlInfo.Width;
				this.myProgress.Visible = true;
			}
			myProgress.Maximum = intTotal;
			myProgress.Value = intValue;
		}
		public void HideProgress ()
		{
			this.myProgress.Visible = false;
		}

		/// <summary>
		/// Supplies the window object the script engine exposes; subclasses can return a different
		/// one.
		/// </summary>
		protected virtual DesignerVBAWindow CreateVBAWindow()
		{
			return new DesignerVBAWindow (this);
		}
		/// <summary>
		/// Empty here; subclasses generate code. It is also called with null arguments when the
		/// template selection changes.
		/// </summary>
		protected virtual void cmdCreateCode_Click(object sender, System.EventArgs e)
		{

		}
	
		/// <summary>
		/// Builds an XML document whose root element is named after the element's TagName, then
		/// lets the element write itself into that root.
		/// </summary>
		protected XmlDocument CreateXMLDoc (DesignElement element)
		{
		
			XmlDocument xmldoc = new XmlDocument();
			xmldoc.AppendChild (xmldoc.CreateElement (element.TagName));
			element.ToXML (xmldoc.DocumentElement);			
			return xmldoc;
		}
		/// <summary>
		///  根据选中的元素生成源代码
		/// </summary>
		/// <param name="element"></param>
		protected virtual void ShowSourceCode (DesignElement element)
		{
			// The document flag is set before the transform runs. On success the result is shown
			// with XML highlighting and its length is written to the status bar.
			myDesignDocument.ForXSLTFlag = true;
			if (myTransform.LoadAndTransform (null))
			{
				this.myText.SetHighlighting("XML");
				myText.Visible = true;
				myWeb.Visible = false;
				myText.Text = myTransform.Result;
				myText.Focus ();
				this.Status =  GetStringRes("createcodealert",myTransform.Result.Length.ToString());
				this.cmdSaveCode.Enabled = true;
			}
		}

		/// <summary>
		/// Null or empty text clears the editor, shows the error status and disables saving.
		/// </summary>
		protected virtual void ShowCreatedCode (string strText,string Highlightmode)
		{
			if (strText == null || strText.Length == 0)
			{
				this.myWeb.Visible = false;
				myText.Visible = true;
				myText.SetHighlighting("");
				myText.Text = "";
				myText.Focus();
				this.Status =GetStringRes("createcodeerr");
				this.cmdSaveCode.Enabled = false;
			}
			else
			{
				// Text containing the "view_as_html" marker is shown in the browser; the
				// transform's saved result, written to temp.html in the startup folder, is what
				// gets loaded, not strText.
				if (strText.IndexOf ("view_as_html") >= 0)
				{
					String file = System.IO.Path.Combine (System.Windows.Forms.Application.StartupPath,
						"temp.html");
					myTransform.SaveResult (file);
					myWeb.Visible = true;
					myText.Visible = false;
					Object vNPC = null;
					myWeb.Navigate (file, ref vNPC, ref vNPC, ref vNPC, ref vNPC);
					myWeb.Focus();
				}
				else
				{
					// An explicit Highlightmode wins; otherwise markers in the text choose the
					// mode, for example "[%C#%]" with a null mode gives C# highlighting, and with
					// no marker highlighting is off.
					if (Highlightmode != null)
						myText.SetHighlighting(Highlightmode);
					else if (strText.IndexOf ("[%VBNET%]") >= 0)
						myText.SetHighlighting("VBNET");
					else if (strText.IndexOf ("[%C#%]") >= 0)
						myText.SetHighlighting("C#");
					else if (strText.IndexOf ("[%XML%]") >= 0)
						myText.SetHighlighting("XML");
					else myText.SetHighlighting("");
					myText.Text = strText;
					myWeb.Visible = false;
					myText.Visible = true;
					myText.Focus ();
				}
				this.Status =  GetStringRes("createcodealert",strText.Length.ToString());
				this.cmdSaveCode.Enabled = true;
			}
		}

	#endregion
		private void cmdOutportScript_Click(object sender, System.EventArgs e)
		{
			// Writes to the same .vbs file that InitForm reads at startup.
			FileHelper.SaveAnsiFile (GetFullFileName(ResAppName + ".vbs"),txtScript.Text);
		}

		private void cmdCompilte_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Unlike the startup compile, this call shows a success alert.
				CompiliteScript(true);
			}
			catch(Exception ex)
			{
				myControl.Alert("编译错误\r\n" + ex.ToString(),true);
			}
		}
		/// <summary>
		/// The editor text is copied into the document's script element before StartScript. On
		/// success the document is marked modified, because the script is part of the document.
		/// </summary>
		private void CompiliteScript(bool bolAlert)
		{
			this.myDesignDocument.VBAElement.SourceText = txtScript.Text;
			if (this.myDesignDocument.VBAElement.StartScript ())
			{
				myDesignDocument.Modified = true;
				if (bolAlert)
					myControl.Alert(GetStringRes("compilteok"),false);
			}
		}

		private void cmdRun_Click(object sender, System.EventArgs e)
		{
			// The method menu opens directly below the Run button.
			if (this.InitScriptMenu())
				this.myRunScriptMenu.Show (this.cmdRun,
					new Point(0,cmdRun.Height));
		}

		private void InvokeScriptMethodMenu_Click(object sender, System.EventArgs e)
		{
			try
			{
				MenuItem myMenuItem = (MenuItem)sender;
				// The menu item's text is the script method name.
				myDesignDocument.ExecuteScriptMethod(myMenuItem.Text ,null,null);
			}
			catch(Exception err)
			{
				myControl.Alert(GetStringRes("scripterror",err.ToString()),true);
			}
		}
		/// <summary>
		/// Lets subclasses open the script method menu at any control and point, with the same
		/// compile check.
		/// </summary>
		protected void PopupScriptMenu (Control ctl,Point p)
		{
			if (this.InitScriptMenu())
				this.myRunScriptMenu.Show (ctl,p);
		}

		private void cboTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Choosing another template regenerates the code immediately.
			cmdCreateCode_Click(null,null);
		}

		private void cmdSaveCode_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog mySaveFileDialog = new SaveFileDialog())
			{
				mySaveFileDialog.CheckPathExists = true;
				mySaveFileDialog.OverwritePrompt = true;

				if (mySaveFileDialog.ShowDialog (this) == DialogResult.OK) 
				{
					// Saves the transform's result, not the current contents of the code editor.
					myTransform.SaveResult(mySaveFileDialog.FileName);
					this.Status = GetStringRes("savecodealert",mySaveFileDialog.FileName);
				}
			}
		}

		/// <summary>
		/// Sets up an extra toolbar the same way as the main one: it uses the shared toolbar image
		/// list, loads the toolbar resource named strName and makes the panel 2 pixels taller than
		/// the toolbar. The parameter hides the myToolbar field inside this method.
		/// </summary>
		protected void InitToolbar (XDesignerGUI.XToolbar myToolbar,string strName,System.Windows.Forms.Panel pnl)
		{
			myToolbar.BindControl = pnl;
			myToolbar.ImageList = this.imgToolbar;
			myToolbar.ToolTip = myTooltip;
			myToolbar.AutoResize = true;
			myToolbar.BackColor = XDesignerCommon.StringConvertHelper.ToColorValueAbs("#93D0CB");
			myToolbar.FromXML(AppResource.Instance.GetToolBarsElement(strName));
			myToolbar.RefreshSize();
			pnl.Height = myToolbar.ViewBounds.Height + 2;

		}

	}
}
