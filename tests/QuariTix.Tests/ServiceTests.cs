/*
 * Tests BaseHttpService resolved from the container as the pages get it, and the StringHandler
 * checks of typed email and mobile values.
 */
using Prilaza.Configuration.Model.Application;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using QuariTix.Services;
using System.Net;
using Xunit;

namespace QuariTix.Tests;

public class ServiceTests : AppTestContext
{
    [Fact]
    public async Task BaseHttpService_Get_and_Post_carry_the_bearer_token_and_return_ResponseData()
    {
        // The same payload is stored for the token and returned as the reply.
        Store(Payload("Verified", "Buyer"));
        Reply = Ok(Payload("Verified", "Buyer"));
        var service = Services.GetRequiredService<IBaseHttpService>();

        var got = await service.Get(AuthApi + "/api/any");
        var posted = await service.Post(AuthApi + "/api/any", "{\"x\":1}");

        // ResponseData is deserialized into object, so Newtonsoft yields a JObject whose ToString
        // gives JSON text again.
        Assert.Equal("Buyer", (string?)JObject.Parse(got.ResponseData!.ToString()!)["UserType"]);
        Assert.Equal("Buyer", (string?)JObject.Parse(posted.ResponseData!.ToString()!)["UserType"]);
        // Both requests read the stored token, so each carries "Bearer tok-1".
        Assert.All(Sent, s => Assert.Equal("Bearer tok-1", s.Request.Headers.Authorization!.ToString()));
        Assert.Equal([HttpMethod.Get, HttpMethod.Post], Sent.Select(s => s.Request.Method));
        // The POST body reaches the handler unchanged.
        Assert.Equal("{\"x\":1}", Sent[1].Body);
    }

    [Fact]
    public async Task BaseHttpService_GetAuthUser_is_null_when_an_empty_string_is_stored()
    {
        // An empty stored string gives null rather than a parse error.
        Store("");
        Assert.Null(await Services.GetRequiredService<IBaseHttpService>().GetAuthUser());
    }

    [Fact]
    public void StringHandler_tells_valid_emails_and_mobile_numbers()
    {
        Assert.True(StringHandler.IsValidEmail("someone@example.com"));
        Assert.False(StringHandler.IsValidEmail("abc"));
        // "a@b" fails because the email pattern needs a dot after the @.
        Assert.False(StringHandler.IsValidEmail("a@b"));
        Assert.False(StringHandler.IsValidEmail("9876543210"));
        Assert.True(StringHandler.IsValidMobileNumber("9876543210"));
        Assert.True(StringHandler.IsValidMobileNumber("+919876543210"));
        // Five digits is below the ten-digit minimum; letters anywhere fail the digits-only
        // pattern.
        Assert.False(StringHandler.IsValidMobileNumber("12345"));
        Assert.False(StringHandler.IsValidMobileNumber("98765abc10"));
        Assert.False(StringHandler.IsValidMobileNumber("someone@example.com"));
    }
}
