/*
 * A Blazor page, served at both /register and /login, that renders a one-field sign-in form and
 * posts what is typed to the auth API. The text box is bound to inputValue through an onchange
 * binder, and the button's click handler starts RegisterUser. RegisterUser sorts the input into
 * email, mobile number or neither, then builds an AppSignupRequest and POSTs it as JSON. On a 200
 * reply that carries an access token, it stores the reply data in local storage and navigates by
 * user type. Every other outcome ends in a toast rather than an exception.
 */
using Blazored.LocalStorage;
using Blazored.Toast.Services;
using Prilaza.BusinessEntityModel.Auth;
using Prilaza.Configuration.Model.Application;
using QuariTix.Layout;
using QuariTix.Model;
using QuariTix.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Newtonsoft.Json;
using System.Net;
using System.Text;

namespace QuariTix.Pages.Auth
{
    /// <summary>
    /// Both routes map to this one component, so /login and /register show the same form and call
    /// the same register endpoint.
    /// </summary>
    [Layout(typeof(WebLayout))]
    [Route("/register")]
    [Route("/login")]
    public class Register:ComponentBase
    {
        /// <summary>
        /// Supplies the auth API base address, the logo URL and the app title, and is read by both
        /// RegisterUser and BuildRenderTree.
        /// </summary>
        [Inject] protected ClientAppSetup _cientAppSetup { get; set; }
        [Inject] protected IToastService _toastService { get; set; }
        [Inject] protected HttpClient _httpClient { get; set; }
        [Inject] protected IJSRuntime _javaScript { get; set; } = null!;
        [Inject] protected NavigationManager _navigationManager { get; set; } = null!;
        [Inject] protected ILocalStorageService _localstorage { get; set; }

        /// <summary>
        /// Raw text box contents, written back only when the input raises onchange.
        /// </summary>
        private string inputValue { get; set; } = string.Empty;
        /// <summary>
        /// Request sent to the API; RegisterUser replaces it with a fresh instance on every call.
        /// </summary>
        AppSignupRequest register { get; set; } = new AppSignupRequest();

        /// <summary>
        /// Returns nothing useful to the caller: its result is either a navigation or a toast, and
        /// all exceptions are caught inside.
        /// </summary>
        public async Task RegisterUser()
        {
            // The token from this source is passed only to the local storage write below.
            var tokenSource = new CancellationTokenSource();
            var ct = tokenSource.Token;

            try
            {

                // Each click starts a new request, so only what the box holds now is checked and sent.
                register = new AppSignupRequest();
                // Both checks run on the same text independently, so a value accepted by both
                // fills both fields, and one accepted by neither leaves both empty.
                if (StringHandler.IsValidEmail(inputValue))
                {
                    register.Email = inputValue;
                }

                if (StringHandler.IsValidMobileNumber(inputValue))
                {
                    register.Mobile = inputValue;
                }

                // Empty input also lands here, and no request is sent.
                if (string.IsNullOrEmpty(register.Email) && string.IsNullOrEmpty(register.Mobile))
                {
                    _toastService.ShowWarning("Please provide valid email or mobile.");
                }
                else
                {
                    // The path is appended directly to the configured Endpoint string.
                    var request = new Uri(_cientAppSetup.RegisterAPIs.AUTH_API.Endpoint + "/api/Auth/register");
                    var requestContent = new StringContent(JsonConvert.SerializeObject(register), Encoding.UTF8, "application/json");
                    var requestMessage = new HttpRequestMessage(HttpMethod.Post, request);
                    requestMessage.Version = HttpVersion.Version10;
                    requestMessage.Content = requestContent;
                    // A transport failure throws here and is reported by the catch block.
                    var apiResponse = await _httpClient.SendAsync(requestMessage);
                    // Only exactly 200 counts as success, so other 2xx codes such as 201 also show
                    // the error toast.
                    if (apiResponse.StatusCode == HttpStatusCode.OK)
                    {
                        // The body is an envelope whose ResponseData is turned back into a string
                        // and deserialized a second time into the auth model. A null body or
                        // ResponseData throws and is caught below.
                        ApiResponseModel? response = JsonConvert.DeserializeObject<ApiResponseModel>(await apiResponse.Content.ReadAsStringAsync());


                        AppAuthResponseModel? userAuthorizationModel = JsonConvert.DeserializeObject<AppAuthResponseModel>(response.ResponseData.ToString());

                        if (!string.IsNullOrEmpty(userAuthorizationModel.AccessToken))
                        {
                            // The whole ResponseData JSON is stored under
                            // UtilityEnum.AuthTokenKey, not only the access token.
                            await _localstorage.SetItemAsStringAsync(UtilityEnum.AuthTokenKey, response.ResponseData.ToString(), ct);
                            // Lower-casing lets "Seller" and "SELLER" match the same case, while a
                            // null or unknown type goes to the root route.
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
                                    _navigationManager.NavigateTo("/");
                                    break;
                            }
                        }
                        else
                        {
                            // Reached when the server answered 200 but gave no access token.
                            _toastService.ShowWarning("Please provide valid email or mobile.");
                        }

                    }
                    else
                    {
                        _toastService.ShowError("Unable to login.");
                    }

                }
            }
            catch (Exception)
            {
                // JSON, transport and null-reference failures all end here with the same message
                // as a non-200 reply.
                _toastService.ShowError("Unable to login.");
            }

        }

        /// <summary>
        /// The render tree is built by hand, and each call site has a fixed sequence number that
        /// Blazor's diffing relies on. New frames need numbers that are unique and keep increasing
        /// in source order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "container-xxl");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "authentication-wrapper authentication-basic container-p-y");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "authentication-inner");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "card");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "card-body");

            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "app-brand justify-content-center");
            builder.OpenElement(12, "a");
            builder.AddAttribute(13, "href", "index.html");
            builder.AddAttribute(14, "class", "app-brand-link gap-2");
            builder.OpenElement(15, "span");
            builder.AddAttribute(16, "class", "app-brand-logo demo");
            builder.OpenElement(17, "img");
            builder.AddAttribute(18, "width", "180");
            builder.AddAttribute(19, "height", "55");
            builder.AddAttribute(20, "src", _cientAppSetup.Logo);
            // These four closes unwind img, span, a and the brand div, in reverse order of
            // opening.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(21, "h4");
            builder.AddAttribute(22, "class", "mb-2");
            builder.AddContent(23, "Welcome to ");
            builder.AddContent(24, _cientAppSetup.ClientAppTitle);
            builder.AddMarkupContent(25, "! 👋");
            builder.CloseElement();

            builder.AddMarkupContent(26, "<p class=\"mb-4\">Please Enter your mobile to register your account and start the adventure</p>");

            builder.OpenElement(27, "form");
            builder.AddAttribute(28, "id", "formAuthentication");
            builder.AddAttribute(29, "class", "mb-3");

            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "mb-3");
            builder.AddMarkupContent(32, "<label for=\"email\" class=\"form-label\">Mobile</label>");
            builder.OpenElement(33, "input");
            builder.AddAttribute(34, "type", "text");
            builder.AddAttribute(35, "class", "form-control");
            builder.AddAttribute(36, "id", "email");
            builder.AddAttribute(37, "name", "email-username");
            builder.AddAttribute(38, "placeholder", "Enter your email or username");
            builder.AddAttribute(39, "autofocus");
            // With the onchange binder and SetUpdatesAttributeName, this reproduces @bind: the
            // value is formatted into the attribute, changes write back to inputValue, and the
            // renderer knows the event updates value.
            builder.AddAttribute(40, "value", BindConverter.FormatValue(inputValue));
            builder.AddAttribute(41, "onchange", EventCallback.Factory.CreateBinder(this, value => inputValue = value, inputValue));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "mb-3");
            builder.OpenElement(44, "button");
            builder.AddAttribute(45, "class", "btn btn-primary d-grid w-100");
            builder.AddAttribute(46, "type", "button");
            // The task is discarded rather than awaited, so the callback completes at once, and
            // RegisterUser's own try/catch reports its failures.
            builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { _ = RegisterUser(); }));
            builder.AddContent(48, "Sign in");
            builder.CloseElement();
            builder.CloseElement();

            // Closes the form; the five closes after it end card-body, card, authentication-inner,
            // the wrapper and the container.
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }
    }


}
