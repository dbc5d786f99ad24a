/*
 * Renders the side navigation menu by building a render tree by hand: a header with the selected
 * gastronomy name, nine NavLink entries, an optional user-logout link, a gastronomy-logout link,
 * and a footer with contact details and the app version. At initialization it subscribes to
 * AppUtils.OnUserChanged and loads the current user name, which the user-logout label shows. Each
 * change event reloads that name and re-renders, and Dispose removes the subscription. Every nav
 * link and both logout actions first invoke OnToggleMenu so the parent can react. The user logout
 * clears only the user and requires a new login, while the gastronomy logout also clears stored
 * gastronomy state and reloads the whole app at the root.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Microsoft.Maui.ApplicationModel;

using Blazored.LocalStorage;

using ValreFen.Components.Services;

namespace ValreFen.Components.Layout
{
    public class NavMenu : ComponentBase, IDisposable
    {
        /// <summary>
        /// Added as a bare attribute to every element and inline markup below, so styles scoped to
        /// this marker also apply to hand-built elements.
        /// </summary>
        private const string ScopeId = "b-xrfp5b1nsu";

        [Inject]
        private LocalizationService L { get; set; }

        private string AppVersion => AppInfo.Current.VersionString;
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        [Inject]
        private AppUtils AppUtils { get; set; }

        [Inject]
        private IJSRuntime JS { get; set; }

        /// <summary>
        /// Optional; when the parent binds nothing, ToggleMenu does nothing and navigation or
        /// logout continues anyway.
        /// </summary>
        [Parameter] public EventCallback OnToggleMenu { get; set; }

        /// <summary>
        /// Stays null until LoadCurrentUserName finishes and again after LogoutUser; the logout
        /// label then formats a null argument, which shows as an empty name.
        /// </summary>
        private string currentUserName;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "nav-scrollable");
            builder.AddAttribute(2, ScopeId);

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "nav-header");
            builder.AddAttribute(5, ScopeId);
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, ScopeId);
            // Falls back to a fixed label when no gastronomy is selected or it has no name.
            builder.AddContent(8, App.Current.SelectedGastronomy?.Name ?? "Selretor");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(9, "nav");
            builder.AddAttribute(10, "class", "nav-items");
            builder.AddAttribute(11, ScopeId);
            // Only the dashboard uses exact matching, so it is not marked active on every other
            // route. Notes, payments and aufsteller pass false and so render their icons without
            // aria-hidden.
            AddNavItem(builder, 12, "dashboard", "mdi-chart-arc", "NavMenu_Dashboard", true, true);
            AddNavItem(builder, 13, "reservations", "mdi-book-outline", "NavMenu_Reservations", true);
            AddNavItem(builder, 14, "contacts", "mdi-account-box-outline", "NavMenu_Contacts", true);
            AddNavItem(builder, 15, "notes", "mdi-note-outline", "NavMenu_Notes", false);
            AddNavItem(builder, 16, "payments", "mdi-credit-card-outline", "NavMenu_Payment", false);
            AddNavItem(builder, 17, "aufsteller", "mdi-signal-cellular-3", "NavMenu_Aufsteller", false);
            AddNavItem(builder, 18, "messages", "mdi-email-outline", "NavMenu_Messages", true);
            AddNavItem(builder, 19, "settings", "mdi-cog-outline", "NavMenu_Settings", true);
            AddNavItem(builder, 20, "support", "mdi-help-circle-outline", "NavMenu_Help", true);
            builder.CloseElement();

            // This block shows only for a real logged-in user, not a forced one. Because
            // LogoutUser clears CurrentUserId and re-renders, the link disappears right after it
            // is used.
            if (App.Current.CurrentUserId.HasValue && !App.Current.IsForceUser)
            {
                builder.OpenElement(21, "div");
                builder.AddAttribute(22, "class", "nav-item");
                builder.AddAttribute(23, ScopeId);
                builder.OpenElement(24, "a");
                builder.AddAttribute(25, "class", "nav-link");
                builder.AddAttribute(26, "style", "cursor:pointer;");
                builder.AddAttribute(27, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(LogoutUser)));
                builder.AddAttribute(28, ScopeId);
                builder.AddMarkupContent(29, $"<i class=\"mdi-set mdi-account-off-outline\" {ScopeId}></i> ");
                builder.AddContent(30, string.Format(L["NavMenu_LogoutUser"], currentUserName));
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.OpenElement(31, "div");
            builder.AddAttribute(32, "class", "nav-item");
            builder.AddAttribute(33, "style", "margin:5px 0;");
            builder.AddAttribute(34, ScopeId);
            builder.OpenElement(35, "a");
            builder.AddAttribute(36, "class", "nav-link");
            builder.AddAttribute(37, "style", "color:red; cursor:pointer;");
            builder.AddAttribute(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(LogoutGastronomy)));
            builder.AddAttribute(39, ScopeId);
            builder.AddMarkupContent(40, $"<i class=\"mdi-set mdi-logout\" style=\"color:red;\" aria-hidden=\"true\" {ScopeId}></i> ");
            builder.AddContent(41, L["NavMenu_Logout"]);
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "nav-footer");
            builder.AddAttribute(44, ScopeId);
            builder.AddMarkupContent(45,
                $"Example Vendor Ltd<br {ScopeId}>" +
                $"<i class=\"fa-solid fa-phone\" {ScopeId}></i> " +
                $"<a href=\"tel:+43000000000\" {ScopeId}>+43 000 000 000</a><br {ScopeId}>" +
                $"<i class=\"fa-solid fa-envelope\" {ScopeId}></i> " +
                $"<a href=\"mailto:support@vendor.example\" {ScopeId}>support@vendor.example</a><br {ScopeId}>");
            builder.OpenElement(46, "div");
            builder.AddAttribute(47, "style", "font-weight: 600; padding-top: 10px;");
            builder.AddAttribute(48, "class", "version-info");
            builder.AddAttribute(49, ScopeId);
            builder.AddMarkupContent(50, "Version ");
            builder.AddContent(51, AppVersion);
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Each call opens a region at the given outer sequence, so the inner sequence numbers 0 to
        /// 10 start fresh and do not clash with the outer ones or with other items.
        /// </summary>
        private void AddNavItem(RenderTreeBuilder builder, int sequence, string href, string icon, string textKey, bool iconAriaHidden, bool matchAll = false)
        {
            builder.OpenRegion(sequence);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "nav-item");
            builder.AddAttribute(2, ScopeId);
            builder.OpenComponent<NavLink>(3);
            builder.AddComponentParameter(4, "class", "nav-link");
            builder.AddComponentParameter(5, "href", href);
            // When matchAll is false, sequence 6 is skipped rather than renumbered, which keeps
            // the later sequence numbers stable for the diff.
            if (matchAll)
            {
                builder.AddComponentParameter(6, "Match", NavLinkMatch.All);
            }
            // Passed through to NavLink as an extra attribute, so a click both navigates and lets
            // the parent react through ToggleMenu.
            builder.AddComponentParameter(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(ToggleMenu)));
            builder.AddComponentParameter(8, "ChildContent", (RenderFragment)(content =>
            {
                var ariaHidden = iconAriaHidden ? " aria-hidden=\"true\"" : string.Empty;
                content.AddMarkupContent(9, $"<i class=\"mdi-set {icon}\"{ariaHidden} {ScopeId}></i> ");
                content.AddContent(10, L[textKey]);
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        protected override async Task OnInitializedAsync()
        {
            // Subscribe to user changes
            AppUtils.OnUserChanged += OnUserChanged;

            // Laden initial
            await LoadCurrentUserName();
        }

        /// <summary>
        /// This is async void because it is an event handler. InvokeAsync moves both the reload and
        /// StateHasChanged onto the component's dispatcher, since the event may be raised from
        /// another thread.
        /// </summary>
        private async void OnUserChanged()
        {
            // UI thread update
            await InvokeAsync(async () =>
            {
                await LoadCurrentUserName();
                StateHasChanged();
            });
        }

        private async Task LoadCurrentUserName()
        {
            currentUserName = await AppUtils.GetCurrentUserNameAsync();
        }

        /// <summary>
        /// Unsubscribing here stops AppUtils from keeping this component alive and from calling
        /// StateHasChanged on it after it is removed.
        /// </summary>
        public void Dispose()
        {
            AppUtils.OnUserChanged -= OnUserChanged;
        }

        private async Task ToggleMenu()
        {
            if (OnToggleMenu.HasDelegate)
            {
                await OnToggleMenu.InvokeAsync();
            }
        }

        /// <summary>
        /// Ends only the user session. The gastronomy selection and the page stay, and MustLogin
        /// tells the rest of the app to ask for a login again.
        /// </summary>
        private async Task LogoutUser()
        {
            await ToggleMenu();

            App.Current.CurrentUserId = null;
            App.Current.MustLogin = true;

            // Clearing the shared client's auth header means later API calls no longer carry this
            // user's token.
            ObveVik.Client.Configuration.Default.ApiKey["x-auth-token"] = null;

            currentUserName = null;

            // Called explicitly because a handler invoked this way has already triggered its own
            // render. This call makes sure the cleared name and hidden link show before the toast
            // awaits.
            StateHasChanged();
            await AppUtils.ShowToast(L["NavMenu_LoggedOut"], L["NavMenu_UserLoggedOut"]);
        }

        /// <summary>
        /// Unlike LogoutUser, this does not set MustLogin, because the forced reload at the end
        /// restarts the app state anyway.
        /// </summary>
        private async Task LogoutGastronomy()
        {
            await ToggleMenu();

            // App-Status leeren
            App.Current.CurrentUserId = null;
            ObveVik.Client.Configuration.Default.ApiKey["x-auth-token"] = null;

            // Disable auto-login by design flag for next startup
            await JS.InvokeVoidAsync("localStorage.setItem", "tx.skip-auto-login", "1");

            try
            {
                // Clear any gastronomy key/domain stored by the host bootstrap if available
                if (await JS.InvokeAsync<bool>("eval", "typeof webClearGastronomy === 'function'"))
                {
                    await JS.InvokeVoidAsync("webClearGastronomy");
                }
            }
            catch
            {
                // ignore JS interop issues if not in a browser host
            }

            // forceLoad makes the browser reload the app instead of routing in place, which
            // discards in-memory state such as App.Current.
            NavigationManager.NavigateTo("/", forceLoad: true);
        }
    }
}
