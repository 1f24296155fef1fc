// 代替 SQL Server：MariaDB 没有 T-SQL 的 "SELECT top N …" 与 charIndex()，
// 执行前把它们改写成 "SELECT … LIMIT N" 与 LOCATE()（参数顺序相同）。
using System.Text.RegularExpressions;

namespace SengGuipin
{
    public static class TSql
    {
        public static string ToMariaDb(string sql)
        {
            sql = Regex.Replace(sql, @"\bcharIndex\s*\(", "LOCATE(", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*SELECT\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
            if (top.Success)
                sql = "SELECT " + sql.Substring(top.Length) + " LIMIT " + top.Groups[1].Value;
            return sql;
        }
    }
}
