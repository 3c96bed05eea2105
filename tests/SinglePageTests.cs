/*
 * Covers the admin pages for single pages in the dxx table, each written to zs/<tid>.htm, and the
 * template file editor, with a logged-in Browser per test on the class's shared Site.
 */
namespace jiazheng.Tests;

public class SinglePageTests : IClassFixture<Site>
{
    readonly Site site;
    readonly Browser browser;
    public SinglePageTests(Site site) { this.site = site; browser = new Browser(site); browser.Login(); }

    /// <summary>
    /// tid becomes the file name under zs; the new id is returned.
    /// </summary>
    string Add(string title, string tid) =>
        site.Sql($"insert into dxx(title,neirong,gjz,ms,tid) values('{title}','<p>{title}内容</p>','gjz','ms','{tid}'); select last_insert_rowid();");

    [Fact]
    public void ListAddsAPageAndWritesThemAll()
    {
        browser.Get("/admin/dxx.aspx");
        // The added row gets the title 请修改, by which the test finds it.
        Assert.Contains("alert('添加成功')", browser.Post(("Button1", "添加单页")));
        var id = site.Sql("select id from dxx where title='请修改'");
        Assert.Contains($"dxxxg.aspx?id={id}\"", browser.Get("/admin/dxx.aspx"));
        // Gives the new row a file name so Button2 can write zs/qxg.htm.
        site.Sql($"update dxx set tid='qxg' where id={id}");
        Add("关于我们", "about");
        Assert.Contains("alert('更新成功')", browser.Post(("Button2", "生成全部单页")));
        Assert.Contains("<title>请修改</title>", site.Read("zs/qxg.htm"));
        Assert.Contains("<div><p>关于我们内容</p></div>", site.Read("zs/about.htm"));
    }

    [Fact]
    public void EditChecksTheNewFileName()
    {
        var id = Add("联系我们", "lxwm");
        Add("其他", "taken");
        // A file under the old name lets the test see the rename remove it.
        File.WriteAllText(site.PathOf("zs/lxwm.htm"), "old");
        Assert.Contains("value=\"lxwm\"", browser.Get("/admin/dxxxg.aspx?id=" + id));
        // A changed name without CheckBox1 ticked only brings an alert.
        Assert.Contains("alert('请选种修改')", browser.Post(("TextBox5", "contact"), ("Button1", "修改")));
        // taken is already another row's tid, so the rename fails and the row keeps lxwm.
        Assert.Contains("alert('修改失败')", browser.Post(("TextBox5", "taken"), ("CheckBox1", "on"), ("Button1", "修改")));
        Assert.Equal("lxwm", site.Sql($"select tid from dxx where id={id}"));
        // With a free name and the box ticked, the row, the new file and the removal of the old
        // one all follow.
        Assert.Contains("alert('更新成功')", browser.Post(("TextBox1", "联系方式"), ("Editor1", "<p>电话</p>"), ("TextBox5", "contact"), ("CheckBox1", "on"), ("Button1", "修改")));
        Assert.Equal("联系方式|<p>电话</p>|contact", site.Sql($"select title,neirong,tid from dxx where id={id}"));
        Assert.Contains("<title>联系方式</title>", site.Read("zs/contact.htm"));
        Assert.False(File.Exists(site.PathOf("zs/lxwm.htm")));
    }

    [Fact]
    public void DeleteRemovesThePageAndItsFile()
    {
        var id = Add("删除单页", "scdy");
        File.WriteAllText(site.PathOf("zs/scdy.htm"), "x");
        // The tid in the query string names the file to delete.
        Assert.Contains("alert('删除成功')", browser.Get($"/admin/shanc.aspx?id={id}&tid=scdy"));
        Assert.Equal("0", site.Sql($"select count(*) from dxx where id={id}"));
        Assert.False(File.Exists(site.PathOf("zs/scdy.htm")));
    }

    [Fact]
    public void FileEditLoadsAndSavesInGb2312()
    {
        browser.Get("/admin/wjxg.aspx");
        var template = site.Read("detmb.htm");
        browser.Post(("TextBox1", "detmb.htm"), ("Button1", "读取"));
        // The raw template, placeholder $sj$ included, is loaded into the form.
        Assert.Contains("发布时间：$sj$", browser.Html);
        // Read decodes as GB2312, so an exact match shows the text was saved in that encoding.
        Assert.Contains("alert('更新成功')", browser.Post(("TextBox2", template + "<!-- 模板已修改 -->"), ("Button2", "保存")));
        Assert.Equal(template + "<!-- 模板已修改 -->", site.Read("detmb.htm"));
    }
}
