/*
 * Registers the app's services: a typed HttpClient for apisNomina, whose base address is read from
 * the ApisNomina:BaseAddress configuration key, a scoped notification service, and authorization
 * with the CapturaNomina policy, which requires the role Nomina. NominaAuthenticationStateProvider
 * is the scoped AuthenticationStateProvider. It starts with an anonymous user, and SignIn replaces
 * that user with claims from an EmpleadoDTO, so the policy's result follows the employee's Rol.
 */
using System.Security.Claims;
using ApplicationWeb.Services.Comunicats;
using Microsoft.AspNetCore.Components.Authorization;
using Modelo.DTO;
using Modelo.Shared.Notification;

namespace ApplicationWeb.Extensions;

public static class ServiceCollectionExtensions
{
    /// <summary>The policy of the pages that capture payroll: the signed-in employee's role allows it.</summary>
    public const string CapturaNomina = "CapturaNomina";

    public static IServiceCollection AddApplicationServices(this IServiceCollection services)
    {
        // The lambda runs when the typed client is created, so a missing key passes null to new
        // Uri, and that throws at that point rather than at registration.
        services.AddHttpClient<apisNomina>((provider, http) =>
            http.BaseAddress = new Uri(provider.GetRequiredService<IConfiguration>()["ApisNomina:BaseAddress"]!));
        services.AddScoped<IEventNotificationService, EventNotificationService>();
        return services;
    }

    public static IServiceCollection AddAuthorizationPolicy(this IServiceCollection services)
    {
        services.AddAuthentication();
        services.AddAuthorization(options => options.AddPolicy(CapturaNomina, policy => policy.RequireRole("Nomina")));
        // Scoped registration gives one provider per DI scope, so a sign-in is seen only by
        // consumers resolved from the same scope.
        services.AddScoped<AuthenticationStateProvider, NominaAuthenticationStateProvider>();
        return services;
    }
}

/// <summary>Holds the employee that signed in on this circuit.</summary>
public class NominaAuthenticationStateProvider : AuthenticationStateProvider
{
    /// <summary>
    /// An identity with no authentication type reports IsAuthenticated as false, so every scope
    /// starts signed out.
    /// </summary>
    private ClaimsPrincipal user = new(new ClaimsIdentity());

    public override Task<AuthenticationState> GetAuthenticationStateAsync() => Task.FromResult(new AuthenticationState(user));

    public void SignIn(EmpleadoDTO empleado)
    {
        // The authentication type argument is what makes IsAuthenticated true. The claims use the
        // default name and role claim types, so Identity.Name and the RequireRole check read them.
        user = new(new ClaimsIdentity([new(ClaimTypes.Name, empleado.Nombre), new(ClaimTypes.Role, empleado.Rol)], "apisNomina"));
        // Without this notification, components that have already rendered would keep the
        // anonymous state.
        NotifyAuthenticationStateChanged(GetAuthenticationStateAsync());
    }
}
