/*
 * Loads the admin settings when the component starts, lets setting toggles change them, and saves
 * changes automatically after a pause in editing. Each change goes through OnSettingChanged, which
 * restarts a 1500 ms debounce timer. When the timer runs out, AutoSaveAsync sends the two
 * interface flags and shows a save indicator. A pending-change flag lets Dispose send edits that
 * the timer had not yet saved.
 */
using Microsoft.AspNetCore.Components;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Services;
using ValreFen.Utils;


namespace ValreFen.Components.Controls.Admin
{
    public partial class AdmInterface : ComponentBase, IDisposable
    {
        private LoadMonitor IsLoading = null!;
        private AdminSettings? adminSettings;

        [Inject] private LocalizationService L { get; set; } = null!;
        [Inject] private AppUtils AppUtils { get; set; }
        AdminApi api = new AdminApi();
        protected override void OnInitialized()
        {
            // Created here rather than in OnInitializedAsync because the framework runs
            // OnInitialized first, so LoadData can already open a loading scope.
            IsLoading = new LoadMonitor(StateHasChanged);
        }
        protected override async Task OnInitializedAsync()
        {
            await LoadData();
        }

        private async Task LoadData()
        {
            // The using scope ends the loading state when the load finishes, even if an exception
            // leaves the block.
            using (IsLoading.Begin())
            {
                adminSettings = await AppUtils.ApiCall(async () =>
                {
                    var settings = await AppUtils.GetAdminSettingsAsync();
                    // When no settings come back, an instance with every argument null is used, so
                    // the page has an object to bind and AutoSaveAsync does not return early.
                    return settings ?? new AdminSettings(
                        null, null, null, null, null, null, null, null, null, null,
                        null, null, null, null, null, null, null, null, null, null,
                        null, null, null, null, null, null, null, null, null, null,
                        null, null, null, null, null, null, null, null, null, null,
                        null, null, null, null, null, null, null, null, null, null,
                        null, null, null, null);
                });
            }
        }
        
        public void Dispose()
        {
            // Cancelling first stops any scheduled debounced save, so the pending flag below
            // decides whether one more save is started.
            _debounceTokenSource?.Cancel();
            _debounceTokenSource?.Dispose();
            
            //send unsaved changes
            if(_hasPendingChanges)
            {
                AutoSaveAsync();
            }
        }
        
        // ===== AUTO-SAVE =====
        private CancellationTokenSource? _debounceTokenSource;
        private const int DebounceMs = 1500;
        private bool showSaveIndicator;
        private bool _hasPendingChanges;
        
        
        /// <summary>
        /// Applies the new value through the caller's setter, then schedules a save; a null value
        /// is passed on as it is.
        /// </summary>
        private void OnSettingChanged(Action<bool?> setter, bool? value)
        {
            setter(value);
            TriggerAutoSave();
        }
        
        private void TriggerAutoSave()
        {
            _hasPendingChanges = true;
            
            // Cancelling the previous token restarts the wait: with changes at 0 ms and 1000 ms,
            // the first delay is cancelled and a single save runs at about 2500 ms.
            _debounceTokenSource?.Cancel();
            _debounceTokenSource = new CancellationTokenSource();
            var token = _debounceTokenSource.Token;
            
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(DebounceMs, token);
                    // InvokeAsync runs the save on the component's dispatcher, because this code
                    // continues on a thread-pool thread.
                    await InvokeAsync(AutoSaveAsync);
                }
                catch (TaskCanceledException) { }
            });
        }
        
        private async Task AutoSaveAsync()
        {
            if (adminSettings == null) return;
            var InterfaceToCashRegisterSystem = adminSettings.InterfaceToCashRegisterSystem;
            var ShowHotelRoomSettings = adminSettings.ShowHotelRoomSettings;
            
            
            // Only the two flags read above are filled in; every other argument is null.
            var req = new ReqAdminSettings(
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, InterfaceToCashRegisterSystem, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, null, null, null, null, null, null, null,
                null, null, null, ShowHotelRoomSettings);
            // The pending flag is cleared before the update call, so an edit made during the
            // request sets it again and a dispose still resends.
            _hasPendingChanges = false;
            await AppUtils.ApiCall(async () =>
            {
                return await api.UpdateAdminSettingsAsync(req);
            });
            // After the update, settings are requested again with a true argument before the
            // indicator is shown.
            await AppUtils.GetAdminSettingsAsync(true);
            await ShowSaveIndicatorAsync();
        }
        
        private async Task ShowSaveIndicatorAsync()
        {
            // Shows the save indicator for 2.5 seconds, re-rendering when it appears and again
            // when it goes away.
            showSaveIndicator = true;
            StateHasChanged();
            await Task.Delay(2500);
            showSaveIndicator = false;
            StateHasChanged();
        }
    }
    
}
