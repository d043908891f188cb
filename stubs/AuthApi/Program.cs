// STAND-IN: a plain replacement for the auth API, the sign-in service the app calls at
// RegisterAPIs.AUTH_API.Endpoint. It keeps users in memory and serves only the three calls the
// pages make. The one-time code goes to this console instead of a text message.
using System.Security.Cryptography;

var builder = WebApplication.CreateBuilder(args);
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
builder.Services.AddCors(o => o.AddDefaultPolicy(p => p.WithOrigins("http://localhost:5080").AllowAnyHeader().AllowAnyMethod()));
var app = builder.Build();
app.UseCors();

var users = new Dictionary<string, User>();
var lockUsers = new object();

User? ByToken(HttpRequest request)
{
    var token = request.Headers.Authorization.ToString().Replace("Bearer ", "");
    lock (lockUsers) return users.Values.FirstOrDefault(u => u.AccessToken == token && token != "");
}

object Payload(User u) => new { ResponseData = new { u.AccessToken, u.Status, u.UserType, u.UserName, u.ImageIcon } };

app.MapPost("/api/Auth/register", (SignupRequest body) =>
{
    var name = string.IsNullOrEmpty(body.Email) ? body.Mobile : body.Email;
    if (string.IsNullOrEmpty(name)) return Results.BadRequest();
    User user;
    lock (lockUsers)
    {
        if (!users.TryGetValue(name, out user!)) users[name] = user = new User { UserName = name };
        user.AccessToken = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
        user.Otp = RandomNumberGenerator.GetInt32(100000, 1000000).ToString();
        user.Status = "UnVerified";
    }
    Console.WriteLine($"One-time code for {name}: {user.Otp}");
    return Results.Ok(Payload(user));
});

app.MapPost("/api/User/verifyotp", (HttpRequest request, VerifyRequest body) =>
{
    var user = ByToken(request);
    if (user == null) return Results.Unauthorized();
    if (body.OTP != user.Otp) return Results.BadRequest();
    user.Status = "Verified";
    return Results.Ok(Payload(user));
});

app.MapPost("/api/User/profile/update", (HttpRequest request, SignupRequest body) =>
{
    var user = ByToken(request);
    if (user == null) return Results.Unauthorized();
    if (body.UserType != 2 && body.UserType != 3) return Results.BadRequest();
    user.UserType = body.UserType == 2 ? "Buyer" : "Seller";
    return Results.Ok(Payload(user));
});

// The address that src/wwwroot/appsettings.json names as AUTH_API.Endpoint.
app.Run("http://localhost:5081");

record SignupRequest(string? Email, string? Mobile, int UserType);
record VerifyRequest(string? OTP);

class User
{
    public string AccessToken { get; set; } = "";
    public string Status { get; set; } = "UnVerified";
    public string UserType { get; set; } = "";
    public string UserName { get; set; } = "";
    public string ImageIcon { get; set; } = "";
    public string Otp { get; set; } = "";
}
