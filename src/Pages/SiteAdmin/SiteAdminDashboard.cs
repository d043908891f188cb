/*
 * Renders the site administrator landing page at /siteadmin/dashboard as a single fixed heading,
 * reached when Home or Register sees a user type of "siteadmin" in any letter case.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using QuariTix.Model;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace QuariTix.Pages.SiteAdmin
{
    [Route("/siteadmin/dashboard")]
    public class SiteAdminDashboard : ComponentBase
    {
        [Inject] protected ClientAppSetup _cientAppSetup { get; set; }
        [Inject] protected IToastService _toastService { get; set; }
        [Inject] protected HttpClient _httpClient { get; set; }
        [Inject] protected IJSRuntime _javaScript { get; set; } = null!;
        [Inject] protected NavigationManager _navigationManager { get; set; } = null!;
        [Inject] protected ILocalStorageService _localstorage { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The whole view is one raw-markup frame at sequence 0, so it holds no state to
            // re-render.
            builder.AddMarkupContent(0, "<h3>SiteAdminDashboard</h3>");
        }
    }
}
