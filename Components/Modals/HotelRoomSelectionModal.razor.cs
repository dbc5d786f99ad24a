/*
 * Lets a user pick hotel rooms in a modal. Show loads the hotel units, starts from a copy of the
 * given room ids and awaits the modal's result. ToggleRoom edits that selection, and SaveClicked
 * hands it to the modal as the result.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public partial class HotelRoomSelectionModal
    {
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;

        private ModalBase<List<string>> MBase = default!;
        private List<ResHotelUnit>? hotelUnits;
        private List<string> SelectedRoomIds = new();

        public async Task<List<string>> Show(List<string> currentRoomIds)
        {
            hotelUnits = await AppUtils.GetHotelUnitsAsync(false);
            // Copying keeps toggles from changing the caller's list, and a null list starts as an
            // empty selection.
            SelectedRoomIds = (currentRoomIds ?? new List<string>()).ToList();
            return await MBase.Show();
        }

        private void ToggleRoom(string roomId)
        {
            // Null or empty ids are ignored, so they never enter the selection.
            if (string.IsNullOrEmpty(roomId)) return;

            if (SelectedRoomIds.Contains(roomId))
                SelectedRoomIds.Remove(roomId);
            else
                SelectedRoomIds.Add(roomId);
        }

        private void SaveClicked()
        {
            MBase.SetResult(SelectedRoomIds);
        }
    }
}
