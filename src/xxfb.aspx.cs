/*
 * Public submission form. Button1 inserts the entered title, category, content, description and
 * keywords into flls, the pending table that the admin pages list, approve and delete. Unlike the
 * admin pages, this one has no session check.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace jiazheng
{
    public class ArticlePublishPage : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TextBox3;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected DropDownList DropDownList1;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox TextBox4;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess mydb = new DataAccess();
            // Parameter order: TextBox1 as title, the dropdown's visible text as leibie, TextBox4
            // as neirong, TextBox2 as ms and TextBox3 as gjz. The review page later finds the
            // category by that same text with FindByText.
            int j = mydb.ExecuteUpdate("insert into flls(title,leibie,neirong,ms,gjz) values(?,?,?,?,?)", TextBox1.Text, DropDownList1.SelectedItem.Text, TextBox4.Text, TextBox2.Text, TextBox3.Text);
            if (j > 0)
            {
                // When no row is inserted, no message is written and the page simply redisplays.
                Response.Write("<script language='javascript'>alert('添加成功');window.location.href='index.htm';</script>");
            }
            mydb.close();
        }
    }
}
