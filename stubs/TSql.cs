// 代替 SQL Server：MariaDB 没有 T-SQL 的 "SELECT top N …" 与 charIndex()，也不像 SQL Server 那样
// 接受数字后紧跟 and/or（"LogType=0and"），执行前改写成 "SELECT … LIMIT N"、LOCATE()（参数顺序相同）与 "0 and"。
using System.Text.RegularExpressions;

namespace SengGuipin
{
    public static class TSql
    {
        public static string ToMariaDb(string sql)
        {
            sql = Regex.Replace(sql, @"\bcharIndex\s*\(", "LOCATE(", RegexOptions.IgnoreCase);
            sql = Regex.Replace(sql, @"\b(\d+)(and|or)\b", "$1 $2", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*SELECT\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return sql;
        }
    }
}
