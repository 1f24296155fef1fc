/*
 * Two static helpers. One strips anything between angle brackets. The other runs a COUNT query
 * through clsDB and returns its first cell as an int.
 */
using System;
using System.Text.RegularExpressions;

namespace SengGuipin
{
    public class clsCommon
    {
        /// <summary>去掉 HTML 标记</summary>
        public static string FilterHTML(string s)
        {
            // Null input returns an empty string.
            return Regex.Replace(s ?? "", "<[^>]*>", "");
        }

        /// <summary>SELECT COUNT(field) FROM table where</summary>
        public static int CountTable(string tn, string table, string where, string field)
        {
            return Convert.ToInt32(clsDB.GetTable(tn, "SELECT COUNT(" + field + ") FROM " + table + " " + where).Rows[0][0]);
        }
    }
}
