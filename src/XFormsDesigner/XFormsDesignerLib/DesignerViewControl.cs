/*
 * Connects a DesignDocument, a DesignTreeView and a PropertyList so that a change in one is shown
 * in the others. The constructor builds the event handlers, and the three property setters move
 * those handlers from the old object to the new one. Selecting a tree node makes its element
 * current in the document. The document's current-changed event then loads the property list and
 * selects the matching node, and a property edit writes values back into the element and re-lays
 * out its parent. The shared bolRunning flag stops the tree and document handlers from
 * re-triggering each other. The class also runs new, open, reopen, save, save-as and image export
 * through dialogs, raising After… events and status text for the host.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Windows.Forms.Design;

using XDesignerCommon;
using XDesignerGUI;
using XDesignerDom;
using XDesignerProperty;

namespace XDesigner
{
	public class DesignerViewControl
	{
		/// <summary>
		/// Delegates are created once and kept in fields so the exact same instance can be removed
		/// with -= when the tree, document or property list is replaced.
		/// </summary>
		protected TreeViewEventHandler _AfterSelect = null;
		protected NodeLabelEditEventHandler _AfterLabelEdit = null;
		protected OnChangeDelegate _OnChange = null;
		protected EventHandler _OnCurrentChanged = null;
		protected PropertyListItemHandler _ValueChanged = null;
		protected EventHandler _ScollPositionChanged = null;
		protected EventHandler _DocumentScroll = null;

		private EventHandler myStatusText = null;
		public event System.EventHandler StatusText
		{
			add{myStatusText += value;}
			remove{myStatusText -= value;}
		}
		/// <summary>
		/// The text is passed as the sender argument with null EventArgs, so subscribers must read
		/// the message from sender.
		/// </summary>
		public void SetStatusText(string txt)
		{
			if(myStatusText != null)
				myStatusText(txt, null);
		}

		//文件名相关
		public void FillTemplateList(ComboBox cbo,string strPattern)
		{
			// Lists the files matching the pattern in the application's startup folder. Index 0 is
			// always the fixed XML-view entry, and template names start at index 1 without
			// extension; for example a.xslt and b.xslt give three items, with a at 1 and b at 2.
			string[] strFiles = Directory.GetFiles(Application.StartupPath,strPattern);
			cbo.Items.Clear();
			cbo.Items.Add("查看XML");
			foreach(string strFile in strFiles)
				cbo.Items.Add(Path.GetFileNameWithoutExtension(strFile));			
			cbo.SelectedIndex = 0;
		} 

		protected DesignTreeView	myTreeView = null;
		protected DesignDocument	myDocument = null;
		protected PropertyList		myPropertyList = null;
		/// <summary>
		/// Re-entry guard shared by the tree-select handler, the current-changed handler and
		/// RefreshTreeView2; while true, a selection change in one does not feed back into the
		/// other.
		/// </summary>
		protected bool				bolRunning = false;
		private	string strFileName = null;
		private string strAppName = "设计器";
		public string	FileName
		{
			get{	return strFileName;	}
			set{	strFileName = value;}
		}
		public string	AppName
		{
			get{	return strAppName;	}
			set{	strAppName = value;}
		}
		
		//警告
		public void Alert(string msg,bool Error)
		{
			if(Error)
				MessageBox.Show(null,msg,strAppName + "-系统错误",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			else
				MessageBox.Show(null,msg,strAppName,MessageBoxButtons.OK,MessageBoxIcon.Information);
		}
		public bool ConFirm(string msg)
		{
			return (MessageBox.Show(null,msg,strAppName,MessageBoxButtons.YesNo,MessageBoxIcon.Question)== DialogResult.Yes);			
		}

		//获得窗体Caption
		public string FormCaption
		{
			get
			{
				// Document title wins over file name, which wins over the new-document text. This
				// reads myDocument.Title, so Document must be assigned first.
				if(StringFormatHelper.HasContent(myDocument.Title))
					return myDocument.Title + " - " + strAppName;
				else if(StringFormatHelper.HasContent(strFileName))
					return strFileName + " - " + strAppName ;
				else
					return "新建文档 - " + strAppName;
			}
		}
		//打开文件对话的Filter
		protected string strOpenFilter = "XML文件|*.xml|所有文件|*.*";
		public string OpenFilter
		{
			get{	return strOpenFilter;	}
			set{	this.strOpenFilter = value;	}
		}
		//文件操作
		private EventHandler myAfterSaveFile = null;
		public event System.EventHandler AfterSaveFile
		{
			add{myAfterSaveFile += value;}
			remove{myAfterSaveFile -= value;}
		}
		public bool SaveFile()
		{
			// A dialog appears only when no path is held; the chosen path is kept in strFileName,
			// so later calls write straight to it. Returns false only when the dialog is
			// cancelled, which QuerySave passes on to abort the caller.
			if(StringFormatHelper.IsBlankString(strFileName))
			{					
				using(SaveFileDialog myDialog = new SaveFileDialog())
				{	
					myDialog.CheckPathExists = true;
					myDialog.OverwritePrompt = true;
					myDialog.Filter = "XML文件|*.xml|所有文件|*.*";
					if(myDialog.ShowDialog() != DialogResult.OK)
						return false;
					strFileName = myDialog.FileName;
				}
			}
			myDocument.ForXSLTFlag = false;
			myDocument.ToXMLFile(strFileName);
			// Clearing Modified after the write keeps QuerySave from prompting again until the
			// next edit.
			myDocument.Modified = false;
			if(myAfterSaveFile != null)
				myAfterSaveFile(this,null);
			return true;
		}
		/// <summary>
		/// Always prompts, even when a path is already held, and on OK replaces strFileName so
		/// later SaveFile calls go to the new path.
		/// </summary>
		public bool SaveAs()
		{
			using(SaveFileDialog m_SaveDialog = new SaveFileDialog())
			{				
				m_SaveDialog.CheckPathExists = true;
				m_SaveDialog.OverwritePrompt = true;
				m_SaveDialog.Filter = "XML文件|*.xml|所有文件|*.*";
				if(m_SaveDialog.ShowDialog() == DialogResult.OK)
				{
					strFileName = m_SaveDialog.FileName;
					myDocument.ForXSLTFlag = false;
					myDocument.ToXMLFile(strFileName);
					myDocument.Modified = false;
					if(myAfterSaveFile != null)
						myAfterSaveFile(this,null);
					return true;
				}
			}
			return false;
		}		

		public string SaveImage()
		{
			using(SaveFileDialog myDialog = new SaveFileDialog())
			{	
				myDialog.OverwritePrompt = true;
				myDialog.CheckPathExists = true;
				myDialog.Filter = "PNG图片|*.png|EMF文件|*.emf";
				if(myDialog.ShowDialog() == DialogResult.OK)
				{
					// Design mode is switched off for rendering; the branches below set it back to
					// true before returning a path, and the failure path resets it at the end.
					myDocument.DesignMode = false;
					string strFileName = myDialog.FileName;
					// Only the PNG and EMF extensions are handled; any other extension, or a
					// failed render, falls through to the failure status and a null return. A
					// successful save returns the chosen path.
					string strExtension = FileHelper.GetExtension(strFileName);	
					SetStatusText("正在保存图片文件 " + strFileName);
					if(strExtension == "PNG") 
					{
						Bitmap myBitMap = myDocument.CreateBMP(1,10);					
						myDocument.DesignMode = true;
						if(myBitMap != null)
						{
							myBitMap.Save(strFileName, System.Drawing.Imaging.ImageFormat.Png);
							myBitMap.Dispose();
							return strFileName;
						}
					}
					if(strExtension == "EMF")
					{
						// The file is created for writing before CreateMetaImage runs, and the
						// stream is closed by the using block on either outcome.
						using(FileStream stream = new FileStream(strFileName,FileMode.Create,FileAccess.Write))
							if(myDocument.CreateMetaImage(stream))
							{
								myDocument.DesignMode = true;
								return strFileName;
							}
					}
					myDocument.DesignMode = true;
					SetStatusText("未能保存 " + strFileName);
				}
			}
			return null;
		}
		private EventHandler myAfterOpenFile = null;
		public event System.EventHandler AfterOpenFile
		{
			add
			{
				myAfterOpenFile += value;
			}
			remove
			{
				myAfterOpenFile -= value;
			}
		}
		public bool OpenFile()
		{
			// The document creates the reader, which supplies both the dialog filter and the
			// loading. strFileName is cleared before loading and then taken from the reader's
			// SaveFileName, so later saves use the name the reader reports rather than the opened
			// path.
			DesignDocumentReader myReader = myDocument.CreateReader();
			if(myReader == null)
			{
				SetStatusText("无法加载任何文件");
				return false;
			}
			OpenFileDialog myDialog = new OpenFileDialog();
			try
			{
				myDialog.CheckFileExists=true;
				myDialog.Filter = myReader.GetFileFilter();
				myDialog.ReadOnlyChecked = false;
				myDialog.ShowReadOnly = false;			
				if(myDialog.ShowDialog() == DialogResult.OK)
				{
					strFileName = null;
					string strFile = myDialog.FileName;
					string strExtension = FileHelper.GetExtension(strFile);	
					SetStatusText("正在加载文档 " + strFile);
					myReader.Load(myDialog.FileName);
					strFileName = myReader.SaveFileName;
					SetStatusText("成功加载文档 " + strFile);

					myDocument.Modified = false;
					if(myAfterOpenFile != null)
						myAfterOpenFile(this,null);
					return true;
				}
			}
			finally
			{
				if(myDialog != null)
					myDialog.Dispose();
			}
			return false;
		}
		/// <summary>
		/// Static variant: loads into the given document and clears its Modified flag, but touches
		/// no instance state, status text or After events.
		/// </summary>
		public static bool OpenFile(DesignDocument myDocument)
		{	
			DesignDocumentReader myReader = myDocument.CreateReader();
			if(myReader == null)			
				return false;
			OpenFileDialog myDialog = new OpenFileDialog();
			try
			{
				myDialog.CheckFileExists=true;
				myDialog.Filter = myReader.GetFileFilter();
				myDialog.ReadOnlyChecked = false;
				myDialog.ShowReadOnly = false;			
				if(myDialog.ShowDialog() == DialogResult.OK)
				{
					string strFile = myDialog.FileName;
					string strExtension = FileHelper.GetExtension(strFile);	
					myReader.Document = myDocument;
					myReader.Load(myDialog.FileName);
					myDocument.Modified = false;
					return true;
				}
			}
			finally
			{
				if(myDialog != null)
					myDialog.Dispose();
			}
			return false;
		}
		/// <summary>
		/// Reloads the held path without a dialog and without asking QuerySave, so unsaved edits
		/// are replaced; returns false when no file name is held.
		/// </summary>
		public bool ReOpenFile()
		{
			if(StringFormatHelper.HasContent(strFileName))
			{
				DesignDocumentReader myReader = myDocument.CreateReader();
				if(myReader == null)
				{
					SetStatusText("无法加载任何文件");
					return false;
				}			
				myReader.Load(strFileName);

				myDocument.Modified = false;
				if(myAfterOpenFile != null)
					myAfterOpenFile(this,null);
				return true;
			}
			return false;
		}
		private EventHandler myAfterNewFile = null;
		public event System.EventHandler AfterNewFile
		{
			add
			{
				myAfterNewFile += value;
			}
			remove
			{
				myAfterNewFile -= value;
			}
		}
		/// <summary>
		/// Proceeds only when QuerySave allows it. Clearing strFileName makes the next SaveFile ask
		/// for a path.
		/// </summary>
		public bool NewFile()
		{	
			if(QuerySave())
			{
				myDocument.Clear();
				myDocument.Modified = false;
				myDocument.FixBounds(true);
				myDocument.Desc = "新增文档";
				myDocument.Title = "新增文档";
				myDocument.PreviewInvalidate = true;
				RefreshTreeView();

				strFileName = null;
				if(myAfterNewFile != null)
					myAfterNewFile(this,null);
				return true;
			}
			return false;
		}
		/// <summary>
		/// Returns true when nothing changed, on No, or on Yes followed by a completed save;
		/// returns false on Cancel or when the save dialog is cancelled.
		/// </summary>
		public bool QuerySave()
		{
			if(myDocument.Modified)
			{
				switch(MessageBox.Show(null,"文档内容已改变,是否保存?","系统提示", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
				{
					case DialogResult.Yes :
						return SaveFile();	
					case DialogResult.No	: 
						return true;
					case DialogResult.Cancel	: 
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Only builds the handler delegates; nothing is attached until TreeView, Document and
		/// PropertyList are assigned.
		/// </summary>
		public DesignerViewControl()
		{	
			_AfterSelect = new System.Windows.Forms.TreeViewEventHandler(this.myTreeView_AfterSelect);
			_AfterLabelEdit = new System.Windows.Forms.NodeLabelEditEventHandler(this.myTreeView_AfterLabelEdit);
			_OnChange = new OnChangeDelegate(this.myDocument_OnChange);
			_OnCurrentChanged = new EventHandler(this.myDocument_OnCurrentChanged);
			_ValueChanged = new PropertyListItemHandler(this.myPropertyList_ValueChanged);
		}
		public PropertyList PropertyList
		{
			get{	return myPropertyList;}
			set
			{
				// Reassigning the same instance does nothing, so its handler is never attached
				// twice.
				if(this.myPropertyList != value)
				{
					if(this.myPropertyList != null)
						this.myPropertyList.ValueChanged -= this._ValueChanged;
					myPropertyList = value;
					if(this.myPropertyList != null)
						this.myPropertyList.ValueChanged += this._ValueChanged;
				}
			}
		}

		public DesignTreeView TreeView
		{
			get{	return this.myTreeView;	}
			set
			{
				if(this.myTreeView != value)
				{
					if(this.myTreeView != null)
					{
						this.myTreeView.AfterSelect -= this._AfterSelect;
						this.myTreeView.AfterLabelEdit -= this._AfterLabelEdit;
					}
					myTreeView = value;
					if(this.myTreeView != null)
					{
						this.myTreeView.AfterSelect += this._AfterSelect;
						this.myTreeView.AfterLabelEdit += this._AfterLabelEdit;
					}
				}
			}
		}
		public DesignDocument Document
		{
			get{	return this.myDocument;}
			set
			{
				if(this.myDocument != value)
				{
					if(this.myDocument != null)
					{
						this.myDocument.OnChange  -= this._OnChange;
						this.myDocument.OnCurrentChanged  -= this._OnCurrentChanged;
					}
					this.myDocument = value;
					if(this.myDocument != null)
					{
						this.myDocument.OnChange  += this._OnChange;
						this.myDocument.OnCurrentChanged  += this._OnCurrentChanged;
					}
				}
			}
		}
		/// <summary>
		/// Callback that fills a tree node for an element. When it returns false in
		/// RefreshSubTreeView, that element and its subtree are left out of the tree.
		/// </summary>
		public RefreshTreeNodeHandler	OnRefreshTreeNode = null;
		//treeview的selected事件
		private void myTreeView_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{		
			TreeNode myNode = myTreeView.SelectedNode;
			if(myNode == null)
				return;
			// The guard keeps the current-changed handler from setting the tree selection back
			// while this handler makes the node's element current.
			if(!bolRunning)
			{
				bolRunning = true;
				if(myDocument.CurrentObject != myNode.Tag)
				{
					// When the current object changes, the selection is cleared in the old current
					// object's parent first.
					if(myDocument.CurrentObject != null && myDocument.CurrentObject.Parent != null)
						myDocument.CurrentObject.Parent.ClearSelection();
				}
				myDocument.SetCurrentObject(myNode.Tag as DesignElement);
				(myNode.Tag as DesignElement).ScrollToView();
				bolRunning = false;
			}
		}
		private void myTreeView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{//不允许修改名称,所以不需要
		}
		//treenode和controlholder之间的转换
		public TreeNode GetTreeNode(DesignElement e)
		{//根据holder在后台寻找该节点
			if(myTreeView == null || myTreeView.Nodes.Count == 0 || e == null)
				return null;
			// Searches depth-first from the first root node only and returns the first node whose
			// Tag is the same element reference.
			return SubGetTreeNode(myTreeView.Nodes[0],e);
		}
		public TreeNode SubGetTreeNode(TreeNode RootNode,DesignElement e)
		{
			if(RootNode.Tag == e)
				return RootNode;
			else
			{
				foreach(TreeNode node in RootNode.Nodes)
				{
					if(node.Tag == e)
						return node;
					TreeNode ChildNode = SubGetTreeNode(node,e);
					if(ChildNode != null)
						return ChildNode;
				}
				return null;
			}
		}

		private void myDocument_OnChange(DesignDocument document, DesignElement element, int ChangeMode)
		{
			if(element == null)
				return;
			//0：新增控件 1：更改控件属性 2：删除控件 
			switch(ChangeMode)
			{			
				case 0:
					myTreeView.AddElement(element);
					break;	
				case 1:
					// Mode 1 works on the document's current object rather than the element passed
					// in. It hands the list's items to that object's SaveProperties, redraws the
					// list, then updates the node and lets OnRefreshTreeNode restyle it.
					if(document.CurrentObject != null)
					{
						if(myPropertyList != null)
						{
							document.CurrentObject.SaveProperties(myPropertyList.Items);
							myPropertyList.Refresh();
						}
						myTreeView.UpdateElement(document.CurrentObject);
						TreeNode node = myTreeView.GetNode(document.CurrentObject);
						if(node != null && OnRefreshTreeNode != null)
							OnRefreshTreeNode(node,document.CurrentObject);
					}
					break;
				case 2 :
					myTreeView.RemoveElement(element);
					break;
			}
		}		
		private void myDocument_OnCurrentChanged(object sender, System.EventArgs e)
		{
			try
			{
				// The property list is loaded on every change. The tree selection is set only when
				// this change did not start from a tree selection. Exceptions are shown in a
				// message box instead of being rethrown.
				if(myDocument.CurrentObject != null)
				{
					if(myPropertyList != null)
						myPropertyList.SetObject(myDocument.CurrentObject);
					if(!bolRunning)
					{
						bolRunning = true;
						myTreeView.SelectedElement = myDocument.CurrentObject;
						bolRunning = false;
					}
				}
			}
			catch(System.Exception error)
			{
				MessageBox.Show(error.ToString());
			}
		}
		
		//刷新TreeView
		public virtual void RefreshTreeView2()
		{
			// Saves the selected element and whether its node is expanded, rebuilds the tree, then
			// reselects the node with the same element reference. Keeping bolRunning true means
			// these selection changes don't make any element current in the document. Does nothing
			// when no node is selected.
			if(myTreeView != null && myTreeView.SelectedNode != null)
			{
				bolRunning = true;
				bool bolExpand = myTreeView.SelectedNode.IsExpanded;
				DesignElement myElement = myTreeView.SelectedNode.Tag as DesignElement;
				RefreshTreeView();
				TreeNode node = GetTreeNode(myElement);
				if(node != null)
				{
					myTreeView.SelectedNode = node;
					if(bolExpand)
						node.Expand();
				}
				bolRunning = false;
			}
		}
		public virtual void RefreshTreeView()
		{
			// The whole tree is rebuilt. The root is tagged with the document itself, and the
			// callback's result is ignored for the root. Selecting the root at the end raises
			// AfterSelect.
			if(myTreeView == null || myDocument == null || OnRefreshTreeNode == null)
				return;
			myTreeView.Nodes.Clear();
			TreeNode RootNode = myTreeView.Nodes.Add("");
			OnRefreshTreeNode(RootNode,myDocument);
			RootNode.Tag = myDocument;
			RefreshSubTreeView(RootNode,myDocument);
			myTreeView.SelectedNode = RootNode;
			RootNode.Expand();
		}
		/// <summary>
		/// Rebuilds only the children of the element's existing node; it does nothing if the
		/// element has no node in the tree.
		/// </summary>
		public virtual void RefreshTreeNode(DesignElementContainer element)
		{
			TreeNode node = GetTreeNode(element);
			if(node != null)
			{
				node.Nodes.Clear();
				RefreshSubTreeView(node,element);
			}
		}	
		protected virtual void RefreshSubTreeView(TreeNode RootNode,DesignElementContainer element)
		{
			TreeNode node;
			foreach(DesignElement myChild in element.Items)
			{
				node = new TreeNode();
				node.Tag = myChild;
				// The node is tagged before the callback so the callback can read its element.
				// Children of a rejected container are never visited.
				if(OnRefreshTreeNode(node,myChild))
				{
					node.Tag = myChild;
					RootNode.Nodes.Add(node);
					if(myChild is DesignElementContainer)
						RefreshSubTreeView(node,myChild as DesignElementContainer );
				}
			}
		}		
		public virtual void RefreshTreeText()
		{
			if(myTreeView != null)
			{
				// Relabels every node from its element's LabelText without rebuilding the tree;
				// BeginUpdate and EndUpdate stop repainting in between. Nodes whose Tag is not a
				// DesignElement keep their text.
				this.myTreeView.BeginUpdate();
				RefreshSubTreeNodeText(myTreeView.Nodes);
				this.myTreeView.EndUpdate();
			}
		}
		protected virtual void RefreshSubTreeNodeText(System.Windows.Forms.TreeNodeCollection myNodes)
		{
				foreach(TreeNode node in myNodes)
				{
					if(node.Tag is DesignElement)
						node.Text = (node.Tag as DesignElement).LabelText;
					if(node.Nodes.Count > 0)
						RefreshSubTreeNodeText(node.Nodes);
				}
		}
//---内容操作---------------------------------------------------------------------------
		private void myPropertyList_ValueChanged(PropertyList list, PropertyListItem item)
		{
			// Acts only when the item belongs to a DesignElement and the list reports a
			// modification. HasReadValue and SetFlag are cleared before LoadProperties, so
			// afterwards they show only what this load set: HasReadValue makes the element
			// recompute its size, and SetFlag makes the list re-measure and redraw.
			DesignElement element = item.OwnerObject as DesignElement;
			if(element != null && list.Items.HasModified())
			{
				element.Invalidate();
				list.Items.HasReadValue = false;
				list.Items.SetFlag = false;
				element.LoadProperties(list.Items);
				TreeNode myNode = GetTreeNode(element);
				if(myNode != null && OnRefreshTreeNode != null)
					OnRefreshTreeNode(myNode,element);
				//设计时如果控件大小有修改,所以需要刷新
				if(list.Items.HasReadValue)
				{
					element.Invalidate();
					element.RefreshSize();
					element.Invalidate();
				}
				// The parent re-runs layout so siblings move to fit the changed element, and only
				// then is the document view updated.
				if(element.Parent != null)
					element.Parent.ExecuteLayout();
				myDocument.UpdateView();
				//需要重新读取数据
				if(list.Items.SetFlag)
				{
					list.RefreshSize();
					list.Refresh();
					list.Items.SetFlag = false;
				}
			}
		}
//设计面板操作-------------------------------
		public void DesignPanel_Resize(object sender, System.EventArgs e)
		{

		}

	}
}
