/*
 * Runs SQL against the connection string named "mttShop". Command passes the SQL through
 * TSql.ToMariaDb and binds the values in order. GetTable fills a named DataTable, and Execute
 * returns the number of affected rows. Each call opens its own connection and disposes it.
 */
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace SengGuipin
{
    /// <summary>
    /// 数据库操作：用 web.config 的连接字符串执行 SQL，值以参数 @p0、@p1… 传入
    /// </summary>
    public class clsDB
    {
        public static string ConnString
        {
            get { return ConfigurationManager.ConnectionStrings["mttShop"].ConnectionString; }
        }

        private static MySqlCommand Command(MySqlConnection con, string sql, object[] values)
        {
            MySqlCommand cmd = new MySqlCommand(TSql.ToMariaDb(sql), con);
            // The value at position i becomes @p{i}, so the order of values must match the
            // placeholder numbers. For example, values ("a", 5) bind @p0="a" and @p1=5.
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i]);
            return cmd;
        }

        /// <summary>查询，结果放入名为 tn 的 DataTable</summary>
        public static DataTable GetTable(string tn, string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConnString))
            {
                DataTable dtb = new DataTable(tn);
                // The adapter's Fill opens and closes the connection itself, which is why only
                // Execute calls Open.
                new MySqlDataAdapter(Command(con, sql, values)).Fill(dtb);
                return dtb;
            }
        }

        /// <summary>执行命令，返回受影响的行数</summary>
        public static int Execute(string sql, params object[] values)
        {
            using (MySqlConnection con = new MySqlConnection(ConnString))
            {
                con.Open();
                return Command(con, sql, values).ExecuteNonQuery();
            }
        }
    }
}
