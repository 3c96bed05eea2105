/*
 * Inserts one article from the form fields into the article table for a logged-in admin, and on
 * success reloads xxfb.aspx; static pages are not regenerated here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace jiazheng.admin
{
    public class ArticlePublishPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected DropDownList DropDownList1;
        protected Onfly.Editor.Editor Editor1;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
        }

        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess mydb = new DataAccess();
            // Each text value goes through EscapeSql before being placed in the quoted literal;
            // the success alert and redirect appear only when at least one row was inserted.
            if (mydb.ExecuteUpdate("insert into article(title,leibie,neirong,ms,gjz) values('" + EscapeSql(TextBox1.Text) + "','" + EscapeSql(DropDownList1.SelectedItem.Text) + "','" + EscapeSql(Editor1.Text) + "','" + EscapeSql(TextBox2.Text) + "','" + EscapeSql(TextBox3.Text) + "')") > 0)
            {
                Response.Write("<script language='javascript'>alert('添加成功');window.location.href='xxfb.aspx';</script>");
            }
            mydb.close();
        }
    }
}
