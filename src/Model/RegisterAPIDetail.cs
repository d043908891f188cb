#pragma warning disable 1591

namespace QuariTix.Model
{
    /// <summary>
    /// RegisterAPIDetail: where one API is reached
    /// </summary>
    public class RegisterAPIDetail
    {
        /// <summary>
        /// Base address of the API, without a trailing slash.
        /// </summary>
        public string Endpoint { get; set; } = string.Empty;
    }
}
