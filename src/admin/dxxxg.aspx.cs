/*
 * Edits one dxx record chosen by the id query value and rewrites its static page under ~/zs/. On
 * first load, show fills the form and stores the loaded tid in ViewState. On save,
 * CustomValidator1 compares the typed tid with that stored value, checks for clashes and may
 * delete the old HTML file. Button1_Click then updates the row and writes the new file named after
 * the tid. CheckBox1 acts as consent to a tid change, and nothing is written unless validation
 * passes.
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
using System.Data.OleDb;

namespace jiazheng.admin
{
    public class NoticeEditPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TextBox1;
        protected TextBox TextBox2;
        protected Onfly.Editor.Editor Editor1;
        protected TextBox TextBox4;
        protected TextBox TextBox5;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected CustomValidator CustomValidator1;
        protected CheckBox CheckBox1;
        protected Button Button1;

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
            DataAccess mydb = new DataAccess();
            // Convert.ToInt32 turns a missing id into 0, which matches no row, and throws on
            // non-numeric text.
            OleDbDataReader datt = mydb.GetdataReader("select * from dxx where id=" + Convert.ToInt32(Request["id"]));
            if (datt.Read())
            {
                TextBox1.Text = datt["title"].ToString();
                TextBox2.Text = datt["gjz"].ToString();
                TextBox4.Text = datt["ms"].ToString();
                TextBox5.Text = datt["tid"].ToString();
                this.Editor1.Text = datt["neirong"].ToString();
                // The trimmed tid in ViewState survives the postback and is what the validator
                // compares against. It stays null when no row matched, which makes validation
                // fail.
                this.ViewState["tid"] = datt["tid"].ToString().Trim();
            }
            datt.Close();
            mydb.close();

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (this.Page.IsValid)
            {
                // The trimmed tid names the output file, while the untrimmed TextBox5 text is what
                // gets stored in the row.
                string addurl = TextBox5.Text.Trim();
                DataAccess mydb = new DataAccess();
                // Values bind in order to title, gjz, neirong, ms and tid.
                int j = mydb.ExecuteUpdate("update dxx set title=?,gjz=?,neirong=?,ms=?,tid=? where id=" + Convert.ToInt32(Request["id"]), TextBox1.Text, TextBox2.Text, Editor1.Text, TextBox4.Text, TextBox5.Text);

                if (j > 0)
                {

                    String address = Server.MapPath("~/zs/");
                    Encoding code = Encoding.GetEncoding("gb2312");
                    StreamReader sr = new StreamReader(Server.MapPath("~/detmb.htm"), code);
                    string outTxt = sr.ReadToEnd();
                    sr.Close();
                    // The markers are filled from the form values just saved, not reread from the
                    // database.
                    string tihuan = outTxt.Replace("$title$", TextBox1.Text);
                    tihuan = tihuan.Replace("$gjz$", TextBox2.Text);
                    tihuan = tihuan.Replace("$ms$", TextBox4.Text);
                    tihuan = tihuan.Replace("$sj$", "");
                    tihuan = tihuan.Replace("$neirong$", Editor1.Text);
                    tihuan = tihuan.Replace("$lbxx$", "");
                    tihuan = tihuan.Replace("$xgxx$", "");
                    string xuanzeaddress = addurl + ".htm";
                    StreamWriter outputStream = new StreamWriter(address + xuanzeaddress, false, code);
                    outputStream.Write(tihuan);
                    outputStream.Flush();
                    outputStream.Close();
                    Response.Write("<script language='javascript'>alert('更新成功');window.location.href='dxx.aspx';</script>");
                }
                mydb.close();
            }
            else
            {
                // Reached when any validator fails, including the tid checks below.
                ClientScript.RegisterClientScriptBlock(GetType(), "tc", "<script language='javascript'>alert('修改失败');</script>");
            }
        }
        /// <summary>
        /// Removes ~/zs/&lt;id&gt;.htm if it exists. The validator passes the old tid, so the page
        /// under the old name goes away.
        /// </summary>
        private void delqu(string id)
        {
            if (File.Exists(Server.MapPath("~/zs/" + id + ".htm")))
            {
                File.Delete(Server.MapPath("~/zs/" + id + ".htm"));
            }
        }
        protected void CustomValidator1_ServerValidate(object source, ServerValidateEventArgs args)
        {
            // Outcomes: with no loaded row the check fails. An unchanged tid passes unless
            // CheckBox1 is ticked. A changed tid passes only when CheckBox1 is ticked and no row
            // already uses the new tid.
            if (this.ViewState["tid"] == null)//没有这条单页
            {
                args.IsValid = false;
            }
            else if (this.ViewState["tid"].ToString() == TextBox5.Text)
            {
                DataAccess mydb = new DataAccess();
                OleDbDataReader datt = mydb.GetdataReader("select * from dxx where tid=?", TextBox5.Text);
                if (datt.Read())
                {
                    // Ticking the change box while leaving the tid as loaded is rejected.
                    if (CheckBox1.Checked)
                    {
                        args.IsValid = false;
                    }
                    else
                    {
                        args.IsValid = true;
                    }
                }
                else
                {
                    // No row has this tid any more. If the box is clear, IsValid keeps its default
                    // of true.
                    if (CheckBox1.Checked)
                    {
                        this.delqu(this.ViewState["tid"].ToString());
                        args.IsValid = true;
                    }
                }
                datt.Close();
                mydb.close();
            }
            else
            {
                if (CheckBox1.Checked)
                {
                    DataAccess mydb = new DataAccess();
                    OleDbDataReader datt = mydb.GetdataReader("select * from dxx where tid=?", TextBox5.Text);
                    // Any row already holding the new tid blocks the change, so two rows never
                    // write the same file name.
                    if (datt.Read())
                    {
                        args.IsValid = false;
                    }
                    else
                    {
                        // The old file is deleted here during validation, before the update in
                        // Button1_Click runs.
                        this.delqu(this.ViewState["tid"].ToString());
                        args.IsValid = true;
                    }
                    datt.Close();
                    mydb.close();
                }
                else
                {
                    // A changed tid without the box ticked is refused, and the user is asked to
                    // choose the change option.
                    ClientScript.RegisterClientScriptBlock(GetType(), "tc", "<script language='javascript'>alert('请选种修改');</script>");
                    args.IsValid = false;
                }
            }
        }
    }
}
