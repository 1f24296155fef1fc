/*
 * Fills a list control from the baseTable rows of one kind, ordered by value. Each item shows name
 * and submits value.
 */
using System.Web.UI.WebControls;

namespace SengGuipin
{
    public class clsDropList
    {
        /// <summary>用基础表 baseTable 中该类别（kind）的行填充列表</summary>
        public static void DropBaseTable(ListControl list, string kind)
        {
            // The kind is sent as parameter @p0, not pasted into the SQL.
            list.DataSource = clsDB.GetTable("baseTable", "SELECT value,name FROM baseTable WHERE kind=@p0 ORDER BY value", kind);
            list.DataValueField = "value";
            list.DataTextField = "name";
            list.DataBind();
        }
    }
}
