/*
 * Renders a fixed footer as one static markup block of credit links and a notice. It has no
 * parameters and no state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace NorroNor.Shared
{
    public class Footer : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<footer class=\"app-footer\"><div><a href=\"https://coreui.io\">CoreUI</a>\n                <span>&copy; 2018 creativeLabs.</span></div>\n            <div class=\"ml-auto\"><span>Powered by</span>\n                <a href=\"https://coreui.io\">CoreUI</a></div></footer>");
        }
    }
}
