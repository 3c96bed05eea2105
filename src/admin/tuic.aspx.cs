/*
 * Signs the admin out by clearing Session["admin"], the key the other admin pages test, then sends
 * the top-level window to login.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace jiazheng.admin
{
    public class LogoutPage : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["admin"] = null;
            Response.Write("<script language='javascript'>alert('退出成功');top.location.href='login.aspx';</script>");
        }
    }
}
