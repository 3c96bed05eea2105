/*
 * Edits one published article chosen by the id query value and regenerates its static page
 * ~/jiazheng/<id>.htm from detmb.htm. show loads the row and keeps its date in ViewState. On save,
 * BuildRelatedLinks gathers up to ten articles in the selected category as list items, and a
 * category link is built from the selected item. The row is then updated and the template markers
 * are filled in. Both link fragments are built from the category chosen in the form, not the one
 * stored before the update.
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
    public class showdxx : System.Web.UI.Page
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
            OleDbDataReader datt = mydb.GetdataReader("select * from article where id=" + Convert.ToInt32(Request["id"]));
            if (datt.Read())
            {
                TextBox1.Text = datt["title"].ToString();
                TextBox3.Text = datt["gjz"].ToString();
                // FindByText returns null when the stored leibie is not one of the list items, and
                // this line then throws.
                this.DropDownList1.Items.FindByText(datt["leibie"].ToString()).Selected = true;
                this.Editor1.Text = datt["neirong"].ToString();
                TextBox2.Text = datt["ms"].ToString();
                // The save handler fills $sj$ from this value and does not reread the row. The
                // date becomes a short date string in the server's culture.
                this.ViewState["sj"] = DateTime.Parse(datt["sj"].ToString()).ToShortDateString();
            }
            datt.Close();
            mydb.close();
        }
        /// <summary>
        /// Opens its own connection and returns an empty string when the category has no articles.
        /// Links are bare file names such as 12.htm, which resolve against the folder of the page
        /// they appear in. The article being edited can appear in its own list.
        /// </summary>
        public string BuildRelatedLinks()
        {
            string s = "";
            DataAccess mydb = new DataAccess();
            OleDbDataReader dat = mydb.GetdataReader("select top 10 * from article where leibie=? order by rnd(id)", DropDownList1.SelectedItem.Text);
            while (dat.Read())
            {
                s = s + "<li><a href=" + dat["id"].ToString() + ".htm target=_blank>" + dat["title"].ToString() + "</a></li>";

            }
            dat.Close();
            mydb.close();
            return s;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // ToString throws when id is absent. The raw string names the output file.
            string addurl = Request["id"].ToString();
            string xgxx = this.BuildRelatedLinks();
            // For example, a selected value of 3 gives a link to /jiazheng/3-1.htm with the item's
            // text as the label.
            string lbxx = "<a href=/jiazheng/" + DropDownList1.SelectedValue + "-1.htm>" + DropDownList1.SelectedItem.Text + "</a>";
            DataAccess mydb = new DataAccess();
            // Values bind in order to title, leibie, neirong, ms and gjz.
            int j = mydb.ExecuteUpdate("update article set title=?,leibie=?,neirong=?,ms=?,gjz=? where id=" + Convert.ToInt32(Request["id"]), TextBox1.Text, DropDownList1.SelectedItem.Text, Editor1.Text, TextBox2.Text, TextBox3.Text);

            if (j > 0)
            {

                String address = Server.MapPath("~/jiazheng/");
                Encoding code = Encoding.GetEncoding("gb2312");
                StreamReader sr = new StreamReader(Server.MapPath("~/detmb.htm"), code);
                string outTxt = sr.ReadToEnd();
                sr.Close();
                string tihuan = outTxt.Replace("$title$", TextBox1.Text);
                tihuan = tihuan.Replace("$ms$", TextBox2.Text);
                tihuan = tihuan.Replace("$gjz$", TextBox3.Text);
                tihuan = tihuan.Replace("$lbxx$", lbxx);
                // ViewState["sj"] is set only by show on first load. If no row was found there it
                // is null, and this line throws.
                tihuan = tihuan.Replace("$sj$", this.ViewState["sj"].ToString());
                tihuan = tihuan.Replace("$neirong$", Editor1.Text);
                tihuan = tihuan.Replace("$xgxx$", xgxx);
                string xuanzeaddress = addurl + ".htm";
                StreamWriter outputStream = new StreamWriter(address + xuanzeaddress, false, code);
                outputStream.Write(tihuan);
                outputStream.Flush();
                outputStream.Close();
                Response.Write("<script language='javascript'>alert('更新成功');window.location.href='xxgl.aspx';</script>");
            }
            mydb.close();
        }
    }
}
