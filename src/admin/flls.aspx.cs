/*
 * Lists pending submissions from the flls table for review, 25 per page with the newest id first.
 * Label2 holds the current page number and Label1 the total page count, and both keep their text
 * across postbacks in view state. Each of the four link buttons adjusts Label2 and calls show.
 * show reruns the whole query and lets DataAccess.showfypage rebind the list and enable or disable
 * the links.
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
    public class PendingArticleListPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DataList DataList1;
        protected Label Label1;
        protected Label Label2;
        protected LinkButton LinkButton1;
        protected LinkButton LinkButton2;
        protected LinkButton LinkButton3;
        protected LinkButton LinkButton4;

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
                    // Set only on first load. Later loads keep the page number that was posted
                    // back.
                    Label2.Text = "1";
                    show();
                }
            }

        }
        private void show()
        {
            DataAccess mydb = new DataAccess();
            mydb.showfypage("select  * from flls order by id desc", Label1, Label2, LinkButton1, LinkButton2, LinkButton3, LinkButton4, DataList1, 25);
            mydb.close();
        }
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Label2.Text = "1";
            show();
        }

        protected void LinkButton2_Click(object sender, EventArgs e)
        {
            // showfypage disables this link on page 1, which keeps the number from dropping to 0.
            Label2.Text = Convert.ToString(Convert.ToInt32(Label2.Text) - 1);
            show();
        }

        protected void LinkButton3_Click(object sender, EventArgs e)
        {
            Label2.Text = Convert.ToString(Convert.ToInt32(Label2.Text) + 1);
            show();
        }

        protected void LinkButton4_Click(object sender, EventArgs e)
        {
            // Jumps to the page count shown after the previous bind. showfypage recomputes the
            // count on this rebind.
            Label2.Text = Label1.Text;
            show();
        }
    }
}
