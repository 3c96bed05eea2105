using System.Net;
using System.Text.RegularExpressions;

namespace jiazheng.Tests;

public class GeneratorTests : IClassFixture<Site>
{
    readonly Site site;
    readonly Browser browser;

    // 资讯1-75 are ids 1-75 (家政资讯), 知识1-3 ids 76-78 (家政知识), 服务1-3 ids 79-81 (家政服务).
    public GeneratorTests(Site site)
    {
        this.site = site;
        // Seeds only an empty table, since each test builds a new instance on the shared Site; row
        // i gets the base date plus i days, so sj order matches id order.
        if (site.Sql("select count(*) from article") == "0")
            site.Sql("with recursive n(i) as (select 1 union all select i + 1 from n where i < 81) insert into article(title,leibie,neirong,ms,gjz,sj) " +
                "select case when i <= 75 then '资讯' || i when i <= 78 then '知识' || (i - 75) else '服务' || (i - 78) end, " +
                "case when i <= 75 then '家政资讯' when i <= 78 then '家政知识' else '家政服务' end, '<p>正文' || i || '</p>', 'ms', 'gjz', datetime('2026-01-01', '+' || i || ' days') from n");
        // Pages written by an earlier test would otherwise show up in Written.
        foreach (var file in Directory.GetFiles(site.PathOf("jiazheng"), "*.htm")) File.Delete(file);
        browser = new Browser(site);
        browser.Login();
        browser.Get("/admin/ArticleGeneratorPage.aspx");
    }

    /// <summary>
    /// The category is appended last so it overrides any DropDownList1 in fields.
    /// </summary>
    string Click(string category, params (string, string)[] fields) =>
        browser.Post(fields.Append(("DropDownList1", category)).ToArray());

    /// <summary>
    /// Names are compared as strings, so Ids sorts its numbers the same way; Ids(74, 75) gives
    /// "74", "75".
    /// </summary>
    string[] Written() =>
        Directory.GetFiles(site.PathOf("jiazheng"), "*.htm").Select(Path.GetFileNameWithoutExtension).Order().ToArray()!;

    static string[] Ids(params int[] ids) => ids.Select(i => i.ToString()).Order().ToArray();

    [Fact]
    public void Button1WritesEveryDetailPageOfTheCategory()
    {
        Assert.Contains("alert('更新成功')", Click("jzzs", ("Button1", "生成全部内容页")));
        // jzzs maps to 家政知识, which the seed gives only to ids 76 to 78.
        Assert.Equal(Ids(76, 77, 78), Written());
        var page = site.Read("jiazheng/77.htm");
        Assert.Contains("<title>知识2</title>", page);
        Assert.Contains("<div><p>正文77</p></div>", page);
        Assert.Contains("<a href=/jiazheng/jzzs-1.htm>家政知识</a>", page);
        Assert.Matches(@"发布时间：[\d/.-]*2026", page);
        // Each detail page lists the articles of its category, here all three including itself.
        Assert.Equal(3, Regex.Matches(page, @"<li><a href=7[678]\.htm target=_blank>知识\d</a></li>").Count);

        // A row with an empty sj must stop the batch short of the success alert; finally deletes
        // it so the seed stands alone again.
        var bad = site.Sql("insert into article(title,leibie,sj) values('无日期','家政知识',''); select last_insert_rowid();");
        try
        {
            Assert.DoesNotContain("更新成功", Click("jzzs", ("Button1", "生成全部内容页")));
            // The failed batch leaves no reader or connection open to lock the database.
            Assert.Equal("1", site.Sql($"update article set ms='ms' where id={bad}; select changes();"));
        }
        finally { site.Sql($"delete from article where id={bad}"); }
    }

    [Fact]
    public void Button4WritesTheNewestN()
    {
        // TextBox1 gives the count: the 5 newest 家政资讯 rows are ids 71 to 75.
        Assert.Contains("alert('更新成功')", Click("jzzx", ("TextBox1", "5"), ("Button4", "生成内容页")));
        Assert.Equal(Ids(71, 72, 73, 74, 75), Written());
        // Related links stop at 10, though the category has 75 rows.
        Assert.Equal(10, Regex.Matches(site.Read("jiazheng/75.htm"), @"<li><a href=\d+\.htm target=_blank>资讯\d+</a></li>").Count);
    }

    [Fact]
    public void Button5WritesTheIdRangeOfTheCategory()
    {
        // The range 74 to 77 crosses categories; only 74 and 75 are 家政资讯, so 76 and 77 are left
        // out.
        Assert.Contains("alert('更新成功')", Click("jzzx", ("TextBox2", "74"), ("TextBox3", "77"), ("Button5", "生成内容页")));
        Assert.Equal(Ids(74, 75), Written());
    }

    [Fact]
    public void Button2WritesListingPagesWithThePager()
    {
        Assert.Contains("alert('更新成功')", Click("jzzx", ("Button2", "生成列表页")));
        // 75 rows at 35 a page give three pages of 35, 35 and 5.
        Assert.Equal(new[] { "jzzx-1", "jzzx-2", "jzzx-3" }, Written());
        var first = site.Read("jiazheng/jzzx-1.htm");
        Assert.Equal(35, Regex.Matches(first, "<li><span>").Count);
        Assert.Contains("<title>家政资讯</title>", first);
        // The first entry is the newest, id 75, linked by absolute path.
        Assert.Matches(@"<li><span>[\d/.-]+</span><a href=/jiazheng/75\.htm target=_blank>资讯75</a></li><li>", first);
        // Page 1 offers only next and last links, page 2 all four, page 3 only first and previous.
        Assert.Contains("共75条 共3页 第1页 <a href=jzzx-2.htm>下一页</a> <a href=jzzx-3.htm>尾页</a>", first);
        Assert.DoesNotContain("-1.htm>首页", first);
        Assert.Contains("<a href=jzzx-1.htm>首页</a><a href=jzzx-1.htm>上一页</a><a href=jzzx-3.htm>下一页</a> <a href=jzzx-3.htm>尾页</a>", site.Read("jiazheng/jzzx-2.htm"));
        var last = site.Read("jiazheng/jzzx-3.htm");
        Assert.Equal(5, Regex.Matches(last, "<li><span>").Count);
        Assert.Contains("第3页 <a href=jzzx-1.htm>首页</a> <a href=jzzx-2.htm>上一页</a></p>", last);
    }

    [Fact]
    public void Button3WritesTheHomePageAndTheWrittenSiteLinksUp()
    {
        foreach (var category in new[] { "jzzx", "jzzs", "jzfw" })
        {
            // Every detail and listing page is written first, so the crawl below finds each link
            // target.
            Click(category, ("Button1", "生成全部内容页"));
            Click(category, ("Button2", "生成列表页"));
        }
        Assert.Contains("alert('生成成功')", Click("jzzx", ("Button3", "生成首页")));
        var home = site.Read("index.htm");
        Assert.Contains("<ul><li><a href=jiazheng/75.htm target=_blank>资讯75</A></li>", home);
        // The home page lists ten 资讯 entries, newest first.
        Assert.Equal(10, Regex.Matches(home, "target=_blank>资讯").Count);
        Assert.Contains("<li><a href=jiazheng/78.htm target=_blank>知识3</A></li>", home);
        Assert.Matches(@"<li><span>[\d/.-]+</span><a href=jiazheng/81\.htm target=_blank>服务3</A></li>", home);

        var http = new HttpClient();
        // Breadth-first crawl from the root: every URL reached must answer 200, but only the root
        // and .htm pages are parsed for more links, so .aspx replies are checked and not followed.
        var seen = new HashSet<string> { $"http://127.0.0.1:{site.Port}/" };
        var queue = new Queue<string>(seen);
        while (queue.TryDequeue(out var url))
        {
            var reply = http.GetAsync(url).Result;
            Assert.True(reply.StatusCode == HttpStatusCode.OK, url);
            if (!url.EndsWith('/') && !url.EndsWith(".htm")) continue;
            // Pages are decoded as GB2312, as Site.Read does for the written files.
            var page = Site.Gb2312.GetString(reply.Content.ReadAsByteArrayAsync().Result);
            // Takes href values quoted or not, up to a quote, space or >; each is resolved against
            // the page's URL and queued once.
            foreach (Match link in Regex.Matches(page, @"href=""?([^"" >]+)"))
                if (seen.Add(new Uri(new Uri(url), link.Groups[1].Value).ToString())) queue.Enqueue(new Uri(new Uri(url), link.Groups[1].Value).ToString());
        }
        // "/", index.htm, xxfb.aspx, 81 detail pages, jzzx-1 to -3, jzzs-1 and jzfw-1.
        Assert.Equal(3 + 81 + 5, seen.Count);
    }
}
