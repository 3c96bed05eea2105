/*
 * Deletes the flls row whose id comes from the request, for a logged-in admin only, and returns to
 * flls.aspx on success.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace jiazheng.admin
{
    public class CategoryDeletePage : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
            }
            else
            {
                DataAccess mydb = new DataAccess();
                int id;
                // The delete runs only when the id parses as an integer; nothing is written to the
                // response if parsing fails or no row matches.
                if (int.TryParse(Request["id"], out id) && mydb.ExecuteUpdate("delete from flls where id=" + id) > 0)
                {
                    Response.Write("<script language='javascript'>alert('删除成功');window.location.href='flls.aspx';</script>");
                }
                mydb.close();
            }
        }
    }
}
