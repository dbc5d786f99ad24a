/*
 * Renders the settings page: a searchable sidebar of categories and a content area that shows the
 * admin component for the selected category. OnInitializedAsync reads the hotel-room flag and the
 * "tab" and "tour" query parameters before rendering. Typing in the search box updates
 * searchQuery, which filters the sidebar through GetFilteredItems and, from two characters on,
 * marks matching labels in the content area through browser script. SelectItem switches categories
 * and sets pendingHighlight, and OnAfterRenderAsync consumes that flag once the new content has
 * rendered; it also starts a pending tour after the first render.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Controls.Admin;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Pages;

/// <summary>
/// Reachable at /settings; the optional query parameters ?tab= and ?tour= are read in
/// OnInitializedAsync.
/// </summary>
[Route("/settings")]
public class Settings : ComponentBase
{
    [Inject] private HelpService HelpService { get; set; } = null!;
    [Inject] private TourService TourService { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private Microsoft.AspNetCore.Components.NavigationManager NavigationManager { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    /// <summary>
    /// Search text bound to the sidebar input; filtering and highlighting only apply once it is
    /// non-whitespace and at least 2 characters long.
    /// </summary>
    private string searchQuery = "";
    /// <summary>
    /// Category shown on load unless ?tab= overrides it; an id that no switch case matches renders
    /// the empty-state block.
    /// </summary>
    private string selectedId = "device-settings";
    /// <summary>
    /// Stays false until OnInitializedAsync loads the admin settings; while false the hotel-units
    /// entry is left out of the sidebar.
    /// </summary>
    private bool isHotelRoomsEnabled;

    private ElementReference navRef;
    /// <summary>
    /// Set by SelectItem while a search is active and cleared by OnAfterRenderAsync, so
    /// highlighting runs only after the newly selected component has rendered.
    /// </summary>
    private bool pendingHighlight;
    /// <summary>
    /// Tour id taken from ?tour=; copied and cleared before the tour starts so it is started at
    /// most once.
    /// </summary>
    private string? pendingTourId;
    /// <summary>
    /// Captured only while the opening-hours component is rendered; SelectItem uses it to ask for
    /// confirmation before leaving that tab.
    /// </summary>
    private AdmOpeningHours? openingHoursRef;

    /// <summary>
    /// Computed property that builds a new list on every access, so names always come from the
    /// current localized strings. Each Keywords string joins fixed search terms with all localized
    /// values whose keys share the category prefix, so a search hits both the fixed terms and any
    /// on-screen text of that category.
    /// </summary>
    private List<SettingsItem> SettingsItems => new()
    {
        new SettingsItem { Id = "device-settings", Name = L["Settings_DeviceSettings"], Icon = "mdi-cellphone", Keywords = $"Sprache Language Theme Design Schrift Font Größe Notizen Walkins Liste Position Dunkel Hell Light Dark System Belegung Ankommend {L.GetValuesWithPrefix("DeviceSettings_")}" },
        new SettingsItem { Id = "restaurant", Name = L["Settings_Restaurant"], Icon = "mdi-silverware-fork-knife", Keywords = $"Name Telefon Email Website Adresse Straße PLZ Stadt Land Kontakt Lokal Betrieb {L.GetValuesWithPrefix("Restaurant_")}" },
        new SettingsItem { Id = "reservations", Name = L["Settings_Reservations"], Icon = "mdi-table-row", Keywords = $"Pflichtfelder Anrede Vorname Nachname Telefon Email Kommentar Alternativen Bar Balken Bestätigen Automatisch Zuweisen Zuweisung {L.GetValuesWithPrefix("ReservationSettings_")}" },
        new SettingsItem { Id = "employees", Name = L["Settings_Employees"], Icon = "mdi-account-group-outline", Keywords = $"Mitarbeiter Personal Benutzer PIN Code Rechte Zugang Login Administrator Admin {L.GetValuesWithPrefix("Employees_")}" },
        new SettingsItem { Id = "roomsandtables", Name = L["Settings_RoomsTables"], Icon = "mdi-table-chair", Keywords = $"Raum Zimmer Tisch Platz Kapazität Personen Kombination Sitzplätze Bereich Terrasse Garten Innen Außen {L.GetValuesWithPrefix("RoomsTables_")}" },
        new SettingsItem { Id = "flags", Name = L["Settings_Flags"], Icon = "mdi-flag-outline", Keywords = $"Markierung Flag Kennzeichnung VIP Stammgast {L.GetValuesWithPrefix("Flags_")}" },
        new SettingsItem { Id = "hotel-units", Name = L["Settings_HotelRooms"], Icon = "mdi-bed-outline", Keywords = $"Hotel Zimmer Einheit Unterkunft Bett Gast Hausgast {L.GetValuesWithPrefix("HotelUnits_")}" },
        new SettingsItem { Id = "print-profiles", Name = L["Settings_PrintSettings"], Icon = "mdi-printer-outline", Keywords = $"Druck Drucken Profil Liste Spalte Export PDF CSV Reservierungsliste Tischkarte Tischkarten PlaceCard {L.GetValuesWithPrefix("PrintProfiles_")} {L.GetValuesWithPrefix("PlaceCard_")}" },
        new SettingsItem { Id = "opening-hours", Name = L["Settings_OpeningHours"], Icon = "mdi-clock-time-four-outline", Keywords = $"Zeiten Wochentag Montag Dienstag Mittwoch Donnerstag Freitag Samstag Sonntag Feiertag Ausnahme Ruhetag Geschlossen Offen Sonderöffnungszeiten Spezial Special {L.GetValuesWithPrefix("OpeningHours_")}" },
        new SettingsItem { Id = "widget", Name = L["Settings_Widget"], Icon = "mdi-widgets-outline", Keywords = $"Online Buchung Website Widget Einbetten Embed Farbe Design Formular Kinder Baby Google Reserve Zeitslot Vorlaufzeit iframe Link URL {L.GetValuesWithPrefix("Widget_")}" },
        new SettingsItem { Id = "payments", Name = L["Settings_Payments"], Icon = "mdi-credit-card-outline", Keywords = $"Anzahlung Betrag Währung Euro Erinnerung No Show NoShow Kreditkarte Bezahlung Zahlung {L.GetValuesWithPrefix("Payments_")}" },
        new SettingsItem { Id = "automaticonlinelocks", Name = L["Settings_LimitsBlocks"], Icon = "mdi-lock-outline", Keywords = $"Sperre Limit Block Woche Wöchentlich Tag Datum Zeitraum Online Kontingent Maximum Personen Buchung Spezifisch Speziell {L.GetValuesWithPrefix("Locks_")}" },
        new SettingsItem { Id = "notifications", Name = L["Settings_Notifications"], Icon = "mdi-email-outline", Keywords = $"Email SMS Bestätigung Erinnerung Stornierung Nachricht Benachrichtigung Feedback ICS Kalender Anhang {L.GetValuesWithPrefix("Notifications_")}" },
        new SettingsItem { Id = "templates", Name = L["Settings_TextTemplates"], Icon = "mdi-file-document-edit-outline", Keywords = $"Vorlage Text Template Betreff Inhalt Platzhalter Variable {L.GetValuesWithPrefix("Templates_")}" },
        new SettingsItem { Id = "interface", Name = L["Settings_Interfaces"], Icon = "mdi-lan-connect", Keywords = $"Kasse Kassensystem Hotel PMS Schnittstelle Integration API Anbindung {L.GetValuesWithPrefix("Interface_")}" },
        new SettingsItem { Id = "server-settings", Name = L["Settings_ServerSettings"], Icon = "mdi-server-network-outline", Keywords = $"Server Gastro ID URL Zeitzone Email SMS Absender Tageszeit Kommunikation Hostname Morgen Mittag Abend Nacht {L.GetValuesWithPrefix("ServerSettings_")}" }
    };

    /// <summary>
    /// Hand-written render tree; the sequence numbers let Blazor's diff match nodes across renders,
    /// so each must stay unique and constant for its position when this method is edited.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Page title in the top bar
        builder.OpenComponent<SectionContent>(0);
        // Sends the title into the section outlet named "top-bar-left" rather than rendering it
        // inside this page's layout.
        builder.AddComponentParameter(1, "SectionName", "top-bar-left");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(titleBuilder =>
        {
            titleBuilder.OpenElement(3, "h1");
            // Shows the selected category's name, or the generic settings title when selectedId
            // matches no item (e.g. an unknown ?tab= value).
            titleBuilder.AddContent(5, SettingsItems.FirstOrDefault(i => i.Id == selectedId)?.Name ?? L["Settings_Title"]);
            titleBuilder.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(6, "\n\n");

        builder.OpenElement(7, "div");
        builder.AddAttribute(8, "class", "settings-layout");

        // Sidebar with search and navigation
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "settings-sidebar");

        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "sidebar-search");
        builder.AddMarkupContent(16, "<i class=\"mdi mdi-magnify\"></i>\n            ");
        builder.OpenElement(17, "input");
        builder.AddAttribute(18, "type", "text");
        builder.AddAttribute(19, "placeholder", L["Settings_SearchPlaceholder"]);
        // Two-way binding: the current query is written into the input, and each oninput event
        // stores the new text and then runs OnSearchChanged.
        builder.AddAttribute(20, "value", BindConverter.FormatValue(searchQuery));
        builder.AddAttribute(21, "oninput", EventCallback.Factory.CreateBinder(this, async (string value) =>
        {
            searchQuery = value;
            await OnSearchChanged();
        }, searchQuery));
        // Tells the renderer the browser updates "value" itself, so re-renders do not overwrite
        // what the user is typing.
        builder.SetUpdatesAttributeName("value");
        builder.CloseElement();
        // The clear button appears for any non-empty text, even a single character that does not
        // yet filter anything.
        if (!string.IsNullOrEmpty(searchQuery))
        {
            builder.OpenElement(23, "button");
            builder.AddAttribute(24, "class", "clear-search");
            builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClearSearch));
            builder.AddMarkupContent(27, "<i class=\"mdi mdi-close\"></i>");
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.AddMarkupContent(28, "\n\n        ");

        builder.OpenElement(29, "nav");
        builder.AddAttribute(30, "class", "sidebar-nav");
        builder.AddElementReferenceCapture(32, value => navRef = value);
        // Computed once per render and reused for both the buttons and the no-results check below.
        var filteredItems = GetFilteredItems();
        foreach (var item in filteredItems)
        {
            builder.OpenElement(33, "button");
            builder.AddAttribute(34, "class", "nav-item " + (selectedId == item.Id ? "active" : ""));
            // Each lambda captures its own loop item, so every button selects the id of the entry
            // it was rendered for.
            builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectItem(item.Id)));
            builder.OpenElement(37, "i");
            builder.AddAttribute(38, "class", "mdi " + item.Icon);
            builder.CloseElement();
            builder.AddMarkupContent(40, "\n                    ");
            builder.OpenElement(41, "span");
            builder.AddContent(43, item.Name);
            builder.CloseElement();
            builder.CloseElement();
        }
        // The no-results message needs an active search (2+ characters), because a shorter query
        // returns every item and the list cannot be empty for that reason.
        if (!string.IsNullOrWhiteSpace(searchQuery) && searchQuery.Length >= 2 && !filteredItems.Any())
        {
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "no-results");
            builder.AddMarkupContent(47, "<i class=\"mdi mdi-file-search-outline\"></i>\n                    ");
            builder.OpenElement(48, "p");
            // The query is inserted into the {0} placeholder of the localized message.
            builder.AddContent(50, string.Format(L["Settings_NoResults"], searchQuery));
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(51, "\n\n    \n    ");

        // Content of the selected category
        builder.OpenElement(52, "div");
        builder.AddAttribute(53, "class", "settings-content");
        // Maps selectedId to the admin component to show; every Id in SettingsItems needs a
        // matching case here, otherwise selecting it shows the empty state.
        switch (selectedId)
        {
            case "device-settings":
                builder.OpenComponent<AdmDeviceSettings>(55);
                builder.CloseComponent();
                break;
            case "employees":
                builder.OpenComponent<AdmEmployees>(56);
                builder.CloseComponent();
                break;
            case "roomsandtables":
                builder.OpenComponent<AdmRoomAndTables>(57);
                builder.CloseComponent();
                break;
            case "reservations":
                builder.OpenComponent<AdmReservations>(58);
                builder.CloseComponent();
                break;
            case "flags":
                builder.OpenComponent<AdmFlags>(59);
                builder.CloseComponent();
                break;
            case "hotel-units":
                builder.OpenComponent<AdmHotelUnits>(60);
                builder.CloseComponent();
                break;
            case "print-profiles":
                builder.OpenComponent<AdmPrintProfiles>(61);
                builder.CloseComponent();
                break;
            case "restaurant":
                builder.OpenComponent<AdmRestaurantDetails>(62);
                builder.CloseComponent();
                break;
            case "opening-hours":
                builder.OpenComponent<AdmOpeningHours>(63);
                // Keeps a handle to this component instance so SelectItem can call
                // ConfirmLeaveAsync on it.
                builder.AddComponentReferenceCapture(64, value => openingHoursRef = (AdmOpeningHours)value);
                builder.CloseComponent();
                break;
            case "widget":
                builder.OpenComponent<AdmWidget>(65);
                builder.CloseComponent();
                break;
            case "payments":
                builder.OpenComponent<AdmPayments>(66);
                builder.CloseComponent();
                break;
            case "automaticonlinelocks":
                builder.OpenComponent<AdmLocks>(67);
                builder.CloseComponent();
                break;
            case "notifications":
                builder.OpenComponent<AdmNotifications>(68);
                builder.CloseComponent();
                break;
            case "templates":
                builder.OpenComponent<AdmNotificationTemplates>(69);
                builder.CloseComponent();
                break;
            case "interface":
                builder.OpenComponent<AdmInterface>(70);
                builder.CloseComponent();
                break;
            case "server-settings":
                builder.OpenComponent<AdmServerSettings>(71);
                builder.CloseComponent();
                break;
            default:
                builder.OpenElement(72, "div");
                builder.AddAttribute(73, "class", "empty-state");
                builder.AddMarkupContent(75, "<i class=\"mdi mdi-cog-outline\"></i>\n                    ");
                builder.OpenElement(76, "p");
                builder.AddContent(78, L["Settings_SelectCategory"]);
                builder.CloseElement();
                builder.CloseElement();
                break;
        }
        builder.CloseElement();
        builder.CloseElement();
    }

    protected override async Task OnInitializedAsync()
    {
        // If no settings come back, isHotelRoomsEnabled keeps its default of false.
        var settings = await AppUtils.GetAdminSettingsAsync(false);
        if (settings != null)
        {
            // A null ShowHotelRoomSettings counts as disabled.
            this.isHotelRoomsEnabled = settings.ShowHotelRoomSettings ?? false;
        }

        var uri = new Uri(NavigationManager.Uri);
        // ParseQueryString returns null for a missing key; e.g.
        // "/settings?tab=widget&tour=opening-hours" gives tab "widget" and tour "opening-hours".
        var queryParams = System.Web.HttpUtility.ParseQueryString(uri.Query);
        var tabParam = queryParams["tab"];
        
        if (!string.IsNullOrEmpty(tabParam))
        {
            selectedId = tabParam;
        }

        var tourParam = queryParams["tour"];
        if (!string.IsNullOrEmpty(tourParam))
        {
            pendingTourId = tourParam;
        }
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        // The wheel handler is attached once, to the first element with class sidebar-nav. It
        // turns vertical wheel movement into horizontal scrolling only when the nav overflows
        // horizontally, and passive:false is needed so preventDefault may stop the page from
        // scrolling.
        if (firstRender)
        {
            // Mouse wheel horizontal scroll for sidebar
            await JS.InvokeVoidAsync("eval", @"
                (function() {
                    const nav = document.querySelector('.sidebar-nav');
                    if (!nav) return;
                    nav.addEventListener('wheel', function(e) {
                        if (nav.scrollWidth > nav.clientWidth) {
                            e.preventDefault();
                            nav.scrollLeft += e.deltaY;
                        }
                    }, { passive: false });
                })();
            ");
        }

        if (pendingHighlight)
        {
            // Cleared before the awaits so a render that happens during the delay does not start a
            // second highlight pass; the 50 ms delay gives the new child component time to render.
            pendingHighlight = false;
            await Task.Delay(50);
            await HighlightSearchTerms(searchQuery);
        }

        // Only checked on the first render; the id is cleared before the 1000 ms wait so later
        // renders cannot start the tour again.
        if (firstRender && !string.IsNullOrEmpty(pendingTourId))
        {
            var tourIdToStart = pendingTourId;
            pendingTourId = null;
            
            await Task.Delay(1000);
            await StartTourAsync(tourIdToStart);
        }
    }

    /// <summary>
    /// Fetches the tour definition from HelpService and turns each remote step into a TourStep. For
    /// the "opening-hours" tour, steps get a BeforeShow action that clicks the matching sub-tab
    /// first, plus a 150 ms DelayAfterAction, so the target element is visible when the step is
    /// shown. Any exception is written to the console instead of being passed on, so a failed tour
    /// leaves the page working.
    /// </summary>
    private async Task StartTourAsync(string tourId)
    {
        try
        {
            var remoteTour = await HelpService.GetTourAsync(tourId);
            if (remoteTour != null)
            {
                var steps = remoteTour.Steps.Select(s =>
                {
                    var step = new TourStep(s.Selector, s.Title, s.Description);
                    
                    // Switch to the matching tab before showing opening hours steps
                    if (tourId == "opening-hours")
                    {
                        // The order of the checks matters: "#tour-oh-add-special" also starts with
                        // "#tour-oh-", so it must be handled before the general prefix rule or it
                        // would open the regular tab. Selectors containing "tab-" (the tab buttons
                        // themselves) get no pre-click.
                        if (s.Selector == "#tour-oh-add-special")
                        {
                            step.BeforeShow = async () => 
                            {
                                await JS.InvokeVoidAsync("eval", "document.querySelector('#tour-oh-tab-special')?.click()");
                            };
                            step.DelayAfterAction = 150;
                        }
                        else if (s.Selector == ".preview-legend")
                        {
                            step.BeforeShow = async () => 
                            {
                                await JS.InvokeVoidAsync("eval", "document.querySelector('#tour-oh-tab-preview')?.click()");
                            };
                            step.DelayAfterAction = 150;
                        }
                        else if (s.Selector.StartsWith("#tour-oh-") && !s.Selector.Contains("tab-"))
                        {
                            step.BeforeShow = async () => 
                            {
                                await JS.InvokeVoidAsync("eval", "document.querySelector('#tour-oh-tab-regular')?.click()");
                            };
                            step.DelayAfterAction = 150;
                        }
                    }
                    
                    return step;
                }).ToList();
                
                // When no tour component is available, the steps are built and then dropped
                // without any message.
                var tour = TourService.GetTourComponent();
                if (tour != null)
                {
                    await tour.StartWithSteps(steps);
                }
            }
        }
        catch (Exception ex)
        {
            System.Console.WriteLine($"Tour start failed: {ex.Message}");
        }
    }

    /// <summary>
    /// The hotel-units entry is removed before searching, so it never appears while disabled, even
    /// if it matches the query. A query that is blank or under 2 characters returns the full list.
    /// Otherwise the match is a case-insensitive substring test on Name or Keywords; e.g. "zim"
    /// matches "Zimmer" in both the rooms-and-tables and hotel-units keywords.
    /// </summary>
    private List<SettingsItem> GetFilteredItems()
    {
        var items = SettingsItems.AsEnumerable();

        // Filter out hotel rooms if not enabled
        if (!isHotelRoomsEnabled)
        {
            items = items.Where(i => i.Id != "hotel-units");
        }

        if (string.IsNullOrWhiteSpace(searchQuery) || searchQuery.Length < 2)
            return items.ToList();

        var query = searchQuery.ToLower();
        return items.Where(i =>
            i.Name.ToLower().Contains(query) ||
            i.Keywords.ToLower().Contains(query)
        ).ToList();
    }

    /// <summary>
    /// Empties the query; the re-render after this click handler removes the clear button and
    /// restores the full list.
    /// </summary>
    private void ClearSearch()
    {
        searchQuery = "";
        ClearHighlights();
    }

    /// <summary>
    /// Falling below the 2-character threshold removes all highlights. Otherwise, after a 50 ms
    /// pause, matching text in the current category is highlighted.
    /// </summary>
    private async Task OnSearchChanged()
    {
        if (string.IsNullOrWhiteSpace(searchQuery) || searchQuery.Length < 2)
        {
            await ClearHighlights();
        }
        else if (!string.IsNullOrEmpty(selectedId))
        {
            // If a page is loaded, highlight the search text within it
            await Task.Delay(50);
            await HighlightSearchTerms(searchQuery);
        }
    }

    /// <summary>
    /// Removes the highlight class from the whole document, not only from the content area.
    /// </summary>
    private async Task ClearHighlights()
    {
        await JS.InvokeVoidAsync("eval", @"
            document.querySelectorAll('.search-highlight').forEach(el => {
                el.classList.remove('search-highlight');
            });
        ");
    }

    /// <summary>
    /// Clicking the active category does nothing. When leaving opening hours, the component is
    /// asked first, and a false answer keeps the current tab.
    /// </summary>
    private async Task SelectItem(string id)
    {
        if (selectedId == id) return;

        // Check if we are leaving the Opening Hours tab with unsaved changes
        if (selectedId == "opening-hours" && openingHoursRef != null)
        {
            var canLeave = await openingHoursRef.ConfirmLeaveAsync();
            if (!canLeave) return;
        }

        selectedId = id;
        
        // If search is active, mark for highlighting after component loads
        if (!string.IsNullOrWhiteSpace(searchQuery) && searchQuery.Length >= 2)
        {
            // Highlighting cannot run yet because the new component is not rendered;
            // OnAfterRenderAsync picks this flag up.
            pendingHighlight = true;
        }
    }

    /// <summary>
    /// The query is embedded as a single-quoted script string after EscapeJs. The script retries
    /// every 100 ms while a .spinner is present in .settings-content, then clears old highlights
    /// and marks labels, headings and tab buttons whose text contains the query. Text inside nested
    /// inputs and selects is left out by testing a clone, and elements inside dropdowns or options
    /// are skipped. If exactly one inactive tab matches, it is clicked and the pass runs again
    /// after 100 ms; with several matching tabs none is clicked. Otherwise the first non-tab match
    /// is scrolled to the center.
    /// </summary>
    private async Task HighlightSearchTerms(string query)
    {
        // Use eval to highlight search terms in labels/descriptions of current content
        await JS.InvokeVoidAsync("eval", $@"
            (function() {{
                const query = '{EscapeJs(query.ToLower())}';
                const container = document.querySelector('.settings-content');
                if (!container) return;

                // Wait for spinners to disappear (content loaded)
                const tryHighlight = () => {{
                    if (container.querySelector('.spinner')) {{
                        setTimeout(tryHighlight, 100);
                        return;
                    }}

                    // Clear previous highlights
                    container.querySelectorAll('.search-highlight').forEach(el => {{
                        el.classList.remove('search-highlight');
                    }});

                    // Search in labels, descriptions, AND tab buttons
                    const selectors = 'h3, label, .form-label, .form-field > label, .card-header > span, .info-box, small, .description, .checkbox-label, [class*=label], .tab-menu-button, .sub-tab';
                    const elements = container.querySelectorAll(selectors);
                    let firstMatch = null;
                    let matchedTabs = [];

                    elements.forEach(el => {{
                        // Skip if element is inside a select dropdown
                        if (el.closest('select') || el.closest('.tx-select-dropdown') || el.closest('[role=listbox]')) return;
                        // Skip option elements
                        if (el.tagName === 'OPTION') return;

                        // Get text content, excluding nested inputs
                        let text = '';
                        if (el.querySelector('input')) {{
                            const clone = el.cloneNode(true);
                            clone.querySelectorAll('input, select').forEach(i => i.remove());
                            text = clone.textContent || '';
                        }} else {{
                            text = el.textContent || '';
                        }}

                        if (text.toLowerCase().includes(query)) {{
                            el.classList.add('search-highlight');

                            // Track tab matches separately
                            if (el.classList.contains('tab-menu-button') || el.classList.contains('sub-tab')) {{
                                matchedTabs.push(el);
                            }} else if (!firstMatch) {{
                                firstMatch = el;
                            }}
                        }}
                    }});

                    // Only auto-switch if exactly ONE tab matches (not multiple)
                    if (matchedTabs.length === 1 && !matchedTabs[0].classList.contains('active')) {{
                        matchedTabs[0].click();
                        // Re-run highlight after tab switch
                        setTimeout(() => tryHighlight(), 100);
                        return;
                    }}

                    // Scroll to first non-tab match
                    if (firstMatch) {{
                        firstMatch.scrollIntoView({{ behavior: 'smooth', block: 'center' }});
                    }}
                }};

                tryHighlight();
            }})();
        ");
    }

    /// <summary>
    /// Backslashes are doubled first so the backslashes added for quotes and line breaks are not
    /// doubled again; e.g. it's becomes it\'s and a\b becomes a\\b. Only these four characters are
    /// changed.
    /// </summary>
    private static string EscapeJs(string s)
    {
        return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\n", "\\n").Replace("\r", "\\r");
    }

    /// <summary>
    /// Sidebar entry: Id must match a switch case in BuildRenderTree and the value used in ?tab=,
    /// Icon is appended to "mdi " as a CSS class, and Keywords is searched along with Name.
    /// </summary>
    private class SettingsItem
    {
        public string Id { get; set; } = "";
        public string Name { get; set; } = "";
        public string Icon { get; set; } = "";
        public string Keywords { get; set; } = "";
    }
}
