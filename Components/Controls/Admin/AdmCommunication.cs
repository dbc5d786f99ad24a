/*
 * Renders an admin page with two localized sub-tab buttons and, below them, either the
 * notifications component or the templates component. Clicking a button sets the private activeTab
 * string. The event callback is bound to this component, so the click triggers a re-render that
 * restyles the buttons and swaps the child.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmCommunication : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = default!;

        /// <summary>
        /// Only "notifications" and "templates" are ever assigned, and any value other than
        /// "notifications" shows the templates component.
        /// </summary>
        private string activeTab = "notifications";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers 0 to 16 must stay unique and constant for each call site, because
            // the renderer uses them to compare output between renders.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "page-container");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "sub-tabs");

            builder.OpenElement(4, "button");
            // Only the button that matches activeTab gets the "active" class; the other keeps a
            // trailing space and no extra class.
            builder.AddAttribute(5, "class", "sub-tab " + (activeTab == "notifications" ? "active" : ""));
            builder.AddAttribute(6, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { activeTab = "notifications"; }));
            builder.AddMarkupContent(7, "<i class=\"mdi mdi-email-outline\"></i>\r\n            ");
            builder.AddContent(8, L["Settings_Notifications"]);
            builder.CloseElement();

            builder.AddMarkupContent(9, "\r\n        ");

            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "class", "sub-tab " + (activeTab == "templates" ? "active" : ""));
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { activeTab = "templates"; }));
            builder.AddMarkupContent(13, "<i class=\"mdi mdi-file-document-edit-outline\"></i>\r\n            ");
            builder.AddContent(14, L["Settings_TextTemplates"]);
            builder.CloseElement();

            builder.CloseElement();

            // Only one child exists at a time, so switching tabs removes the other from the tree
            // and its state is not kept.
            if (activeTab == "notifications")
            {
                builder.OpenComponent<AdmNotifications>(15);
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<AdmNotificationTemplates>(16);
                builder.CloseComponent();
            }

            builder.CloseElement();
        }
    }
}
