#pragma warning disable 1591

namespace Prilaza.BusinessEntityModel.Auth
{
    /// <summary>
    /// The auth payload the API returns in ResponseData and the pages store under
    /// UtilityEnum.AuthTokenKey. Status is "UnVerified" until the one-time code is verified.
    /// </summary>
    public class AppAuthResponseModel
    {
        public string AccessToken { get; set; } = string.Empty;
        public string Status { get; set; } = string.Empty;
        public string UserType { get; set; } = string.Empty;
        public string UserName { get; set; } = string.Empty;
        public string ImageIcon { get; set; } = string.Empty;
    }

    /// <summary>
    /// Sign-up request: an email or a mobile number, and the chosen user type (2 buyer, 3 seller).
    /// </summary>
    public class AppSignupRequest
    {
        public string? Email { get; set; }
        public string? Mobile { get; set; }
        public int UserType { get; set; }
    }

    /// <summary>
    /// The one-time code typed on the verification page.
    /// </summary>
    public class AppVerifyOTPModel
    {
        public string OTP { get; set; } = string.Empty;
    }
}
