/*
 * Code-behind for a Blazor component that edits a contact's fields and shows its reservation
 * counts. Phone area codes load once at initialization. The counts load in OnParametersSetAsync
 * each time a new, valid GUID contact ID arrives while ShowStats is true, and the last requested
 * ID is remembered to skip repeat calls. RefreshStatsAsync lets a parent force a reload. The
 * select-option properties turn salutations and mobile area codes into dropdown entries.
 */
using Microsoft.AspNetCore.Components;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Services;
using ValreFen.Components.Controls;

namespace ValreFen.Components.Controls;

public partial class ContactFields : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    /// <summary>ID des Kontakts, für den die Statistiken geladen werden.</summary>
    [Parameter] public string? ContactId { get; set; }

    /// <summary>Kontakt, dessen Felder bearbeitet werden.</summary>
    [Parameter] public ResContact Contact { get; set; } = new();

    /// <summary>Zeigt die Statistik-Karten an (Standard: true)</summary>
    [Parameter] public bool ShowStats { get; set; } = true;

    /// <summary>Statistik-Wert: Vergangene Reservierungen</summary>
    [Parameter] public int? StatsPast { get; set; }
    /// <summary>Statistik-Wert: Zukünftige Reservierungen</summary>
    [Parameter] public int? StatsFuture { get; set; }
    /// <summary>Statistik-Wert: Gesamte Reservierungen</summary>
    [Parameter] public int? StatsTotal { get; set; }
    /// <summary>Statistik-Wert: Stornierte Reservierungen</summary>
    [Parameter] public int? StatsCanceled { get; set; }
    [Parameter] public bool AutoLoadStats { get; set; } = true;

    /// <summary>
    /// Starts empty, so the area-code dropdown has no entries until the load in OnInitializedAsync
    /// finishes.
    /// </summary>
    private ResPhoneAreaCodes _phoneAreaCodes = new();
    /// <summary>
    /// Shown counters, filled by LoadStatsAsync and reset to zero when stats are off or the ID is
    /// invalid.
    /// </summary>
    private int _past, _future, _total, _canceled;

    private bool HasValidGuid(string? id) => !string.IsNullOrWhiteSpace(id) && Guid.TryParse(id, out _);
    protected override async Task OnInitializedAsync()
    {
        _phoneAreaCodes = await AppUtils.GetAreaCodesAsync(false);
    }

    /// <summary>
    /// Set before the load starts, so a failed load for the same ID is not retried here; only
    /// RefreshStatsAsync reloads it.
    /// </summary>
    private string? _lastLoadedContactId;
    protected override async Task OnParametersSetAsync()
    {
        await base.OnParametersSetAsync();
        // For example, ContactId "abc" fails Guid.TryParse, so no API call is made and the
        // counters are cleared.
        if (!ShowStats || string.IsNullOrWhiteSpace(ContactId) || !Guid.TryParse(ContactId, out _))
        {
            if (_lastLoadedContactId is not null)
            {
                _lastLoadedContactId = null;
                _past = _future = _total = _canceled = 0;
            }
            return;
        }
        // Parameters are set again on every parent render, and this check keeps one contact from
        // being fetched repeatedly.
        if (ContactId == _lastLoadedContactId)
            return;
        _lastLoadedContactId = ContactId;
        await LoadStatsAsync(ContactId);
    }

    public async Task RefreshStatsAsync()
    {
        // Unlike the automatic path, this ignores ShowStats and the GUID format and only rejects
        // empty IDs.
        if (string.IsNullOrWhiteSpace(ContactId))
        {
            _past = _future = _total = _canceled = 0;
            StateHasChanged();
            return;
        }
        await LoadStatsAsync(ContactId);
    }

    private async Task LoadStatsAsync(string contactId)
    {
        try
        {
            var api = new ContactsApi();
            // A null result gives zero for each counter. On an exception the message is written to
            // the console and the counters keep their previous values.
            var result = await AppUtils.ApiCall(() => api.GetReservationCountAsync(contactId));
            _past = result?.ReservationsPast ?? 0;
            _future = result?.ReservationsFuture ?? 0;
            _total = result?.ReservationsTotal ?? 0;
            _canceled = result?.ReservationsCanceled ?? 0;
        }
        catch (Exception ex)
        {
            Console.WriteLine($"Error loading stats: {ex.Message}");
        }
    }

    /// <summary>
    /// Konvertiert Birthday-String zu DateTime?
    /// Rückgabe NULL für ungültige oder Null-Daten
    /// </summary>
    private DateTime? ParseBirthday(string? birthday)
    {
        // A parsed date of 1 January 1900 is mapped to null, so callers treat it like a missing
        // birthday.
        var date = AppUtils.ParseTxDate(birthday);
        // Rückgabe NULL für ungültige oder Null-Daten
        if (date.HasValue && date.Value == new DateTime(1900, 1, 1))
        {
            return null;
        }
        return date;
    }

    /// <summary>
    /// Each salutation serves as both the value and the label.
    /// </summary>
    private List<SelectOption<string>> SalutationSelectOptions => [.. AppUtils.GetSalutations()
        .Select(s => new SelectOption<string>(s.Salutation, s.Salutation, null, null))];

    /// <summary>
    /// Null area codes give an empty list. The list is rebuilt on every access.
    /// </summary>
    private List<SelectOption<string>> MobileAreaCodeSelectOptions => [.. (_phoneAreaCodes?.AreaCodes ?? [])
        .Select(a => new SelectOption<string>(a.PhoneAreaCode, a.PhoneAreaCode, null, null))];
}
