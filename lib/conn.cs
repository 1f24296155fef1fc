/*
 * Base page for the admin pages; Admin_FrameMain derives from it. The rights check reads the
 * comma-separated MenuRight saved at login through clsCookie. The upload helpers check the
 * extension and then save the file. addLogs records the Session user. Backup and restore run
 * MariaDB client programs with login details taken from clsDB's connection string.
 */
using System;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using MySqlConnector;
using SengGuipin;

/// <summary>
/// 后台页面的基类：权限、配置、图片上传、日志、数据库备份与还原
/// </summary>
public class conn : System.Web.UI.Page
{
    /// <summary>当前用户能否打开 url：权限为 *，或 MenuUrl 为 url（不分大小写）的菜单在其权限中</summary>
    public bool UserRight(string url)
    {
        // Null means no login has set the rights in this Session.
        string right = new clsCookie().CkeSession["LoginMemuRight"];
        if (right == null)
            return false;
        if (right == "*")
            return true;
        // Several menus may share a URL. The user has the right if any one of their ids is in the
        // rights list.
        DataTable dtb = clsDB.GetTable("Right", "SELECT Uid FROM MenuInfo WHERE LOWER(MenuUrl)=@p0", url.ToLower());
        foreach (DataRow row in dtb.Rows)
        {
            // Commas around both sides match whole ids only. For rights "1,12", id 2 gives ",2,"
            // and does not match inside ",1,12,", but id 12 matches.
            if (("," + right + ",").Contains("," + row[0] + ","))
                return true;
        }
        return false;
    }

    /// <summary>web.config 中 appSettings 的值</summary>
    public string VarValue(string name)
    {
        return ConfigurationManager.AppSettings[name];
    }

    public bool ImgType(HttpPostedFile file)
    {
        // Only the last extension is checked, without regard to case: "a.JPG" passes and
        // "a.jpg.txt" fails.
        return Regex.IsMatch(Path.GetExtension(file.FileName), @"^\.(jpg|jpeg|gif|png|bmp)$", RegexOptions.IgnoreCase);
    }

    /// <summary>把上传的图片存为 path，返回 "ok" 或 "no" + 原因</summary>
    public string FileImg(string path, HttpPostedFile file)
    {
        if (!ImgType(file))
            return "no只能上传 jpg、gif、png、bmp 格式的图片";
        try
        {
            // Missing parent folders are created, and existing ones are left as they are.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            file.SaveAs(path);
            return "ok";
        }
        catch (Exception e)
        {
            return "no" + e.Message;
        }
    }

    /// <summary>把上传的图片存入 upload 文件夹，返回其站内路径（失败时为 null）</summary>
    public string FileImg(HttpPostedFile file)
    {
        // The name is a millisecond timestamp plus the lowercased extension. The returned path is
        // relative to the site root, and MapPath gets the "~/" added.
        string name = "upload/" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + Path.GetExtension(file.FileName).ToLower();
        return FileImg(Server.MapPath("~/" + name), file) == "ok" ? name : null;
    }

    /// <summary>为当前用户和页面写一条 System_Log（logType：0 操作日志，1 错误日志）</summary>
    public void addLogs(string content, int logType)
    {
        // The time is taken from NOW() on the database server, not from the web server clock.
        clsDB.Execute("INSERT INTO System_Log (UserId,UserName,LogType,LogFileName,LogContent,LogTime) VALUES (@p0,@p1,@p2,@p3,@p4,NOW())",
            Session["LoginUid"], new clsCookie().CkeSession["LoginUserName"], logType, Request.Path, content);
    }

    /// <summary>把数据库备份到 path 中以日期时间命名的新文件</summary>
    public void BackUpData(string dbName, string path)
    {
        Directory.CreateDirectory(path);
        string file = Path.Combine(path, DateTime.Now.ToString("yyyyMMddHHmmss") + ".sql");
        MariaDb("mariadb-dump", "--no-tablespaces --result-file=\"" + file + "\" " + dbName);
    }

    /// <summary>用备份文件还原数据库</summary>
    public void RestoreData(string dbName, string file)
    {
        // The client runs the backup file through its own source command.
        MariaDb("mariadb", dbName + " -e \"source " + file + "\"");
    }

    // 以连接字符串的服务器、用户和密码运行 MariaDB 的客户端程序
    private static void MariaDb(string program, string args)
    {
        MySqlConnectionStringBuilder cs = new MySqlConnectionStringBuilder(clsDB.ConnString);
        // The server, port, user and password options come before the program's own arguments.
        ProcessStartInfo info = new ProcessStartInfo(program, "--host=" + cs.Server + " --port=" + cs.Port
            + " --user=" + cs.UserID + " --password=" + cs.Password + " " + args);
        info.UseShellExecute = false;
        info.RedirectStandardError = true;
        using (Process p = Process.Start(info))
        {
            // Standard error is read to the end before WaitForExit, so the child process cannot
            // stall on a full pipe.
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new Exception(err.Trim().Replace("\n", "\\n").Replace("'", ""));
        }
    }
}
