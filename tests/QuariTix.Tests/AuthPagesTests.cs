/*
 * bUnit tests of the three sign-in pages, Register, VerifyOtp and RegisterUserType. Each test
 * types into the page, clicks its button and then checks the recorded request (URL, bearer header,
 * JSON body), the values written under the auth key, the toasts shown and the URI the navigation
 * manager ends at. Success replies come from Ok with a canned payload; when Reply is left alone
 * the fake answers 500, which drives the error cases.
 */
using Blazored.Toast;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using QuariTix.Pages.Auth;
using Xunit;

namespace QuariTix.Tests;

public class AuthPagesTests : AppTestContext
{
    /// <summary>
    /// With an UnVerified reply, an empty or null user type ends at the site root, while "Buyer"
    /// ends at the buyer dashboard.
    /// </summary>
    [Theory]
    [InlineData("", "http://localhost/")]
    [InlineData(null, "http://localhost/")]
    [InlineData("Buyer", "http://localhost/buyer/dashboard")]
    public void Register_posts_a_valid_mobile_stores_the_payload_and_goes_to_the_roles_page(string? userType, string expected)
    {
        Reply = Ok(Payload("UnVerified", userType));
        Services.GetRequiredService<NavigationManager>().NavigateTo("/login");
        var page = Render<Register>();
        // Ten digits, so the mobile check passes, and the body shows it sent as Mobile rather than
        // Email.
        page.Find("input").Change("9876543210");
        page.Find("button").Click();

        page.WaitForAssertion(() => Assert.Equal(expected, Uri));
        var (request, body) = Assert.Single(Sent);
        Assert.Equal(AuthApi + "/api/Auth/register", request.RequestUri!.ToString());
        Assert.Equal("9876543210", (string?)JObject.Parse(body)["Mobile"]);
        // What is stored is the reply's ResponseData, so its UserType follows the parameter, null
        // included.
        Assert.Equal(userType, (string?)JObject.Parse(Assert.Single(Written))["UserType"]);
    }

    [Fact]
    public void Register_warns_and_posts_nothing_for_an_empty_box_or_an_invalid_value_after_a_valid_one()
    {
        // Toast markup only appears if the container component is rendered alongside the page.
        var toasts = Render<BlazoredToasts>();
        var page = Render<Register>();
        // Clicking before typing tests the empty box.
        page.Find("button").Click();
        toasts.WaitForAssertion(() => Assert.Contains("Please provide valid email or mobile.", toasts.Markup));
        Assert.Empty(Sent);

        Reply = Ok(Payload("UnVerified", ""));
        page.Find("input").Change("someone@example.com");
        page.Find("button").Click();
        // Waiting for the request keeps the next input change from racing the asynchronous click
        // handler.
        page.WaitForAssertion(() => Assert.Single(Sent));
        page.Find("input").Change("abc");
        page.Find("button").Click();
        // Two toasts in total after three clicks: the empty-box warning and the one for "abc",
        // which fails both the email and the mobile pattern.
        toasts.WaitForAssertion(() => Assert.Equal(2, toasts.FindAll(".blazored-toast").Count));
        Assert.Single(Sent);
    }

    [Fact]
    public void Register_shows_unable_to_login_when_the_reply_is_not_200()
    {
        // No Reply is set, so the fake's 500 reaches the page.
        var toasts = Render<BlazoredToasts>();
        var page = Render<Register>();
        page.Find("input").Change("9876543210");
        page.Find("button").Click();
        toasts.WaitForAssertion(() => Assert.Contains("Unable to login.", toasts.Markup));
        // A failed sign-in stores nothing.
        Assert.Empty(Written);
    }

    [Fact]
    public void VerifyOtp_posts_the_code_with_the_stored_token_stores_the_new_payload_and_goes_home()
    {
        // The stored token is what the page's request must carry as its bearer header.
        Store(Payload("UnVerified", ""));
        Reply = Ok(Payload("Verified", ""));
        var page = Render<VerifyOtp>();
        page.Find("input").Change("123456");
        page.Find("button").Click();

        page.WaitForAssertion(() => Assert.Equal("http://localhost/home", Uri));
        var (request, body) = Assert.Single(Sent);
        Assert.Equal(AuthApi + "/api/User/verifyotp", request.RequestUri!.ToString());
        Assert.Equal("Bearer tok-1", request.Headers.Authorization!.ToString());
        Assert.Equal("123456", (string?)JObject.Parse(body)["OTP"]);
        // The stored payload is replaced by the reply's, now Verified.
        Assert.Equal("Verified", (string?)JObject.Parse(Assert.Single(Written))["Status"]);
    }

    [Fact]
    public void VerifyOtp_refused_code_shows_the_error_and_clears_the_stored_payload()
    {
        // No Reply is set, so the verification call gets the default 500.
        Store(Payload("UnVerified", ""));
        var toasts = Render<BlazoredToasts>();
        var page = Render<VerifyOtp>();
        page.Find("input").Change("000000");
        page.Find("button").Click();

        toasts.WaitForAssertion(() => Assert.Contains("OTP Expire or not verify.", toasts.Markup));
        // The payload is overwritten with an empty string, which GetAuthUserData treats as no
        // stored user.
        page.WaitForAssertion(() => Assert.Equal("", Assert.Single(Written)));
    }

    [Fact]
    public void RegisterUserType_seller_posts_type_3_with_the_token_and_lands_on_the_seller_dashboard()
    {
        Store(Payload("Verified", ""));
        Reply = Ok(Payload("Verified", "Seller"));
        var page = Render<RegisterUserType>();
        // The second radio is the seller choice; the value passed to Change is what the input
        // receives.
        page.Find("#inlineRadio2").Change("S");
        page.Find("button").Click();

        page.WaitForAssertion(() => Assert.Equal("http://localhost/seller/dashboard", Uri));
        var (request, body) = Assert.Single(Sent);
        Assert.Equal(AuthApi + "/api/User/profile/update", request.RequestUri!.ToString());
        Assert.Equal("Bearer tok-1", request.Headers.Authorization!.ToString());
        // 3 is the seller code of AppSignupRequest.UserType.
        Assert.Equal(3, (int?)JObject.Parse(body)["UserType"]);
    }

    [Fact]
    public void RegisterUserType_with_no_choice_warns_and_sends_nothing()
    {
        var toasts = Render<BlazoredToasts>();
        // Clicking with no radio chosen must stop before any request.
        Render<RegisterUserType>().Find("button").Click();
        toasts.WaitForAssertion(() => Assert.Contains("Please select valid user type.", toasts.Markup));
        Assert.Empty(Sent);
    }
}
