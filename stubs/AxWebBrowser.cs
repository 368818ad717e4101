// Stand-in for AxSHDocVw's AxWebBrowser (the Internet Explorer ActiveX control, not to be had under Mono):
// a plain read-only text view; Navigate shows the text of the file it is given.
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace AxSHDocVw {
    public class AxWebBrowser : TextBox, ISupportInitialize {
        public AxWebBrowser() { Multiline = true; ReadOnly = true; ScrollBars = ScrollBars.Both; MaxLength = 0; }
        public ContainerControl ContainingControl { get; set; }
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
        public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers) {
            // The Internet Explorer control loads and renders the page at URL. This stub instead
            // puts the raw text of an existing local file, or else the URL string itself, into the
            // box, and it ignores the flags, frame, post data and headers.
            Text = File.Exists(URL) ? File.ReadAllText(URL) : URL;
        }
    }
    public class DWebBrowserEvents2_BeforeNavigate2Event { }
    public class DWebBrowserEvents2_ClientToHostWindowEvent { }
    public class DWebBrowserEvents2_CommandStateChangeEvent { }
    public class DWebBrowserEvents2_DocumentCompleteEvent { }
    public class DWebBrowserEvents2_FileDownloadEvent { }
    public class DWebBrowserEvents2_NavigateComplete2Event { }
    public class DWebBrowserEvents2_NavigateErrorEvent { }
    public class DWebBrowserEvents2_NewWindow2Event { }
    public class DWebBrowserEvents2_OnFullScreenEvent { }
    public class DWebBrowserEvents2_OnMenuBarEvent { }
    public class DWebBrowserEvents2_OnStatusBarEvent { }
    public class DWebBrowserEvents2_OnTheaterModeEvent { }
    public class DWebBrowserEvents2_OnToolBarEvent { }
    public class DWebBrowserEvents2_OnVisibleEvent { }
    public class DWebBrowserEvents2_PrintTemplateInstantiationEvent { }
    public class DWebBrowserEvents2_PrintTemplateTeardownEvent { }
    public class DWebBrowserEvents2_PrivacyImpactedStateChangeEvent { }
    public class DWebBrowserEvents2_ProgressChangeEvent { }
    public class DWebBrowserEvents2_PropertyChangeEvent { }
    public class DWebBrowserEvents2_SetSecureLockIconEvent { }
    public class DWebBrowserEvents2_StatusTextChangeEvent { }
    public class DWebBrowserEvents2_TitleChangeEvent { }
    public class DWebBrowserEvents2_UpdatePageStatusEvent { }
    public class DWebBrowserEvents2_WindowClosingEvent { }
    public class DWebBrowserEvents2_WindowSetHeightEvent { }
    public class DWebBrowserEvents2_WindowSetLeftEvent { }
    public class DWebBrowserEvents2_WindowSetResizableEvent { }
    public class DWebBrowserEvents2_WindowSetTopEvent { }
    public class DWebBrowserEvents2_WindowSetWidthEvent { }
}
