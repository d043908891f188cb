/*
 * Scoped service contract for reading the authenticated user two ways and for GET and POST calls
 * by endpoint, with POST taking a JSON string body.
 */
using Prilaza.BusinessEntityModel.Auth;
using Prilaza.Configuration.Model.Application;
using System.Text.Json;
using static System.Net.WebRequestMethods;

namespace QuariTix.Services;
public interface IBaseHttpService : IPrilazaScopedService
{
    Task<AppAuthResponseModel> GetAuthUserData();
    Task<AppAuthResponseModel> GetAuthUser();
    Task<ApiResponseModel> Get(string endpoint);
    Task<ApiResponseModel> Post(string endpoint, string requestJSON);
}
