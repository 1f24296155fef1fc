/*
 * Tests the shop site's menu pages: adding and editing menus, the tree list and its child rows,
 * the product class rows that some menu types create, delete refusals, bad ids and per-user page
 * rights. Add and Delete work through the rendered forms and links. Helpers and tests share one
 * signed-in browser, so each step acts on the page left by the one before.
 */
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    readonly Browser b = Browser.SignIn(Browser.Shop);

    // Adds a menu through Menu_Edit.aspx (choosing the type posts back first, as the drop-down does) and returns its Uid.
    int Add(string name, int parent = 0, string type = "1", params string[] fields)
    {
        b.Get(Browser.Shop + "Pub/Menu_Edit.aspx?ParentID=" + parent);
        // Changing the type posts the page back first, so the fields for that type are rendered
        // before txtMenuName and the extra fields are posted.
        if (type != "1")
            b.Post("DropshowType:", "DropshowType", type);
        b.Post("btnSave", new[] { "txtMenuName", name }.Concat(fields).ToArray());
        Assert.Contains("添加成功!", b.Html);
        // MAX(Uid) picks the newest row, because the same name can already exist from earlier
        // runs.
        return Convert.ToInt32(Db.Scalar($"SELECT MAX(Uid) FROM MenuInfo WHERE MenuName='{name}'"));
    }

    // Clicks the delete link of the row that shows the menu's name.
    void Delete(string name)
    {
        // Decoding lets a name the page writes as character entities still match. The leading
        // space matches how names appear in list rows.
        var html = System.Net.WebUtility.HtmlDecode(b.Html);
        // Takes the first __doPostBack target after the name, which is that row's delete link, and
        // posts it with an empty argument.
        b.Post(Regex.Match(html.Substring(html.IndexOf(" " + name)), @"__doPostBack\('([^']*)'").Groups[1].Value + ":");
    }

    [Fact]
    public void AddEditAndListMenus()
    {
        int top = Add("顶级菜单", 0, "1", "txtMenuUrl", "Pub/Test.aspx", "txtSort", "3");
        int child = Add("下级菜单", top);
        // BackId of the child must hold the parent's Uid passed as ParentID.
        Assert.Equal(top, Convert.ToInt32(Db.Scalar($"SELECT BackId FROM MenuInfo WHERE Uid={child}")));

        b.Get(Browser.Shop + "Pub/Menu_Edit.aspx?Id=" + child);
        Assert.Contains("顶级菜单", b.Html);
        b.Post("btnSave", "txtMenuName", "改名菜单");
        Assert.Contains("编辑成功!", b.Html);
        Assert.Equal("改名菜单", Db.Scalar($"SELECT MenuName FROM MenuInfo WHERE Uid={child}"));

        Assert.Contains(" 顶级菜单", b.Get(Browser.Shop + "Pub/MenuInfo.aspx"));
        Assert.Contains("ShowAndHide(", b.Html);
        Assert.Contains(" 改名菜单", b.Get(Browser.Shop + "Pub/Pub_Tree_GetChild.aspx?ParentCard=" + top));
        // ParentCard=1%22 arrives as 1" and must come back encoded as &quot; inside the id
        // attribute.
        Assert.Contains("id=\"form2_1&quot;\"", b.Get(Browser.Shop + "Pub/Pub_Tree_GetChild.aspx?ParentCard=1%22"));
    }

    [Fact]
    public void ProductTypesKeepTheirProductClass()
    {
        // Type 3 gets a proClass row holding the field name, the template name and showType 3.
        int news = Add("资讯菜单", 0, "3", "txtFieldName", "news", "txtTempName", "news.html");
        var proId = Db.Scalar($"SELECT proId FROM MenuInfo WHERE Uid={news}");
        Assert.Equal("news|news.html|3", Db.Scalar($"SELECT CONCAT(FieldName,'|',tempName,'|',showType) FROM proClass WHERE Uid={proId}"));

        int page = Add("单页菜单", news, "2", "txtFieldName", "about");
        proId = Db.Scalar($"SELECT proId FROM MenuInfo WHERE Uid={page}");
        Assert.Equal("about", Db.Scalar($"SELECT FieldName FROM proClass WHERE Uid={proId}"));
        // A type 2 menu also gets a proInfo row under its class, titled with the menu's name.
        Assert.Equal("单页菜单", Db.Scalar($"SELECT proTitle FROM proInfo WHERE oneId={proId}"));
    }

    [Fact]
    public void ChildOfPlainMenuCannotBeAProductType()
    {
        int plain = Add("普通上级", 0);
        b.Get(Browser.Shop + "Pub/Menu_Edit.aspx?ParentID=" + plain);
        b.Post("DropshowType:", "DropshowType", "3");
        // Under a plain (type 1) parent, choosing type 3 is refused with a message, and the
        // drop-down goes back to 1.
        Assert.Contains("上级类别不是资讯或者招聘时", b.Html);
        Assert.Matches("<option selected=\"selected\" value=\"1\">", b.Html);
    }

    [Fact]
    public void DeleteRefusesLockedMenusAndMenusWithChildren()
    {
        // The parent is type 3, so a type 3 child is allowed, unlike the case above.
        int parent = Add("有下级菜单", 0, "3");
        int child = Add("要删的下级", parent, "3");
        Add("锁定菜单", 0, "1", "chkIsLock", "on");
        var proId = Db.Scalar($"SELECT proId FROM MenuInfo WHERE Uid={child}");

        b.Get(Browser.Shop + "Pub/MenuInfo.aspx");
        Delete("锁定菜单");
        Assert.Contains("该分类已经被锁定", b.Html);
        // A menu with children is refused first; it is deleted only after its child is gone.
        Delete("有下级菜单");
        Assert.Contains("该分类有下级分类", b.Html);

        // The child is shown, and deleted, through the tree's child page instead of the top-level
        // list.
        b.Get(Browser.Shop + "Pub/Pub_Tree_GetChild.aspx?ParentCard=" + parent);
        Delete("要删的下级");
        Assert.Contains("删除成功！", b.Html);
        Assert.Equal(0L, Db.Scalar($"SELECT COUNT(*) FROM MenuInfo WHERE Uid={child}"));
        // Deleting a menu also removes its proClass row.
        Assert.Equal(0L, Db.Scalar($"SELECT COUNT(*) FROM proClass WHERE Uid={proId}"));

        b.Get(Browser.Shop + "Pub/MenuInfo.aspx");
        Delete("有下级菜单");
        Assert.Contains("删除成功！", b.Html);
        Assert.DoesNotContain(" 有下级菜单", b.Get(Browser.Shop + "Pub/MenuInfo.aspx"));
    }

    [Theory]
    [InlineData("Id=abc")]
    [InlineData("Id=99999")]
    [InlineData("ParentID=99999")]
    [InlineData("")]
    public void BadIdGoesBackToTheList(string query)
    {
        // A non-numeric id, an unknown id, an unknown parent or no query at all each answer with a
        // script that goes back to the list.
        Assert.Matches("location.href='MenuInfo.aspx'", b.Get(Browser.Shop + "Pub/Menu_Edit.aspx?" + query));
    }

    [Fact]
    public void PagesNeedTheRightToOpenThem()
    {
        var menu = Db.Scalar("INSERT INTO MenuInfo (MenuName,MenuUrl) VALUES ('菜单管理','Pub/MenuInfo.aspx'); SELECT LAST_INSERT_ID()");
        // MenuRight lists the menu Uids a user may open, separated by commas. otheruser gets only
        // 0 and so lacks the menu page.
        Db.Scalar($"INSERT INTO UserInfo (UserName,password,HeadFlag,MenuRight) VALUES ('menuuser',MD5('pw'),'A','0,{menu}'), ('otheruser',MD5('pw'),'A','0')");
        Assert.Contains("hy_add", Browser.SignIn(Browser.Shop, "menuuser", "pw").Get(Browser.Shop + "Pub/MenuInfo.aspx"));
        var other = Browser.SignIn(Browser.Shop, "otheruser", "pw");
        other.Get(Browser.Shop + "Pub/MenuInfo.aspx");
        // A user without the right ends up on FrameMain with Err=2, after the redirects.
        Assert.EndsWith("/admin/FrameMain.aspx?Err=2", other.Url.ToString());
        Assert.Contains("您没有访问该页面的权限", other.Html);
    }
}
