/*
 * Declares a Blazor component with no parameters, state or injected services, and its render step
 * is empty.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace ValreFen.Components.Controls
{
    /// <summary>
    /// Renders nothing.
    /// </summary>
    public class MenuButton : ComponentBase
    {
        /// <summary>
        /// Adds no frames to the builder, so each use adds no elements, attributes or event
        /// handlers to the page.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
        }
    }
}
