extern alias stub;
using ApplicationWeb.Services.Comunicats;
using Bunit;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using MudBlazor.Services;
using Xunit;

namespace NorroNor.Tests;

/// <summary>The app as NorroNor.Program joins it, with the payroll API stand-in in memory.</summary>
public class AppTests : BunitContext
{
    private static readonly WebApplicationFactory<stub::Program> Stub = new();
    private static readonly WebApplicationFactory<Program> Host = new WebApplicationFactory<Program>().WithWebHostBuilder(web =>
        web.ConfigureTestServices(services => services.AddHttpClient<apisNomina>().ConfigurePrimaryHttpMessageHandler(() => Stub.Server.CreateHandler())));

    public AppTests()
    {
        var app = Host.Services.CreateScope().ServiceProvider;
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        Services.AddSingleton(app.GetRequiredService<AuthenticationStateProvider>());
        Services.AddSingleton(app.GetRequiredService<IAuthorizationService>());
        Services.AddSingleton(app.GetRequiredService<IAuthorizationPolicyProvider>());
        Services.AddFallbackServiceProvider(app);
    }

    [Fact]
    public async Task UnknownAddressShowsNotFoundInsideMainLayout()
    {
        var html = await Host.CreateClient().GetStringAsync("/nowhere");
        Assert.Contains("<title>Not found</title>", html);
        Assert.Contains("404 Error", html);
        Assert.Contains("mud-popover-provider", html);
    }
}
