#pragma warning disable 1591

namespace QuariTix.Pages.Auth
{
    using System.Net.Http;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Forms;
    using Microsoft.AspNetCore.Components.Routing;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.AspNetCore.Components.Web.Virtualization;
    using Microsoft.JSInterop;
    using QuariTix;
    using QuariTix.Layout;
    using Prilaza.BusinessEntityModel.Auth;
    using Blazored.Toast.Services;
    using Blazored.LocalStorage;
    using QuariTix.Services;
    using Prilaza.Configuration.Model;
    using QuariTix.Model;

    /// <summary>
    /// ForgotPassword class for Auth
    /// </summary>
    public partial class ForgotPassword
    {
        /// <summary>
        /// Gets or ClientAppSetup
        /// </summary>
        [Inject]
        private ClientAppSetup _cientAppSetup { get; set; }

        /// <summary>
        /// Gets or sets the toast service.
        /// </summary>
        [Inject]
        private IToastService _toastService { get; set; }

        /// <summary>
        /// Gets or sets the Http client.
        /// </summary>
        [Inject]
        private HttpClient _httpClient { get; set; }

        /// <summary>
        /// Gets or sets the JavaScript.
        /// </summary>
        [Inject]
        private IJSRuntime _javaScript { get; set; }

        /// <summary>
        /// Gets or sets the navigationManager.
        /// </summary>
        [Inject]
        private NavigationManager _navigationManager { get; set; }

        /// <summary>
        /// Gets or sets the localstorage.
        /// </summary>
        [Inject]
        private ILocalStorageService _localstorage { get; set; }
    }
}
