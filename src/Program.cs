/*
 * Starts the web host with Startup. Startup registers Razor Pages, server-side Blazor, MudBlazor
 * services, a local code snippet service, and the application and authorization extensions. It
 * then builds the request pipeline, which ends at the Blazor hub and a host page.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using ApplicationWeb.Extensions;
using NorroNor.Services;
using MudBlazor.Services;
using Modelo.ClasesGenericas;
using Modelo.Interfaces;

namespace NorroNor
{
    public class Program
    {
        public static void Main(string[] args)
        {
            CreateHostBuilder(args).Build().Run();
        }

        public static IHostBuilder CreateHostBuilder(string[] args) =>
            Host.CreateDefaultBuilder(args)
                .ConfigureWebHostDefaults(webBuilder =>
                {
                    webBuilder.UseStartup<Startup>();
                });
    }

    public class Startup
    {
        public Startup(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        public IConfiguration Configuration { get; }

        public void ConfigureServices(IServiceCollection services)
        {
            services.AddRazorPages();
            services.AddServerSideBlazor();
            services.AddMudServices();
            services.AddScoped<ICodeSnippetService, LocalSnippetService>();
            services.AddApplicationServices();
            services.AddAuthorizationPolicy();
            // As a singleton, one IUserInfo instance is shared by every request and circuit for
            // the app's lifetime.
            services.AddSingleton<IUserInfo, UserInfo>();
        }

        public void Configure(IApplicationBuilder app, IWebHostEnvironment env)
        {
            if (env.IsDevelopment())
            {
                app.UseDeveloperExceptionPage();
            }
            else
            {
                app.UseExceptionHandler("/Error");
                app.UseHsts();
            }

            app.UseHttpsRedirection();
            app.UseStaticFiles();

            // Routing runs before authentication and authorization so they can see the matched
            // endpoint's metadata, and both run before the endpoints.
            app.UseRouting();
            app.UseAuthentication();
            app.UseAuthorization();

            app.UseEndpoints(endpoints =>
            {
                endpoints.MapBlazorHub();
                // Any path that no endpoint matches gets the _Host page, which lets the Blazor
                // router resolve the address.
                endpoints.MapFallbackToPage("/_Host");
            });
        }
    }
}
