/*
 * Turns rows of the article table into static gb2312 HTML files by filling placeholder templates.
 * Detail pages come from detmb.htm through scjtyfull, one file per article id under ~/jiazheng/,
 * and the three detail handlers differ only in which rows of the chosen category they pick.
 * Button2_Click writes numbered list pages from lbxx.htm, and Button3_Click writes ~/index.htm
 * from indexmb.htm using the title lists built by GetRecentTitlesHtml and GetLatestArticlesHtml.
 * Queries filter on the category text shown in DropDownList1, while its value is the file-name
 * prefix of that category's list pages, so detail-page category links and list files share one
 * name.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;

namespace jiazheng.admin
{
    public class ArticleGeneratorPage : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Button Button3;
        protected DropDownList DropDownList1;
        protected Button Button2;
        protected Button Button1;
        protected TextBox TextBox1;
        protected Button Button4;
        protected TextBox TextBox2;
        protected TextBox TextBox3;
        protected Button Button5;
        protected GridView GridView1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing admin session shows an alert, sends the top frame to login.aspx and ends
            // the response, so no button handler runs for that request.
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; null becomes
        /// an empty string.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Builds one detail page: every placeholder in ~/detmb.htm is replaced, and the result is
        /// written to ~/jiazheng/{wjid}.htm, overwriting any existing file because append is false.
        /// strsj must parse as a date or DateTime.Parse throws before anything is written; xgxx and
        /// liex arrive as ready-made HTML from the callers.
        /// </summary>
        private void scjtyfull(string wjid, string title, string ms, string neirong, string xgxx, string liex, string strsj, string strgjz)
        {
            string wenjianlujing;
            wenjianlujing = Server.MapPath("~/jiazheng/");

            Encoding code;
            code = Encoding.GetEncoding("gb2312");
            //读模板        
            StreamReader read = new StreamReader(Server.MapPath("~/detmb.htm"), code);
            string strfullymbian = read.ReadToEnd();
            read.Close();

            string strfully;
            strfully = strfullymbian.Replace("$title$", title);
            strfully = strfully.Replace("$lbxx$", liex);
            strfully = strfully.Replace("$sj$", DateTime.Parse(strsj).ToShortDateString());
            strfully = strfully.Replace("$neirong$", neirong);
            strfully = strfully.Replace("$ms$", ms);
            strfully = strfully.Replace("$gjz$", strgjz);
            strfully = strfully.Replace("$xgxx$", xgxx);
            //写文件
            string file;
            file = wjid + ".htm";
            StreamWriter write = new StreamWriter(wenjianlujing + file, false, code);
            write.Write(strfully);
            write.Flush();
            write.Close();
        }

        /// <summary>
        /// Returns the related links of a detail page: up to 10 random articles of the selected
        /// category. Each href is a bare id.htm because detail pages live in the same jiazheng
        /// folder.
        /// </summary>
        public string BuildRelatedLinks()
        {
            string xgxxg;
            xgxxg = "";
            DataAccess mydb;
            mydb = new DataAccess();
            OleDbDataReader xgxxdr;
            xgxxdr = mydb.GetdataReader("select top 10 * from article where leibie='" + EscapeSql(DropDownList1.SelectedItem.Text) + "' order by rnd(id)");
            while (xgxxdr.Read())
            {
                // Detail pages sit in the same folder, so a bare id.htm link resolves. With an
                // empty category the loop adds nothing and an empty string is returned.
                xgxxg = xgxxg + "<li><a href=" + xgxxdr["id"].ToString() + ".htm target=_blank>" + xgxxdr["title"].ToString() + "</a></li>";
            }
            xgxxdr.Close();
            mydb.close();
            return xgxxg;
        }

        /// <summary>
        /// Counts articles in the selected category; it is used only for the total shown in the
        /// list pager, and yields 0 when the reader returns no row.
        /// </summary>
        private int GetCategoryCount()
        {
            int co;
            DataAccess mydb;
            mydb = new DataAccess();
            OleDbDataReader cor;
            cor = mydb.GetdataReader("select count(*) as co from article where leibie='" + EscapeSql(DropDownList1.SelectedItem.Text) + "'");
            if (cor.Read())
            {
                co = int.Parse(cor["co"].ToString());
            }
            else
            {
                co = 0;
            }
            cor.Close();
            mydb.close();
            return co;
        }

        /// <summary>
        /// Writes one list file per page of 35 articles, named {SelectedValue}-{page}.htm. For
        /// example, 80 articles give pageCount 3: page 1 gets next 2 and last 3, page 2 gets first,
        /// previous 1, next 3 and last, page 3 gets first and previous 2. With no articles
        /// pageCount is 0, no file is written and the success alert still shows.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            int xrfy;
            xrfy = GetCategoryCount();
            string qzwj;
            qzwj = DropDownList1.SelectedValue;
            int pageCount;
            DataAccess mydb;
            DataSet ds;
            mydb = new DataAccess();
            ds = mydb.getdataset("select * from article where leibie='" + EscapeSql(DropDownList1.SelectedItem.Text) + "' order by id desc");
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = ds.Tables[0].DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = 35;
            pageCount = pds.PageCount;
            for (int i = 1; i <= pageCount; i++)
            {
                string liebiaolb;
                liebiaolb = "";
                pds.CurrentPageIndex = i - 1;
                // The GridView is bound only to read formatted cell text for the current page; it
                // is hidden afterwards so it is not rendered in the response.
                this.GridView1.DataSource = pds;
                this.GridView1.DataBind();
                for (int n = 0; n <= GridView1.Rows.Count - 1; n++)
                {
                    // Reads id, title and date from cells 0, 1 and 6 of each bound row, so the
                    // grid's column layout must keep those positions. Links are rooted at
                    // /jiazheng/ and the date cell must parse or DateTime.Parse throws.
                    liebiaolb = liebiaolb + "<li><span>" + DateTime.Parse(GridView1.Rows[n].Cells[6].Text).ToShortDateString() + "</span><a href=/jiazheng/" + GridView1.Rows[n].Cells[0].Text + ".htm target=_blank>" + GridView1.Rows[n].Cells[1].Text + "</a></li>";
                }
                string strsourceLB;
                strsourceLB = Server.MapPath("~/jiazheng/");

                Encoding code;
                code = Encoding.GetEncoding("gb2312");
                //读模板        
                StreamReader read = new StreamReader(Server.MapPath("~/lbxx.htm"), code);
                string strfullymbian = read.ReadToEnd();
                read.Close();

                string strfully;

                strfully = strfullymbian.Replace("$lbxx$", DropDownList1.SelectedItem.Text);
                strfully = strfully.Replace("$liblist$", liebiaolb);
                if (pageCount == 1)
                {
                    // A single page gets only the totals, with no navigation links.
                    strfully = strfully.Replace("$gjy", "共" + xrfy + "条" + " 共" + pageCount + "页 第" + i + "页");
                }
                else
                {
                    if (i == pageCount)
                    {
                        strfully = strfully.Replace("$gjy", "共" + xrfy + "条" + " 共" + pageCount + "页 第" + i + "页 <a href=" + qzwj + "-1.htm>首页</a> <a href=" + qzwj + "-" + (i - 1) + ".htm>上一页</a>");
                    }
                    // On page 1 this replaces $gjy, so the middle-page branch below finds no
                    // placeholder left and changes nothing; page 1 ends up with only next and last
                    // links.
                    if (i - 1 == 0)
                    {
                        strfully = strfully.Replace("$gjy", "共" + xrfy + "条" + " 共" + pageCount + "页 第" + i + "页 <a href=" + qzwj + "-" + (i + 1) + ".htm>下一页</a> <a href=" + qzwj + "-" + pageCount + ".htm>尾页</a>");
                    }
                    // Only pages strictly between the first and the last still have $gjy at this
                    // point, so they get all four links.
                    if ((i < pageCount) && (i >= 1))
                    {
                        strfully = strfully.Replace("$gjy", "共" + xrfy + "条" + " 共" + pageCount + "页 第" + i + "页  <a href=" + qzwj + "-1.htm>首页</a><a href=" + qzwj + "-" + (i - 1) + ".htm>上一页</a><a href=" + qzwj + "-" + (i + 1) + ".htm>下一页</a> <a href=" + qzwj + "-" + pageCount + ".htm>尾页</a>");
                    }
                }
                string filep;
                filep = qzwj + "-" + i + ".htm";
                StreamWriter write = new StreamWriter(strsourceLB + filep, false, code);
                write.Write(strfully);
                write.Flush();
                write.Close();
                mydb.close();
                GridView1.Visible = false;
            }
            mydb.close();
            Response.Write("<script language='javascript'>alert('更新成功');</script>");
        }

        /// <summary>
        /// Regenerates the detail page of every article in the selected category, newest id first.
        /// The category link and the related links are passed in as HTML, and BuildRelatedLinks
        /// runs its own query once per article.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            DataAccess mydb;
            mydb = new DataAccess();
            OleDbDataReader xrd;
            xrd = mydb.GetdataReader("select * from article where leibie='" + EscapeSql(DropDownList1.SelectedItem.Text) + "' order by id desc");
            string leixing;
            string xxu;
            leixing = "<a href=/jiazheng/" + DropDownList1.SelectedValue + "-1.htm>" + DropDownList1.SelectedItem.Text + "</a>";
            while (xrd.Read())
            {
                xxu = BuildRelatedLinks();
                scjtyfull(xrd["id"].ToString(), xrd["title"].ToString(), xrd["ms"].ToString(), xrd["neirong"].ToString(), xxu, leixing, xrd["sj"].ToString(), xrd["gjz"].ToString());
            }
            xrd.Close();
            mydb.close();
            Response.Write("<script language='javascript'>alert('更新成功');</script>");
        }

        /// <summary>
        /// Returns up to 10 newest titles of the given category as list items, with titles cut to
        /// 15 characters. Links are relative to the site root because the result is placed in
        /// ~/index.htm.
        /// </summary>
        public string GetRecentTitlesHtml(string leibie)
        {
            DataAccess mydb;
            mydb = new DataAccess();
            string zxxxle = "";
            OleDbDataReader zxdr;

            zxdr = mydb.GetdataReader("select top 10 * from article where leibie='" + EscapeSql(leibie) + "' order by id desc");
            while (zxdr.Read())
            {
                zxxxle = zxxxle + "<li><a href=jiazheng/" + zxdr["id"].ToString() + ".htm target=_blank>" + substr(zxdr["title"].ToString(), 15) + "</A></li>";
            }
            zxdr.Close();
            mydb.close();
            return zxxxle;
        }

        public string GetLatestArticlesHtml()
        {
            DataAccess mydb;
            mydb = new DataAccess();
            string flxxe = "";
            OleDbDataReader fldr;

            // Takes the 30 newest articles outside the two category names in the list, with titles
            // cut to 21 characters; sj must parse as a date for every row.
            fldr = mydb.GetdataReader("select top 30 * from article where leibie not in('家政资讯','家政知识') order by id desc");
            while (fldr.Read())
            {
                flxxe = flxxe + "<li><span>" + DateTime.Parse(fldr["sj"].ToString()).ToShortDateString() + "</span><a href=jiazheng/" + fldr["id"].ToString() + ".htm target=_blank>" + substr(fldr["title"].ToString(), 21) + "</A></li>";
            }
            fldr.Close();
            mydb.close();
            return flxxe;
        }

        /// <summary>
        /// Cuts str to its first i characters and appends "...": a 20-character title with i = 15
        /// gives 15 characters plus "...", while a title of 15 or fewer is returned unchanged. str
        /// must not be null.
        /// </summary>
        public string substr(string str, int i)
        {
            if (str.Length > i)
            {
                return str.Substring(0, i) + "...";
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// Fills the three index placeholders and overwrites ~/index.htm in place, so the lists it
        /// shows reflect the database at the moment of the click.
        /// </summary>
        protected void Button3_Click(object sender, EventArgs e)
        {
            string zxl, zzxx, flxxl;
            zxl = GetRecentTitlesHtml("家政资讯");
            zzxx = GetRecentTitlesHtml("家政知识");
            flxxl = GetLatestArticlesHtml();
            string strsourceLB;
            strsourceLB = Server.MapPath("~/index.htm");
            Encoding code;
            code = Encoding.GetEncoding("gb2312");
            //读模板        
            StreamReader read = new StreamReader(Server.MapPath("~/indexmb.htm"), code);
            string strfullymbian = read.ReadToEnd();
            read.Close();

            string strfully;
            strfully = strfullymbian.Replace("$jzzx$", zxl);
            strfully = strfully.Replace("$jzzz$", zzxx);
            strfully = strfully.Replace("$flxx$", flxxl);
            //写文件
            StreamWriter write = new StreamWriter(strsourceLB, false, code);
            write.Write(strfully);
            write.Flush();
            write.Close();

            Response.Write("<script language='javascript'>alert('生成成功');</script>");
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            // int.Parse throws on empty or non-numeric input, so only a number can reach the TOP
            // clause; it sets how many of the newest articles in the category are regenerated.
            int sns = int.Parse(TextBox1.Text);
            DataAccess mydb = new DataAccess();
            OleDbDataReader xrd = mydb.GetdataReader("select top " + sns + " * from article where leibie='" + EscapeSql(DropDownList1.SelectedItem.Text) + "' order by id desc");
            string leixing, xxu;
            leixing = "<a href=/jiazheng/" + DropDownList1.SelectedValue + "-1.htm>" + DropDownList1.SelectedItem.Text + "</a>";
            while (xrd.Read())
            {
                xxu = BuildRelatedLinks();
                scjtyfull(xrd["id"].ToString(), xrd["title"].ToString(), xrd["ms"].ToString(), xrd["neirong"].ToString(), xxu, leixing, xrd["sj"].ToString(), xrd["gjz"].ToString());
            }
            xrd.Close();
            mydb.close();
            Response.Write("<script language='javascript'>alert('更新成功');</script>");
        }

        protected void Button5_Click(object sender, EventArgs e)
        {
            DataAccess mydb = new DataAccess();
            // Both bounds go through int.Parse, and BETWEEN includes them, so ids 5 to 8
            // regenerate pages 5, 6, 7 and 8 where they belong to the selected category.
            OleDbDataReader xrd = mydb.GetdataReader("select * from article where leibie='" + EscapeSql(DropDownList1.SelectedItem.Text) + "' and id between " + int.Parse(TextBox2.Text) + " and " + int.Parse(TextBox3.Text));
            string leixing, xxu;
            leixing = "<a href=/jiazheng/" + DropDownList1.SelectedValue + "-1.htm>" + DropDownList1.SelectedItem.Text + "</a>";
            while (xrd.Read())
            {
                xxu = BuildRelatedLinks();
                scjtyfull(xrd["id"].ToString(), xrd["title"].ToString(), xrd["ms"].ToString(), xrd["neirong"].ToString(), xxu, leixing, xrd["sj"].ToString(), xrd["gjz"].ToString());
            }
            xrd.Close();
            mydb.close();
            Response.Write("<script language='javascript'>alert('更新成功');</script>");
        }
    }
}
