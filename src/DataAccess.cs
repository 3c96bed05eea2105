/*
 * Wraps one OLE DB connection per instance. The constructor opens it from the "jiazxx" connection
 * string and registers it in HttpContext.Current.Items, so a connection a page leaves open can be
 * closed when the request ends. Pages run SQL through the reader, non-query, DataSet and paging
 * methods, which all reuse the cmd field, so only the latest command is held there. Passwords are
 * stored as salt:hash strings made by jiami and checked by yanzheng, which reads the salt back out
 * of the stored value. Callers call close when they are done.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using System.Security.Cryptography;

namespace jiazheng
{
    public class DataAccess : System.Web.UI.Page
    {
        public OleDbConnection Connection;
        public OleDbCommand cmd;
        public DataAccess()
        {
            // Every new DataAccess opens a connection at once. A missing "jiazxx" entry makes
            // ConnectionString throw on a null reference, and a failed Open throws out of the
            // constructor.
            Connection = new OleDbConnection(System.Configuration.ConfigurationManager.ConnectionStrings["jiazxx"].ConnectionString);
            Connection.Open();
            // The instance itself is the key, so several DataAccess objects in one request each
            // get their own entry.
            HttpContext.Current.Items[this] = Connection;//页面没有关闭的连接在请求结束时由Global关闭


        }//构造函数
        public void close()
        {
            Connection.Close();
        }
        public static string jiami(string pwd)//密码加盐哈希后保存，格式为 盐:哈希
        {
            // A fresh random 16-byte salt on every call means hashing the same password twice
            // gives different strings. Check a password with yanzheng, not by comparing two jiami
            // results.
            byte[] salt = new byte[16];
            new RNGCryptoServiceProvider().GetBytes(salt);
            return jiami(pwd, salt);
        }
        private static string jiami(string pwd, byte[] salt)
        {
            // PBKDF2 with SHA-256 and 100000 iterations yields 32 bytes. A 16-byte salt encodes to
            // 24 base64 characters and the 32-byte hash to 44, so a stored value is 24 + 1 + 44 =
            // 69 characters.
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(pwd, salt, 100000, HashAlgorithmName.SHA256);
            return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(pbkdf2.GetBytes(32));
        }
        public static bool yanzheng(string pwd, string npwd)//用保存的盐重算哈希来核对密码
        {
            string[] s = npwd.Split(':');
            // Splits on ':', rehashes pwd with the stored salt and compares the whole strings. A
            // value without exactly one colon returns false. A first part that is not valid base64
            // makes FromBase64String throw, and a null npwd throws on Split.
            return s.Length == 2 && jiami(pwd, Convert.FromBase64String(s[0])) == npwd;
        }
        public OleDbDataReader GetdataReader(string str)
        {
            cmd = new OleDbCommand(str, Connection);

            return cmd.ExecuteReader();
        }
        public OleDbDataReader GetdataReader(string str, params object[] values)
        {
            // Values bind by position to the ? marks in str, in array order.
            cmd = new OleDbCommand(str, Connection);
            addparameters(values);
            // The pages close each reader before running the next command on this same connection.
            return cmd.ExecuteReader();
        }
        public OleDbDataReader QueryUser(string str, string name, string pwd)
        {
            cmd = new OleDbCommand(str, Connection);
            // OLE DB binds by position, not by these names, so str must have the name placeholder
            // before the password one. Both values are trimmed, and a null name or pwd throws.
            cmd.Parameters.Add("@aname", OleDbType.VarChar, 50).Value = name.Trim();
            cmd.Parameters.Add("@apwd", OleDbType.VarChar, 50).Value = pwd.Trim();
            return cmd.ExecuteReader();
        }



        public int ExecuteUpdate(string str)
        {
            cmd = new OleDbCommand(str, Connection);
            return cmd.ExecuteNonQuery();
        }
        public int ExecuteUpdate(string str, params object[] values)
        {
            cmd = new OleDbCommand(str, Connection);
            addparameters(values);
            return cmd.ExecuteNonQuery();
        }
        private void addparameters(object[] values)
        {
            foreach (object value in values)
            {
                // A null element becomes DBNull.Value, so that column receives a database NULL. A
                // null array, unlike a null element, throws in the foreach.
                cmd.Parameters.AddWithValue("?", value ?? DBNull.Value);
            }
        }
        public DataSet getdataset(string str)
        {
            // The connection is already open, so Fill uses it as is and leaves it open for close.
            OleDbDataAdapter dt = new OleDbDataAdapter(str, Connection);
            DataSet ds = new DataSet();
            dt.Fill(ds);
            return ds;
        }
        public void showfypage(string strsql, Label lb1, Label lb2, LinkButton lk1, LinkButton lk2, LinkButton lk3, LinkButton lk4, DataList dl1, int pagesize)
        {
            // lb2 must hold a whole number starting at 1. Convert.ToInt32 throws on other text.
            int dqy = Convert.ToInt32(lb2.Text);//当前显示的页码
            OleDbDataAdapter dt = new OleDbDataAdapter(strsql, Connection);
            DataSet ds = new DataSet();
            dt.Fill(ds);
            PagedDataSource ps = new PagedDataSource();
            ps.DataSource = ds.Tables[0].DefaultView;
            ps.AllowPaging = true;
            ps.PageSize = pagesize;
            // PagedDataSource counts pages from zero, so page 1 is index 0. Example: 60 rows with
            // pagesize 25 give PageCount 3, and dqy 3 selects index 2, which holds rows 51 to 60.
            ps.CurrentPageIndex = dqy - 1;
            lk1.Enabled = true;
            lk2.Enabled = true;
            lk3.Enabled = true;
            lk4.Enabled = true;
            if (dqy == 1)//当前页如果是第一页，则不能单击首页和上一页
            {
                lk1.Enabled = false;
                lk2.Enabled = false;
            }
            // With a single page of results both checks hold, so all four links end up disabled.
            if (dqy == ps.PageCount)//如果是最后一页，则不能单击下一页和末页。
            {
                lk3.Enabled = false;
                lk4.Enabled = false;
            }
            lb1.Text = ps.PageCount.ToString();//总页数显示在总页数的Label控件上。
            dl1.DataSource = ps;
            dl1.DataBind();
        }

    }
}
