/*
 * A redirect-only entry page for /, /index and /home that renders nothing itself. Once
 * initialized, it asks IBaseHttpService.GetAuthUser for the current user and picks a route from
 * the result. No user leads to /login and a status of "UnVerified" leads to /verifyotp. Otherwise
 * the user type chooses a dashboard.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using Prilaza.BusinessEntityModel.Auth;
using QuariTix.Model;
using QuariTix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace QuariTix.Pages
{
    [Route("/")]
    [Route("/index")]
    [Route("/home")]
    public class Home : ComponentBase
    {
        [Inject] private IBaseHttpService _baseHttpService { get; set; }

        protected async override Task OnInitializedAsync()
        {
            AppAuthResponseModel? userAuthorizationModel = await this._baseHttpService.GetAuthUser();
            // A null from GetAuthUser is treated as not signed in.
            if (userAuthorizationModel == null)
            {
                _navigationManager.NavigateTo("/login");
            }
            else if (userAuthorizationModel.Status == "UnVerified")
            {
                // The status check is an exact, case-sensitive match, unlike the user-type switch
                // below, so "unverified" falls through to the role routing.
                _navigationManager.NavigateTo("/verifyotp");
            }
            else
            {
                // Role matching ignores case, so "Buyer" and "BUYER" both reach the buyer
                // dashboard; any other role, empty or missing included, goes to profile update.
                switch (userAuthorizationModel.UserType?.ToLower())
                {

                    case "siteadmin":
                        _navigationManager.NavigateTo("/siteadmin/dashboard");
                        break;
                    case "buyer":
                        _navigationManager.NavigateTo("/buyer/dashboard");
                        break;
                    case "seller":
                        _navigationManager.NavigateTo("/seller/dashboard");
                        break;
                    default:
                        _navigationManager.NavigateTo("/user/update");
                        break;
                }

            }

        }

        /// <summary>
        /// These are declared after OnInitializedAsync, but Blazor sets injected properties before
        /// initialization runs, so _navigationManager is ready when it is used above.
        /// </summary>
        [Inject] protected ClientAppSetup _cientAppSetup { get; set; }
        [Inject] protected IToastService _toastService { get; set; }
        [Inject] protected HttpClient _httpClient { get; set; }
        [Inject] protected IJSRuntime _javaScript { get; set; } = null!;
        [Inject] protected NavigationManager _navigationManager { get; set; } = null!;
        [Inject] protected ILocalStorageService _localstorage { get; set; }
    }
}
