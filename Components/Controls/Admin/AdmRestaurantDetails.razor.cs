/*
 * Loads the restaurant's gastronomy record, shows its contact and address fields in a form, and
 * saves edits automatically. Each field's ValueChanged callback goes through OnFieldChanged, which
 * writes the value into the shared gastronomy object and restarts a debounce. When the delay runs
 * out with no newer edit, AutoSaveAsync sends the whole object, reloads the shared gastronomy
 * state through AppUtils, and briefly shows a save icon in the top bar. _hasPendingChanges tracks
 * unsaved edits so that Dispose can flush them when the user leaves.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;
namespace ValreFen.Components.Controls.Admin
{
    public class AdmRestaurantDetails : ComponentBase, IDisposable
    {
        [Inject]
        private LocalizationService L { get; set; }
        [Inject]
        private AppUtils AppUtils { get; set; }
        /// <summary>
        /// One client per component instance, used for the initial load and for every save.
        /// </summary>
        AdminApi AdminApi = new AdminApi();

        private ResAdminGastronomy gastronomy;
        /// <summary>
        /// Used as a bool while rendering and as a disposable scope in LoadGastronomy; it is
        /// created in OnInitialized so it exists before OnInitializedAsync starts loading.
        /// </summary>
        private LoadMonitor IsLoading;

        private List<SelectOption<string>> countryOptions = new();

        // Auto-save
        private CancellationTokenSource? _debounceTokenSource;
        /// <summary>
        /// Every edit restarts this window, so edits at 0 ms and 1000 ms produce a single save at
        /// about 2500 ms.
        /// </summary>
        private const int DebounceMs = 1500;
        private bool showSaveIndicator = false;
        private bool _hasPendingChanges = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // SectionContent renders its child content wherever a SectionOutlet named
            // "top-bar-right" is placed, so the save icon appears outside this component's own
            // markup.
            builder.OpenComponent<SectionContent>(0);
            builder.AddComponentParameter(1, "SectionName", "top-bar-right");
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(content =>
            {
                if (showSaveIndicator)
                    content.AddMarkupContent(3, "<div class=\"save-indicator\"><div class=\"save-indicator-inner\"><i class=\"mdi mdi-content-save\"></i></div></div>");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "info-box");
            builder.AddMarkupContent(7, "<i class=\"mdi mdi-information-outline\"></i>\r\n    ");
            builder.OpenElement(8, "span");
            builder.AddContent(9, L["Restaurant_Tooltip"]);
            builder.CloseElement();
            if (IsLoading)
                builder.AddMarkupContent(10, "<span class=\"spinner small\"></span>");
            builder.CloseElement();

            // Only the info box renders until the load completes; if the load yields null, the
            // form never appears.
            if (gastronomy == null)
                return;

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "adm-narrow");

            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "block c4");
            // AddInput wraps each field in its own region, so the outer sequence numbers only need
            // to be distinct and increasing; gaps such as 15 to 20 are simply unused.
            AddInput(builder, 15, L["Name"], null, gastronomy.Name, x => gastronomy.Name = x, "s4");
            builder.AddMarkupContent(20, "\r\n            ");
            AddInput(builder, 21, L["Restaurant_Phone"], "tel", gastronomy.Phone, x => gastronomy.Phone = x, "s2");
            builder.AddMarkupContent(27, "\r\n            ");
            AddInput(builder, 28, L["Restaurant_Email"], "email", gastronomy.Email, x => gastronomy.Email = x, "s2");
            builder.AddMarkupContent(34, "\r\n            ");
            AddInput(builder, 35, L["Restaurant_Website"], "url", gastronomy.Website, x => gastronomy.Website = x, "s4");
            builder.CloseElement();

            builder.AddMarkupContent(41, "\r\n\r\n        <div class=\"divider\"></div>\r\n\r\n        ");

            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "block c4");
            AddInput(builder, 44, L["Restaurant_Street"], null, gastronomy.Street, x => gastronomy.Street = x, "s4");
            builder.AddMarkupContent(49, "\r\n            ");
            AddInput(builder, 50, L["Restaurant_Zip"], null, gastronomy.Zip, x => gastronomy.Zip = x, "s1");
            builder.AddMarkupContent(55, "\r\n            ");
            AddInput(builder, 56, L["Restaurant_City"], null, gastronomy.City, x => gastronomy.City = x, "s3");
            builder.AddMarkupContent(61, "\r\n            ");
            builder.OpenComponent<TxSelect<string>>(62);
            builder.AddComponentParameter(63, "Label", L["Restaurant_Country"]);
            builder.AddComponentParameter(64, "Options", (IEnumerable<SelectOption<string>>)countryOptions);
            builder.AddComponentParameter(65, "Value", gastronomy.Country);
            // The country select uses the same OnFieldChanged path, so choosing a country also
            // restarts the debounce.
            builder.AddComponentParameter(66, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnFieldChanged(x => gastronomy.Country = x, v)));
            builder.AddComponentParameter(67, "Class", "s4");
            builder.CloseComponent();
            builder.CloseElement();

            builder.CloseElement();
        }

        private void AddInput(RenderTreeBuilder builder, int sequence, string label, string? type, string value, Action<string> setter, string cssClass)
        {
            // Inside the region, sequence numbering restarts, so every field can reuse 0 to 5
            // without clashing with the outer numbers or with other fields.
            builder.OpenRegion(sequence);
            builder.OpenComponent<TxInput<string>>(0);
            builder.AddComponentParameter(1, "Label", label);
            // When no type is passed, the parameter is left out, so TxInput keeps its own default.
            if (type != null)
                builder.AddComponentParameter(2, "Type", type);
            builder.AddComponentParameter(3, "Value", value);
            builder.AddComponentParameter(4, "ValueChanged", EventCallback.Factory.Create<string>(this, v => OnFieldChanged(setter, v)));
            builder.AddComponentParameter(5, "Class", cssClass);
            builder.CloseComponent();
            builder.CloseRegion();
        }

        protected override void OnInitialized()
        {
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            countryOptions = AppUtils.GetCountryOptions();
            await LoadGastronomy();
        }

        private async Task LoadGastronomy()
        {
            // The scope is disposed when the block ends, even if ApiCall throws, so the loading
            // period always ends.
            using (IsLoading.Begin())
            {
                gastronomy = await AppUtils.ApiCall<ResAdminGastronomy>(async () => await AdminApi.GetAdminGastronomyAsync());
            }
        }

        private void OnFieldChanged(Action<string> setter, string value)
        {
            setter(value);
            // The model has already changed at this point; the save only follows after the
            // debounce.
            TriggerAutoSave();
        }

        private void TriggerAutoSave()
        {
            _hasPendingChanges = true;

            // Cancel previous debounce timer
            _debounceTokenSource?.Cancel();
            _debounceTokenSource = new CancellationTokenSource();
            var token = _debounceTokenSource.Token;

            // The delay runs off the renderer; InvokeAsync returns to the component's dispatcher,
            // because AutoSaveAsync changes component state and calls StateHasChanged.
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(DebounceMs, token);
                    await InvokeAsync(AutoSaveAsync);
                }
                catch (TaskCanceledException)
                {
                    // Debounce was superseded – do nothing
                }
            });
        }

        private async Task AutoSaveAsync()
        {
            // Dispose can call this method even when the load never produced a record.
            if (gastronomy == null) return;

            // Cleared before the call, so an edit made while it is in flight sets it again.
            _hasPendingChanges = false;
            var result = await AppUtils.ApiCall<ResAdminGastronomyChange>(async () =>
                await AdminApi.UpdateAdminGastronomyAsync(gastronomy));

            // Success is compared with true, so a null Success counts as a failure.
            if (result != null && result.Success == true)
            {
                // Sync changes back into the shared gastronomy state
                await AppUtils.GetGastronomyAsync(forceReload: true);

                await ShowSaveIndicatorAsync();
            }
            else
            {
                // Set again after a failed save, so Dispose still tries again on navigate-away.
                _hasPendingChanges = true;
                // The server's message is shown when one is present; otherwise a localized
                // fallback text is used.
                await AppUtils.ShowToast(L["Error"], result?.Message ?? L["Saving_Failed"], AppUtils.ToastType.Info);
            }
        }

        private async Task ShowSaveIndicatorAsync()
        {
            showSaveIndicator = true;
            StateHasChanged();
            // The icon stays visible for 2.5 s after each successful save.
            await Task.Delay(2500);
            showSaveIndicator = false;
            StateHasChanged();
        }

        public void Dispose()
        {
            // Cancelling first stops a pending debounce from also saving after disposal; any
            // pending edit is then saved once, directly below.
            _debounceTokenSource?.Cancel();
            _debounceTokenSource?.Dispose();

            // Flush any pending unsaved changes on navigate-away
            if (_hasPendingChanges)
                _ = AutoSaveAsync();
        }
    }
}
