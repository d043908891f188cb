#pragma warning disable 1591
using System.Text.RegularExpressions;

namespace Prilaza.Configuration.Model.Application
{
    /// <summary>
    /// Envelope of every API reply; ResponseData holds the payload as nested JSON.
    /// </summary>
    public class ApiResponseModel
    {
        public object? ResponseData { get; set; }
    }

    /// <summary>
    /// Keys shared by the pages.
    /// </summary>
    public static class UtilityEnum
    {
        /// <summary>
        /// Local-storage key of the whole auth payload.
        /// </summary>
        public const string AuthTokenKey = "AuthToken";
    }

    /// <summary>
    /// Checks of the text a user types.
    /// </summary>
    public static class StringHandler
    {
        public static bool IsValidEmail(string value) =>
            Regex.IsMatch(value ?? string.Empty, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");

        /// <summary>
        /// 10 to 15 digits, with an optional leading +.
        /// </summary>
        public static bool IsValidMobileNumber(string value) =>
            Regex.IsMatch(value ?? string.Empty, @"^\+?[0-9]{10,15}$");
    }

    /// <summary>
    /// Marks a service that lives for one scope (one app session in the browser).
    /// </summary>
    public interface IPrilazaScopedService
    {
    }
}
