/*
 * Lists the backup files in the ~/admin/pub/db/ folder in DataGrid1 and lets an administrator back
 * up, restore or delete database backups there. Backing up writes into that folder and reloads the
 * page. Restore and delete rebuild each file path by appending the checked row's
 * DataGrid1.DataKeys value to the same folder path, so the grid's keys act as file names relative
 * to it. Select-all and invert only change the ChkSelect checkboxes that the other buttons later
 * read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SengGuipin;

public partial class admin_Pub_DataTableTool : conn
{
    clsCookie cookie = new clsCookie();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            // The confirm prompts are attached only on the first request, before the grid is first
            // filled.
            clsJavaScript.ShowConfirm(this.BtnInsert, "您确认要备份数据库？");
            clsJavaScript.ShowConfirm(this.BtnEdit, "您确认要还原数据库\\n还原后数据将倒档");
            clsJavaScript.ShowConfirm(this.BtnDelete, "您确认删除以前备份好的数据库？");

            showList();
        }
    }

    protected void showList()
    {
        string Path = Server.MapPath("~/admin/pub/db/");
        // Whatever key ShowFolder's table gives DataGrid1 is later appended to this same Path, so
        // it has to be a bare file name inside this folder.
        DataTable dtb = clsFileOperations.ShowFolder(Path, false);
        DataGrid1.DataSource = dtb;
        DataGrid1.DataBind();
    }
    protected void BtnAll_Click(object sender, EventArgs e)
    {
        int j = 0;
        // Every row's template must contain a CheckBox named ChkSelect; the cast is not
        // null-checked.
        for (j = 0; j < DataGrid1.Items.Count; j++)
        {
            CheckBox objCheckBox = (CheckBox)DataGrid1.Items[j].FindControl("ChkSelect");          
            objCheckBox.Checked=true;
        }
    }
    /// <summary>
    /// Flips each row's checkbox, so a grid with rows 1 and 3 checked ends with only row 2 checked.
    /// </summary>
    protected void btnInverse_Click(object sender, EventArgs e)
    {
        int j = 0;
        for (j = 0; j < DataGrid1.Items.Count; j++)
        {
            CheckBox objCheckBox = (CheckBox)DataGrid1.Items[j].FindControl("ChkSelect");
            if (objCheckBox.Checked)
            {
                objCheckBox.Checked = false;
            }
            else
            {
                objCheckBox.Checked = true;
            }
            
        }
    }
    protected void BtnInsert_Click(object sender, EventArgs e)
    {
        string Path = Server.MapPath("~/admin/pub/db/");
        // A failed backup shows the exception message and keeps the current page; only a
        // successful backup reaches the redirect that reloads the list.
        try
        {
            BackUpData("mttShop", Path);
        }
        catch (Exception t)
        {
            clsJavaScript.Show(t.Message);
            return;
        }

        Response.Redirect("DataTableTool.aspx");
    }
    protected void BtnEdit_Click(object sender, EventArgs e)
    {
        // Only the first checked row is restored, because the loop returns right after it; with
        // rows 2 and 4 checked, only row 2's file is used.
        for (int j = 0; j < DataGrid1.Items.Count; j++)
        {
            CheckBox objCheckBox = (CheckBox)DataGrid1.Items[j].FindControl("ChkSelect");
            if (objCheckBox.Checked)
            {
                try
                {
                    RestoreData("mttShop", Server.MapPath("~/admin/pub/db/") + DataGrid1.DataKeys[j]);
                }
                catch (Exception t)
                {
                    clsJavaScript.Show(t.Message);
                    return;
                }
                clsJavaScript.Show("还原成功！");
                showList();
                return;
            }
        }
        // Reached only when no row is checked.
        clsJavaScript.Show("请选择需要还原的备份！");
    }
    protected void BtnDelete_Click(object sender, EventArgs e)
    {
        // Every checked row's file is deleted, with no exception handling, so a failing delete
        // stops the loop before the list is refreshed.
        for (int j = 0; j < DataGrid1.Items.Count; j++)
        {
            CheckBox objCheckBox = (CheckBox)DataGrid1.Items[j].FindControl("ChkSelect");
            if (objCheckBox.Checked)
            {
                System.IO.File.Delete(Server.MapPath("~/admin/pub/db/") + DataGrid1.DataKeys[j]);
            }
        }
        showList();
    }
    protected void DataGrid1_SelectedIndexChanged(object sender, EventArgs e)
    {
        
    }
}
