/*
 * Lists only the files directly in a folder into a DataTable with columns Name, Size in bytes and
 * last-write Time.
 */
using System;
using System.Data;
using System.IO;

namespace SengGuipin
{
    public class clsFileOperations
    {
        /// <summary>文件夹中的文件（Name、Size、Time），按名称倒序；文件夹不存在时为空表（子文件夹不列出）</summary>
        public static DataTable ShowFolder(string path, bool withFolders)
        {
            DataTable dtb = new DataTable("Folder");
            dtb.Columns.Add("Name");
            dtb.Columns.Add("Size", typeof(long));
            dtb.Columns.Add("Time", typeof(DateTime));
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                foreach (FileInfo f in dir.GetFiles())
                    dtb.Rows.Add(f.Name, f.Length, f.LastWriteTime);
            }
            // The sort applies only to DefaultView. The rows themselves keep the GetFiles order,
            // so the view must be bound to get names in descending order.
            dtb.DefaultView.Sort = "Name DESC";
            return dtb;
        }
    }
}
