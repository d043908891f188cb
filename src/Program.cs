/*
 * Builds and starts the WebAssembly client: mounts App on the #app element, registers the bound
 * settings, an HTTP client, local storage, toasts and the token-carrying HTTP service, then runs
 * the host.
 */
using Blazored.LocalStorage;
using Blazored.Toast;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using QuariTix;
using QuariTix.Model;
using QuariTix.Services;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");

// ClientAppSetup comes from wwwroot/appsettings.json.
var clientAppSetup = new ClientAppSetup();
builder.Configuration.Bind(clientAppSetup);
builder.Services.AddSingleton(clientAppSetup);
// The base address is the app's own origin; requests built with absolute API URLs, as the pages
// make, ignore it.
builder.Services.AddScoped(sp => new HttpClient { BaseAddress = new Uri(builder.HostEnvironment.BaseAddress) });
builder.Services.AddBlazoredLocalStorage();
builder.Services.AddBlazoredToast();
builder.Services.AddScoped<IBaseHttpService, BaseHttpService>();

await builder.Build().RunAsync();
