/*
 * Wraps an XML resource document holding resource packs keyed by language and application name,
 * plus global settings. Instance lazily loads the embedded resource named by ResourceFileName, and
 * RefreshRootElement selects the pack matching Language and AppName. Every string, toolbar and
 * tree-view lookup is made relative to that pack and returns null or empty results when no pack
 * matches. Changing Language or AppName selects the pack again and rebuilds the main string table;
 * settings sit outside the packs, saving one sets Modified, and Load and Save clear it.
 */
using System;
using System.Reflection;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Specialized ;

namespace XDesigner
{
	/// <summary>
	/// 关于已完成程序的资源封装
	/// </summary>
	public class AppResource
	{
		public static string ResourceFileName = "XDesigner.appresource.xml";
		static AppResource myInstance = null;
		public static AppResource Instance
		{
			get
			{
				// Created on first access; the stream is closed after loading, and
				// RefreshRootElement must follow because the stream constructor only loads the
				// XML.
				if(myInstance==null)
				{
					System.IO.Stream mystream = typeof(AppResource).Assembly.GetManifestResourceStream (AppResource.ResourceFileName);
					myInstance = new AppResource(mystream );
					mystream.Close ();
					myInstance.RefreshRootElement ();
				}
				return myInstance;
			}
		}
		XmlDocument myDoc = new XmlDocument();
		XmlElement myRootElement = null ;
		bool	bolModified = false;
		public bool Modified
		{			
			set { bolModified=value; }
			get	{ return bolModified;}
		}		
		string	strLanguage="simchinese";
		string	strAppName="default";
		NameValueCollection myMainStringTable = null;
		public string Language
		{
			set 
			{ 
				this.strLanguage = value; 
				RefreshRootElement ();
			}
			get { return strLanguage;}
		}		
		public string AppName
		{
			set 
			{ 
				this.strAppName = value; 
				RefreshRootElement ();
			}
			get { return strAppName;}
		}
		void RefreshRootElement ()
		{
			// Only packs under an appconfig root with version 1.0 are found; language and app name
			// are inserted directly into the XPath text.
			myRootElement = myDoc.SelectSingleNode ("appconfig[@version='1.0']/resourcepack[@language='" + 
				strLanguage + "' and @appname='" + strAppName + "']") as XmlElement;
			
			this.myMainStringTable = GetStringTable ("main");
		}
		public XmlNode SelectXMLNode (string strXPath)
		{
			if (myRootElement == null)
				return null ;
			return myRootElement.SelectSingleNode (strXPath);
		}
		public XmlElement GetToolBarsElement (string strName)
		{
			return SelectXMLNode ("toolbars[@name='" + strName + "']") as XmlElement;
		}


		public NameValueCollection MainStringTable
		{
			get
			{
				return myMainStringTable;
			}
		}
		public string GetStringRes (string strKey)
		{
			// A missing table and a missing key both yield an empty string rather than null.
			if (myMainStringTable != null)
			{
				string I = myMainStringTable [strKey];
				if (I == null)
					return "";
				else
					return I;
			}
			else
				return "";
		}

		/// <summary>
		/// The first argument is the key and later ones fill placeholders from {1}; text "Open {1}
		/// of {2}" with args ("k","a","b") becomes "Open a of b", and {0} is never replaced.
		/// </summary>
		public string GetStringRes (params string [] args)
		{
			if(args == null || args.Length ==0)
				return null;
			string str = GetStringRes (args[0]);

			if (str != null)
			{
				for (int i=1;i<args.Length ;i++)
				{
					str = str.Replace("{" + i + "}",args[i]);
				}
			}
			return str;
		}

		public NameValueCollection GetStringTable (string strName)
		{
			if (myRootElement == null)
			{
				return null;
			}
			else
			{
				NameValueCollection table = new NameValueCollection ();
				// Items sharing a key overwrite earlier ones, so the last item wins.
				foreach (XmlElement  item in myRootElement.SelectNodes ("stringtable[@name='" + strName + "']/item"))
				{
					table [item.GetAttribute ("key")] = item.InnerText;
				}
				return table;
			}
		}
		//填充树形窗
		public void FillTreeView (TreeView tvw , string strName)
		{
			if (myRootElement == null)
				return;
			XmlElement root = myRootElement.SelectSingleNode ("treeview[@name='" + strName + "']") as XmlElement;
			if(root!=null)
				FillTreeNode (tvw.Nodes , root);
		}
		/// <summary>
		/// Recurses into each node element, so nested node elements become nested tree nodes;
		/// children with other names are ignored, and the tag attribute is kept as a string in Tag.
		/// </summary>
		private void FillTreeNode (TreeNodeCollection RootNodes , XmlElement myElement)
		{
			foreach(XmlNode childNode in myElement.ChildNodes )
			{
				if(childNode.Name =="node")
				{
					XmlElement element = (XmlElement)childNode;
					TreeNode node = new TreeNode (element.GetAttribute("text"));
					node.Tag = element.GetAttribute("tag");
					RootNodes.Add (node);
					FillTreeNode (node.Nodes, element);
				}
			}
		}
		public string GetSetting (string strKey)
		{
			// Settings are read from the whole document, not the selected pack, so they are shared
			// across languages and app names.
			XmlElement I = myDoc.SelectSingleNode ("appconfig/settings/item[@key='" + strKey + "']") as XmlElement;
			if (I != null)
				return I.InnerText;
			else
				return "";
		}
		public void SaveSetting(string strKey,string strValue)
		{
			// The settings and item elements are created on demand; a new settings element is
			// appended to the document root, which must already exist.
			XmlElement root = myDoc.SelectSingleNode ("appconfig/settings") as XmlElement;
			if(root==null)
			{
				root = myDoc.CreateElement ("settings");
				myDoc.DocumentElement.AppendChild (root);
			}
			XmlElement I = root.SelectSingleNode ("item[@key='" + strKey + "']") as XmlElement;			
			if (I == null)
			{
				I = myDoc.CreateElement("item");
				I.SetAttribute("key", strKey);
				root.AppendChild(I);
			}
			I.InnerText = strValue;
			bolModified = true;
		}

		public AppResource()
		{
			
		}
		public AppResource(Stream myStream)
		{
			Load(myStream);
		}

		public AppResource(string strURL)
		{
			Load(strURL);
		}
		

		/// <summary>
		/// Loading replaces the XML but does not select the pack again; that happens only through
		/// Instance or the Language and AppName setters.
		/// </summary>
		public void Load(Stream myStream)
		{
			this.myDoc.Load (myStream);
			this.bolModified = false ;
		}

		public void Load(string strURL)
		{
			this.myDoc.Load (strURL);
			this.bolModified = false;
		}
		

		public void Save(Stream myStream)
		{
			myDoc.Save (myStream);
			this.bolModified = false ;
		}

		public void Save(string strFile)
		{
			myDoc.Save (strFile);
			this.bolModified = false;
		}
				
	}
}
