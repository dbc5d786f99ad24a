/*
 * Holds the state of an admin opening-hours editor component: injected services, the loaded
 * regular and special reservation times, their editable copies, preview-chart settings, timeline
 * and wizard values, and per-date autosave bookkeeping for special dates. The preview tooltip
 * filters each day's blocks by the visible-type set before it builds its text. The help modal
 * loads its article asynchronously. A guided tour can be started from the modal, and some of its
 * steps switch tabs before they are shown. Key dictionaries map editable entries to string keys by
 * object identity, so a key stays stable while the entry's values are edited.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin;

public partial class AdmOpeningHours : ComponentBase, IAsyncDisposable
{
    [Inject] private HelpService HelpService { get; set; } = null!;
    [Inject] private TourService TourService { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    private List<ResAdminGeneralReservationTime> reservationTimes = [];
    private List<ResAdminSpecialReservationTime> specialReservationTimes = [];
    private string activeTab = "regular";
    private string subView = "grafisch";
    private int selectedIndex = 1;

    private TimeSpan _previewShowFrom = TimeSpan.FromHours(08);
    private TimeSpan _previewShowTo = TimeSpan.FromHours(22);

    /// <summary>
    /// The visible-type set starts with all four types, so a new component shows every kind of
    /// block in the preview.
    /// </summary>
    private static readonly string[] AllPreviewBlockTypes = ["open", "special", "block", "softblock"];
    private List<ResOnlinelock> _previewOnlineLocks = [];
    private HashSet<string> _previewVisibleTypes = new HashSet<string>(AllPreviewBlockTypes);
    private int _previewMonthsValue = 3;

    private List<string> AvailableTimes = [];
    private List<string> AvailableDurations = [];
    private List<ReqAdminReservationTime> EditableEntries = [];
    private Dictionary<string, List<ReqAdminReservationTime>> SpecialEditableEntries = [];

    private class PreviewTimeBlock
    {
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
        public string? Label { get; set; }
        public string Type { get; set; } = "open";
    }

    private class PreviewChartDay
    {
        public DateTime Date { get; set; }
        public List<PreviewTimeBlock> Blocks { get; set; } = [];
    }

    /// <summary>
    /// Returns the no-data text when no block is visible. Otherwise it emits one localized line per
    /// non-empty type, always in the order open, special, soft block, hard block. For example, open
    /// blocks 08:00-12:00 and 14:00-22:00 give the line "label: 08:00-12:00, 14:00-22:00".
    /// </summary>
    private string GetPreviewTooltipText(PreviewChartDay day)
    {
        var visibleBlocks = day.Blocks.Where(b => _previewVisibleTypes.Contains(b.Type)).ToList();
        if (!visibleBlocks.Any()) return L["Preview_NoData"];

        var lines = new List<string>();

        var openBlocks = visibleBlocks.Where(b => b.Type == "open").ToList();
        var specialBlocks = visibleBlocks.Where(b => b.Type == "special").ToList();
        var softBlocks = visibleBlocks.Where(b => b.Type == "softblock").ToList();
        var hardBlocks = visibleBlocks.Where(b => b.Type == "block").ToList();

        if (openBlocks.Any())
        {
            var times = string.Join(", ", openBlocks.Select(b => $"{b.Start:hh\\:mm}-{b.End:hh\\:mm}"));
            lines.Add(L["Preview_OpeningHours"] + ": " + times);
        }

        if (specialBlocks.Any())
        {
            var times = string.Join(", ", specialBlocks.Select(b => $"{b.Start:hh\\:mm}-{b.End:hh\\:mm}"));
            lines.Add(L["Preview_SpecialHours"] + ": " + times);
        }

        if (softBlocks.Any())
        {
            var times = string.Join(", ", softBlocks.Select(b => $"{b.Start:hh\\:mm}-{b.End:hh\\:mm}"));
            lines.Add(L["Preview_SoftBlock"] + ": " + times);
        }

        if (hardBlocks.Any())
        {
            var times = string.Join(", ", hardBlocks.Select(b => $"{b.Start:hh\\:mm}-{b.End:hh\\:mm}"));
            lines.Add(L["Preview_HardBlock"] + ": " + times);
        }

        return string.Join("\n", lines);
    }

    private async Task OpenHelpModal()
    {
        // The old article is cleared and the loading flag is set before the modal is shown, so the
        // modal opens in a loading state rather than with the previous content. StateHasChanged
        // then re-renders once the fetch returns.
        helpContent = null;
        isLoadingHelpContent = true;
        helpModal?.Show();
        helpContent = await HelpService.GetArticleContentAsync("online-einstellungen/oeffnungszeiten.md");
        isLoadingHelpContent = false;
        StateHasChanged();
    }

    private async Task StartTourFromModal()
    {
        await helpModal.Close();
        try
        {
            var tourData = await HelpService.GetTourAsync("opening-hours");
            if (tourData is null) return;
            // Step selectors decide the tab. The add-special selector switches to special, and the
            // legend selector switches to preview. Any other "#tour-oh-" selector without "tab-"
            // switches to regular, and each of these sets a delay of 150 after the action. The
            // add-special check must come before the prefix rule, because that selector also
            // starts with "#tour-oh-". Selectors outside these rules get no action.
            var steps = tourData.Steps.Select(s =>
            {
                var step = new TourStep(s.Selector, s.Title, s.Description);
                if (s.Selector == "#tour-oh-add-special")
                {
                    step.BeforeShow = async () => { await SwitchTab("special"); StateHasChanged(); };
                    step.DelayAfterAction = 150;
                }
                else if (s.Selector == ".preview-legend")
                {
                    step.BeforeShow = async () => { await SwitchTab("preview"); StateHasChanged(); };
                    step.DelayAfterAction = 150;
                }
                else if (s.Selector.StartsWith("#tour-oh-") && !s.Selector.Contains("tab-"))
                {
                    step.BeforeShow = async () => { await SwitchTab("regular"); StateHasChanged(); };
                    step.DelayAfterAction = 150;
                }
                return step;
            }).ToList();

            var tour = TourService.GetTourComponent();
            if (tour is not null)
                await tour.StartWithSteps(steps);
        }
        catch (Exception ex)
        {
            // Any exception while loading or starting the tour is only written to the console, so
            // the tour simply does not start.
            Console.WriteLine($"Help tour failed: {ex.Message}");
        }
    }

    /// <summary>
    /// Each instance takes the first 8 characters of a new GUID in "N" format, which has no
    /// hyphens. This gives two instances distinct container IDs.
    /// </summary>
    private readonly string _containerId = $"oh-inline-{Guid.NewGuid().ToString("N")[..8]}";
    private readonly string _specialContainerId = $"oh-special-{Guid.NewGuid().ToString("N")[..8]}";

    // Timeline
    private int TimelineStartHour = 6;
    private int TimelineEndHour = 24;
    /// <summary>
    /// Labels every second hour across the 6 to 24 span set by the start and end hours.
    /// </summary>
    private int[] TimelineHours = [6, 8, 10, 12, 14, 16, 18, 20, 22, 24];

    // Wizard
    private DateTime _wizardFromDate = DateTime.Today;
    private List<ResAdminGeneralReservationTime> _allOpeningHoursForCopy = [];

    // Autosave for special dates
    private static readonly int[] Weekdays = [1, 2, 3, 4, 5, 6, 7];
    /// <summary>
    /// Per-date autosave state for special dates: the set of pending date keys and, in the next
    /// field, one cancellation source per date.
    /// </summary>
    private HashSet<string> _pendingSpecialDates = [];
    private Dictionary<string, CancellationTokenSource> _specialDebounceTokens = [];

    private HashSet<string> _periodsToDelete = [];

    // Entry key tracking for value-independent diffing
    private readonly Dictionary<ReqAdminReservationTime, string> _entryKeys = new(ReferenceEqualityComparer.Instance);
    /// <summary>
    /// Keys special entries by date string plus entry identity, and keys regular entries (the field
    /// above) by reference alone. Two entries with equal values therefore keep separate keys, and
    /// one object listed under two dates gets one key per date.
    /// </summary>
    private readonly Dictionary<(string date, ReqAdminReservationTime req), string> _specialEntryKeys = new(new SpecialEntryKeyComparer());
    private sealed class SpecialEntryKeyComparer : IEqualityComparer<(string, ReqAdminReservationTime)>
    {
        public bool Equals((string, ReqAdminReservationTime) x, (string, ReqAdminReservationTime) y) =>
            x.Item1 == y.Item1 && ReferenceEquals(x.Item2, y.Item2);

        /// <summary>
        /// Combines the date's hash with RuntimeHelpers.GetHashCode, the identity hash. This
        /// matches Equals, which compares dates by value and entries by reference.
        /// </summary>
        public int GetHashCode((string, ReqAdminReservationTime) obj) =>
            HashCode.Combine(obj.Item1, RuntimeHelpers.GetHashCode(obj.Item2));
    }
}
