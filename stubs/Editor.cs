// Stand-in for Onfly.Editor.Editor, the rich-text editor control of the admin pages, which no
// registry serves: a plain textarea that keeps its Text and reads its posted value back.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

namespace Onfly.Editor
{
    public class Editor : Control, IPostBackDataHandler
    {
        public string Text
        {
            get { return (string)ViewState["Text"] ?? ""; }
            set { ViewState["Text"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<textarea id=\"" + ClientID + "\" name=\"" + UniqueID + "\" rows=\"20\" cols=\"90\">" + HttpUtility.HtmlEncode(Text) + "</textarea>");
        }

        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            Text = postCollection[postDataKey];
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }
    }
}
