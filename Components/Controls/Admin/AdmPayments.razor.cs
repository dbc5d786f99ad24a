/*
 * Renders an admin form for payment settings and auto-saves each edit after a short pause.
 * OnInitialized creates the load monitor, then OnInitializedAsync loads the settings object that
 * every input reads from and writes into. Each edit updates that shared object and restarts a 1.5
 * second timer through TriggerAutoSave. When the timer expires, AutoSaveAsync sends a snapshot,
 * refreshes the cached settings and shows a save icon in the top bar for 2.5 seconds. Dispose
 * stops the timer and starts one last save if edits are still unsaved.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
    public class AdmPayments : ComponentBase, IDisposable
    {
        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Used here only to read the settings; saving and the cache refresh go through AppUtils.
        /// </summary>
        private readonly AdminApi adminapi = new AdminApi();

        /// <summary>
        /// Assigned in OnInitialized, which Blazor runs before OnInitializedAsync, so it exists
        /// when LoadData calls Begin and when the render tests it.
        /// </summary>
        private LoadMonitor IsLoading;
        private AdminSettings? adminSettings;
        private bool showSaveIndicator = false;
        
        // Debounce stuff: user changes→we wait 1.5s→api save
        private CancellationTokenSource? _debounceTokenSource;
        private const int DebounceMs = 1500;
        /// <summary>
        /// Set by every edit and cleared when a save starts, so Dispose can tell whether the last
        /// edit still needs saving.
        /// </summary>
        private bool _hasPendingChanges = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // SectionContent puts the save icon into the outlet named "top-bar-right" rather than
            // into this component's own markup.
            builder.OpenComponent<SectionContent>(0);
            builder.AddComponentParameter(1, "SectionName", "top-bar-right");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
            {
                if (showSaveIndicator)
                {
                    content.AddMarkupContent(3, "<div class=\"save-indicator\"><div class=\"save-indicator-inner\"><i class=\"mdi mdi-content-save\"></i></div></div>");
                }
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "info-box");
            builder.AddMarkupContent(7, "<i class=\"mdi mdi-information-outline\"></i>\r\n    ");
            builder.OpenElement(8, "span");
            builder.AddContent(9, L["Payments_Tooltip"]);
            builder.CloseElement();
            if (IsLoading)
            {
                builder.AddMarkupContent(10, "<span class=\"spinner small\"></span>");
            }
            builder.CloseElement();

            // Nothing below the info box is rendered until LoadData has assigned the settings.
            if (adminSettings != null)
            {
                // Compares with false, so a null PaymentFunctionActive leaves the inputs enabled;
                // only an explicit false disables them.
                bool disabled = adminSettings.PaymentFunctionActive == false;

                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "block c4");

                builder.OpenComponent<TxCheckbox>(13);
                builder.AddComponentParameter(14, "Class", "s4");
                builder.AddComponentParameter(15, "Value", adminSettings.PaymentFunctionActive);
                builder.AddComponentParameter(16, "ValueChanged", EventCallback.Factory.Create<bool?>(this,
                    v => OnSettingChanged(() => adminSettings.PaymentFunctionActive = v)));
                builder.AddComponentParameter(17, "Label", L["Payments_Enable"]);
                builder.CloseComponent();
                builder.AddMarkupContent(18, "\r\n        <div class=\"divider s4\"></div>\r\n\r\n        ");

                builder.OpenElement(19, "h3");
                builder.AddAttribute(20, "class", "s4");
                builder.AddContent(21, L["Payments_Amount"]);
                builder.CloseElement();
                builder.AddMarkupContent(22, "\r\n        ");

                builder.OpenComponent<TxSelect<int?>>(23);
                builder.AddComponentParameter(24, "Class", "s4");
                builder.AddComponentParameter(25, "Label", L["Payments_Mode"]);
                builder.AddComponentParameter(26, "Value", adminSettings.PaymentMode);
                builder.AddComponentParameter(27, "ValueChanged", EventCallback.Factory.Create<int?>(this,
                    v => OnSettingChanged(() => adminSettings.PaymentMode = v)));
                // The property builds a new list on every render, with labels from the current
                // localization.
                builder.AddComponentParameter(28, "Options", PaymentModeOptions);
                builder.AddComponentParameter(29, "Disabled", disabled);
                builder.CloseComponent();
                builder.AddMarkupContent(30, "\r\n        ");

                builder.OpenComponent<TxInput<decimal?>>(31);
                builder.AddComponentParameter(32, "Class", "s4");
                builder.AddComponentParameter(33, "Label", L["Payments_AmountEur"]);
                // The stored amount is in cents and shown in euros, e.g. 1250 is shown as 12.50.
                builder.AddComponentParameter(34, "Value", PaymentAmountEuro);
                builder.AddComponentParameter(35, "ValueChanged", EventCallback.Factory.Create<decimal?>(this,
                    v => OnPaymentAmountChanged(v)));
                builder.AddComponentParameter(36, "Disabled", disabled);
                builder.CloseComponent();
                builder.AddMarkupContent(37, "\r\n        ");

                builder.OpenComponent<TxInput<string>>(38);
                builder.AddComponentParameter(39, "Class", "s4");
                builder.AddComponentParameter(40, "Label", L["Payments_Currency"]);
                builder.AddComponentParameter(41, "Value", adminSettings.PaymentCurrency);
                builder.AddComponentParameter(42, "ValueChanged", EventCallback.Factory.Create<string>(this,
                    v => OnSettingChanged(() => adminSettings.PaymentCurrency = v)));
                builder.AddComponentParameter(43, "Disabled", disabled);
                builder.CloseComponent();
                builder.AddMarkupContent(44, "\r\n\r\n        <div class=\"divider s4\"></div>\r\n\r\n        ");

                builder.OpenElement(45, "h3");
                builder.AddAttribute(46, "class", "s4");
                builder.AddContent(47, L["Payments_Reminder"]);
                builder.CloseElement();
                builder.AddMarkupContent(48, "\r\n        ");

                builder.OpenComponent<TxInput<int?>>(49);
                builder.AddComponentParameter(50, "Class", "s4");
                builder.AddComponentParameter(51, "Label", L["Payments_ReminderDays"]);
                builder.AddComponentParameter(52, "Value", adminSettings.PaymentRemindDays);
                builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<int?>(this,
                    v => OnSettingChanged(() => adminSettings.PaymentRemindDays = v)));
                builder.AddComponentParameter(54, "Disabled", disabled);
                builder.CloseComponent();

                builder.CloseElement();
            }
        }

        protected override void OnInitialized()
        {
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        protected override async Task OnInitializedAsync()
        {
            await LoadData();
        }

        private async Task LoadData()
        {
            using (IsLoading.Begin())
            {
                // A null API result becomes an empty AdminSettings, so the form still renders with
                // blank fields.
                adminSettings = await AppUtils.ApiCall(async () =>
                {
                    var result = await adminapi.GetAdminSettingsAsync();
                    return result ?? new AdminSettings();
                });
            }
        }

        // Applies a setting change and schedules a debounced save
        private void OnSettingChanged(Action setter)
        {
            setter();
            TriggerAutoSave();
        }

        private void OnPaymentAmountChanged(decimal? value)
        {
            if (adminSettings != null)
            {
                // Turns euros back into cents; the cast drops any fraction, e.g. 12.345 becomes
                // 1234.5 and then 1234. An explicit decimal-to-int cast throws OverflowException
                // for amounts above int.MaxValue cents (about 21.47 million euros). A null input
                // stays null.
                adminSettings.PaymentAmount = (int?)(value * 100);
            }
            // Runs even when settings are not loaded yet; AutoSaveAsync then returns without
            // saving.
            TriggerAutoSave();
        }

        private void TriggerAutoSave()
        {
            _hasPendingChanges = true;
            // Cancelling the previous timer means only the last edit in a burst saves. For
            // example, edits at 0 s and 1 s produce a single save at about 2.5 s.
            _debounceTokenSource?.Cancel();
            _debounceTokenSource = new CancellationTokenSource();

            var token = _debounceTokenSource.Token;
            // The delay runs off the render thread. InvokeAsync moves the save back onto the
            // component's dispatcher, because the save calls StateHasChanged. Only cancellation is
            // caught here.
            _ = Task.Run(async () =>
            {
                try
                {
                    await Task.Delay(DebounceMs, token);
                    await InvokeAsync(AutoSaveAsync);
                }
                catch (TaskCanceledException) { }
            });
        }

        private async Task AutoSaveAsync()
        {
            // Covers edits made before loading has finished, and a flush from Dispose before any
            // data arrived.
            if (adminSettings == null) return;

            // Copies the current values into a request, so later edits do not change what this
            // call sends.
            var req = new ReqAdminSettings(
                paymentFunctionActive: adminSettings.PaymentFunctionActive,
                paymentMode: adminSettings.PaymentMode,
                paymentAmount: adminSettings.PaymentAmount,
                paymentRemindDays: adminSettings.PaymentRemindDays,
                paymentCurrency: adminSettings.PaymentCurrency);

            // Cleared before the save call so edits made while it is in flight set it again; if the
            // call throws, the flag is set again and Dispose will try again.
            _hasPendingChanges = false;
            try
            {
                await AppUtils.SaveAdminSettingsAsync(req);
            }
            catch
            {
                _hasPendingChanges = true;
                throw;
            }

            // after save.. refresh cached admin settings so other components pick it up
            await AppUtils.GetAdminSettingsAsync(forceReload: true);

            // Runs only after both the save and the cache refresh complete, so a failed save shows
            // no icon.
            await ShowSaveIndicatorAsync();
        }

        private async Task ShowSaveIndicatorAsync()
        {
            // The icon stays for 2.5 seconds; a save that finishes inside that window shows it
            // again, and the first timer can hide it early.
            showSaveIndicator = true;
            StateHasChanged();
            await Task.Delay(2500);
            showSaveIndicator = false;
            StateHasChanged();
        }

        /// <summary>
        /// Option value 0 labels per-person mode and 1 labels flat mode; these integers are what
        /// PaymentMode stores.
        /// </summary>
        private System.Collections.Generic.List<SelectOption<int?>> PaymentModeOptions =>
            new System.Collections.Generic.List<SelectOption<int?>>
            {
                new SelectOption<int?>(0, L["Payments_ModePerPerson"]),
                new SelectOption<int?>(1, L["Payments_ModeFlat"])
            };

        // convert cents to euros for display
        private decimal? PaymentAmountEuro => adminSettings?.PaymentAmount != null
            ? (decimal)adminSettings.PaymentAmount.Value / 100m
            : null;

        /// <summary>
        /// Cancels a waiting timer before flushing, so one edit is not saved twice. The flush is
        /// started without being awaited, because Dispose is synchronous.
        /// </summary>
        public void Dispose()
        {
            _debounceTokenSource?.Cancel();
            _debounceTokenSource?.Dispose();
            
            // flush pending save
            if (_hasPendingChanges)
            {
                _ = AutoSaveAsync();
            }
        }
    }
}
