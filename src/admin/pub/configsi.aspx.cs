/*
 * An admin page that loads the single row of site settings into form controls and saves edited
 * values back. On the first load it checks the user's right and points six tab links at the same
 * page with a type query value. It then hides the tabs and rows whose feature switch from VarValue
 * is not "true", fills the controls through Bind and opens the sub-panels of checked options.
 * Finally it shows only the tab row that matches type. The OK button uploads a posted watermark or
 * logo, copies filtered form values into a Md_webBase, passes it to BLwebBase.Update, logs the
 * change and redirects back to the same tab.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using mttShopBL;
using SengGuipin;

public partial class Admin_Configs : conn
{
    protected void Page_Load(object sender, EventArgs e)
    {

        // The right is checked against "pub/configs.aspx" rather than this page's own URL, and a
        // user without it is redirected with Err=2 before anything is bound.
        if (!UserRight("pub/configs.aspx"))
            Response.Redirect("../FrameMain.aspx?Err=2");

        if (!IsPostBack)
        {
            //标题区域
            titleUrl1.NavigateUrl = "Configs.aspx?type=1";
            titleUrl2.NavigateUrl = "Configs.aspx?type=2";
            titleUrl3.NavigateUrl = "Configs.aspx?type=3";
            titleUrl4.NavigateUrl = "Configs.aspx?type=4";
            titleUrl5.NavigateUrl = "Configs.aspx?type=5";
            titleUrl6.NavigateUrl = "Configs.aspx?type=6";
            // Each switch must equal the exact string "true". Any other value, including an empty
            // one, hides that feature's tab link and header row, and where one exists, its option
            // row.
            if (VarValue("webBase_webAnn") != "true")
            {
                titleUrl4.Visible = false;
                trTitle4.Visible = false;
            }
            if (VarValue("webBase_IsJifo") != "true")
            {
                trIsJifo.Visible = false;
                titleUrl5.Visible = false;
                trTitle5.Visible = false;
            }
            if (VarValue("webBase_IsMail") != "true")
            {
                titleUrl3.Visible = false;
                trIsMM.Visible = false;
                trTitle3.Visible = false;
            }
            if (VarValue("webBase_forgetPwdFiz") != "true")
            {
                titleUrl6.Visible = false;
                trTitle6.Visible = false;
            }
            if (VarValue("webBase_IsWate") != "true")
                trWateUrl.Visible = false;
            if (VarValue("webBase_IsCloseWeb") != "true")
                trIsCloseWeb.Visible = false;
            if (VarValue("webBase_TempName") != "true")
                trTempName.Visible = false;

            if (VarValue("webBase_IsQQ") != "true")
                trIsQQ.Visible = false;

            // Bind must run before the checks below, because they read the checkbox states that
            // Bind sets from the stored row.
            Bind();
            // These steps only reveal panels. When a box is cleared, its panel keeps the style set
            // in the markup.
            if (chkIsWate.Checked)
                divDisSty.Style["display"] = "inline";
            if (chkIsCloseWeb.Checked)
                divCloseInfo.Style["display"] = "inline";

            if (chkIsMM.Checked)
                divIsMM.Style["display"] = "inline";


            // The loop runs i from 1 to 6 to match the rows trTitle1 to trTitle6, looked up by
            // name inside the master page's ContentPlaceHolder1. If a row or the placeholder is
            // renamed, FindControl yields null and setting Visible throws.
            for (int i = 1; i < 7; i++)
            {
                HtmlGenericControl htd = (HtmlGenericControl)Master.FindControl("ContentPlaceHolder1").FindControl("trTitle" + i.ToString());
                // The comparison is between strings, which works because type is already
                // normalised. For example, "?type=03" becomes "3" and shows trTitle3.
                if (i.ToString() == type)
                    htd.Visible = true;
                else
                    htd.Visible = false;
            }

        }

    }

    /// <summary>
    /// Turns the type query value into a string from "1" to "6". A missing value converts to 0 and
    /// falls back to "1", and "9" is out of range, so it also becomes "1". Text such as "abc" makes
    /// Convert.ToInt32 throw, and the catch returns "1".
    /// </summary>
    protected string type
    {
        get
        {
            string back = Request.QueryString["type"];
            try
            {
                int num = Convert.ToInt32(back);
                if (num < 1 || num > 6)
                    num = 1;
                back = num.ToString();
            }
            catch
            {
                back = "1";
            }
            return back;

        }
    }


    /// <summary>
    /// Reads the Configs table through BLwebBase.getDtb and uses only its first row. A null table
    /// leaves every control at its markup default, and a table with no rows throws on Rows[0].
    /// </summary>
    private void Bind()
    {
        System.Data.DataTable dtb = BLwebBase.getDtb("Configs", "", "*");
        if (dtb != null)
        {
            // Title, mail footer, template name, free-freight value and mail port are URL-decoded
            // for display, while the other fields are shown as stored.
            txtwebTitle.Text = Server.UrlDecode(dtb.Rows[0]["webTitle"].ToString());
            txtwebKey.Text = dtb.Rows[0]["webKey"].ToString();
            txtwebDescription.Text = dtb.Rows[0]["webDescription"].ToString();
            lbwebBottom.Text = dtb.Rows[0]["webBottom"].ToString();
            txtwebAnn.Text = dtb.Rows[0]["webAnn"].ToString();
            txtwebUrl.Text = dtb.Rows[0]["webUrl"].ToString();
            txtwebIcp.Text = dtb.Rows[0]["webIcp"].ToString();
            // Image fields are rendered as raw img tags with a path from the site root: the
            // watermark at 80 pixels wide, the logo at 100.
            LitWateUrl.Text = "<img src=\"/" + dtb.Rows[0]["WateUrl"].ToString() + "\" width=\"80\" />";
            txtFromEmailAddrdss.Text = dtb.Rows[0]["FromEmailAddrdss"].ToString();
            txtFromEMailUserName.Text = dtb.Rows[0]["FromEMailUserName"].ToString();
            hidFromEMailUserPsw.Value = dtb.Rows[0]["FromEMailUserName"].ToString();
            txtEMailServerAddress.Text = dtb.Rows[0]["EMailServerAddress"].ToString();
            txttoMessageMail.Text = dtb.Rows[0]["toMessageMail"].ToString();

            txtproImgWidth.Text = dtb.Rows[0]["proImgWidth"].ToString();
            txtproImgHeight.Text = dtb.Rows[0]["proImgHeight"].ToString();
            txtCloseTips.Text = dtb.Rows[0]["CloseTips"].ToString();
            lbtoMailFize.Text = Server.UrlDecode(dtb.Rows[0]["toMailFize"].ToString());
            LitwebLogo.Text = "<img src=\"/" + dtb.Rows[0]["webLogo"].ToString() + "\" width=\"100\" />";
            txtTempName.Text = Server.UrlDecode(dtb.Rows[0]["TempName"].ToString());
            txtNoFreight.Text = Server.UrlDecode(dtb.Rows[0]["NoFreight"].ToString());
            txtMailServerPort.Text = Server.UrlDecode(dtb.Rows[0]["MailServerPort"].ToString());
            // Each flag column is read through ToString, and only the exact text "True" checks its
            // box. A DBNull or "False" value leaves it cleared.
            if (dtb.Rows[0]["IsCloseWeb"].ToString() == "True")
                chkIsCloseWeb.Checked = true;
            else
                chkIsCloseWeb.Checked = false;
            if (dtb.Rows[0]["IsQQ"].ToString() == "True")
                chkIsQQ.Checked = true;
            else
                chkIsQQ.Checked = false;

            if (dtb.Rows[0]["IsWate"].ToString() == "True")
                chkIsWate.Checked = true;
            else
                chkIsWate.Checked = false;
            if (dtb.Rows[0]["IsJifo"].ToString() == "True")
                chkIsJifo.Checked = true;
            else
                chkIsJifo.Checked = false;

            if (dtb.Rows[0]["IsMM"].ToString() == "True")
                chkIsMM.Checked = true;
            else
                chkIsMM.Checked = false;

        }
    }
    /// <summary>
    /// Builds a fresh Md_webBase from the posted form and uploads and hands it to BLwebBase.Update.
    /// Properties this handler does not assign keep the model's defaults.
    /// </summary>
    protected void btnOk_Click(object sender, EventArgs e)
    {
        Md_webBase mj = new Md_webBase();

        #region 处理图标
        System.Web.HttpPostedFile file = fileWateUrl.PostedFile;
        // Any exception in this upload block is swallowed, so the save goes on with WateUrl
        // unassigned.
        try
        {
            if (file.ContentLength > 0)
            {
                //覆盖原水印图片
                string shuizi = FileImg(Server.MapPath("~/images/wate.png"), file);
                // FileImg reports success with "ok". Any other text is shown as the reason after
                // "no" and quote characters are stripped, and the handler returns without saving
                // anything.
                if (shuizi != "ok")
                {
                    clsJavaScript.Show("图片上传失败，错误原因：\\n" + shuizi.Replace("no", "").Replace("\"", "").Replace("'", ""));
                    return;
                }
                // The upload always overwrites images/wate.png, so the stored path is the same
                // every time.
                mj.WateUrl = "images/wate.png";
            }
        }
        catch
        {
        }

        try
        {
            file = FilewebLogo.PostedFile;
            // The logo is stored only when ImgType accepts the file, and whatever the one-argument
            // FileImg returns becomes webLogo. Exceptions here are swallowed as well.
            if (file.ContentLength > 0 && ImgType(file))
            {
                mj.webLogo = FileImg(file);
            }
        }
        catch { }
        #endregion

        #region 属性赋值
        mj.webTitle = clsCommon.FilterHTML(txtwebTitle.Text);
        mj.webKey = clsCommon.FilterHTML(txtwebKey.Text);
        mj.webDescription = clsCommon.FilterHTML(txtwebDescription.Text);
        // webBottom and toMailFize are read from raw form fields rather than server controls, so
        // each is set only when the post carries a field of that exact name.
        if (Request.Form["txtwebBottom"] != null)
            mj.webBottom = clsCommon.FilterHTML(Request.Form["txtwebBottom"]);
        mj.webAnn = clsCommon.FilterHTML(txtwebAnn.Text);
        mj.webUrl = clsCommon.FilterHTML(txtwebUrl.Text);
        mj.webIcp = clsCommon.FilterHTML(txtwebIcp.Text);
        mj.IsCloseWeb = chkIsCloseWeb.Checked;
        mj.IsWate = chkIsWate.Checked;
        mj.IsJifo = chkIsJifo.Checked;
        mj.IsMM = chkIsMM.Checked;
        mj.FromEmailAddrdss = clsCommon.FilterHTML(txtFromEmailAddrdss.Text);
        mj.FromEMailUserName = clsCommon.FilterHTML(txtFromEMailUserName.Text);
        // When the password box is empty, FromEMailUserPsw is left unassigned instead of being set
        // to an empty string.
        if (txtFromEMailUserPsw.Text != "")
            mj.FromEMailUserPsw = clsCommon.FilterHTML(txtFromEMailUserPsw.Text);
        mj.EMailServerAddress = clsCommon.FilterHTML(txtEMailServerAddress.Text);
        mj.toMessageMail = clsCommon.FilterHTML(txttoMessageMail.Text);
        // Blank sizes become 150 by 100 and are written back into the text boxes before
        // conversion. Non-numeric text makes Convert.ToInt32 throw and stops the save.
        if (txtproImgWidth.Text.Trim() == "") txtproImgWidth.Text = "150";
        mj.proImgWidth = Convert.ToInt32(txtproImgWidth.Text);
        if (txtproImgHeight.Text.Trim() == "") txtproImgHeight.Text = "100";
        mj.proImgHeight = Convert.ToInt32(txtproImgHeight.Text);
        mj.CloseTips = clsCommon.FilterHTML(txtCloseTips.Text);

        if (txtMailServerPort.Text.Trim() != "")
            mj.MailServerPort = Convert.ToInt32(txtMailServerPort.Text);
        if (txtNoFreight.Text.Trim() == "") txtNoFreight.Text = "0";
        mj.NoFreight = Convert.ToDouble(txtNoFreight.Text);
        if (Request.Form["txttoMailFize"] != null)
            mj.toMailFize = clsCommon.FilterHTML(Request.Form["txttoMailFize"]);
        mj.TempName = clsCommon.FilterHTML(txtTempName.Text);
        mj.IsQQ = chkIsQQ.Checked;

        #endregion


        // After the update the change is logged with type 0. The redirect then reloads the same
        // tab, so Bind shows the stored values again.
        BLwebBase.Update(mj, "");
        addLogs("修改网站基本设定", 0);
        Response.Redirect("Configs.aspx?type=" + type);

    }
}
