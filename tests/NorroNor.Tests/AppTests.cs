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
public class AppTests : BunitContext, IAsyncLifetime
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

    // MudBlazor's services are disposed only asynchronously.
    public Task InitializeAsync() => Task.CompletedTask;

    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    [Fact]
    public async Task UnknownAddressShowsNotFoundInsideMainLayout()
    {
        var html = await Host.CreateClient().GetStringAsync("/nowhere");
        Assert.Contains("<title>Not found</title>", html);
        Assert.Contains("404 Error", html);
        Assert.Contains("mud-popover-provider", html);
    }

    [Fact]
    public async Task SignedOutHomeRedirectsToLogin()
    {
        var response = await Host.CreateClient(new() { AllowAutoRedirect = false }).GetAsync("/");
        Assert.Equal("/login", response.Headers.Location!.AbsolutePath);
    }

    [Fact]
    public async Task WrongPasswordShowsTheMessage_RightOneSignsInAndReturns()
    {
        var app = SignIn("1001", "mal");
        app.WaitForAssertion(() => Assert.Contains("contraseña incorrectos", app.Markup));
        Assert.False((await Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);

        SignIn(app, "1001", "ana123");
        app.WaitForAssertion(() => Assert.Contains("Ana López", app.Markup));
        Assert.Equal(1001, apisViewBag.UserID);
        Assert.Contains("app-footer", app.Markup);
    }

    [Fact]
    public void EmployeeWithoutThePayrollRoleIsNotAuthorized()
    {
        var app = SignIn("1003", "marta123");
        app.WaitForAssertion(() => Assert.Contains("No tiene autorización", app.Markup));
    }

    private IRenderedComponent<App> SignIn(string numero, string password)
    {
        var app = Render<App>();
        SignIn(app, numero, password);
        return app;
    }

    private static void SignIn(IRenderedComponent<App> app, string numero, string password)
    {
        app.FindAll("input")[0].Change(numero);
        app.FindAll("input")[1].Change(password);
        app.Find("button").Click();
    }
}
