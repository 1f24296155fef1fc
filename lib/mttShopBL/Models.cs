/*
 * Data holders whose public field names BLTable uses as column names, with the table named after
 * the class minus "Md_". Strings and nullable value types let a field stay null, which means its
 * column is left out of inserts and updates.
 */
namespace mttShopBL
{
    // 各表的模型：成员名即列名，null 表示未赋值

    public class Md_MenuInfo
    {
        public string MenuName, MenuUrl, showType;
        public int? Sort, BackId, proId;
        public bool? IsAdmin, IsLock, IsShow, IsUser, IsPro;
    }

    public class Md_proClass
    {
        public string oneTitle, Backs, showType, FieldName, tempName;
        public int? BackId, sort;
        public bool? IsPros;
    }

    public class Md_proInfo
    {
        public string proTitle;
        public int? oneId;
        public bool? IsPro;
    }

    public class Md_webBase
    {
        public string webTitle, webKey, webDescription, webBottom, webAnn, webUrl, webIcp, webLogo, WateUrl, CloseTips,
            FromEmailAddrdss, FromEMailUserName, FromEMailUserPsw, EMailServerAddress, toMessageMail, toMailFize, TempName;
        public bool? IsWate, IsCloseWeb, IsJifo, IsMM, IsQQ;
        public int? proImgWidth, proImgHeight, MailServerPort;
        public double? NoFreight;
    }
}
