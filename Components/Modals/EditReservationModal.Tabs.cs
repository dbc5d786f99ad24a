/*
 * When the user switches tabs in the reservation edit modal, SwitchTab fills the series date lists
 * on the first visit to the "series" tab. It then records the active tab, re-renders and, for the
 * "log" tab, loads the reservation log. Series reservations take their dates from the reservations
 * loaded by LoadSeries, while a single reservation seeds the list with its own date.
 */
using System.ComponentModel.DataAnnotations;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals;

public partial class EditReservationModal : ComponentBase
{
    private async Task SwitchTab(string tab)
    {
        // Re-selecting the current tab does nothing, so repeated clicks on "log" do not reload it.
        if (_activeTab == tab) return;

        // Beim Öffnen des Series-Tabs: Serie nachladen falls noch nicht geladen
        if (tab == "series" && Reservation?.IsPartOfSeries == true && Reservation.Id != null && !seriesDates.Any())
        {
            await LoadSeries(Reservation.Id.Value);

            // Both lists are rebuilt only while seriesDates is empty, so dates edited on the tab
            // survive switching away and back.
            seriesDates.Clear();
            originalSeriesDates.Clear();
            foreach (var seriesReservation in seriesReservations)
            {
                // Entries whose date does not parse are skipped.
                var date = AppUtils.ParseTxDate(seriesReservation.Date);
                if (date is not null)
                {
                    seriesDates.Add(date.Value);
                    originalSeriesDates.Add(date.Value);
                }
            }

            if (seriesDates.Count > 0)
            {
                // For example, dates on the 3rd, 10th and 17th give a start of the 3rd and an end
                // of the 17th.
                seriesStartDate = seriesDates.Min();
                seriesEndDate = seriesDates.Max();
            }
        }
        else if (tab == "series" && Reservation?.IsPartOfSeries != true && !seriesDates.Any())
        {
            // SINGLE
            seriesDates.Clear();
            originalSeriesDates.Clear();
            // Unlike the series branch, originalSeriesDates stays empty here.
            var singleDate = AppUtils.ParseTxDate(Reservation?.Date);
            if (singleDate is not null)
            {
                seriesDates.Add(singleDate.Value);
                seriesStartDate = singleDate.Value; // Immer als Start anzeigen
            }
            seriesEndDate = null;
        }

        // The tab is shown and rendered before the log load is awaited.
        _activeTab = tab;
        StateHasChanged();

        if (tab == "log")
            await LoadReservationLog();
    }
}
