/*
 * Adds or edits one MenuInfo row and keeps a linked proClass row, and for show type 2 a proInfo
 * row, in step with it. Bind reads the query string: Id means edit, ParentID means add, and
 * neither sends the user back to the list. It stores the linked class id, the parent's class id
 * and the parent menu id in hidden fields. Those hidden fields carry that state across the
 * postback to btnSave_Click. btnSave_Click builds the menu model, calls InsertProClass or
 * updateProClass first so a new class id can be stored on the menu, and then inserts or updates
 * the menu row. showTemp and DropshowType_SelectedIndexChanged keep the field and template rows
 * and the allowed show types consistent with the selection.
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

public partial class Admin_Pub_Pub_Tree_Edit : conn
{
    clsCookie cookie = new clsCookie();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!UserRight("pub/menuinfo.aspx"))
        {
            // Response.Redirect with a single argument ends the request, so users without the
            // right never reach the binding code.
            Response.Redirect("../FrameMain.aspx?Err=2");
        }

        if (!IsPostBack)
        {
            // The drop-down must be filled before Bind, because Bind selects the stored showType
            // among these items.
            clsDropList.DropBaseTable(DropshowType, "01");

            BindUrl();
            Bind();
            // Runs after Bind so the panels follow the checkbox values just loaded from the
            // record.
            if (chkIsAdmin.Checked)
            {
                divUpdatePurview.Style["display"] = "block";
            }
            if (chkIsUser.Checked)
            {
                divMemberMenu.Style["display"] = "block";
            }
            // Called after Bind so the visible rows match the loaded showType rather than the
            // drop-down's default.
            showTemp();
        }
    }
    private void BindUrl()
    {

        hy_add.NavigateUrl = "Menu_Edit.aspx?ParentID=0";
        hy_list.NavigateUrl = "MenuInfo.aspx";
    }
    private void Bind()
    {
        
         

        string Str_QuId = Request.QueryString["Id"];
        //修改
        if (Str_QuId != null && Str_QuId != "")
        {
            int QuId;
            //是否是有效数字
            try
            {
                // Convert.ToInt32 throws on non-numeric or out-of-range text, and 0 is rejected as
                // well. Both cases redirect to the list.
                QuId = Convert.ToInt32(Str_QuId);
                if (QuId == 0)
                {
                    clsJavaScript.ShowAndRedirect("参数错误;转至列表!", "MenuInfo.aspx");
                    return;
                }
            }
            catch
            {
                clsJavaScript.ShowAndRedirect("参数错误;转至列表!", "MenuInfo.aspx");
                return;
            }

            // Self-join: b is the parent row (a.BackId = b.Uid). The left join still returns
            // top-level rows, whose BackName and proBackId come back empty.
            string strWhere = " as a left join MenuInfo as b on a.BackId = b.Uid WHERE a.Uid=" + Str_QuId;
            string CellList = "a.UId,a.MenuName,a.MenuUrl,a.Sort,a.BackId,a.IsAdmin,a.IsUser,a.IsLock,a.IsShow,a.DisUrl,a.showType,b.MenuName as BackName,a.BackId as ParentID,a.proId,a.Ispro,b.proId as proBackId";
            DataTable dtb = BLMenuInfo.getDtb("EditTn", strWhere, CellList);
            if (dtb == null)
            {
                return;
            }
            if (dtb.Rows.Count > 0)
            {
                
                hidproId.Value = dtb.Rows[0]["proId"].ToString();
                // An empty parent class id is stored as "0", so the later Convert.ToInt32 calls in
                // InsertProClass and updateProClass always get a number.
                hidproBackId.Value = dtb.Rows[0]["proBackId"].ToString();
                if (hidproBackId.Value == "")
                {
                    hidproBackId.Value = "0";
                }

                string ShowSelect = dtb.Rows[0]["IsShow"].ToString();
                // Bit columns convert to the strings "True" or "False", so any other value leaves
                // the box unchecked.
                if (ShowSelect == "True")
                {
                    chkIsShow.Checked = true;
                }
                else
                {
                    chkIsShow.Checked = false;
                }

                string IsAdmin = dtb.Rows[0]["IsAdmin"].ToString();
                if (IsAdmin == "True")
                {
                    chkIsAdmin.Checked = true;
                }
                else
                {
                    chkIsAdmin.Checked = false;
                }

                string IsLock = dtb.Rows[0]["IsLock"].ToString();
                if (IsLock == "True")
                {
                    chkIsLock.Checked = true;
                }
                else
                {
                    chkIsLock.Checked = false;
                }

                string IsUser = dtb.Rows[0]["IsUser"].ToString();
                if (IsUser == "True")
                {
                    chkIsUser.Checked = true;
                }
                else
                {
                    chkIsUser.Checked = false;
                }

                txtDisUrl.Text=dtb.Rows[0]["DisUrl"].ToString();
                txtMenuName.Text = dtb.Rows[0]["MenuName"].ToString();
                txtMenuUrl.Text = dtb.Rows[0]["MenuUrl"].ToString();
                txtSort.Text = dtb.Rows[0]["Sort"].ToString();
                // Selects the item whose value equals showType; if none matches, every item is
                // deselected.
                for (int i = 0; i < DropshowType.Items.Count; i++)
                {
                    if (DropshowType.Items[i].Value == dtb.Rows[0]["showType"].ToString())
                    {
                        DropshowType.Items[i].Selected = true;
                    }
                    else
                    {
                        DropshowType.Items[i].Selected = false;
                    }
                }

                // Show types 2, 3 and 5 are the ones that own a proClass row; its FieldName and
                // tempName are read by position, columns 0 and 1.
                if (DropshowType.SelectedValue == "3" || DropshowType.SelectedValue == "5" || DropshowType.SelectedValue == "2")
                {
                    string strWhereP = "WHERE Uid=" + hidproId.Value;

                    DataTable dtbp = BLproClass.getDtb("getTn", strWhereP, "FieldName,tempName");
                    if (dtbp != null && dtbp.Rows.Count > 0)
                    {
                        txtFieldName.Text = dtbp.Rows[0][0].ToString();
                        txtTempName.Text = dtbp.Rows[0][1].ToString();
                    }
                }

                string ParentID = dtb.Rows[0]["BackId"].ToString();//取得父ID
                // BackId "0" marks a top-level menu; hidParentID keeps the value that
                // btnSave_Click later writes as BackId.
                if (ParentID == "0")
                {
                    LitMenuName.Text = "系统菜单";
                    hidParentID.Value = "0";
                }
                else
                {
                    LitMenuName.Text = dtb.Rows[0]["BackName"].ToString();
                    hidParentID.Value = dtb.Rows[0]["ParentID"].ToString();
                }


            }
            else
            {
                clsJavaScript.ShowAndRedirect("参数错误;转至列表!", "MenuInfo.aspx");

            }
            // Edit mode always ends here, so the add-mode code below runs only without an Id.
            return;

        }
        string ParentId = Request.QueryString["ParentID"];
        //添加
        if (ParentId != null && ParentId != "")
        {
            // Adding a top-level item needs no parent lookup, and its class has no parent either,
            // so hidproBackId is "0".
            if (ParentId == "0")
            {
                LitMenuName.Text = "系统菜单";
                hidParentID.Value = "0";//父ID
                hidproBackId.Value = "0";
                return;
            }

            try
            {
                // Parsed only as a check; the result is discarded and the original string is used
                // in the query below.
                Convert.ToInt32(ParentId);
            }
            catch
            {
                clsJavaScript.ShowAndRedirect("参数错误;转至列表!", "MenuInfo.aspx");
                return;
            }
            // The parent's proId becomes hidproBackId, so a class created on save is placed under
            // the parent's class.
            DataTable dtb = BLMenuInfo.getDtb("InsertTn", "WHERE Uid=" + ParentId, "MenuName,proId");
            if (dtb.Rows.Count > 0)
            {
                LitMenuName.Text = dtb.Rows[0]["MenuName"].ToString();
                hidParentID.Value = ParentId;//父ID
                hidproBackId.Value = dtb.Rows[0]["proId"].ToString();
                if (hidproBackId.Value == "")
                {
                    hidproBackId.Value = "0";
                }
            }
            else
            {
                clsJavaScript.ShowAndRedirect("参数错误;转至列表!", "MenuInfo.aspx");
                return;
            }
        }
        else
        {
            clsJavaScript.ShowAndRedirect("非法操作，转至列表!", "MenuInfo.aspx");
        }
    }
    protected void DropshowType_SelectedIndexChanged(object sender, EventArgs e)
    {

        // Only child items are checked: a parent whose IsPro is not "True" may not have a child of
        // type 2, 3 or 5, and the choice is reset to the first item. IsPro is what btnSave_Click
        // stores for those types.
        if (hidParentID.Value != "0")
        {
            int parentId;
            if (!int.TryParse(hidParentID.Value, out parentId))
            {
                // A non-numeric hidden parent id returns without calling showTemp, so the rows
                // keep their previous visibility.
                return;
            }
            string strWhereP = " WHERE Uid=" + parentId;

            DataTable dtbp = BLMenuInfo.getDtb("getIsproTn", strWhereP, "IsPro");
            if (dtbp == null)
            {
                return;
            }
            if (dtbp.Rows.Count > 0)
            {
                string ss = dtbp.Rows[0][0].ToString();
                if (ss != "True")
                {
                    if (DropshowType.SelectedValue == "2" || DropshowType.SelectedValue == "3" || DropshowType.SelectedValue == "5")
                    {
                        clsJavaScript.Show("上级类别不是资讯或者招聘时，本类别也不能为资讯或者招聘;\\n如需要修改，请将上级类别先设为资讯或者招聘;");
                        DropshowType.SelectedIndex = 0;
                        return;
                    }
                }
            }
        }
        showTemp();
    }

    protected void showTemp()
    {
        // Types 3 and 5 show both rows, type 2 shows only the field row, and any other type hides
        // both; InsertProClass and updateProClass copy the same fields.
        if (DropshowType.SelectedValue == "3" || DropshowType.SelectedValue == "5")
        {
            trFieldName.Visible = true;
            trTempName.Visible = true;
        }
        else if (DropshowType.SelectedValue == "2")
        {
            trFieldName.Visible = true;
            trTempName.Visible = false;
        }
        else
        {
            trFieldName.Visible = false;
            trTempName.Visible = false;
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        Md_MenuInfo md_MenuInfo = new Md_MenuInfo();
        md_MenuInfo.IsAdmin = chkIsAdmin.Checked;
        md_MenuInfo.IsLock = chkIsLock.Checked;
        md_MenuInfo.IsShow = chkIsShow.Checked;
        md_MenuInfo.IsUser = chkIsUser.Checked;
        md_MenuInfo.MenuName = clsCommon.FilterHTML(txtMenuName.Text);
        md_MenuInfo.MenuUrl = clsCommon.FilterHTML(txtMenuUrl.Text);
        // Sort must parse as an int here; Convert.ToInt32 throws otherwise.
        md_MenuInfo.Sort = Convert.ToInt32(txtSort.Text);
        md_MenuInfo.showType = DropshowType.SelectedValue;
        md_MenuInfo.BackId = Convert.ToInt32(hidParentID.Value);
        bool IsPros = false;
        // IsPro is true exactly for the types that own a proClass row, which is the flag
        // DropshowType_SelectedIndexChanged checks on parents.
        if (DropshowType.SelectedValue == "3" || DropshowType.SelectedValue=="5" || DropshowType.SelectedValue=="2")
        {
            IsPros = true;
        }
        md_MenuInfo.IsPro = IsPros;

        // The same Id query value that Bind used decides between update and insert.
        string Str_homeId = Request.QueryString["Id"];
        //修改
        if (Str_homeId != null && Str_homeId != "")
        {
            int homeId;
            if (!int.TryParse(Str_homeId, out homeId))
            {
                return;
            }
            // Every show type except 1 and 4 gets a linked proClass row.
            if (DropshowType.SelectedValue!="4" && DropshowType.SelectedValue!="1")
            {
                //对产品的操作------
                string proId;
                // With no stored class id, a new class is inserted and its id is put on the menu
                // model. Otherwise the stored row is updated if it still exists, or re-inserted if
                // it is gone.
                if (hidproId.Value == "")
                {
                    proId=InsertProClass(DropshowType.SelectedValue);
                    md_MenuInfo.proId = Convert.ToInt32(proId);
                }
                else
                {
                    DataTable dtbp = BLproClass.getDtb("getUPdatetn", " where Uid=" + Convert.ToInt32(hidproId.Value), "Uid");
                    if (dtbp == null)
                    {
                        // A failed lookup returns before the menu row is updated.
                        return ;
                    }
                    if (dtbp.Rows.Count > 0)
                    {
                        proId = dtbp.Rows[0][0].ToString();
                        updateProClass(DropshowType.SelectedValue, dtbp.Rows[0][0].ToString());
                    }
                    else
                    {
                        proId = InsertProClass(DropshowType.SelectedValue);
                        md_MenuInfo.proId = Convert.ToInt32(proId);
                    }
                }
                // Type 2 also keeps a single proInfo row keyed to the class id.
                if (DropshowType.SelectedValue == "2")
                {
                    insertProInfo(proId);
                }
            }
            
            //原操作
            BLMenuInfo.Update(md_MenuInfo, " WHERE Uid=" + homeId);
            // Reloads the edit page for the same Id so the saved values are shown again.
            clsJavaScript.ShowAndRedirect("编辑成功!", "Menu_Edit.aspx?Id=" + Str_homeId);

        }
        else//添加
        {
            //对产品的操作------
            if (DropshowType.SelectedValue != "4" && DropshowType.SelectedValue != "1")
            {
                // The class is inserted before the menu so its new id can be saved on the menu
                // row.
                string proId = InsertProClass(DropshowType.SelectedValue);
                md_MenuInfo.proId = Convert.ToInt32(proId);
                if (DropshowType.SelectedValue == "2")
                {
                    insertProInfo(proId);
                }
            }
           
            //原操作
            BLMenuInfo.Insert(md_MenuInfo);

        string parentID = Request.QueryString["ParentID"];
        // Returns to the add form under the same parent; the ParentID value is passed on as
        // received.
        clsJavaScript.ShowAndRedirect("添加成功!", "Menu_Edit.aspx?ParentID=" + parentID);
        }
    }

    /// <summary>
    /// 插入单个行业信息
    /// </summary>
    /// <param name="oneId"></param>
    protected void insertProInfo(string oneId)
    {
        // The class id arrives as a string; the title repeats the menu name.
        Md_proInfo md_pro = new Md_proInfo();
        md_pro.oneId = Convert.ToInt32(oneId);
        md_pro.proTitle = clsCommon.FilterHTML(txtMenuName.Text);
        md_pro.IsPro = false;
        //检察是否已经有行业
        string strWhereP = " WHERE oneId=" + oneId;
        // Upsert by oneId: if rows with this oneId exist they are all updated by the same WHERE;
        // otherwise one row is inserted. A null lookup writes nothing.
        DataTable dtbp = BLproInfo.getDtb("getDanTn", strWhereP, "Uid");
        if (dtbp == null)
        {
            return;
        }
        if (dtbp.Rows.Count > 0)
        {
            BLproInfo.Update(md_pro, strWhereP);
        }
        else
        {
            BLproInfo.Insert(md_pro);
        }
    
    }
    /// <summary>
    /// 更新产品行业或者资讯跟明细
    /// </summary>
    /// <param name="strshowType"></param>
    /// <param name="strProId"></param>
    protected void updateProClass(string strshowType, string strProId)
    {
        // Rebuilds every class field from the form; only the row matching strProId is changed.
        Md_proClass md_proClass = new Md_proClass();
        md_proClass.IsPros = false;
        md_proClass.BackId = Convert.ToInt32(hidproBackId.Value);
        md_proClass.oneTitle = clsCommon.FilterHTML(txtMenuName.Text);
        md_proClass.showType = strshowType;
        // Backs is the comma-wrapped list of ancestor class ids: the parent's Backs plus the
        // parent id. For example, parent 7 with Backs ",3," gives ",3,7,", and parent 7 with empty
        // Backs gives ",7,". A top-level class ("0") leaves Backs unset.
        if (hidproBackId.Value != "0")
        {
            DataTable dtbp = BLproClass.getDtb("getBacks", " WHERE Uid=" + hidproBackId.Value, "Backs");
            if (dtbp == null)
            {
                // A null lookup returns without updating the class.
                return;
            }
            if (dtbp.Rows.Count > 0)
            {
                string a = dtbp.Rows[0][0].ToString();
                if (a=="")
                {
                    md_proClass.Backs = "," + hidproBackId.Value + ",";
                }
                else
                {
                    md_proClass.Backs = a + hidproBackId.Value + ",";
                }
            }
        }

        // An empty sort box is stored as 0 here, while btnSave_Click parses the same box with no
        // default.
        if (txtSort.Text == "")
        {
            md_proClass.sort = 0;
        }
        else
        {
            md_proClass.sort = Convert.ToInt32(txtSort.Text);
        }

        // These checks read DropshowType directly; both callers pass its SelectedValue as
        // strshowType, so the two agree.
        if (DropshowType.SelectedValue=="3" || DropshowType.SelectedValue=="5")
        {
            md_proClass.tempName = txtTempName.Text;
            md_proClass.FieldName = txtFieldName.Text;
        }
        if (DropshowType.SelectedValue == "2")
        {
            md_proClass.FieldName = txtFieldName.Text;
        }
        string strWhere = " WHERE Uid=" + strProId;

        BLproClass.Update(md_proClass, strWhere);
    }
    /// <summary>
    /// 插入产品行业
    /// </summary>
    /// <param name="strshowType"></param>
    /// <returns>行业ID</returns>
    protected string InsertProClass(string strshowType)
    {
        // Returned when the id cannot be read back after the insert.
        string Id = "1";

        Md_proClass md_proClass = new Md_proClass();
        md_proClass.IsPros = false;
        md_proClass.BackId = Convert.ToInt32(hidproBackId.Value);
        md_proClass.oneTitle = clsCommon.FilterHTML(txtMenuName.Text);
        md_proClass.showType = strshowType ;
        if (hidproBackId.Value != "0")
        {
            DataTable dtbBacks = BLproClass.getDtb("getBacks", " WHERE Uid=" + hidproBackId.Value, "Backs");
            // Unlike updateProClass, a null lookup here only skips Backs and the insert still
            // happens.
            if (dtbBacks != null && dtbBacks.Rows.Count > 0)
            {
                string a = dtbBacks.Rows[0][0].ToString();
                if (a == "")
                {
                    md_proClass.Backs = "," + hidproBackId.Value + ",";
                }
                else
                {
                    md_proClass.Backs = a + hidproBackId.Value + ",";
                }
            }
        }

        if (txtSort.Text == "")
        {
            md_proClass.sort = 0;
        }
        else
        {
            md_proClass.sort = Convert.ToInt32(txtSort.Text);
        }

        if (DropshowType.SelectedValue == "3" || DropshowType.SelectedValue == "5")
        {
            md_proClass.tempName = txtTempName.Text;
            md_proClass.FieldName = txtFieldName.Text;
        }
        if (DropshowType.SelectedValue == "2")
        {
            md_proClass.FieldName = txtFieldName.Text;
        }
        
        BLproClass.Insert(md_proClass);

        // Reads back the id as the largest Uid in the table right after the insert.
        DataTable dtbp = BLproClass.getDtb("getTop1UidTn", " ORDER BY Uid desc ", "top 1 Uid");
        if (dtbp == null)
        {
            return Id;
        }
        if (dtbp.Rows.Count > 0)
        {
            Id = dtbp.Rows[0][0].ToString();
        }
        return Id;
    }

}
