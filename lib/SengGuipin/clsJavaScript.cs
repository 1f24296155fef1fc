/*
 * Writes alert and redirect scripts straight into the response, or adds a confirm prompt to a
 * control's onclick. Returning false from that prompt cancels the click.
 */
using System.Web;
using System.Web.UI.WebControls;

namespace SengGuipin
{
    /// <summary>
    /// 向页面输出提示脚本；msg 原样写入 JavaScript 字符串（可含 \\n）
    /// </summary>
    public class clsJavaScript
    {
        private static void Write(string script)
        {
            // The script is written at the moment of the call, so during event handling it comes
            // before the page's own HTML.
            HttpContext.Current.Response.Write("<script type=\"text/javascript\">" + script + "</script>");
        }

        public static void Show(string msg)
        {
            Write("alert('" + msg + "');");
        }

        public static void ShowAndRedirect(string msg, string url)
        {
            Write("alert('" + msg + "');location.href='" + url + "';");
        }

        /// <summary>点击前先确认</summary>
        public static void ShowConfirm(WebControl control, string msg)
        {
            control.Attributes.Add("onclick", "return confirm('" + msg + "');");
        }
    }
}
