/*
 * An admin page that lists system log entries in pages through FenYe. It can filter by scope (the
 * current user's own entries, or entries joined to UserInfo and split by HeadFlag), by log type,
 * and by text and date search, and it deletes checked rows. Page_Load checks the right and builds
 * the list. ShowList assembles the table, WHERE clause and columns for FenYe, and the search
 * button passes extra conditions into it. The remaining buttons work on the checkboxes in
 * DataGrid1's rows.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using SengGuipin;



public partial class admin_Pub_logsList : conn
{
    clsCookie cookie = new clsCookie();
    protected void Page_Load(object sender, EventArgs e)
    {

        // The right key is the lower-cased raw URL without "/admin/" and with its query string
        // kept. For example, "/admin/pub/logsList.aspx?Type=1" gives "pub/logslist.aspx?type=1".
        if (!UserRight(Request.RawUrl.ToLower().Replace("/admin/", "")))
            Response.Redirect("../FrameMain.aspx?Err=2");

        if (!IsPostBack)
        {
            ShowList("");
            // Type "0" hides the search area. Type "1" selects item 1 of DropHeadFlag, and any
            // other value selects item 2.
            if (strType == "0")
            {
                proSeach.Visible = false;
                hr1.Visible = false;
            }
            else if (strType == "1")
                DropHeadFlag.Items[1].Selected = true;
            else
                DropHeadFlag.Items[2].Selected = true;
            // The select and delete toolbar stays visible only when LoginMemuRight in the cookie
            // session is exactly "*".
            if (cookie.CkeSession["LoginMemuRight"] != "*")
            {
                divTool.Visible = false;
                hr2.Visible = false;
            }
        }

    }

    /// <summary>
    /// A missing or empty value becomes "0", and other values are returned unchanged. Anything
    /// besides "0" and "1" therefore acts as the third scope.
    /// </summary>
    protected string strType
    {
        get
        {
            string back = Request.QueryString["Type"];
            if (back == "" || back == null)
                back = "0";

            return back;
        }
    }

    protected string strLogtype
    {
        get
        {
            string back = Request.QueryString["Logtype"];
            if (back == "" || back == null)
                back = "0";

            return back;
        }
    }

    //获取日志列表
    private void ShowList(string strWhere)
    {
        FenYe.CkeFrist = "logsList_" + strType;
        FenYe.GridName = "DataGrid1";
        FenYe.MasterName = "contentplaceholder1";
        FenYe.IsMaster = 1;
        string TableName = "System_Log as a";
        string Where = " WHERE 1=1 ";		//条件
        // Scope 0 limits rows to the session's LoginUid. Scope 1 keeps users whose HeadFlag is
        // non-empty and has no 'A', and the third scope keeps HeadFlag values that contain 'A'.
        if (strType == "0")
            Where += " AND UserId=" + this.Session["LoginUid"].ToString();
        else if (strType == "1")
        {
            TableName += " left join ( select Uid,HeadFlag,UserName from UserInfo) as b on a.UserId=b.Uid ";
            Where += " AND charIndex('A',b.HeadFlag)=0 and HeadFlag<>''"; ;
        }
        else {
            TableName += " left join ( select Uid,HeadFlag,UserName from UserInfo) as b on a.UserId=b.Uid ";
            Where += " AND charIndex('A',b.HeadFlag)>0";
        }
        // Logtype "0" selects LogType 0. Any other value selects LogType 1.
        if (strLogtype == "0")
            Where += " and LogType=0";
        else
            Where += " and LogType=1";
        // Search fragments start with "and" so they chain onto the base clause. The ordering is
        // added only to FenYe.Where, so the count query gets just the filter.
        Where += strWhere;
        FenYe.Where = Where + " order by a.Uid desc";
        FenYe.Count = clsCommon.CountTable("showprosTn", TableName, Where, "a.Uid");
        FenYe.TableName = TableName;

        // The column list turns Logtype into a display label: 0 gives the operation-log label, and
        // everything else gives the error-log label.
        string ArrFile = "UserId,case Logtype when '0' then '操作日志' else '错误日志' end as Logtype,a.UserName,LogFileName,LogContent,LogTime,a.Uid";
        FenYe.PageCount = 20;		//返回记录数
        FenYe.ArrFile = ArrFile;
        FenYe.Type = 3;
        FenYe.dataBind();
    }
    protected void DropHeadFlag_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing scope redirects with the new Type and the current Logtype, so the page rebuilds
        // from the query string.
        Response.Redirect("logsList.aspx?Type=" + DropHeadFlag.SelectedValue + "&Logtype=" + strLogtype);
    }
    protected void DataGrid1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
    protected void butSeach_Click(object sender, EventArgs e)
    {
        string Where = "";
        // Single quotes are doubled before the text goes into the LIKE patterns.
        string key = txtSeach.Text.Replace("'", "''");
        if (txtSeach.Text.Trim() != "")
            Where += "and (LogContent LIKE '%" + key + "%' or a.UserName LIKE '%" + key + "%') ";
        if (startdate.Value.Trim() != "")
            Where += "and LogTime>='" + startdate.Value.Replace("'", "''") + "'";
        // The end date is moved forward one day so entries logged during the chosen end day are
        // included. Text that cannot be parsed makes Convert.ToDateTime throw.
        if (enddate.Value.Trim() != "")
            Where += "and LogTime<='" + Convert.ToDateTime(enddate.Value).AddDays(1).ToString() + "'";
        ShowList(Where);
    }

    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        // When nothing is checked, cloose shows an alert and the delete stops.
        if (!cloose())
            return;
        for (int i = 0; i < DataGrid1.Items.Count; i++)
        {
            CheckBox cb = (CheckBox)DataGrid1.Items[i].FindControl("ChkSelect");
            if (cb.Checked)
                clsDB.Execute("DELETE FROM System_Log WHERE Uid=@p0", DataGrid1.DataKeys[i]);
        }
        ShowList("");
    }
    /// <summary>
    /// 判断是否有选择
    /// </summary>
    /// <returns></returns>
    protected bool cloose()
    {
        // Scans every row instead of stopping at the first checked box. The result is the same
        // either way: true if any box is checked.
        bool back = false;
        for (int i = 0; i < DataGrid1.Items.Count; i++)
        {
            CheckBox cb = (CheckBox)DataGrid1.Items[i].FindControl("ChkSelect");
            if (cb.Checked)
                back = true;
        }
        if (!back)
            clsJavaScript.Show("请选择需要操作的项！");
        return back;
    }

    protected void BtnAll_Click(object sender, EventArgs e)
    {

        for (int i = 0; i < DataGrid1.Items.Count; i++)
        {
            CheckBox cb = (CheckBox)DataGrid1.Items[i].FindControl("ChkSelect");
            cb.Checked = true;
        }
    }
    protected void btnInverse_Click(object sender, EventArgs e)
    {
        for (int i = 0; i < DataGrid1.Items.Count; i++)
        {
            CheckBox cb = (CheckBox)DataGrid1.Items[i].FindControl("ChkSelect");
            // Flips each checkbox, so checked rows become unchecked and the others become checked.
            if (cb.Checked)
                cb.Checked = false;
            else
                cb.Checked = true;
        }
    }
}
