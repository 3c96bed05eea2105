/*
 * Exercises the admin article pages with a freshly logged-in Browser per test, seeding rows
 * straight into the shared database with Add. Publishing must store the category name for the
 * posted code, the list must page 25 rows newest first, and edit and delete must keep
 * jiazheng/<id>.htm in step with the row.
 */
using System.Text.RegularExpressions;

namespace jiazheng.Tests;

public class ArticleTests : IClassFixture<Site>
{
    readonly Site site;
    readonly Browser browser;
    public ArticleTests(Site site) { this.site = site; browser = new Browser(site); browser.Login(); }

    /// <summary>
    /// Returns the new id, as sqlite3 prints the result of last_insert_rowid(); title and leibie go
    /// into the SQL unescaped, so they must hold no quote.
    /// </summary>
    string Add(string title, string leibie = "家政资讯") =>
        site.Sql($"insert into article(title,leibie,neirong,ms,gjz) values('{title}','{leibie}','<p>{title}内容</p>','ms','gjz'); select last_insert_rowid();");

    [Fact]
    public void PublishAddsTheArticleWithItsDate()
    {
        browser.Get("/admin/xxfb.aspx");
        // The apostrophe checks the title is stored intact; DropDownList1 sends the code jzzs,
        // which must be stored as 家政知识.
        var reply = browser.Post(("TextBox1", "保洁's 技巧"), ("DropDownList1", "jzzs"), ("Editor1", "<p>擦窗</p>"), ("TextBox2", "描述"), ("TextBox3", "保洁"), ("Button1", "发布"));
        Assert.Contains("alert('添加成功');window.location.href='xxfb.aspx'", reply);
        // sqlite3 joins columns with |, and sj must begin with a yyyy-mm-dd date.
        Assert.Matches(@"^家政知识\|<p>擦窗</p>\|描述\|保洁\|\d{4}-\d\d-\d\d", site.Sql("select leibie,neirong,ms,gjz,sj from article where title='保洁''s 技巧'"));
    }

    [Fact]
    public void ListPagesThroughTwentyFiveAtATime()
    {
        // Other tests of this class add at most three rows to the shared table, so the total stays
        // between 30 and 33 and Label1 shows 2 pages.
        for (var i = 1; i <= 30; i++) Add("列表" + i);
        var page1 = browser.Get("/admin/xxgl.aspx");
        Assert.Contains("<span id=\"Label2\">1</span>", page1);
        Assert.Contains("<span id=\"Label1\">2</span>", page1);
        Assert.Equal(25, Regex.Matches(page1, "showdxx.aspx\\?id=").Count);
        // Newest first: id order puts 列表30 above 列表29.
        Assert.True(page1.IndexOf("列表30") < page1.IndexOf("列表29"));
        var id = site.Sql("select id from article where title='列表30'");
        Assert.Contains($"shanchu.aspx?id={id}\"", page1);
        // The trailing space tells 列表1 apart from 列表10 to 列表19; as the oldest it sits on page 2.
        Assert.DoesNotContain("列表1 ", page1);
        // __EVENTTARGET names the LinkButton whose postback runs; here page 2, then 1 from page 2,
        // 2 from page 1, and 1 again from page 2.
        Assert.Contains("列表1 ", browser.Post(("__EVENTTARGET", "LinkButton3")));
        Assert.Contains("<span id=\"Label2\">1</span>", browser.Post(("__EVENTTARGET", "LinkButton1")));
        Assert.Contains("<span id=\"Label2\">2</span>", browser.Post(("__EVENTTARGET", "LinkButton4")));
        Assert.Contains("<span id=\"Label2\">1</span>", browser.Post(("__EVENTTARGET", "LinkButton2")));
    }

    [Fact]
    public void EditUpdatesTheRowAndWritesItsPage()
    {
        var id = Add("旧标题", "家政服务");
        Add("同类", "家政服务");
        var form = browser.Get("/admin/showdxx.aspx?id=" + id);
        Assert.Contains("value=\"旧标题\"", form);
        Assert.Contains("selected=\"selected\" value=\"jzfw\"", form);
        Assert.Contains("alert('更新成功')", browser.Post(("TextBox1", "新标题"), ("Editor1", "<b>新内容</b>"), ("Button1", "修改")));
        // leibie was not posted by the test; Post sent the preselected jzfw option, so it stays
        // 家政服务.
        Assert.Equal("新标题|<b>新内容</b>|家政服务", site.Sql($"select title,neirong,leibie from article where id={id}"));
        var page = site.Read($"jiazheng/{id}.htm");
        Assert.Contains("<title>新标题</title>", page);
        Assert.Contains("<b>新内容</b>", page);
        // The written page links its category listing by code, page 1 being jzfw-1.htm.
        Assert.Contains("<a href=/jiazheng/jzfw-1.htm>家政服务</a>", page);
        Assert.Matches(@"发布时间：[\d/.-]*" + DateTime.Now.Year, page);
        // The other row of the same category appears among the page's related links.
        Assert.Contains(">同类</a></li>", page);
    }

    [Fact]
    public void DeleteRemovesTheRowAndItsPage()
    {
        var id = Add("待删除");
        // A placeholder file stands for the written page, so the test can see the delete remove
        // it.
        File.WriteAllText(site.PathOf($"jiazheng/{id}.htm"), "x");
        Assert.Contains("alert('删除成功')", browser.Get("/admin/shanchu.aspx?id=" + id));
        Assert.Equal("0", site.Sql($"select count(*) from article where id={id}"));
        Assert.False(File.Exists(site.PathOf($"jiazheng/{id}.htm")));
    }
}
