/*
 * Renders the start page as a list of stored restaurant connections, each with its gastronomies,
 * and logs into the one the user picks. On initialisation the stored entries are read from
 * GastronomyStorage, and then every restaurant is queried in parallel for its gastronomies and its
 * API version. After the first render, TryAutoLogin waits for that same load task and logs in on
 * its own when a starred gastronomy is stored in localStorage. DoLogin puts the chosen gastronomy
 * on the restaurant's client configuration, resets shared caches and API instances, hands the
 * configuration to the app and navigates to the reservations page. Edit mode, starring and the
 * add-restaurant modal all change the same Restaurants list and defaultGastroKey that the render
 * tree reads.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
using ValreFen.Components.Layout;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Client;
using ObveVik.Model;
using Configuration = ObveVik.Client.Configuration;

namespace ValreFen.Components.Pages;

/// <summary>
/// Served at the root path inside LoginLayout.
/// </summary>
[Route("/")]
[Layout(typeof(LoginLayout))]
public class Login : ComponentBase
{
    /// <summary>
    /// Per-card state for one stored connection: its credentials, the client configuration built
    /// from them, and what the last refresh learned about the server.
    /// </summary>
    private class Restaurant
    {
        /// <summary>
        /// Stays false until ReloadInternal gets a 200 from the gastronomies call, so a new card
        /// shows the error state and reload button until its refresh has succeeded.
        /// </summary>
        public bool reachable;
        /// <summary>
        /// Null when the version was never fetched or could not be read; the card then shows no
        /// version badge.
        /// </summary>
        public Version apiVersion;
        public List<ResGastronomy> gastronomies = [];
        public string relay_user = "";
        public string relay_host = "";
        public string api_key = "";
        /// <summary>
        /// ReloadInternal rebuilds this when BasePath is null; DoLogin later adds the gastronomy id
        /// and client id to this same instance.
        /// </summary>
        public Configuration config = new();
        /// <summary>
        /// Starts true so cards look usable before any version check; ReloadInternal sets it from
        /// the version comparison.
        /// </summary>
        public bool isCompatible = true;
    }

    /// <summary>
    /// Attribute added to every element rendered here, matching the one written into the literal
    /// markup strings, so the component's scoped stylesheet applies to them.
    /// </summary>
    private const string ScopeId = "b-bce6ud13n2";

    [Inject]
    private NavigationManager NavigationManager { get; set; }

    [Inject]
    private IJSRuntime JS { get; set; }

    [Inject]
    private ReservationService ReservationService { get; set; }

    [Inject]
    private LocalizationService L { get; set; }

    [Inject]
    private AppUtils AppUtils { get; set; }

    [Inject]
    private GastronomyStorage GastronomyStorage { get; set; }

    /// <summary>
    /// Filled by the component reference capture in BuildRenderTree; it is set only after the first
    /// render.
    /// </summary>
    private AddRestaurantModal addRestaurantModal;
    /// <summary>
    /// Null means loading and shows the spinner; an empty list shows the add-restaurant button
    /// instead of the grid.
    /// </summary>
    private List<Restaurant> Restaurants;
    /// <summary>
    /// Non-null while a login is in progress; it drives the connecting overlay.
    /// </summary>
    private ResGastronomy SelectedGastronomy;
    private bool isEditMode = false;
    private bool isCheckingUpdate = false;

    private bool _showUpdateBanner => false;
    private string _updateBannerVersion => null;

    private async Task OnUpdateBannerClick()
    {
        await Task.CompletedTask;
    }
    private bool isRefreshingInBackground = false;
    private bool isCheckingAutoLogin = true;
    /// <summary>
    /// Holds the starred entry as "apiKey:gastroId", the same value stored in localStorage under
    /// "tx.default-gastro".
    /// </summary>
    private string defaultGastroKey = null;
    /// <summary>
    /// Starts as a completed task so any await on it is safe before OnInitializedAsync replaces it.
    /// </summary>
    private Task _refreshTask = Task.CompletedTask;

    /// <summary>
    /// Builds the markup by hand. Blazor's diffing matches frames by sequence number, so each
    /// number must stay fixed for its place in the code; reusing the numbers inside the loops is
    /// expected.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Header bar
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "header-bar");
        builder.AddAttribute(2, "style", "padding:0 25px;");
        builder.AddAttribute(3, ScopeId);
        builder.AddMarkupContent(4, "<h1 tabindex=\"-1\" b-bce6ud13n2>Restaurants</h1>\r\n    ");
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "style", "display: flex; gap: 10px;");
        builder.AddAttribute(7, ScopeId);
        // No header buttons appear while the auto-login check runs, so nothing can be clicked
        // before a possible automatic navigation.
        if (!isCheckingAutoLogin)
        {
            if (isEditMode)
            {
                builder.OpenElement(8, "button");
                builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelEditMode));
                builder.AddAttribute(10, "class", "btn btn-secondary");
                builder.AddAttribute(11, ScopeId);
                builder.AddMarkupContent(12, "<i class=\"mdi mdi-close\" b-bce6ud13n2></i> ");
                builder.AddContent(13, L["Cancel"]);
                builder.CloseElement();
            }
            else
            {
                // Restaurants?.Count > 0 is false when the list is null, so the edit toggle only
                // shows for at least one loaded restaurant.
                if (Restaurants?.Count > 0)
                {
                    builder.OpenElement(14, "button");
                    builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleEditMode));
                    builder.AddAttribute(16, "class", "header-button");
                    builder.AddAttribute(17, ScopeId);
                    builder.AddMarkupContent(18, "<i class=\"mdi mdi-delete-outline\" b-bce6ud13n2></i>");
                    builder.CloseElement();
                }
                builder.OpenElement(19, "button");
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAddRestaurantModal));
                builder.AddAttribute(21, "class", "btn btn-primary");
                builder.AddAttribute(22, ScopeId);
                builder.AddMarkupContent(23, "<i class=\"fa-solid fa-plus\" b-bce6ud13n2></i>");
                builder.CloseElement();
            }
        }
        builder.CloseElement();
        builder.CloseElement();

        // Update banner
        if (_showUpdateBanner)
        {
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "update-banner");
            builder.AddAttribute(26, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnUpdateBannerClick));
            builder.AddAttribute(27, ScopeId);
            builder.AddMarkupContent(28, "<i class=\"mdi mdi-update\" b-bce6ud13n2></i>\r\n        ");
            builder.OpenElement(29, "span");
            builder.AddAttribute(30, ScopeId);
            builder.AddContent(31, L["Login_UpdateAvailable"]);
            builder.AddContent(32, ": v");
            builder.AddContent(33, _updateBannerVersion);
            builder.CloseElement();
            builder.AddMarkupContent(34, "\r\n        <i class=\"mdi mdi-chevron-right\" b-bce6ud13n2></i>");
            builder.CloseElement();
        }

        // Content
        builder.OpenElement(35, "div");
        builder.AddAttribute(36, "class", "login-content");
        builder.AddAttribute(37, ScopeId);
        // The spinner covers both the loading state and the auto-login check, so cards never show
        // if the page is about to navigate away.
        if (Restaurants == null || isCheckingAutoLogin)
        {
            builder.AddMarkupContent(38, "<span class=\"spinner small\" role=\"status\" b-bce6ud13n2></span>");
        }
        else if (Restaurants.Count == 0)
        {
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, ScopeId);
            builder.OpenElement(41, "button");
            builder.AddAttribute(42, "class", "btn btn-primary");
            builder.AddAttribute(43, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowAddRestaurantModal));
            builder.AddAttribute(44, ScopeId);
            builder.AddMarkupContent(45, "<i class=\"fa-solid fa-plus\" b-bce6ud13n2></i> ");
            builder.AddContent(46, L["Login_AddRestaurant"]);
            builder.CloseElement();
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(47, "div");
            builder.AddAttribute(48, "class", "restaurant-grid");
            builder.AddAttribute(49, ScopeId);
            foreach (var restaurant in Restaurants)
            {
                builder.OpenElement(50, "div");
                // An "incompatible" class marks cards whose server version is below
                // App.RequiredApiVersion.
                builder.AddAttribute(51, "class", "restaurant-card " + (restaurant.isCompatible ? "" : "incompatible"));
                builder.AddAttribute(52, ScopeId);

                // Card header
                builder.OpenElement(53, "div");
                builder.AddAttribute(54, "class", "restaurant-header");
                builder.AddAttribute(55, ScopeId);
                builder.OpenElement(56, "div");
                builder.AddAttribute(57, "class", "restaurant-title");
                builder.AddAttribute(58, ScopeId);
                builder.AddMarkupContent(59, "<i class=\"mdi mdi-store\" b-bce6ud13n2></i>\r\n                        ");
                builder.OpenElement(60, "h2");
                builder.AddAttribute(61, ScopeId);
                builder.AddContent(62, restaurant.relay_user);
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(63, "\r\n                    ");
                builder.OpenElement(64, "div");
                builder.AddAttribute(65, "class", "restaurant-meta");
                builder.AddAttribute(66, ScopeId);
                if (!restaurant.reachable)
                {
                    builder.OpenElement(67, "button");
                    builder.AddAttribute(68, "class", "btn btn-sm btn-transparent btn-secondary");
                    // Only unreachable cards get a reload button. The foreach variable is a new
                    // variable on each pass, so each button reloads its own card.
                    builder.AddAttribute(69, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Reload(restaurant)));
                    builder.AddAttribute(70, ScopeId);
                    builder.AddMarkupContent(71, "<i class=\"mdi mdi-reload\" b-bce6ud13n2></i>");
                    builder.CloseElement();
                }
                else if (restaurant.apiVersion != null)
                {
                    builder.OpenElement(72, "span");
                    builder.AddAttribute(73, "class", "api-version " + (restaurant.isCompatible ? "" : "incompatible"));
                    // The tooltip shows the required version only on incompatible badges.
                    builder.AddAttribute(74, "title", restaurant.isCompatible ? "" : string.Format(L["Login_RequiredVersion"], App.RequiredApiVersion));
                    builder.AddAttribute(75, ScopeId);
                    if (!restaurant.isCompatible)
                    {
                        builder.AddMarkupContent(76, "<i class=\"mdi mdi-alert\" b-bce6ud13n2></i>");
                    }
                    builder.AddContent(77, "                                API ");
                    builder.AddContent(78, restaurant.apiVersion);
                    builder.CloseElement();
                }
                if (isEditMode)
                {
                    builder.OpenElement(79, "button");
                    builder.AddAttribute(80, "class", "btn btn-sm btn-danger");
                    builder.AddAttribute(81, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => DeleteRestaurant(restaurant)));
                    builder.AddAttribute(82, ScopeId);
                    builder.AddMarkupContent(83, "<i class=\"mdi mdi-delete\" b-bce6ud13n2></i>");
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(84, "\r\n\r\n                ");

                // Card body
                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "class", "restaurant-body");
                builder.AddAttribute(87, ScopeId);
                if (!restaurant.reachable)
                {
                    builder.OpenElement(88, "div");
                    builder.AddAttribute(89, "class", "error-state");
                    builder.AddAttribute(90, ScopeId);
                    builder.AddMarkupContent(91, "<i class=\"mdi mdi-cloud-off-outline\" b-bce6ud13n2></i>\r\n                            ");
                    builder.OpenElement(92, "span");
                    builder.AddAttribute(93, ScopeId);
                    builder.AddContent(94, L["Login_LoadError"]);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(95, "div");
                    builder.AddAttribute(96, "class", "gastro-list");
                    builder.AddAttribute(97, ScopeId);
                    foreach (var gastro in restaurant.gastronomies)
                    {
                        // The key joins the api key and gastronomy id with a colon, e.g. "abc:7".
                        // TryAutoLogin later splits it back into exactly two parts.
                        var gastroKey = restaurant.api_key + ":" + gastro.Id;
                        var isDefault = gastroKey == defaultGastroKey;

                        builder.OpenElement(98, "div");
                        builder.AddAttribute(99, "class", "gastro-item " + (isEditMode ? "disabled" : ""));
                        // In edit mode the item is styled as disabled and its click does nothing,
                        // so a delete session cannot start a login.
                        builder.AddAttribute(100, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () =>
                        {
                            if (!isEditMode)
                            {
                                DoLogin(restaurant, gastro);
                            }
                        }));
                        builder.AddAttribute(101, ScopeId);
                        builder.OpenElement(102, "span");
                        builder.AddAttribute(103, "class", "gastro-name");
                        builder.AddAttribute(104, ScopeId);
                        builder.AddContent(105, gastro.Name);
                        builder.CloseElement();
                        if (!isEditMode)
                        {
                            builder.OpenElement(106, "i");
                            // A filled star marks the entry that matches defaultGastroKey; every
                            // other entry gets an outline star.
                            builder.AddAttribute(107, "class", "mdi " + (isDefault ? "mdi-star" : "mdi-star-outline") + " star-icon " + (isDefault ? "active" : ""));
                            builder.AddAttribute(108, "title", isDefault ? L["Login_DisableAutoLogin"] : L["Login_EnableAutoLogin"]);
                            builder.AddAttribute(109, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleDefault(gastroKey)));
                            // Stops the star click from bubbling to the item's own onclick, so
                            // starring does not also log in.
                            builder.AddEventStopPropagationAttribute(110, "onclick", true);
                            builder.AddAttribute(111, ScopeId);
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(112, "\r\n\r\n");

        // Add restaurant modal
        builder.OpenComponent<AddRestaurantModal>(113);
        // Keeps the modal instance so ShowAddRestaurantModal can call Show on it.
        builder.AddComponentReferenceCapture(114, value => addRestaurantModal = (AddRestaurantModal)value);
        builder.CloseComponent();
        builder.AddMarkupContent(115, "\r\n\r\n");

        // Connecting overlay
        builder.OpenElement(116, "div");
        // The overlay is active only while SelectedGastronomy is set; DoLogin clears it again when
        // the login fails.
        builder.AddAttribute(117, "class", "modal-overlay " + (SelectedGastronomy == null ? "" : "active"));
        builder.AddAttribute(118, ScopeId);
        builder.OpenElement(119, "div");
        builder.AddAttribute(120, "style", "display:flex; background: var(--white); padding: 35px; border-radius: 5px; opacity: 0.9;");
        builder.AddAttribute(121, ScopeId);
        builder.OpenElement(122, "label");
        builder.AddAttribute(123, "style", "font-size:18px");
        builder.AddAttribute(124, ScopeId);
        // Before any selection the name argument is null, which string.Format writes as an empty
        // string.
        builder.AddContent(125, string.Format(L["Login_Connecting"], SelectedGastronomy?.Name));
        builder.CloseElement();
        builder.AddMarkupContent(126, "\r\n        <div class=\"spinner small\" b-bce6ud13n2></div>");
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        // Kept in a field so TryAutoLogin can await the same load and refresh. OnAfterRenderAsync can run
        // as soon as this method first yields, before reachability and versions are known.
        _refreshTask = LoadAndRefresh();
        await _refreshTask;
    }

    /// <summary>
    /// Storage must be read first because RefreshInBackground works on the list that
    /// LoadFromStorage builds.
    /// </summary>
    private async Task LoadAndRefresh()
    {
        await LoadFromStorage();
        await RefreshInBackground();
    }

    /// <summary>
    /// All JS interop waits for the first render. Any exception here, including one from
    /// TryAutoLogin, is swallowed so the page stays usable.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            try
            {
                // Clear any focus trapped on a button during back navigation
                await JS.InvokeVoidAsync("eval", "document.activeElement?.blur()");

                // Check if we should auto-login to the starred gastronomy
                defaultGastroKey = await JS.InvokeAsync<string>("localStorage.getItem", "tx.default-gastro");
                await TryAutoLogin();

                // Re-render to show spinner now that JS is available
                StateHasChanged();
            }
            catch { }
        }
    }

    /// <summary>
    /// Each early return, and any exception, still reaches the finally block, which clears
    /// isCheckingAutoLogin and re-renders. When DoLogin is called, it sets SelectedGastronomy
    /// before its first await, so the connecting overlay is already set when the finally
    /// re-renders.
    /// </summary>
    private async Task TryAutoLogin()
    {
        try
        {
            // Check skip flag first - set when user explicitly logged out
            var skipAutoLogin = await JS.InvokeAsync<string>("localStorage.getItem", "tx.skip-auto-login");
            // The flag is used only once: it is removed here, so the next visit to this page may
            // auto-login again.
            if (!String.IsNullOrEmpty(skipAutoLogin))
            {
                // User explicitly logged out, don't auto-login
                await JS.InvokeVoidAsync("localStorage.removeItem", "tx.skip-auto-login");
                return; // finally {} still runs — clears isCheckingAutoLogin
            }

            // Load default from localStorage
            defaultGastroKey = await JS.InvokeAsync<string>("localStorage.getItem", "tx.default-gastro");

            if (String.IsNullOrEmpty(defaultGastroKey))
            {
                return; // finally {} still runs — clears isCheckingAutoLogin
            }

            // Parse apiKey:gastroId
            var parts = defaultGastroKey.Split(':');
            // A key whose api key or id itself contains a colon splits into more than two parts
            // and is ignored, with no auto-login.
            if (parts.Length != 2)
            {
                return; // finally {} still runs — clears isCheckingAutoLogin
            }

            var apiKey = parts[0];
            var gastroId = parts[1];

            // Stored connections load and refresh asynchronously; wait until the list is set.
            await _refreshTask;

            // Find the restaurant and gastronomy
            var restaurant = Restaurants?.FirstOrDefault(r => r.api_key == apiKey && r.reachable && r.isCompatible);
            var gastro = restaurant?.gastronomies.FirstOrDefault(g => g.Id == gastroId);

            if (restaurant != null && gastro != null)
            {
                // Auto-login
                DoLogin(restaurant, gastro);
                return;
            }
        }
        catch { }
        finally
        {
            isCheckingAutoLogin = false;
            StateHasChanged();
        }
    }

    /// <summary>
    /// Only one default is kept. Clicking the starred key removes it. Clicking another key
    /// overwrites it, e.g. with "abc:7" starred, clicking "abc:9" stores "abc:9" and unstars 7.
    /// </summary>
    private async Task ToggleDefault(string gastroKey)
    {
        try
        {
            if (defaultGastroKey == gastroKey)
            {
                // Unstar - clear default
                await JS.InvokeVoidAsync("localStorage.removeItem", "tx.default-gastro");
                defaultGastroKey = null;
            }
            else
            {
                // Star - set new default
                await JS.InvokeVoidAsync("localStorage.setItem", "tx.default-gastro", gastroKey);
                defaultGastroKey = gastroKey;
            }
            StateHasChanged();
        }
        catch { }
    }

    /// <summary>
    /// Edit mode changes only rendering: delete buttons appear, stars hide and gastronomy clicks
    /// are ignored.
    /// </summary>
    private void ToggleEditMode()
    {
        isEditMode = !isEditMode;
    }

    private void CancelEditMode()
    {
        isEditMode = false;
    }

    private async Task DeleteRestaurant(Restaurant restaurant)
    {
        var confirmed = await AppUtils.TxDialogInternal.ShowYesNo(
            L["Login_DeleteRestaurant"],
            string.Format(L["Login_DeleteRestaurantConfirm"], restaurant.relay_user),

            L["Delete"],

                L["Cancel"],
                "btn-danger"
            );

        // Only the Option1 answer deletes; any other result leaves everything unchanged.
        if (confirmed == TxDialog.Option.Option1)
        {
            // Clear default if this restaurant was starred
            if (defaultGastroKey?.StartsWith(restaurant.api_key + ":") == true)
            {
                await JS.InvokeVoidAsync("localStorage.removeItem", "tx.default-gastro");
                defaultGastroKey = null;
            }

            await GastronomyStorage.Delete(restaurant.api_key);
            Restaurants?.Remove(restaurant);

            // With no cards left, edit mode is dropped so the header shows the add button again.
            if (Restaurants?.Count == 0)
            {
                isEditMode = false;
            }

            await AppUtils.ShowToast(L["Deleted"], string.Format(L["Login_RestaurantRemoved"], restaurant.relay_user), AppUtils.ToastType.Warning);
            StateHasChanged();
        }
    }

    private async Task LoadFromStorage()
    {
        try
        {
            var storedConfigs = await GastronomyStorage.GetAll();
            if (storedConfigs.Count == 0)
            {
                Restaurants = [];
                return;
            }

            // Without any reachability info, every restaurant is shown as compatible — the per-card
            // check at login time (`DoLogin`) is the gate that actually blocks bad-version picks.
            Restaurants = [];
            foreach (var configuration in storedConfigs)
            {
                var restaurant = new Restaurant
                {
                    api_key = configuration.api_key,
                    relay_user = configuration.relay_user,
                    relay_host = configuration.relay_host
                };
                var config = new Configuration();
                config.AddApiKey("x-api-key", restaurant.api_key);
                config.BasePath = $"https://{restaurant.relay_user}.{restaurant.relay_host}";
                restaurant.config = config;
                Restaurants.Add(restaurant);
            }
            StateHasChanged();
        }
        catch
        {
            // A storage failure shows the empty state instead of a spinner that never ends.
            Restaurants = [];
        }
    }

    private async Task RefreshInBackground()
    {
        // Returns early when there is nothing to query, which leaves the empty list in place.
        if (Restaurants == null || Restaurants.Count == 0)
        {
            return;
        }

        isRefreshingInBackground = true;
        try
        {
            // Refresh all restaurants in parallel
            await Task.WhenAll(Restaurants.Select(r => ReloadInternal(r)).ToArray());
            StateHasChanged();
        }
        catch
        {
            // Silently fail - cached data is still displayed
        }
        finally
        {
            isRefreshingInBackground = false;
        }
    }

    /// <summary>
    /// Builds new Restaurant objects from storage, so state from before is discarded. The new list
    /// is assigned only after every server has been queried.
    /// </summary>
    private async Task Reload()
    {
        var stored = await GastronomyStorage.GetAll();
        Restaurants = [];
        var restaurants = stored.Select(c => new Restaurant
        {
            api_key = c.api_key,
            relay_user = c.relay_user,
            relay_host = c.relay_host
        }).ToList();

        await Task.WhenAll(restaurants.Select(r =>
        {
            var config = new Configuration();
            config.AddApiKey("x-api-key", r.api_key);
            config.BasePath = $"https://{r.relay_user}.{r.relay_host}";
            r.config = config;
            return ReloadInternal(r);
        }).ToArray());

        Restaurants = restaurants;

        StateHasChanged();
    }

    /// <summary>
    /// Asks the server for its gastronomies. Only on a 200 does it also query the version. On an
    /// exception the card becomes unreachable with no gastronomies, while apiVersion and
    /// isCompatible keep their earlier values.
    /// </summary>
    private async Task ReloadInternal(Restaurant r)
    {
        // Covers a Restaurant whose configuration was never given a base path, so it is built here
        // before the API object is created.
        if (r.config.BasePath == null)
        {
            var config = new Configuration();
            config.AddApiKey("x-api-key", r.api_key);
            config.BasePath = $"https://{r.relay_user}.{r.relay_host}";
            r.config = config;
        }
        var api = new GastronomiesApi(r.config);

        try
        {
            var response = await api.GetGastronomiesAsyncWithHttpInfo();
            r.gastronomies = response.Data;
            r.reachable = response.StatusCode == 200;

            if (r.reachable)
            {
                try
                {
                    // Query version
                    var versionApi = new VersionApi(r.config);
                    var versionInfo = await versionApi.GetVersionAsync();
                    // A missing version string is parsed as 0.0.0.0. A malformed one throws and
                    // falls into the catch below.
                    r.apiVersion = Version.Parse(versionInfo.Version ?? "0.0.0.0");
                    // For example, if the required version were 2.1, a server reporting "2.0.5"
                    // parses to 2.0.5, which is lower, so the card is marked incompatible.
                    r.isCompatible = r.apiVersion >= App.RequiredApiVersion;
                }
                catch
                {
                    // Version endpoint not available or failed
                    r.apiVersion = null;
                    // If the server answered for gastronomies but its version cannot be read, the
                    // card is blocked from login.
                    r.isCompatible = false;
                }
            }
        }
        catch (Exception)
        {
            r.gastronomies = [];
            r.reachable = false;
        }
    }

    /// <summary>
    /// Reloads one card in place from its reload button, without rebuilding the whole list.
    /// </summary>
    private async Task Reload(Restaurant r)
    {
        await AppUtils.ShowToast(L["Login_Reload"], L["Login_ReloadingRestaurant"]);
        await ReloadInternal(r);
        StateHasChanged();
    }

    private async Task ShowAddRestaurantModal()
    {
        // Once the awaited Show returns, the list is set to null so the spinner shows. Reload then
        // rebuilds it from storage, so any entry stored meanwhile appears.
        await addRestaurantModal.Show();
        Restaurants = null;
        StateHasChanged();
        await Reload();
    }

    /// <summary>
    /// Returns to its caller at the first await. Incompatible servers only get a message dialog.
    /// Otherwise the selection is set first, so the connecting overlay shows while authentication
    /// runs.
    /// </summary>
    private async void DoLogin(Restaurant r, ResGastronomy gastro)
    {
        if (!r.isCompatible)
        {
            await AppUtils.TxDialogInternal.ShowMessage(
                L["Login_ApiVersionWarningTitle"],
                string.Format(L["Login_ApiVersionBlocked"],
                    r.apiVersion,
                    App.RequiredApiVersion)
            );
            return;
        }

        SelectedGastronomy = gastro;

        // The gastronomy id is added to the restaurant's own configuration, so later API calls
        // through it are scoped to the chosen gastronomy.
        r.config.AddApiKey("x-gastro-id", gastro.Id);
        // Removes any "x-auth-token" entry left on this reused configuration from an earlier
        // login.
        r.config.ApiKey.Remove("x-auth-token");

        r.config.AddDefaultHeader("x-client-id", App.Current.ClientId.ToString());

        // Caches and API instances are reset before the new configuration is installed, so nothing
        // set up for the previous gastronomy is reused.
        AppUtils.ClearAllCaches();
        ReservationService.ResetApiInstances();

        // Set the active API version before SetAuthConfiguration.
        App.Current.ApiVersion = r.apiVersion;
        AppInstance.Shared.ApiVersion = r.apiVersion;

        try
        {
            await App.Current.SetAuthConfiguration(r.relay_user, r.relay_host, gastro, r.config);

            // The event stream is stopped and started again, so it runs against the configuration
            // just installed.
            AppUtils.StopSse();
            AppUtils.StartSse();

            await AppUtils.ReloadDefaults();

            // Navigation happens only after authentication and defaults have loaded; if any step
            // throws, the overlay is cleared and the user stays on the list.
            NavigationManager.NavigateTo("/reservations");
        }
        catch
        {
            SelectedGastronomy = null;
            StateHasChanged();
        }
    }
}
