/*
 * Nested layout that renders inside LoginLayout. It places the page body in a div with classes
 * col-12 and row, wrapped in a center element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace NorroNor.Shared
{
    [Layout(typeof(LoginLayout))]
    public class CenteredCardLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "center");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "col-12 row");
            builder.AddContent(3, Body);
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
