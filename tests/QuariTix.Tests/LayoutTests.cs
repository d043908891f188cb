/*
 * Tests how the stored auth payload steers Home, MainLayout and App. Home redirects by status and
 * user type; MainLayout shows the menu and name for a stored user and clears storage on log out or
 * when no user is stored; App places each dashboard inside MainLayout and the login page outside
 * it. Storage reads come from Store, and URIs are checked on bUnit's navigation manager.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using QuariTix.Layout;
using QuariTix.Pages;
using Xunit;

namespace QuariTix.Tests;

public class LayoutTests : AppTestContext
{
    /// <summary>
    /// No payload goes to /login; UnVerified goes to /verifyotp whatever the type; Verified with
    /// Seller goes to its dashboard; Verified with an empty or null type goes to /user/update.
    /// </summary>
    [Theory]
    [InlineData(null, null, "/login")]
    [InlineData("UnVerified", "Buyer", "/verifyotp")]
    [InlineData("Verified", "Seller", "/seller/dashboard")]
    [InlineData("Verified", "", "/user/update")]
    [InlineData("Verified", null, "/user/update")]
    public void Home_sends_each_stored_state_to_its_page(string? status, string? userType, string expected)
    {
        // A null status stores nothing, so Loose mode answers getItem with null.
        if (status != null) Store(Payload(status, userType));
        Render<Home>().WaitForAssertion(() => Assert.Equal("http://localhost" + expected, Uri));
    }

    [Fact]
    public void MainLayout_shows_the_buyer_menu_and_name_and_log_out_clears_storage_and_goes_to_login()
    {
        Store(Payload("Verified", "Buyer"));
        // Body is given a fragment so the layout has content to render around.
        var layout = Render<MainLayout>(p => p.Add(l => l.Body, "<p>body</p>"));
        layout.WaitForAssertion(() => Assert.NotNull(layout.Find("a[href='/buyer/dashboard']")));
        Assert.Contains("9876543210", layout.Find(".fw-semibold").TextContent);
        // No clear call happens before log out.
        Assert.Empty(JSInterop.Invocations["localStorage.clear"]);

        layout.FindAll("a.dropdown-item").Single(a => a.TextContent.Contains("Log Out")).Click();
        layout.WaitForAssertion(() => Assert.Equal("http://localhost/login", Uri));
        Assert.Single(JSInterop.Invocations["localStorage.clear"]);
    }

    [Fact]
    public void Home_and_MainLayout_hand_an_unreadable_stored_payload_to_the_renderer()
    {
        // "{" cannot be parsed, and neither component catches the exception, so the render itself
        // throws.
        Store("{");
        Assert.Throws<JsonSerializationException>(() => Render<Home>());
        Assert.Throws<JsonSerializationException>(() => Render<MainLayout>(p => p.Add(l => l.Body, "<p>body</p>")));
    }

    [Fact]
    public void MainLayout_with_no_stored_user_goes_to_login()
    {
        // Nothing is stored, so the layout clears storage once and redirects to login.
        var layout = Render<MainLayout>(p => p.Add(l => l.Body, "<p>body</p>"));
        layout.WaitForAssertion(() => Assert.Equal("http://localhost/login", Uri));
        Assert.Single(JSInterop.Invocations["localStorage.clear"]);
    }

    [Theory]
    [InlineData("/buyer/dashboard", "Buyer", "BuyerDashboard")]
    [InlineData("/seller/dashboard", "Seller", "SellerDashboard")]
    [InlineData("/siteadmin/dashboard", "SiteAdmin", "SiteAdminDashboard")]
    public void App_renders_each_dashboard_inside_MainLayout(string route, string userType, string heading)
    {
        Store(Payload("Verified", userType));
        Services.GetRequiredService<NavigationManager>().NavigateTo(route);
        var app = Render<App>();
        // The heading is looked up in the content area next to #layout-menu, which proves the
        // dashboard renders inside MainLayout.
        app.WaitForAssertion(() => Assert.Equal(heading, app.Find("#layout-menu ~ .layout-page .content-wrapper h3").TextContent));
        Assert.NotNull(app.Find($"#layout-menu a[href='{route}']"));
    }

    [Fact]
    public void App_login_route_shows_the_sign_in_form()
    {
        Services.GetRequiredService<NavigationManager>().NavigateTo("/login");
        var app = Render<App>();
        Assert.Equal("Sign in", app.Find("#formAuthentication button").TextContent);
        // The sign-in form renders without the layout's menu.
        Assert.Empty(app.FindAll("#layout-menu"));
    }
}
