/*
 * Admin sign-in. A four-digit number shown in Label1 must be typed into TextBox3. The account
 * named in TextBox1 is then looked up in adminlog, and the password is checked against its stored
 * salt:hash with DataAccess.yanzheng. On success the account name goes into Session["admin"], the
 * key the other admin pages check.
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
    public class login : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TextBox3;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected Label Label1;
        protected Label Label2;
        protected ImageButton ImageButton1;
        protected ImageButton ImageButton2;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!(this.Page.IsPostBack))
            {
                labshow();
            }
        }
        private void labshow()
        {
            Random a = new Random();
            // Next excludes its upper bound, so the number runs from 1111 to 9998. It is generated
            // only on first load and kept in Label1's view state across postbacks.
            Label1.Text = Convert.ToString(a.Next(1111, 9999));

        }
        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            if (TextBox3.Text == Label1.Text)
            {
                DataAccess mydb = new DataAccess();
                OleDbDataReader datt = mydb.GetdataReader("select * from adminlog where name=?", TextBox1.Text.Trim());
                // yanzheng runs only when a row was found. Both inputs are trimmed, so spaces
                // around the password are ignored.
                if (datt.Read() && DataAccess.yanzheng(TextBox2.Text.Trim(), datt["npwd"].ToString()))
                {
                    // The session gets the name from the database row, not the typed text.
                    Session["admin"] = datt["name"].ToString();
                    datt.Close();
                    Response.Write("<script language='javascript'>alert('登录成功');window.location.href='admin_index.html';</script>");
                }
                else
                {
                    datt.Close();
                    // The same message covers an unknown user and a wrong password.
                    Label2.Text = "<font color=red>输入的用户或密码错误!</font>";
                }
                mydb.close();
            }
            else
            {
                Label2.Text = "<font color=red>输入的验证码错误!</font>";
            }
        }
    }
}
