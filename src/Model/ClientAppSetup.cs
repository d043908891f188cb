#pragma warning disable 1591

namespace QuariTix.Model
{
    /// <summary>
    /// ClientAppSetup Business model
    /// </summary>
    public class ClientAppSetup
    {
        /// <summary>
        /// Settings for this client app; every member starts non-null, so the pages can read Logo,
        /// ClientAppTitle and RegisterAPIs.AUTH_API.Endpoint without null checks.
        /// </summary>
        public string ClientAppId { get; set; } = string.Empty;
        public string Logo { get; set; } = string.Empty;
        public string ClientBaseAddress { get; set; } = string.Empty;
        public string ClientAppTitle { get; set; } = string.Empty;
        /// <summary>
        /// The sign-in pages build request URLs by appending a path to AUTH_API.Endpoint, so that
        /// endpoint should carry no trailing slash.
        /// </summary>
        public RegisterAPIs RegisterAPIs { get; set; } = new RegisterAPIs();

    }

    /// <summary>
    /// RegisterAPIs list of APIs
    /// </summary>
    public class RegisterAPIs
    {
        /// <summary>
        /// AUTH_API APIDetail
        /// </summary>
        public RegisterAPIDetail AUTH_API { get; set; } = new RegisterAPIDetail();

        /// <summary>
        /// AUTH_API ADMIN_API
        /// </summary>
        public RegisterAPIDetail ADMIN_API { get; set; } = new RegisterAPIDetail();

        /// <summary>
        /// AUTH_API BUSINESS_API
        /// </summary>
        public RegisterAPIDetail BUSINESS_API { get; set; } = new RegisterAPIDetail();
    }
}
