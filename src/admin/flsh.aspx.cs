/*
 * Reviews one pending flls submission chosen by the id query value. show loads it into the form,
 * Button1 copies the edited values into the article table and deletes the pending row, and Button2
 * only deletes it. A single DataAccess is created as a field when the page object is built. Each
 * request, postbacks included, therefore starts with an open connection that the handler uses and
 * then closes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

namespace jiazheng.admin
{
    public class ArticleReviewPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected DropDownList DropDownList1;
        protected Onfly.Editor.Editor Editor1;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected Button Button1;
        protected Button Button2;

        /// <summary>
        /// Created for every request before Page_Load runs, even when the session check ends the
        /// response.
        /// </summary>
        DataAccess mydb = new DataAccess();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
            else
            {
                if (!(this.Page.IsPostBack))
                {
                    show();
                }
            }

        }
        private void show()
        {
            OleDbDataReader datt = mydb.GetdataReader("select * from flls where id=" + Convert.ToInt32(Request["id"]));
            if (datt.Read())
            {
                TextBox1.Text = datt["title"].ToString();
                TextBox3.Text = datt["gjz"].ToString();
                // FindByText returns null when the stored leibie is not one of the list items, and
                // this line then throws.
                this.DropDownList1.Items.FindByText(datt["leibie"].ToString()).Selected = true;
                this.Editor1.Text = datt["neirong"].ToString();
                TextBox2.Text = datt["ms"].ToString();
                this.ViewState["sj"] = DateTime.Parse(datt["sj"].ToString()).ToShortDateString();
            }
            datt.Close();
            mydb.close();

        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            int j = mydb.ExecuteUpdate("delete from flls where id=" + Convert.ToInt32(Request["id"]));
            if (j > 0)
            {
                Response.Write("<script language='javascript'>alert('删除成功');window.location.href='flls.aspx';</script>");
            }
            mydb.close();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The insert runs before the delete, and both counts must be positive to report
            // success. If the insert throws, the delete never runs and the submission stays
            // pending.
            int i = mydb.ExecuteUpdate("insert into article(title,leibie,neirong,ms,gjz) values(?,?,?,?,?)", TextBox1.Text, DropDownList1.SelectedItem.Text, Editor1.Text, TextBox2.Text, TextBox3.Text);
            int j = mydb.ExecuteUpdate("delete from flls where id=" + Convert.ToInt32(Request["id"]));
            if (j>0&&i > 0)
            {
                Response.Write("<script language='javascript'>alert('审核成功');window.location.href='flls.aspx';</script>");
            }
            else
            {
                Response.Write("<script language='javascript'>alert('操作失败');window.location.href='flls.aspx';</script>");
            }
            mydb.close();
        }
    }
}
