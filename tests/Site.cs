/*
 * Gives the tests a running copy of the site and a scripted browser for it. Site copies src into a
 * temporary root without build output, the database or written .htm pages, starts run.sh on that
 * root and a port whose next port is free too, and waits until /xxfb.aspx answers; Sql, PathOf and
 * Read reach the files that server uses. Browser keeps cookies and the last page's HTML, and each
 * Post rebuilds its form from that HTML, so a Get of the form page must come first. Test classes
 * run one at a time.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace jiazheng.Tests;

// The built site started as run.sh starts it, on a fresh copy with a fresh database, on ports of its own.
public sealed class Site : IDisposable
{
    /// <summary>
    /// The repository root is taken as four levels above the test output directory.
    /// </summary>
    static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
    public static readonly Encoding Gb2312;
    /// <summary>
    /// Each Site gets its own directory under the temp path, removed in Dispose.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "jiazheng-" + Guid.NewGuid().ToString("N"));
    public readonly int Port;
    readonly Process server;

    static Site()
    {
        // gb2312 is not built into .NET; the code pages provider must be registered before
        // GetEncoding finds it.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        Gb2312 = Encoding.GetEncoding("gb2312");
    }

    public Site()
    {
        foreach (var dir in Directory.GetDirectories(Path.Combine(Repo, "src"), "*", SearchOption.AllDirectories))
            Directory.CreateDirectory(dir.Replace(Path.Combine(Repo, "src"), Root));
        // Build output, the database and every written page stay out of the copy.
        foreach (var file in Directory.GetFiles(Path.Combine(Repo, "src"), "*", SearchOption.AllDirectories))
            if (!Regex.IsMatch(file, @"/src/(obj/|App_Data/jiazheng\.db|jiazheng/.*\.htm|zs/.*\.htm|index\.htm)"))
                File.Copy(file, file.Replace(Path.Combine(Repo, "src"), Root));
        // Retries until both Port and Port + 1 can be bound on loopback.
        do Port = Random.Shared.Next(20000, 60000); while (!Free(Port) || !Free(Port + 1));
        server = Process.Start("sh", new[] { Path.Combine(Repo, "run.sh"), Root, Port.ToString() });
        using var http = new HttpClient();
        // Polls every half second for up to two minutes; connection errors arrive wrapped in
        // AggregateException from Result and are retried like a failing status.
        for (var until = DateTime.Now.AddMinutes(2); ; Thread.Sleep(500))
        {
            try { if (http.GetAsync($"http://127.0.0.1:{Port}/xxfb.aspx").Result.IsSuccessStatusCode) break; }
            catch (AggregateException) { }
            if (DateTime.Now > until) throw new TimeoutException("the site did not start");
        }
    }

    /// <summary>
    /// Binds and releases the port at once; a SocketException means something holds it.
    /// </summary>
    static bool Free(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        try { listener.Start(); listener.Stop(); return true; }
        catch (SocketException) { return false; }
    }

    /// <summary>
    /// Runs the sqlite3 shell on the copy's database; every statement that returns rows prints, one
    /// row a line with columns joined by |, so an insert followed by last_insert_rowid() gives just
    /// the id.
    /// </summary>
    public string Sql(string sql)
    {
        var p = Process.Start(new ProcessStartInfo("sqlite3", new[] { Path.Combine(Root, "App_Data/jiazheng.db"), sql }) { RedirectStandardOutput = true })!;
        // Reading to the end before WaitForExit keeps a full pipe from stalling the child.
        var output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        return output.Trim();
    }

    public string PathOf(string relative) => Path.Combine(Root, relative);

    public string Read(string relative) => File.ReadAllText(Path.Combine(Root, relative), Gb2312);

    public void Dispose()
    {
        // Kill(true) also ends the processes sh started, before the copy is deleted.
        server.Kill(true);
        server.WaitForExit();
        Directory.Delete(Root, true);
    }
}

// Drives Web Forms pages as a browser does: cookies, the form's own fields, the clicked button.
public sealed class Browser
{
    /// <summary>
    /// Redirects are not followed, so tests read each page's own reply.
    /// </summary>
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });
    readonly string home;
    /// <summary>
    /// Get sets this to the page, and Post resolves the form's action against it.
    /// </summary>
    Uri url = new("http://127.0.0.1/");
    public string Html = "";

    public Browser(Site site) { home = $"http://127.0.0.1:{site.Port}"; }

    public string Get(string path)
    {
        url = new Uri(home + path);
        return Html = http.GetStringAsync(url).Result;
    }

    public string Post(params (string Name, string Value)[] given)
    {
        var form = new Dictionary<string, string>();
        foreach (Match input in Regex.Matches(Html, @"<input ([^>]*)>"))
        {
            var a = Attributes(input.Groups[1].Value);
            // Named inputs go in except submit, image and checkbox ones, plus any checked input,
            // given "on" without a value; buttons are sent only when passed in, as a browser sends
            // only the one clicked.
            if (a.ContainsKey("name") && !Regex.IsMatch(a.GetValueOrDefault("type", ""), "submit|image|checkbox") || a.ContainsKey("checked"))
                form[a["name"]] = WebUtility.HtmlDecode(a.GetValueOrDefault("value", a.ContainsKey("checked") ? "on" : ""));
        }
        foreach (Match area in Regex.Matches(Html, @"<textarea ([^>]*)>([^<]*)</textarea>"))
            form[Attributes(area.Groups[1].Value)["name"]] = WebUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\n');
        foreach (Match select in Regex.Matches(Html, @"<select ([^>]*)>(.*?)</select>", RegexOptions.Singleline))
        {
            var options = Regex.Matches(select.Groups[2].Value, @"<option ([^>]*)>").Select(o => Attributes(o.Groups[1].Value)).ToList();
            // A select sends its selected option, or the first when none is marked.
            form[Attributes(select.Groups[1].Value)["name"]] = (options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options[0])["value"];
        }
        // Passed values override the page's and add fields it lacks, such as __EVENTTARGET.
        foreach (var (name, value) in given)
            form[name] = value;
        url = new Uri(url, WebUtility.HtmlDecode(Regex.Match(Html, @"<form [^>]*action=""([^""]*)""").Groups[1].Value));
        var reply = http.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        return Html = reply.Content.ReadAsStringAsync().Result;
    }

    /// <summary>
    /// Bare attributes such as checked map to an empty string.
    /// </summary>
    static Dictionary<string, string> Attributes(string tag) =>
        Regex.Matches(tag, @"([\w.]+)(?:=""([^""]*)"")?").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);

    // The login page shows its code in Label1.
    public string Login(string name = "admin", string password = "admin", string? code = null)
    {
        Get("/admin/login.aspx");
        code ??= Regex.Match(Html, @"<span id=""Label1"">(\d+)").Groups[1].Value;
        // Web Forms sees an image button as clicked from its .x and .y coordinates.
        return Post(("TextBox1", name), ("TextBox2", password), ("TextBox3", code), ("ImageButton1.x", "5"), ("ImageButton1.y", "5"));
    }
}
