/*
 * Sends GET and POST requests whose Authorization header carries the access token read from local
 * storage on every call, and parses each reply body into the envelope. Both public send methods go
 * through Send, which reads the stored payload first, so a token saved by one page is used by the
 * next request without recreating the service. When nothing is stored, the Bearer scheme goes out
 * with an empty token.
 */
using Blazored.LocalStorage;
using Prilaza.BusinessEntityModel.Auth;
using Prilaza.Configuration.Model.Application;
using Newtonsoft.Json;
using System.Net.Http.Headers;
using System.Text;

namespace QuariTix.Services;
/// <summary>
/// Reads the stored auth payload and calls APIs with its access token as Bearer.
/// </summary>
public class BaseHttpService : IBaseHttpService
{
    private readonly HttpClient _httpClient;
    private readonly ILocalStorageService _localstorage;

    public BaseHttpService(HttpClient httpClient, ILocalStorageService localstorage)
    {
        _httpClient = httpClient;
        _localstorage = localstorage;
    }

    /// <summary>
    /// The payload stored under UtilityEnum.AuthTokenKey; null when nothing or an empty string is
    /// stored.
    /// </summary>
    public async Task<AppAuthResponseModel> GetAuthUserData()
    {
        string localToken = await _localstorage.GetItemAsStringAsync(UtilityEnum.AuthTokenKey);
        // Malformed stored text is not caught here: Newtonsoft throws, and the tests see that
        // exception reach the page renderer.
        return string.IsNullOrEmpty(localToken) ? null! : JsonConvert.DeserializeObject<AppAuthResponseModel>(localToken)!;
    }

    public Task<AppAuthResponseModel> GetAuthUser() => GetAuthUserData();

    public Task<ApiResponseModel> Get(string endpoint) => Send(new HttpRequestMessage(HttpMethod.Get, endpoint));

    public Task<ApiResponseModel> Post(string endpoint, string requestJSON) =>
        Send(new HttpRequestMessage(HttpMethod.Post, endpoint) { Content = new StringContent(requestJSON, Encoding.UTF8, "application/json") });

    private async Task<ApiResponseModel> Send(HttpRequestMessage request)
    {
        var authUser = await GetAuthUserData();
        request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", authUser?.AccessToken ?? string.Empty);
        var response = await _httpClient.SendAsync(request);
        // The status code is not checked, so an error reply is parsed like any other; an empty
        // body, as in the tests' default 500, gives null.
        return JsonConvert.DeserializeObject<ApiResponseModel>(await response.Content.ReadAsStringAsync())!;
    }
}
