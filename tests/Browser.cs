/*
 * Drives the admin sites over HTTP the way a browser would, and reads the database directly. The
 * cookie container keeps the signed-in session across requests. Url and Html hold the last
 * response, and Post builds its form from that Html and resolves the action against that Url, so a
 * Get must come before the first Post. The assembly attribute runs test classes one after another,
 * so they never share the database at the same moment.
 */
using System.Net;
using System.Text.RegularExpressions;
using MySqlConnector;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A signed-in browser: GETs a page, posts its form back as rendered, follows redirects.</summary>
public class Browser
{
    public const string Admin = "http://127.0.0.1:8080/admin/", Shop = "http://127.0.0.1:8081/admin/";
    readonly HttpClient http = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });
    public Uri Url;
    public string Html;

    public static Browser SignIn(string site, string user = "admin", string password = "admin888")
    {
        var b = new Browser();
        b.Get(site + "FrameMain.aspx");
        b.Post("btnLogin", "txtUserName", user, "txtPassword", password);
        return b;
    }

    /// <summary>
    /// A relative url such as "/upload/1.png" resolves against the last page's address. Before any
    /// request Url is null, so the first url must be absolute.
    /// </summary>
    public string Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, new Uri(Url ?? new Uri(url), url)));

    /// <summary>Posts the form with its current fields; button is a submit button's name, or the
    /// __doPostBack target of a link ("target:argument"); pairs set or add fields.</summary>
    public string Post(string button, params string[] pairs) => Post(button, null, pairs);

    public string Post(string button, (string name, string file, byte[] data)? upload, params string[] pairs)
    {
        var fields = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(Html, "<input[^>]*>"))
        {
            string type = Attr(m.Value, "type"), name = Attr(m.Value, "name");
            // Unchecked check boxes are skipped the way a browser skips them. A checked box with
            // no value attribute posts "on".
            if (name == null || type is "submit" or "file" || type is "checkbox" && !m.Value.Contains("checked"))
                continue;
            fields[name] = Attr(m.Value, "value") ?? (type == "checkbox" ? "on" : "");
        }
        foreach (Match m in Regex.Matches(Html, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var selected = Regex.Match(m.Groups[2].Value, "<option[^>]*selected[^>]*>");
            // When no option is marked selected, the first option's value is posted, as a browser
            // would post it.
            fields[m.Groups[1].Value] = Attr(selected.Success ? selected.Value : Regex.Match(m.Groups[2].Value, "<option[^>]*>").Value, "value");
        }
        foreach (Match m in Regex.Matches(Html, "<textarea[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</textarea>", RegexOptions.Singleline))
            fields[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
        // "target:argument" becomes a __doPostBack post. "X:" gives an empty argument, and a colon
        // inside the argument would be cut off by the split. A plain name is posted as a clicked
        // submit button.
        if (button.Contains(':'))
            (fields["__EVENTTARGET"], fields["__EVENTARGUMENT"]) = (button.Split(':')[0], button.Split(':')[1]);
        else
            fields[button] = "x";
        // Pairs are applied last, so they override rendered fields. An odd count throws on the
        // missing value.
        for (int i = 0; i < pairs.Length; i += 2)
            fields[pairs[i]] = pairs[i + 1];
        var action = new Uri(Url, Attr(Regex.Match(Html, "<form[^>]*>").Value, "action"));
        var content = new MultipartFormDataContent();
        foreach (var f in fields)
            content.Add(new StringContent(f.Value), f.Key);
        if (upload is var (uname, file, data))
            content.Add(new ByteArrayContent(data), uname, file);
        return Send(new HttpRequestMessage(HttpMethod.Post, action) { Content = content });
    }

    string Send(HttpRequestMessage request)
    {
        var response = http.Send(request);
        // After redirects the response's request URI is the final address, so Url and later
        // relative links follow the page actually shown.
        Url = response.RequestMessage.RequestUri;
        return Html = response.Content.ReadAsStringAsync().Result;
    }

    static string Attr(string tag, string name)
    {
        // Only double-quoted attributes preceded by whitespace match. Anything else gives null,
        // which callers treat as a missing attribute.
        var m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
        return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
    }
}

/// <summary>Reads and sets up MariaDB directly.</summary>
public static class Db
{
    public static object Scalar(string sql)
    {
        // Each call opens and closes its own connection, so one statement string can carry several
        // statements separated by semicolons.
        using var con = new MySqlConnection("Server=127.0.0.1;Database=mttShop;User ID=mtt;Password=mtt123");
        con.Open();
        return new MySqlCommand(sql, con).ExecuteScalar();
    }
}
