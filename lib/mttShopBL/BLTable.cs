/*
 * Table access keyed by model type. The table name comes from the type name. Insert and Update
 * build their column lists from the model's public fields that are not null, and bind the values
 * as @p0, @p1… through clsDB. Where clauses are passed as written and must carry their own WHERE.
 * The empty BL classes at the end fix T to each model.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using SengGuipin;

namespace mttShopBL
{
    /// <summary>
    /// 各 BL 类共用的数据操作；表名为模型类名去掉 "Md_"，模型中未赋值（null）的成员不写入
    /// </summary>
    public class BLTable<T>
    {
        private static string Table
        {
            // This drops the first three characters, so Md_proInfo becomes proInfo.
            get { return typeof(T).Name.Substring(3); }
        }

        private static List<FieldInfo> SetFields(T md)
        {
            // GetFields returns only public fields; properties are ignored. A field left null is
            // skipped, so these methods cannot set a column to NULL.
            return typeof(T).GetFields().Where(f => f.GetValue(md) != null).ToList();
        }

        /// <summary>SELECT cellList FROM 表 strWhere；查询出错时返回 null</summary>
        public static DataTable getDtb(string tn, string strWhere, string cellList)
        {
            try
            {
                return clsDB.GetTable(tn, "SELECT " + cellList + " FROM " + Table + " " + strWhere);
            }
            catch
            {
                // Any error, a failed connection included, returns null, so callers must check for
                // null as well as for an empty table.
                return null;
            }
        }

        public static int Delete(string strWhere)
        {
            return clsDB.Execute("DELETE FROM " + Table + " " + strWhere);
        }

        public static int Insert(T md)
        {
            List<FieldInfo> fields = SetFields(md);
            // The same field order gives both the column names and the @p numbers, so each name
            // stays with its value. For example, proTitle and oneId give "(proTitle,oneId) VALUES
            // (@p0,@p1)".
            return clsDB.Execute("INSERT INTO " + Table + " (" + string.Join(",", fields.Select(f => f.Name))
                + ") VALUES (" + string.Join(",", fields.Select((f, i) => "@p" + i)) + ")",
                fields.Select(f => f.GetValue(md)).ToArray());
        }

        /// <summary>strWhere 为 "" 时更新所有行</summary>
        public static int Update(T md, string strWhere)
        {
            List<FieldInfo> fields = SetFields(md);
            return clsDB.Execute("UPDATE " + Table + " SET " + string.Join(",", fields.Select((f, i) => f.Name + "=@p" + i))
                + " " + strWhere, fields.Select(f => f.GetValue(md)).ToArray());
        }
    }

    public class BLMenuInfo : BLTable<Md_MenuInfo> { }

    public class BLproClass : BLTable<Md_proClass> { }

    public class BLproInfo : BLTable<Md_proInfo> { }

    public class BLwebBase : BLTable<Md_webBase> { }
}
