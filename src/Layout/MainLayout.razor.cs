/*
 * Checks the signed-in user on first load and redirects by its state: no user or token clears
 * local storage and goes to login, status "UnVerified" goes to OTP verification, and an empty user
 * type goes to the profile update page. AppInit JavaScript then runs and the layout re-renders;
 * Logout clears storage and returns to login.
 */
using Blazored.LocalStorage;
using Prilaza.BusinessEntityModel.Auth;
using QuariTix.Model;
using QuariTix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;

namespace QuariTix.Layout;

public partial class MainLayout
{

    [Inject]
    private IBaseHttpService? _baseHttpService { get; set; }
    private AppAuthResponseModel authUser { get; set; }

    protected override async Task OnInitializedAsync()
    {
        authUser = await _baseHttpService.GetAuthUser();
        if (authUser == null || string.IsNullOrEmpty(authUser.AccessToken))
        {
            await _localstorage.ClearAsync();
            _navigationManager.NavigateTo("/login", false, false);
        }
        else if (authUser.Status == "UnVerified")
        {
            _navigationManager.NavigateTo("/verifyotp", false, false);
        }
        else if (string.IsNullOrEmpty(authUser.UserType))
        {
            _navigationManager.NavigateTo("/user/update", false, false);
        }
   

        // This still runs after a redirect, since no branch returns early.
        await _javaScript.InvokeVoidAsync("AppInit");
        // Re-render after the awaits to show the role menu and dropdown.
        StateHasChanged();
    }

    private async Task Logout()
    {
        await _localstorage.ClearAsync();
        _navigationManager.NavigateTo("/login", false, false);
    }
}
