/*
 * A Blazor component, built by hand through a render tree, that wraps a generic modal so the user
 * can type or scan a connection string and save it as a restaurant entry. Show clears the text and
 * awaits the modal. The camera button scans a QR code and, on a non-empty result, submits at once.
 * AddRestaurant parses the string as a URI, reads three query parameters and passes them to
 * GastronomyStorage. Every failure ends in a toast. MBase is only set once the modal has rendered,
 * so Show needs a prior render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Specialized;
using System.Threading.Tasks;
using System.Web;
using ValreFen.Components.Services;
using ValreFen.Services;

namespace ValreFen.Components.Modals
{
    public class AddRestaurantModal : ComponentBase
    {
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private IQrScannerService QrScannerService { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;
        [Inject] private GastronomyStorage GastronomyStorage { get; set; } = default!;
        [Inject] private IJSRuntime JS { get; set; } = default!;

        private string connectionString = string.Empty;
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree and null until the first render.
        /// </summary>
        private ModalBase<bool> MBase = default!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<bool>>(0);
            // The callback always answers true.
            builder.AddComponentParameter(1, "OnBeforeCancel", new Func<Task<bool>>(OnBeforeCancel));
            builder.AddAttribute(2, "Header", (RenderFragment)(header =>
            {
                header.AddContent(3, L["Restaurants_Add"]);
            }));
            builder.AddAttribute(4, "Body", (RenderFragment)(body =>
            {
                body.OpenElement(5, "div");
                body.AddAttribute(6, "class", "hFlex");
                body.OpenElement(7, "input");
                body.AddAttribute(8, "type", "text");
                body.AddAttribute(9, "placeholder", "Connection String");
                body.AddAttribute(10, "value", BindConverter.FormatValue(connectionString));
                // Binding to onchange updates connectionString only when the browser fires change,
                // not on each keystroke.
                body.AddAttribute(11, "onchange", EventCallback.Factory.CreateBinder(this, value => connectionString = value, connectionString));
                // Marks value as changed by the browser, so the renderer can tell the bound value
                // apart from the user's edits.
                body.SetUpdatesAttributeName("value");
                body.CloseElement();
                body.AddMarkupContent(12, "\r\n            ");
                body.OpenElement(13, "button");
                body.AddAttribute(14, "class", "btn btn-secondary");
                body.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, StartScanning));
                body.AddMarkupContent(16, "<i class=\"fa-solid fa-camera\"></i>");
                body.CloseElement();
                body.CloseElement();
            }));
            builder.AddAttribute(17, "Footer", (RenderFragment)(footer =>
            {
                footer.AddMarkupContent(18, "<div class=\"modal-footer-left\"></div>\r\n        ");
                footer.OpenElement(19, "div");
                footer.AddAttribute(20, "class", "modal-footer-right");
                footer.OpenElement(21, "button");
                footer.AddAttribute(22, "class", "btn btn-primary");
                footer.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddRestaurant));
                footer.AddContent(24, L["Add"]);
                footer.CloseElement();
                footer.CloseElement();
            }));
            // Stores the rendered ModalBase instance so Show and AddRestaurant can call into it.
            builder.AddComponentReferenceCapture(25, reference => MBase = (ModalBase<bool>)reference);
            builder.CloseComponent();
        }

        public async Task<bool?> Show()
        {
            // Clears text left from an earlier opening before the modal is shown.
            connectionString = string.Empty;
            return await MBase.Show();
        }

        private async Task<bool> OnBeforeCancel()
        {
            return true;
        }

        private async Task PasteFromClipboard()
        {
            try
            {
                // Any JS failure, such as a refused clipboard permission, lands in the catch. Null
                // or empty text leaves the field unchanged.
                string? data = await JS.InvokeAsync<string?>("navigator.clipboard.readText");
                if (!string.IsNullOrEmpty(data))
                {
                    connectionString = data;
                    // Re-renders so the input shows the pasted value.
                    StateHasChanged();
                }
            }
            catch
            {
                await AppUtils.ShowToast(L["Error"], L["Paste_Failed"], AppUtils.ToastType.Info);
            }
        }

        private async Task StartScanning()
        {
            try
            {
                string? scanResult = await QrScannerService.ScanQrCodeAsync();
                // A null or empty scan result does nothing and leaves the modal open.
                if (!string.IsNullOrEmpty(scanResult))
                {
                    connectionString = scanResult;
                    // Submits straight away, without waiting for the Add button.
                    await AddRestaurant();
                }
            }
            catch (Exception ex)
            {
                await AppUtils.ShowToast(L["Error"], L["Restaurants_ScannerError"] + ": " + ex.Message, AppUtils.ToastType.Info);
            }
        }

        private async Task AddRestaurant()
        {
            // Covers null as well as empty. A string of only spaces passes this check and fails
            // later when it is parsed.
            if (string.IsNullOrEmpty(connectionString))
            {
                await AppUtils.ShowToast(L["Error"], L["Restaurants_NoConnectionData"], AppUtils.ToastType.Info);
                return;
            }

            // Set in the catch so the error toast is shown after the try block ends.
            int errTab = 0;
            try
            {
                // Throws on anything that is not an absolute URI, such as "abc", and ends with
                // errTab 1.
                Uri connectionUri = new(connectionString);

                if (connectionUri.Scheme == "selretor" && connectionUri.Host == "basismodul")
                {
                    // ParseQueryString accepts the leading '?' and URL-decodes the values.
                    NameValueCollection queryParams = HttpUtility.ParseQueryString(connectionUri.Query);
                    
                    string? relayHost = queryParams.Get("relay_host");
                    string? relayUser = queryParams.Get("relay_user");
                    string? apiKey = queryParams.Get("api_key");

                    // Get returns null only for a missing key. "api_key=" yields an empty string
                    // and passes this check.
                    if (relayHost == null || relayUser == null || apiKey == null)
                    {
                        await AppUtils.ShowToast(L["Error"], L["Restaurants_InvalidConnectionData"], AppUtils.ToastType.Info);
                        return;
                    }

                    // If Add throws, the catch shows the invalid-data toast and the modal stays
                    // open.
                    await GastronomyStorage.Add(relayHost, relayUser, apiKey);

                    await AppUtils.ShowToast(L["Added"], L["Restaurants_Added"], AppUtils.ToastType.Info);
                    // Sets the modal's result to true, only after a successful save.
                    MBase.SetResult(true);
                }
                else
                {
                    await AppUtils.ShowToast(L["Error"], L["Restaurants_InvalidConnectionData"], AppUtils.ToastType.Info);
                }
            }
            catch
            {
                errTab = 1;
            }

            if (errTab == 1) 
            {
                await AppUtils.ShowToast(L["Error"], L["Restaurants_InvalidConnectionData"], AppUtils.ToastType.Info);
            }
        }
    }
}
