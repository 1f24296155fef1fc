/*
 * Binds one page of a query to a grid control found by name. dataBind takes the starting page from
 * the cookie named by CkeFrist. Bind clamps that page and queries it with MySQL LIMIT.
 * RenderContents writes page links whose postbacks return through RaisePostBackEvent, which stores
 * the chosen page in the cookie and binds again. The settings are kept in ViewState, so they
 * survive postbacks. Count is the total row count set by the caller; this class does not compute
 * it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SengGuipin
{
    /// <summary>
    /// 分页控件：把 SELECT ArrFile FROM TableName Where 的一页（PageCount 行）绑定到 GridName
    /// （IsMaster 为 1 时在母版页的 MasterName 中查找），显示 Count 行的页码；
    /// 页码存于名为 CkeFrist 的 Cookie，翻页以回发进行，查询条件保存在 ViewState 中
    /// </summary>
    public class FenYe : WebControl, IPostBackEventHandler
    {
        public string CkeFrist { get { return (string)ViewState["CkeFrist"]; } set { ViewState["CkeFrist"] = value; } }
        public string GridName { get { return (string)ViewState["GridName"]; } set { ViewState["GridName"] = value; } }
        public string MasterName { get { return (string)ViewState["MasterName"]; } set { ViewState["MasterName"] = value; } }
        public string TableName { get { return (string)ViewState["TableName"]; } set { ViewState["TableName"] = value; } }
        public string ArrFile { get { return (string)ViewState["ArrFile"]; } set { ViewState["ArrFile"] = value; } }
        public string Where { get { return (string)ViewState["Where"]; } set { ViewState["Where"] = value; } }
        public int IsMaster { get { return (int)(ViewState["IsMaster"] ?? 0); } set { ViewState["IsMaster"] = value; } }
        public int Count { get { return (int)(ViewState["Count"] ?? 0); } set { ViewState["Count"] = value; } }
        public int PageCount { get { return (int)(ViewState["PageCount"] ?? 20); } set { ViewState["PageCount"] = value; } }
        public int Type { get; set; }

        private int CurrentPage { get { return (int)(ViewState["CurrentPage"] ?? 1); } }

        /// <summary>
        /// This is ceiling division. Count 45 with PageCount 20 gives (45+19)/20 = 3 pages, and
        /// Count 0 still gives 1 page.
        /// </summary>
        private int Pages { get { return Math.Max(1, (Count + PageCount - 1) / PageCount); } }

        public void dataBind()
        {
            HttpCookie cookie = Page.Request.Cookies[CkeFrist];
            int page;
            Bind(cookie != null && int.TryParse(cookie.Value, out page) ? page : 1);
        }

        private void Bind(int page)
        {
            // The page is clamped to the valid range. A cookie value of 9 with 3 pages binds page
            // 3, and 0 or a negative value binds page 1. The result is stored so RenderContents
            // can mark it.
            page = Math.Min(Math.Max(page, 1), Pages);
            ViewState["CurrentPage"] = page;
            Control box = IsMaster == 1 ? Page.Master.FindControl(MasterName) : Page;
            BaseDataList grid = (BaseDataList)box.FindControl(GridName);
            // Where is inserted as written, so it must carry its own WHERE keyword. Page 3 with
            // PageCount 20 gives LIMIT 40,20, which skips 40 rows and takes 20.
            grid.DataSource = clsDB.GetTable(GridName, "SELECT " + ArrFile + " FROM " + TableName + " " + Where
                + " LIMIT " + (page - 1) * PageCount + "," + PageCount);
            grid.DataBind();
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            // The cookie is written first so that a later dataBind opens on the same page. A
            // non-numeric argument makes Convert.ToInt32 throw.
            Page.Response.Cookies.Add(new HttpCookie(CkeFrist, eventArgument));
            Bind(Convert.ToInt32(eventArgument));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.Write("共 " + Count + " 条 第 " + CurrentPage + "/" + Pages + " 页 ");
            for (int i = 1; i <= Pages; i++)
            {
                // The current page is shown in bold without a link. Every other page gets a
                // postback link.
                if (i == CurrentPage)
                    writer.Write("<b>" + i + "</b> ");
                else
                    writer.Write("<a href=\"" + Page.ClientScript.GetPostBackClientHyperlink(this, i.ToString()) + "\">" + i + "</a> ");
            }
        }
    }
}
