/*
 * Changes the signed-in admin's password. The current password in TextBox1 is checked with
 * DataAccess.yanzheng against the adminlog row for Session["admin"]. A new salt:hash from
 * DataAccess.jiami of TextBox2 then replaces the stored value.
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
    public class PasswordPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox2;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox TextBox3;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected CompareValidator CompareValidator1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess mydb = new DataAccess();
            // The name comes from the session. Page_Load ends the response first when it is
            // missing.
            OleDbDataReader datt = mydb.GetdataReader("select * from adminlog where name=?", Session["admin"].ToString());
            // TextBox1 is checked exactly as typed, without trimming.
            if (datt.Read() && DataAccess.yanzheng(TextBox1.Text, datt["npwd"].ToString()))
            {
                // The reader is closed before the update runs on the same connection.
                datt.Close();
                // Parameter order matches the placeholders: the new hash first, then the name.
                int i = mydb.ExecuteUpdate("update adminlog set npwd=? where name=?", DataAccess.jiami(TextBox2.Text), Session["admin"].ToString());
                if (i > 0)
                {
                    Response.Write("<script language='javascript'>alert('更新成功');window.location.href='mima.aspx';</script>");
                }
            }
            else
            {
                datt.Close();
                Response.Write("<script language='javascript'>alert('更新失败');window.location.href='mima.aspx';</script>");
            }
            mydb.close();
        }
    }
}
