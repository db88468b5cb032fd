/*
 * Runs the web app and the payroll API stub in memory and tests them together. Host is the app
 * with its apisNomina HttpClient routed to Stub's in-memory server, so no network is used. The
 * HTTP tests call Host directly. The component tests render App with bUnit, using the
 * authentication state provider and authorization services taken from one Host scope, so a sign-in
 * made through the UI changes what authorization sees. Type, Click and SignIn drive the forms by
 * input position and button text.
 */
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
    /// <summary>
    /// Being static, both factories and the stub's in-memory records live for the whole test run,
    /// so a record saved by one test is still there for the others.
    /// </summary>
    private static readonly WebApplicationFactory<stub::Program> Stub = new();
    /// <summary>
    /// ConfigureTestServices runs after the app's own registrations. Adding the same typed client
    /// again adds to its configuration, so the base address set by AddApplicationServices is kept,
    /// while requests go through the stub's handler.
    /// </summary>
    private static readonly WebApplicationFactory<Program> Host = new WebApplicationFactory<Program>().WithWebHostBuilder(web =>
        web.ConfigureTestServices(services => services.AddHttpClient<apisNomina>().ConfigurePrimaryHttpMessageHandler(() => Stub.Server.CreateHandler())));

    public AppTests()
    {
        // This scope is never disposed. Its scoped provider is the one instance that the bUnit
        // container and the assertions share.
        var app = Host.Services.CreateScope().ServiceProvider;
        // In loose mode, JS interop calls that no test has set up return default values instead of
        // failing the render.
        JSInterop.Mode = JSRuntimeMode.Loose;
        Services.AddMudServices();
        // bUnit puts placeholders of its own before these three; the app's take their place.
        Services.AddSingleton(app.GetRequiredService<AuthenticationStateProvider>());
        Services.AddSingleton(app.GetRequiredService<IAuthorizationService>());
        Services.AddSingleton(app.GetRequiredService<IAuthorizationPolicyProvider>());
        // Services that are not registered in the bUnit container, such as apisNomina, are
        // resolved from the app scope, so components call the stub.
        Services.AddFallbackServiceProvider(app);
    }

    // MudBlazor's services are disposed only asynchronously.
    public Task InitializeAsync() => Task.CompletedTask;

    /// <summary>
    /// xUnit calls this after each test. It is implemented explicitly because BunitContext's own
    /// DisposeAsync returns a ValueTask, which is converted here.
    /// </summary>
    Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

    [Fact]
    public async Task UnknownAddressShowsNotFoundInsideMainLayout()
    {
        // The response must be the full page: the not-found title and text, plus the MudBlazor
        // popover provider markup, which the test name ties to the main layout.
        var html = await Host.CreateClient().GetStringAsync("/nowhere");
        Assert.Contains("<title>Not found</title>", html);
        Assert.Contains("404 Error", html);
        Assert.Contains("mud-popover-provider", html);
    }

    [Fact]
    public async Task SignedOutHomeRedirectsToLogin()
    {
        // With redirects turned off, the redirect response itself is returned and its Location can
        // be read. Only the path is compared, so any query string is ignored.
        var response = await Host.CreateClient(new() { AllowAutoRedirect = false }).GetAsync("/");
        Assert.Equal("/login", response.Headers.Location!.AbsolutePath);
    }

    [Fact]
    public async Task WrongPasswordShowsTheMessage_RightOneSignsInAndReturns()
    {
        // The stub compares the passwords exactly: "mal" is not "ana123", so it answers with its
        // "incorrect number or password" error, whose tail is searched for.
        var app = SignIn("1001", "mal");
        app.WaitForAssertion(() => Assert.Contains("contraseña incorrectos", app.Markup));
        // Services holds the same provider instance as the app scope, so this shows that the
        // failed login left the user anonymous.
        Assert.False((await Services.GetRequiredService<AuthenticationStateProvider>().GetAuthenticationStateAsync()).User.Identity!.IsAuthenticated);

        // The second attempt reuses the already rendered App, and therefore the login form that
        // showed the error.
        SignIn(app, "1001", "ana123");
        app.WaitForAssertion(() => Assert.Contains("Ana López", app.Markup));
        Assert.Equal(1001, apisViewBag.UserID);
        Assert.Contains("app-footer", app.Markup);
    }

    [Fact]
    public void EmployeeWithoutThePayrollRoleIsNotAuthorized()
    {
        // The stub gives Marta the role Consulta, so the CapturaNomina policy, which requires
        // Nomina, fails.
        var app = SignIn("1003", "marta123");
        app.WaitForAssertion(() => Assert.Contains("No tiene autorización", app.Markup));
    }

    [Fact]
    public void FormShowsTheDepartment_SaveOpensTheDialog_UpdateOfAMissingRecordOpensNone()
    {
        var app = OpenForm();
        // Ana's stub record has department 10, which the stub's departamento endpoint returns. The
        // first input must show it.
        app.WaitForAssertion(() => Assert.Equal("10", app.FindAll("input")[0].GetAttribute("value")));
        Type(app, 1, "1002");
        Click(app, "Guardar");
        // The stub builds this text from the employee's name, the week and the nómina of the
        // posted record.
        app.WaitForAssertion(() => Assert.Contains("Luis Pérez, semana 1 de la nómina 1", app.Markup));
        Click(app, "Aceptar");
        app.WaitForAssertion(() => Assert.Empty(app.FindAll(".mud-dialog")));

        Click(app, "Cancelar");
        Click(app, "Modificar");
        Type(app, 1, "1002");
        // With these values the stub finds no existing record to update (it is not an add and the
        // key is absent), so it answers with anError. The test expects no dialog.
        Type(app, 2, "2");
        Click(app, "Guardar");
        // Waiting until Guardar is enabled again means the reply has been handled before the
        // dialog check runs.
        app.WaitForAssertion(() => Assert.False(app.FindAll("button").Single(b => b.TextContent == "Guardar").HasAttribute("disabled")));
        Assert.Empty(app.FindAll(".mud-dialog"));
    }

    [Fact]
    public void RangeRulesCorrectTheFields()
    {
        var app = OpenForm();
        // Each tuple is an input index, the typed text and the expected value. For example, 60
        // typed into input 3 shows 54, and negative values show 0. Each value is checked right
        // after Type leaves the field.
        foreach (var (field, typed, shown) in new[] { (3, "60", "54"), (4, "-3", "0"), (5, "50", "45"), (5, "-5", "0") })
        {
            Type(app, field, typed);
            Assert.Equal(shown, app.FindAll("input")[field].GetAttribute("value"));
        }
    }

    private IRenderedComponent<App> OpenForm()
    {
        var app = SignIn("1001", "ana123");
        // The Agregar button is waited for before it is clicked, because it appears only after the
        // sign-in is processed.
        app.WaitForAssertion(() => Assert.Contains("Agregar", app.Markup));
        Click(app, "Agregar");
        return app;
    }

    // Each finds and acts in one dispatch, so that no render replaces the element's handler between the two.
    private static void Click(IRenderedComponent<App> app, string text) =>
        app.InvokeAsync(() => app.FindAll("button").Single(b => b.TextContent == text).Click()).Wait();

    // Types into a field and leaves it, as a user does.
    private static void Type(IRenderedComponent<App> app, int field, string text) => app.InvokeAsync(() =>
    {
        // The input is looked up again for Blur because the change may re-render and replace the
        // element.
        app.FindAll("input")[field].Change(text);
        app.FindAll("input")[field].Blur();
    }).Wait();

    private IRenderedComponent<App> SignIn(string numero, string password)
    {
        // A fresh App with a signed-out provider shows the login form first, so inputs 0 and 1 are
        // the employee number and the password.
        var app = Render<App>();
        SignIn(app, numero, password);
        return app;
    }

    private static void SignIn(IRenderedComponent<App> app, string numero, string password)
    {
        Type(app, 0, numero);
        Type(app, 1, password);
        Click(app, "Entrar");
    }
}
