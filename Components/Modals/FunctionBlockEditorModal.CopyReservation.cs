/*
 * Loads the function blocks of a chosen reservation for copying, from the reservation itself or
 * from the API, and moves the copy flow to step 2 with every found block type preselected; with no
 * blocks it shows an info toast and stays.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Functions;
using ValreFen.Components.Services;
using ObveVik.Client;

namespace ValreFen.Components.Modals
{
    public partial class FunctionBlockEditorModal : ComponentBase
    {
        // ==================== COPY BLOCKS ====================
        async Task SelectCopyReservation(ResReservation reservation)
        {
            _copySelectedReservation = reservation;
            // Raising the flag and re-rendering before the await lets the UI show a loading state
            // during the fetch.
            _copySearching = true;
            StateHasChanged();

            // Use existing blocks from the reservation if loaded, otherwise fetch from API
            if (reservation.FunctionBlocks != null && reservation.FunctionBlocks.Any())
            {
                _copySourceBlocks = reservation.FunctionBlocks;
            }
            else
            {
                // Start and end dates are the same, so only that day's functions come back.
                var result = await AppUtils.ApiCall(() =>
                    new ReservationsApi().GetFunctionsAsync(reservation.Date, reservation.Date));
                var matchingFunction = result?.FirstOrDefault(f =>
                    f.ReservationId == reservation.Id);
                _copySourceBlocks = matchingFunction?.FunctionBlocks
                    ?.Where(b => FunctionBlockHelper.HasContent(b)).ToList();
            }

            if (_copySourceBlocks == null || !_copySourceBlocks.Any())
            {
                await AppUtils.ShowToast("Info", L["Function_CopyNoResults"], AppUtils.ToastType.Info);
                _copySearching = false;
                StateHasChanged();
                return;
            }

            // The set removes duplicates, so blocks of types A, A, B preselect {A, B}.
            _copySelectedTypes = new HashSet<string>(_copySourceBlocks.Select(b => b.Type));
            _copyStep = 2;
            _copySearching = false;
            StateHasChanged();
        }
    }
}
