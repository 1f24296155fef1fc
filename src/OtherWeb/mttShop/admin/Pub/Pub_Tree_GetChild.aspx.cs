/*
 * Lists the child menu items of one tree node, the MenuInfo rows whose BackId equals the
 * ParentCard query value, ordered by Sort, in GridView2. GridView2_RowDataBound gives each row
 * add, edit and delete links and an expand handler on its image, with a per-row child panel.
 * Selecting a row acts as delete: it refuses locked items and items that still have children, then
 * deletes the menu row and its linked proClass row.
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
using mttShopBL;

public partial class Admin_Pub_Pub_Tree_GetChild : conn
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            PageDataBind();
            // The form id carries the encoded parent id; for example, ParentCard=12 gives
            // "form2_12".
            form1.ID = "form2_" + Server.HtmlEncode(Request.QueryString["ParentCard"]);
        }

    }
    protected void PageDataBind()
    {
        string p = Request.QueryString["ParentCard"];
        int parentCard;
        // A missing or non-numeric ParentCard leaves the grid unbound and empty.
        if (!int.TryParse(p, out parentCard))
        {
            return;
        }
        string strWhere = "WHERE BackId=" + parentCard + " ORDER BY Sort";

        DataTable dtb = BLMenuInfo.getDtb("ChildMenuTn", strWhere, "Uid,MenuName");
        GridView2.DataSource = dtb;
        GridView2.DataBind();
    }
    protected void GridView2_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Selecting a row is the delete action; the item's Uid is read from the row's LitUid
        // literal.
        Literal LitUid = (Literal)GridView2.Rows[GridView2.SelectedIndex].FindControl("LitUid");
        string strWhere = "WHERE Uid=" + LitUid.Text;
        DataTable dtb;
        dtb = BLMenuInfo.getDtb("DeleteTn", strWhere, "IsLock,proId");
        if (dtb == null)
        {
            return;
        }
        string proId = "";
        // If the item no longer exists, proId stays empty and the checks continue.
        if (dtb.Rows.Count > 0)
        {
            proId = dtb.Rows[0][1].ToString();
            if (dtb.Rows[0][0].ToString() == "True")
            {
                clsJavaScript.Show("该分类已经被锁定；\\n\\n如需要删除请先解锁!");
                return;
            }
        }
        // Any row whose BackId is this Uid blocks the delete.
        strWhere = "WHERE BackId=" + LitUid.Text;
        dtb = BLMenuInfo.getDtb("DeleteTn", strWhere, "Uid");
        if (dtb == null)
        {
            return;
        }
        if (dtb.Rows.Count > 0)
        {
            clsJavaScript.Show("该分类有下级分类，请先将下级分类移至其\\n\\n它分类或者删除其下级分类，然后再删除!");
            return;
        }
        strWhere = " WHERE Uid=" + LitUid.Text;
        // The menu row is deleted first, and its linked class only when proId is non-empty.
        BLMenuInfo.Delete(strWhere);
        if (proId != "")
        {
            strWhere = "WHERE Uid=" + proId;
            BLproClass.Delete(strWhere);
        }

        clsJavaScript.ShowAndRedirect("删除成功！", "MenuInfo.aspx");
    }
    protected void GridView2_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Literal LitUid = (Literal)e.Row.FindControl("LitUid");//行的栏目Uid             

            Panel pp2 = (Panel)e.Row.FindControl("Panel2");
            //控制鼠标移上去的样式
            pp2.Attributes.Add("onmouseover", "javascript:this.className='mtlitem disitem rowOver';");
            pp2.Attributes.Add("onmouseout", "javascript:this.className='mtlitem disitem';");


            HyperLink hy_add = (HyperLink)e.Row.FindControl("hy_add"); ;
            // Add creates a child under this row, and edit opens this row; both go to
            // Menu_Edit.aspx.
            hy_add.NavigateUrl = "Menu_Edit.aspx?ParentID=" + LitUid.Text;

            HyperLink hy_edit = (HyperLink)e.Row.FindControl("hy_edit"); ;
            hy_edit.NavigateUrl = "Menu_Edit.aspx?id=" + LitUid.Text;

            LinkButton hy_delete = (LinkButton)e.Row.FindControl("hy_delete");
            clsJavaScript.ShowConfirm(hy_delete, "确定要删除该分类吗？");

            //连接的ID
            string Pid = LitUid.Text;//栏目ID       
            //得到行的Image准备添加属性
            Image iBtn = (Image)e.Row.FindControl("Image1");
            //得到子节点的Panel
            Panel pChild = (Panel)e.Row.FindControl("ChlidPanel");
            // Renaming the panel with the row's Uid gives each row a distinct ClientID, which is
            // passed to ShowAndHide along with the Uid.
            pChild.ID = "ChlidPanel" + Pid;
            //添加调用参数
            iBtn.Attributes.Add("onclick", "ShowAndHide('" + pChild.ClientID + "','" + Pid + "','" + LitUid.Text + "');");

        }
    }
}
