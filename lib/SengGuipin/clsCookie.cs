/*
 * Despite the name, values are kept in the server Session under keys prefixed "Cke_". CkeSession
 * returns this same instance, so cookie.CkeSession["x"] and cookie["x"] are the same value.
 */
using System.Web;

namespace SengGuipin
{
    /// <summary>
    /// 登录用户的值（登录时写入）：存于服务器端 Session，浏览器无法伪造
    /// </summary>
    public class clsCookie
    {
        public clsCookie CkeSession
        {
            get { return this; }
        }

        public string this[string name]
        {
            get
            {
                object value = HttpContext.Current.Session["Cke_" + name];
                // A missing key reads as null, which callers treat as not logged in.
                return value == null ? null : value.ToString();
            }
            set { HttpContext.Current.Session["Cke_" + name] = value; }
        }
    }
}
