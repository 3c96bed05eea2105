/*
 * Admin page for the dxx single-page records. It lists them, inserts a placeholder row to be
 * edited later, and regenerates one static HTML file per row under ~/zs/ from the detmb.htm
 * template. Every handler depends on Page_Load ending the response when the admin session key is
 * missing. Each output file is named after the row's tid column, which the edit page checks for
 * clashes.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.OleDb;

namespace jiazheng.admin
{
    public class NoticeListPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected DataList DataList1;
        protected Button Button1;
        protected Button Button2;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                // Response.End stops the request here, so show and the button handlers do not run
                // without a session.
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
            DataAccess mydb = new DataAccess();
            DataSet ds = mydb.getdataset("select * from dxx");
            DataList1.DataSource = ds;
            DataList1.DataBind();
            mydb.close();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess mydb = new DataAccess();
            // Only title and neirong get the placeholder text. gjz, ms and tid keep their column
            // defaults until the edit page fills them in.
            int j = mydb.ExecuteUpdate("insert into dxx(title,neirong) values('请修改','请修改')");
            if (j > 0)
            {
                Response.Write("<script language='javascript'>alert('添加成功');window.location.href='dxx.aspx';</script>");
            }
            mydb.close();
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            String address = Server.MapPath("~/zs/");
            // The template is read and every page is written with the same GB2312 encoding, so
            // Chinese text round-trips.
            Encoding code = Encoding.GetEncoding("gb2312");
            StreamReader sr = new StreamReader(Server.MapPath("~/detmb.htm"), code);
            string outTxt = sr.ReadToEnd();
            sr.Close();
            DataAccess sjk = new DataAccess();
            OleDbDataReader sjkdate = sjk.GetdataReader("select * from dxx");
            while (sjkdate.Read())
            {
                // Each $name$ marker is replaced by the matching column. $sj$, $lbxx$ and $xgxx$
                // are blanked for these pages.
                string tihuan = outTxt.Replace("$title$", sjkdate["title"].ToString());
                tihuan = tihuan.Replace("$gjz$", sjkdate["gjz"].ToString());
                tihuan = tihuan.Replace("$ms$", sjkdate["ms"].ToString());
                tihuan = tihuan.Replace("$neirong$", sjkdate["neirong"].ToString());
                tihuan = tihuan.Replace("$sj$", "");
                tihuan = tihuan.Replace("$lbxx$", "");
                tihuan = tihuan.Replace("$xgxx$", "");
                // A row whose tid is empty, such as a fresh placeholder row, is written to
                // ~/zs/.htm. Each such row overwrites the previous one.
                string xuanzeaddress = sjkdate["tid"].ToString() + ".htm";
                // false makes the writer replace any existing file instead of appending to it.
                StreamWriter outputStream = new StreamWriter(address + xuanzeaddress, false, code);
                outputStream.Write(tihuan);
                outputStream.Flush();
                outputStream.Close();
            }
            sjk.close();
            Response.Write("<script language='javascript'>alert('更新成功');window.location.href='dxx.aspx';</script>");
        }
    }
}
