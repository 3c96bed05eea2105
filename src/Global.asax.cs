/*
 * At the end of every request, closes each OleDbConnection that the request's code stored in
 * Context.Items, so such a connection does not stay open past its request.
 */
using System;
using System.Web;
using System.Data.OleDb;

namespace jiazheng
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_EndRequest(object sender, EventArgs e)
        {
            foreach (object value in Context.Items.Values)
            {
                OleDbConnection conn = value as OleDbConnection;
                if (conn != null)
                {
                    conn.Close();
                }
            }
        }
    }
}
