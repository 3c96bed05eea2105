/*
 * Checks admin login, logout and password change through Browser sessions on the class's shared
 * Site, judging each step by the alert or page sent back.
 */
namespace jiazheng.Tests;

public class AccountTests : IClassFixture<Site>
{
    readonly Site site;
    public AccountTests(Site site) { this.site = site; }

    [Fact]
    public void LoginChecksCodeThenPassword()
    {
        var browser = new Browser(site);
        // Name and password are right here, so only the code can bring this message; the next call
        // sends the right code with a wrong password.
        Assert.Contains("输入的验证码错误", browser.Login(code: "0"));
        Assert.Contains("输入的用户或密码错误", browser.Login(password: "wrong"));
        Assert.Contains("登录超时", browser.Get("/admin/mima.aspx"));
        Assert.Contains("alert('登录成功');window.location.href='admin_index.html'", browser.Login());
        Assert.DoesNotContain("登录超时", browser.Get("/admin/mima.aspx"));
        Assert.Contains("href=\"xxgl.aspx\"", browser.Get("/admin/admin_index.html"));
    }

    [Fact]
    public void LogoutEndsTheSession()
    {
        var browser = new Browser(site);
        browser.Login();
        Assert.Contains("alert('退出成功')", browser.Get("/admin/tuic.aspx"));
        Assert.Contains("alert('登录超时');top.location.href='login.aspx'", browser.Get("/admin/xxgl.aspx"));
    }

    [Fact]
    public void PasswordChangesOnlyWithTheOldOne()
    {
        var browser = new Browser(site);
        var seeded = site.Sql("select npwd from adminlog");
        browser.Login();
        browser.Get("/admin/mima.aspx");
        // TextBox1 must hold the current password; the form is fetched again so the second Post
        // starts from the page's own fields rather than the first reply.
        Assert.Contains("alert('更新失败')", browser.Post(("TextBox1", "wrong"), ("TextBox2", "new2"), ("TextBox3", "new2"), ("Button1", "修改")));
        browser.Get("/admin/mima.aspx");
        Assert.Contains("alert('更新成功')", browser.Post(("TextBox1", "admin"), ("TextBox2", "new2"), ("TextBox3", "new2"), ("Button1", "修改")));
        try
        {
            Assert.Contains("输入的用户或密码错误", new Browser(site).Login());
            Assert.Contains("登录成功", new Browser(site).Login(password: "new2"));
            // The column must not hold the new password as typed.
            Assert.DoesNotContain("new2", site.Sql("select npwd from adminlog"));
        }
        finally { site.Sql($"update adminlog set npwd='{seeded}'"); }
    }
}
