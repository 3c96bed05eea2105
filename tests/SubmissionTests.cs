/*
 * Tests the visitor submission form and the admin review of submissions in the flls table. The
 * visitor posts the public form; the admin Browser, logged in for each test, lists, approves and
 * deletes rows seeded with Add. Approval must move a row into article, yet leave it in flls when
 * that insert fails, which a temporary trigger forces.
 */
using System.Text.RegularExpressions;

namespace jiazheng.Tests;

public class SubmissionTests : IClassFixture<Site>
{
    readonly Site site;
    readonly Browser browser;
    public SubmissionTests(Site site) { this.site = site; browser = new Browser(site); browser.Login(); }

    string Add(string title, string leibie = "家政资讯") =>
        site.Sql($"insert into flls(title,leibie,neirong,ms,gjz) values('{title}','{leibie}','内容','ms','gjz'); select last_insert_rowid();");

    [Fact]
    public void VisitorSubmitsForReview()
    {
        var visitor = new Browser(site);
        visitor.Get("/xxfb.aspx");
        // DropDownList1 sends the code jzfw; the row must store 家政服务.
        var reply = visitor.Post(("TextBox1", "投稿标题"), ("TextBox2", "描述"), ("TextBox3", "关键字"), ("DropDownList1", "jzfw"), ("TextBox4", "投稿内容"), ("Button1", "提交"));
        Assert.Contains("alert('添加成功');window.location.href='index.htm'", reply);
        Assert.Equal("家政服务|投稿内容|描述|关键字", site.Sql("select leibie,neirong,ms,gjz from flls where title='投稿标题'"));
    }

    [Fact]
    public void BrowserRefusesAnEmptyRequiredField()
    {
        // Sends a desktop Chrome user agent and checks only the markup: the submit hook and a
        // required-field validator for each of the five fields.
        var visitor = new HttpClient();
        visitor.DefaultRequestHeaders.UserAgent.ParseAdd("Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36");
        var form = visitor.GetStringAsync($"http://127.0.0.1:{site.Port}/xxfb.aspx").Result;
        Assert.Contains("ValidatorOnSubmit()", form);
        foreach (var field in new[] { "TextBox1", "TextBox2", "TextBox3", "DropDownList1", "TextBox4" })
            Assert.Matches($"RequiredFieldValidator\\d\\.controltovalidate = \"{field}\"", form);
    }

    [Fact]
    public void ListShowsSubmissionsNewestFirst()
    {
        // With other tests of the class keeping at most two rows, the count stays between 26 and
        // 50, so there are 2 pages.
        for (var i = 1; i <= 26; i++) Add("投稿" + i);
        var page = browser.Get("/admin/flls.aspx");
        Assert.Contains("<span id=\"Label1\">2</span>", page);
        Assert.Equal(25, Regex.Matches(page, "flsh.aspx\\?id=").Count);
        Assert.True(page.IndexOf("投稿26") < page.IndexOf("投稿25"));
        // Delete links carry the row id to CategoryDeletePage.aspx.
        Assert.Contains($"CategoryDeletePage.aspx?id={site.Sql("select id from flls where title='投稿26'")}\"", page);
    }

    [Fact]
    public void ReviewApprovesIntoArticlesOrDeletes()
    {
        var id = Add("待审核", "家政知识");
        // The review form preselects the code of the stored category.
        Assert.Contains("selected=\"selected\" value=\"jzzs\"", browser.Get("/admin/flsh.aspx?id=" + id));
        // Editor1 replaces the content on approval; title and category carry over into article.
        Assert.Contains("alert('审核成功')", browser.Post(("Editor1", "<p>审核内容</p>"), ("Button1", "审核通过")));
        Assert.Equal("0", site.Sql($"select count(*) from flls where id={id}"));
        Assert.Equal("家政知识|<p>审核内容</p>", site.Sql("select leibie,neirong from article where title='待审核'"));

        id = Add("存不进");
        // The trigger aborts every insert into article, so approval cannot copy the row: no
        // success alert, and the row stays in flls.
        site.Sql("create trigger shibai before insert on article begin select raise(abort, 'full'); end");
        try
        {
            browser.Get("/admin/flsh.aspx?id=" + id);
            Assert.DoesNotContain("审核成功", browser.Post(("Button1", "审核通过")));
            Assert.Equal("1", site.Sql($"select count(*) from flls where id={id}"));
        }
        finally { site.Sql("drop trigger shibai"); }

        id = Add("不通过");
        browser.Get("/admin/flsh.aspx?id=" + id);
        Assert.Contains("alert('删除成功')", browser.Post(("Button2", "删除")));
        // Deleting in review removes the flls row and adds nothing to article, so both counts come
        // back 0.
        Assert.Equal("0|0", site.Sql($"select count(*), (select count(*) from article where title='不通过') from flls where id={id}"));
    }

    [Fact]
    public void DeleteTakesOnlyANumericId()
    {
        var id = Add("删除投稿");
        // An id with a trailing x must be refused and the row kept.
        Assert.DoesNotContain("删除成功", browser.Get("/admin/CategoryDeletePage.aspx?id=" + id + "x"));
        Assert.Equal("1", site.Sql($"select count(*) from flls where id={id}"));
        Assert.Contains("alert('删除成功')", browser.Get("/admin/CategoryDeletePage.aspx?id=" + id));
        Assert.Equal("0", site.Sql($"select count(*) from flls where id={id}"));
    }
}
