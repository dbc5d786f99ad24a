/*
 * Shows two sub-tab buttons and renders either the restaurant details editor or the opening hours
 * editor, depending on which button was clicked last. The activeTab string holds the choice. A
 * click sets it through an EventCallback, which makes Blazor re-render this component. Only the
 * chosen child is in the render tree, so switching tabs removes the other child and creates it
 * afresh when it is chosen again.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmRestaurantAndHours : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; }

        /// <summary>
        /// Either "restaurant" or "hours"; the restaurant tab is shown first.
        /// </summary>
        private string activeTab = "restaurant";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-container");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "sub-tabs");
            builder.OpenElement(4, "button");
            // Adds "active" only to the button whose key matches activeTab, so exactly one button
            // is highlighted.
            builder.AddAttribute(5, "class", "sub-tab " + (activeTab == "restaurant" ? "active" : ""));
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => activeTab = "restaurant"));
            builder.AddMarkupContent(7, "<i class=\"mdi mdi-silverware-fork-knife\"></i>\r\n            ");
            builder.AddContent(8, L["Settings_Restaurant"]);
            builder.CloseElement();
            builder.AddMarkupContent(9, "\r\n        ");
            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "class", "sub-tab " + (activeTab == "hours" ? "active" : ""));
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => activeTab = "hours"));
            builder.AddMarkupContent(13, "<i class=\"mdi mdi-clock-time-four-outline\"></i>\r\n            ");
            builder.AddContent(14, L["Settings_OpeningHours"]);
            builder.CloseElement();
            builder.CloseElement();
            // Any value other than "restaurant" falls through to the opening hours editor.
            if (activeTab == "restaurant")
            {
                builder.OpenComponent<AdmRestaurantDetails>(15);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AdmOpeningHours>(16);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }
    }
}
