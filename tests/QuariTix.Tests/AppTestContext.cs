/*
 * Test base that registers the same services as the client but sends every HTTP request to a fake
 * handler, which records it and answers from the replaceable Reply function. Local storage goes
 * through the real Blazored service over bUnit's JS interop: Store sets what getItem returns for
 * the auth key, and Written reads back the matching setItem calls. Loose mode lets any other JS
 * call return a default without setup.
 */
using Blazored.LocalStorage;
using Blazored.Toast;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Prilaza.Configuration.Model.Application;
using QuariTix.Model;
using QuariTix.Services;
using System.Net;

namespace QuariTix.Tests;

/// <summary>
/// Registers the services as Program.cs does; HTTP goes to a fake handler, local storage to the
/// real Blazored service over bUnit's JS interop.
/// </summary>
public class AppTestContext : BunitContext
{
    public const string AuthApi = "http://auth.test";
    public readonly List<(HttpRequestMessage Request, string Body)> Sent = new();
    /// <summary>
    /// The default is a 500 with no body, so a test that sets no Reply exercises the failure path.
    /// </summary>
    public Func<HttpRequestMessage, HttpResponseMessage> Reply = _ => new HttpResponseMessage(HttpStatusCode.InternalServerError);

    public AppTestContext()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        var setup = new ClientAppSetup { ClientAppTitle = "QuariTix", Logo = "logo.png" };
        // Pages build request URLs from this endpoint, which is why the tests compare request URIs
        // with AuthApi plus a path.
        setup.RegisterAPIs.AUTH_API.Endpoint = AuthApi;
        Services.AddSingleton(setup);
        // The factory captures this context, so each request reaches Sent and Reply of the running
        // test; the base matches bUnit's navigation base, which the Uri checks assume.
        Services.AddScoped(sp => new HttpClient(new FakeHandler(this)) { BaseAddress = new Uri("http://localhost/") });
        Services.AddBlazoredLocalStorage();
        Services.AddBlazoredToast();
        Services.AddScoped<IBaseHttpService, BaseHttpService>();
    }

    public string Uri => Services.GetRequiredService<NavigationManager>().Uri;

    /// <summary>
    /// The text is returned as given, so Store("") and Store("{") test empty and unreadable
    /// storage.
    /// </summary>
    public void Store(string payload) => JSInterop.Setup<string>("localStorage.getItem", UtilityEnum.AuthTokenKey).SetResult(payload);

    /// <summary>
    /// Every payload carries the token "tok-1", which the "Bearer tok-1" checks rely on; a null
    /// userType is written as a JSON null.
    /// </summary>
    public static string Payload(string status, string? userType) =>
        new JObject { ["AccessToken"] = "tok-1", ["Status"] = status, ["UserType"] = userType, ["UserName"] = "9876543210", ["ImageIcon"] = "" }.ToString();

    public static Func<HttpRequestMessage, HttpResponseMessage> Ok(string payload) =>
        _ => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"ResponseData\":" + payload + "}") };

    /// <summary>
    /// The values written under the auth key, oldest first.
    /// </summary>
    public List<string> Written => JSInterop.Invocations["localStorage.setItem"]
        .Where(i => (string)i.Arguments[0]! == UtilityEnum.AuthTokenKey).Select(i => (string)i.Arguments[1]!).ToList();

    private class FakeHandler(AppTestContext context) : HttpMessageHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken ct)
        {
            // A request without content, such as a GET, is recorded with an empty body.
            context.Sent.Add((request, request.Content == null ? "" : await request.Content.ReadAsStringAsync(ct)));
            return context.Reply(request);
        }
    }
}
