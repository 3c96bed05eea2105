/*
 * Deletes an article row by the id query value and then its static page ~/jiazheng/<id>.htm.
 * Article pages are named by id, while dxx pages are named by tid. All the work runs in Page_Load
 * when the session key is present.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
namespace jiazheng.admin
{
    public class shanchu : System.Web.UI.Page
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
                int j = mydb.ExecuteUpdate("delete from article where id=" + Convert.ToInt32(Request["id"]));
                if (j > 0)
                {
                    // The raw query text names the file. For example, id=07 deletes row 7 but
                    // looks for 07.htm.
                    this.delqu(Request["id"]);
                    Response.Write("<script language='javascript'>alert('删除成功');window.location.href='xxgl.aspx';</script>");
                }
                mydb.close();
            }
        }
        private void delqu(string id)
        {
            if (File.Exists(Server.MapPath("~/jiazheng/" + id + ".htm")))
            {
                File.Delete(Server.MapPath("~/jiazheng/" + id + ".htm"));
            }
        }
    }
}
