/*
 * Builds the root component tree by hand. A cascading authentication state wraps the router, so
 * every routed page and its authorization checks can read the current user. The router scans the
 * assembly that holds Program for routable components. A matched route is shown through an
 * authorization-aware view with MainLayout as its default layout. An address with no match shows a
 * 404 message inside the same layout.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using NorroNor.Shared;

namespace NorroNor
{
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0 to 20 are fixed and unique, in source order, because the
            // renderer's diffing relies on them. Any new frame needs its own number rather than a
            // reused one.
            builder.OpenComponent<CascadingAuthenticationState>(0);
            // Child content is passed as a delegate, so the router is built inside the cascading
            // component and receives its authentication state.
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(routerBuilder =>
            {
                routerBuilder.OpenComponent<Router>(2);
                routerBuilder.AddAttribute(3, "AppAssembly", typeof(Program).Assembly);
                routerBuilder.AddAttribute(4, "Found", (RenderFragment<RouteData>)(routeData => viewBuilder =>
                {
                    viewBuilder.OpenComponent<AuthorizeRouteView>(5);
                    viewBuilder.AddAttribute(6, "RouteData", routeData);
                    viewBuilder.AddAttribute(7, "DefaultLayout", typeof(MainLayout));
                    // This fragment is shown when the user fails the page's authorization check.
                    // The current user's authentication flag is passed on to the redirect
                    // component.
                    viewBuilder.AddAttribute(8, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => redirectBuilder =>
                    {
                        redirectBuilder.OpenComponent<RedirectToLogin>(9);
                        redirectBuilder.AddAttribute(10, "IsAuthenticated", context.User.Identity!.IsAuthenticated);
                        redirectBuilder.CloseComponent();
                    }));
                    viewBuilder.CloseComponent();
                }));
                routerBuilder.AddAttribute(11, "NotFound", (RenderFragment)(notFoundBuilder =>
                {
                    notFoundBuilder.OpenComponent<PageTitle>(12);
                    notFoundBuilder.AddAttribute(13, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(14, "Not found")));
                    notFoundBuilder.CloseComponent();
                    notFoundBuilder.AddMarkupContent(15, "\n            ");
                    notFoundBuilder.OpenComponent<LayoutView>(16);
                    notFoundBuilder.AddAttribute(17, "Layout", typeof(MainLayout));
                    notFoundBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(layoutBuilder =>
                    {
                        layoutBuilder.AddMarkupContent(19, "<h1>404 Error</h1>\n                ");
                        layoutBuilder.AddMarkupContent(20, "<p>Sorry, there's nothing at this address.</p>");
                    }));
                    notFoundBuilder.CloseComponent();
                }));
                routerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
