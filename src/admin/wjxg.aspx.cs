/*
 * Lets a signed-in admin load a site file, given by its path relative to the application root,
 * into TextBox2 and save edited text back to it. Both buttons map TextBox1 through Server.MapPath
 * and use GB2312 for reading and writing. Text therefore round-trips only for files stored in that
 * encoding.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
namespace jiazheng.admin
{
    public class FileEditPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox2;
        protected Button Button1;
        protected Button Button2;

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
            string fladdress = TextBox1.Text;//文件所在相对地址
            string path = Server.MapPath("~/" + fladdress);//取得文件的实际物理路径
            Encoding code = Encoding.GetEncoding("gb2312");
            // StreamReader throws when the file does not exist.
            StreamReader fl = new StreamReader(path, code);
            string outTxt = fl.ReadToEnd();
            fl.Close();
            TextBox2.Text = outTxt;
        }
        protected void Button2_Click(object sender, EventArgs e)
        {
            string fladdress = TextBox1.Text;//文件所在相对地址
            string path = Server.MapPath("~/" + fladdress);//取得文件的实际物理路径
            Encoding code = Encoding.GetEncoding("gb2312");
            StreamReader fl = new StreamReader(path, code);
            string outTxt = fl.ReadToEnd();
            fl.Close();
            // The whole file is replaced by the box's text, even when the box is empty.
            StreamWriter flw = new StreamWriter(path, false, code);
            flw.Write(TextBox2.Text);
            flw.Flush();
            flw.Close();
            Response.Write("<script language='javascript'>alert('更新成功');window.location.href='wjxg.aspx';</script>");
        }
    }
}
