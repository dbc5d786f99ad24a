/*
 * Admin editor for place card print settings. It loads one ResPlaceCardPrintSettings through
 * AdminApi, unpacks its flat per-field properties into PlaceCardElement models, and renders a
 * scaled card preview beside the property inputs. Page size, grid and free-text inputs write
 * straight into _settings. Per-element edits, whether typed or reported by JavaScript drag
 * callbacks, go only to the element models. ApplyElementsToSettings must therefore run before the
 * ReqPlaceCardPrintSettings is built, or element edits are not sent. The JavaScript helper is
 * initialised once, after the first render that contains the card, and Dispose releases the .NET
 * reference handed to it.
 */
namespace ValreFen.Components.Controls.Admin
{
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Rendering;
    using Microsoft.AspNetCore.Components.Web;
    using Microsoft.JSInterop;
    using RestSharp;
    using System.Globalization;
    using System.Text;
    using System.Threading;
    using ObveVik.Api;
    using ObveVik.Model;
    using ValreFen.Components.Services;

    /// <summary>
    /// Blazor component that builds its markup directly with RenderTreeBuilder. It implements
    /// IDisposable so the DotNetObjectReference passed to JavaScript is released when the component
    /// is removed.
    /// </summary>
    public class AdmPlaceCardSettings : ComponentBase, IDisposable
    {
        [Inject] private IJSRuntime JS { get; set; } = default!;
        [Inject] private LocalizationService L { get; set; } = default!;
        [Inject] private AppUtils AppUtils { get; set; } = default!;
        
        /// <summary>
        /// True until OnInitializedAsync finishes, whether it succeeds or fails. While it is set,
        /// BuildRenderTree shows only the spinner, so no card element exists yet and _cardRef has
        /// not been captured.
        /// </summary>
        private bool _loading = true;
        /// <summary>
        /// Settings as loaded from the API, later mutated in place by inputs and by
        /// ApplyElementsToSettings. It stays null after a load that yields nothing, which switches
        /// the render to the error panel and prevents JavaScript init.
        /// </summary>
        private ResPlaceCardPrintSettings? _settings;
        /// <summary>
        /// Captured from the rendered card div and handed to PlaceCardEditor.init. It only refers
        /// to a real element after a render in which settings were present.
        /// </summary>
        private ElementReference _cardRef;
        /// <summary>
        /// Element whose properties panel is shown. It is compared by reference against entries of
        /// _elements, so it must be one of those instances.
        /// </summary>
        private PlaceCardElement? _selectedElement;
        /// <summary>
        /// Created once in OnAfterRenderAsync. Being non-null also marks that the JavaScript editor
        /// has been initialised.
        /// </summary>
        private DotNetObjectReference<AdmPlaceCardSettings>? _dotNetRef;
        /// <summary>
        /// One model per printable field, in the fixed order set by BuildElements. That order
        /// drives both the preview and the element list.
        /// </summary>
        private List<PlaceCardElement> _elements = new();
        /// <summary>
        /// Set by any element edit or drag, and cleared after a save.
        /// </summary>
        private bool _hasPendingChanges;
        
        
        private CancellationTokenSource? _debounceTokenSource;
        
        
        /// <summary>
        /// The option values match the cases GetElementStyle checks after lower-casing. They are
        /// stored as-is into the HorizontalAlignment fields on save.
        /// </summary>
        private static readonly List<SelectOption<string>> AlignmentOptions = new()
        {
            new SelectOption<string>("Left", "Left"),
            new SelectOption<string>("Center", "Center"),
            new SelectOption<string>("Right", "Right")
        };
        
        
        /// <summary>
        /// Card size in millimetres, parsed from the page settings with invariant culture. An
        /// empty, unparsable or non-positive value falls back to 90 by 50, so the preview never
        /// collapses to zero size.
        /// </summary>
        private double CardWidthMm => 
            double.TryParse(_settings?.PageWidth, NumberStyles.Any, CultureInfo.InvariantCulture, out var w) && w > 0 ? w : 90;
        private double CardHeightMm => 
            double.TryParse(_settings?.PageHeight, NumberStyles.Any, CultureInfo.InvariantCulture, out var h) && h > 0 ? h : 50;
        /// <summary>
        /// Pixels per millimetre in the preview. The same factor is passed to PlaceCardEditor.init
        /// and used for font sizes. With the defaults the card is 90 × 3.5 = 315 px wide and 50 ×
        /// 3.5 = 175 px high.
        /// </summary>
        private double Scale => 3.5;
        private double CardPreviewWidth() => CardWidthMm * Scale;
        private double CardPreviewHeight() => CardHeightMm * Scale;
        /// <summary>
        /// Converts model millimetres to preview pixels, e.g. 12 mm becomes 42 px.
        /// </summary>
        private double MmToPx(double mm) => mm * Scale;
        
        /// <summary>
        /// Renders one of three states: a spinner while loading, an error panel when no settings
        /// arrived, or the full editor. Sequence numbers are fixed per source position and repeat
        /// inside loops, which is what Blazor's diffing expects.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (_loading)
            {
                builder.AddMarkupContent(0, "<div class=\"page-loading\"><div class=\"spinner\" role=\"status\"></div></div>");
                return;
            }
            
            // Reached when loading finished without settings. Everything below this check
            // dereferences _settings without further checks.
            if (_settings == null)
            {
                builder.OpenElement(1, "div");
                builder.AddAttribute(2, "class", "page-empty");
                builder.AddMarkupContent(3, "<i class=\"mdi mdi-card-text-outline\"></i>");
                builder.OpenElement(4, "p");
                builder.AddContent(5, L["PlaceCard_LoadError"]);
                builder.CloseElement();
                builder.CloseElement();
                return;
            }
            
            // Editor layout: the preview area first, then a properties column holding page
            // settings, free texts, the element list, the selected element's panel and the save
            // button.
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "pc-layout");
            
            // Preview
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "pc-preview-area");
            builder.OpenElement(14, "h2");
            builder.AddContent(15, L["PlaceCard_Preview"]);
            builder.CloseElement();
            
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "pc-card");
            // Invariant formatting keeps the CSS valid in cultures with a decimal comma, which
            // would otherwise produce values like 315,5px.
            builder.AddAttribute(18, "style",
                $"width:{CardPreviewWidth().ToString(CultureInfo.InvariantCulture)}px; height:{CardPreviewHeight().ToString(CultureInfo.InvariantCulture)}px;");
            // The capture runs on every render, and OnAfterRenderAsync consumes the reference.
            builder.AddElementReferenceCapture(19, reference => _cardRef = reference);
            foreach (var el in _elements)
            {
                // Hidden elements are left out of the preview entirely. They stay in the element
                // list below so they can be switched back on.
                if (el.Visible)
                {
                    builder.OpenElement(20, "div");
                    // Reference equality marks the selected element. In the unselected case the
                    // class value ends with a trailing space, which CSS ignores.
                    builder.AddAttribute(21, "class", "pc-element " + (el == _selectedElement ? "selected" : ""));
                    // Vertical placement comes from the stored millimetre position, e.g. 12 mm
                    // becomes top 42 px. Horizontal placement and typography come from
                    // GetElementStyle.
                    builder.AddAttribute(22, "style", $"top:{MmToPx(el.PositionMm).ToString(CultureInfo.InvariantCulture)}px; " + GetElementStyle(el));
                    // foreach gives each iteration its own el, so every handler selects its own
                    // element rather than the last one in the list.
                    builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectElement(el)));
                    // Stops the click from bubbling to handlers on ancestor elements.
                    builder.AddEventStopPropagationAttribute(24, "onclick", true);
                    // Exposes the element's Key in the DOM. OnElementDragged looks elements up by
                    // that same Key.
                    builder.AddAttribute(25, "data-key", el.Key);
                    builder.AddContent(26, el.DisplayText);
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            
            // Properties
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "pc-properties");
            
            // Page settings
            builder.OpenElement(32, "div");
            builder.AddAttribute(33, "class", "pc-section");
            builder.OpenElement(34, "h2");
            builder.AddContent(35, L["PlaceCard_PageSettings"]);
            builder.CloseElement();
            builder.OpenElement(36, "div");
            builder.AddAttribute(37, "class", "pc-props-grid");
            
            builder.OpenComponent<TxInput<string>>(38);
            builder.AddComponentParameter(39, "Label", L["PlaceCard_PageWidth"]);
            builder.AddComponentParameter(40, "Hint", "mm");
            builder.AddComponentParameter(41, "Class", "s2");
            builder.AddComponentParameter(42, "Value", _settings.PageWidth);
            // Writes straight into _settings. CardWidthMm reads _settings on every render, so the
            // preview resizes after this callback's automatic re-render. An invalid width simply
            // shows the 90 mm default.
            builder.AddComponentParameter(43, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.PageWidth = v));
            builder.CloseComponent();
            
            builder.OpenComponent<TxInput<string>>(44);
            builder.AddComponentParameter(45, "Label", L["PlaceCard_PageHeight"]);
            builder.AddComponentParameter(46, "Hint", "mm");
            builder.AddComponentParameter(47, "Class", "s2");
            builder.AddComponentParameter(48, "Value", _settings.PageHeight);
            builder.AddComponentParameter(49, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.PageHeight = v));
            builder.CloseComponent();
            
            builder.OpenComponent<TxInput<string>>(50);
            builder.AddComponentParameter(51, "Label", L["PlaceCard_Columns"]);
            builder.AddComponentParameter(52, "Class", "s2");
            // Columns and rows stay raw strings; this component neither parses nor validates them.
            builder.AddComponentParameter(53, "Value", _settings.NumberOfColumns);
            builder.AddComponentParameter(54, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.NumberOfColumns = v));
            builder.CloseComponent();
            
            builder.OpenComponent<TxInput<string>>(55);
            builder.AddComponentParameter(56, "Label", L["PlaceCard_Rows"]);
            builder.AddComponentParameter(57, "Class", "s2");
            builder.AddComponentParameter(58, "Value", _settings.NumberOfRows);
            builder.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.NumberOfRows = v));
            builder.CloseComponent();
            
            builder.CloseElement();
            builder.CloseElement();
            
            // Free texts
            builder.OpenElement(60, "div");
            builder.AddAttribute(61, "class", "pc-section");
            builder.OpenElement(62, "h2");
            builder.AddContent(63, L["PlaceCard_FreeTexts"]);
            builder.CloseElement();
            builder.OpenElement(64, "div");
            builder.AddAttribute(65, "class", "pc-props-grid");
            
            builder.OpenComponent<TxInput<string>>(66);
            builder.AddComponentParameter(67, "Label", L["PlaceCard_FreeText"] + " 1");
            builder.AddComponentParameter(68, "Class", "s4");
            // Free texts go straight into _settings. The CustomText elements took their
            // DisplayText from these fields when BuildElements ran.
            builder.AddComponentParameter(69, "Value", _settings.FreiText1);
            builder.AddComponentParameter(70, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.FreiText1 = v));
            builder.CloseComponent();
            
            builder.OpenComponent<TxInput<string>>(71);
            builder.AddComponentParameter(72, "Label", L["PlaceCard_FreeText"] + " 2");
            builder.AddComponentParameter(73, "Class", "s4");
            builder.AddComponentParameter(74, "Value", _settings.FreiText2);
            builder.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.FreiText2 = v));
            builder.CloseComponent();
            
            builder.OpenComponent<TxInput<string>>(76);
            builder.AddComponentParameter(77, "Label", L["PlaceCard_FreeText"] + " 3");
            builder.AddComponentParameter(78, "Class", "s4");
            builder.AddComponentParameter(79, "Value", _settings.FreiText3);
            builder.AddComponentParameter(80, "ValueChanged", EventCallback.Factory.Create<string>(this, v => _settings.FreiText3 = v));
            builder.CloseComponent();
            
            builder.CloseElement();
            builder.CloseElement();
            
            // Element list
            builder.OpenElement(90, "div");
            builder.AddAttribute(91, "class", "pc-section");
            builder.OpenElement(92, "h2");
            builder.AddContent(93, L["PlaceCard_Elements"]);
            builder.CloseElement();
            builder.OpenElement(94, "div");
            builder.AddAttribute(95, "class", "pc-element-list");
            // Lists every element, hidden or not, in _elements order. Clicking a row selects that
            // element for the properties panel.
            foreach (var el in _elements)
            {
                builder.OpenElement(96, "div");
                builder.AddAttribute(97, "class", "pc-element-item " + (el == _selectedElement ? "selected" : ""));
                builder.AddAttribute(98, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectElement(el)));
                
                builder.OpenComponent<TxCheckbox>(99);
                builder.AddComponentParameter(100, "Label", "");
                builder.AddComponentParameter(101, "Value", el.Visible);
                // A null checkbox value counts as hidden. OnSettingChanged then records the change
                // and re-renders, which adds the element to or removes it from the preview.
                builder.AddComponentParameter(102, "ValueChanged", EventCallback.Factory.Create<bool?>(this, v =>
                {
                    el.Visible = v ?? false;
                    OnSettingChanged();
                }));
                builder.CloseComponent();
                
                builder.OpenElement(103, "span");
                builder.AddAttribute(104, "class", "pc-element-name");
                builder.AddContent(105, el.Label);
                builder.CloseElement();
                builder.AddMarkupContent(106, "<i class=\"mdi mdi-chevron-right\"></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            
            // Selected element properties
            if (_selectedElement != null)
            {
                // The panel edits the selected model directly. Nothing reaches _settings until
                // ApplyElementsToSettings runs on save.
                builder.OpenElement(110, "div");
                builder.AddAttribute(111, "class", "pc-section");
                builder.OpenElement(112, "h2");
                builder.AddContent(113, _selectedElement.Label);
                builder.CloseElement();
                builder.OpenElement(114, "div");
                builder.AddAttribute(115, "class", "pc-props-grid");
                
                builder.OpenComponent<TxInput<string>>(116);
                builder.AddComponentParameter(117, "Label", L["PlaceCard_Position"]);
                builder.AddComponentParameter(118, "Hint", "mm");
                builder.AddComponentParameter(119, "Class", "s2");
                // Shows the position with at most one decimal, e.g. 7.46 appears as 7.5, while the
                // model keeps the full value.
                builder.AddComponentParameter(120, "Value", _selectedElement.PositionMm.ToString("0.#", CultureInfo.InvariantCulture));
                builder.AddComponentParameter(121, "ValueChanged", EventCallback.Factory.Create<string>(this, v =>
                {
                    // Commas become dots, so both 12,5 and 12.5 read as 12.5. Text that does not
                    // parse leaves the position unchanged. Parsed values are clamped between 0 and
                    // the card height: with a 50 mm card, 62 becomes 50 and -3 becomes 0.
                    if (double.TryParse(v?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out var position))
                    {
                        _selectedElement.PositionMm = Math.Max(0, Math.Min(position, CardHeightMm));
                        OnSettingChanged();
                    }
                }));
                builder.CloseComponent();
                
                builder.OpenComponent<TxInput<string>>(122);
                builder.AddComponentParameter(123, "Label", L["PlaceCard_FontSize"]);
                builder.AddComponentParameter(124, "Class", "s2");
                builder.AddComponentParameter(125, "Value", _selectedElement.FontSize);
                builder.AddComponentParameter(126, "ValueChanged", EventCallback.Factory.Create<string>(this, v =>
                {
                    // Font size is kept exactly as typed. The preview applies it only when it
                    // parses as a positive number.
                    _selectedElement.FontSize = v;
                    OnSettingChanged();
                }));
                builder.CloseComponent();
                
                builder.OpenComponent<TxInput<string>>(127);
                builder.AddComponentParameter(128, "Label", L["PlaceCard_Color"]);
                builder.AddComponentParameter(129, "Class", "s2");
                builder.AddComponentParameter(130, "Value", _selectedElement.Color);
                builder.AddComponentParameter(131, "ValueChanged", EventCallback.Factory.Create<string>(this, v =>
                {
                    // Colour, and font family below, are copied into the inline style as typed
                    // whenever they are not blank.
                    _selectedElement.Color = v;
                    OnSettingChanged();
                }));
                builder.CloseComponent();
                
                builder.OpenComponent<TxInput<string>>(132);
                builder.AddComponentParameter(133, "Label", L["PlaceCard_FontFamily"]);
                builder.AddComponentParameter(134, "Class", "s2");
                builder.AddComponentParameter(135, "Value", _selectedElement.FontFamily);
                builder.AddComponentParameter(136, "ValueChanged", EventCallback.Factory.Create<string>(this, v =>
                {
                    _selectedElement.FontFamily = v;
                    OnSettingChanged();
                }));
                builder.CloseComponent();
                
                builder.OpenComponent<TxSelect<string>>(137);
                builder.AddComponentParameter(138, "Label", L["PlaceCard_HAlign"]);
                builder.AddComponentParameter(139, "Class", "s2");
                builder.AddComponentParameter(140, "Options", AlignmentOptions);
                builder.AddComponentParameter(141, "Value", _selectedElement.HAlign);
                // Stores the option value, one of Left, Center or Right.
                builder.AddComponentParameter(142, "ValueChanged", EventCallback.Factory.Create<string>(this, v =>
                {
                    _selectedElement.HAlign = v;
                    OnSettingChanged();
                }));
                builder.CloseComponent();
                
                builder.CloseElement();
                builder.CloseElement();
            }
            
            builder.OpenElement(150, "button");
            builder.AddAttribute(151, "class", "btn btn-primary");
            builder.AddAttribute(152, "style", "margin-top:12px;");
            // Saves everything at once: element models are folded into _settings first, then the
            // whole settings set is sent.
            builder.AddAttribute(153, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SaveSettings));
            builder.AddMarkupContent(154, "<i class=\"mdi mdi-content-save\"></i> ");
            builder.AddContent(155, L["Save"]);
            builder.CloseElement();
            
            builder.CloseElement();
            builder.CloseElement();
        }
        
        /// <summary>
        /// Loads settings once when the component starts. The finally block clears _loading even if
        /// the API call throws, so the spinner cannot stay forever. Elements are built only when
        /// settings arrived, which keeps the null-forgiving access in BuildElements valid.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            _loading = true;
            try
            {
                var settings = await AppUtils.ApiCall(async () =>
                {
                    var api = new AdminApi();
                    return await api.GetAdminPlaceCardSettingsAsync();
                });
                // A null result leaves _settings null, and the next render shows the error panel.
                _settings = settings;
                if (_settings != null)
                {
                    BuildElements();
                }
            }
            finally
            {
                _loading = false;
            }
        }
        
        /// <summary>
        /// Initialises the JavaScript drag editor exactly once, on the first render after settings
        /// are available, because only that render contains the card element behind _cardRef.
        /// Renders during loading or after a failed load skip it. The .NET reference allows
        /// JavaScript to call OnElementDragged, and Scale passes along the same
        /// pixels-per-millimetre factor the preview uses.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (_dotNetRef == null && _settings != null)
            {
                _dotNetRef = DotNetObjectReference.Create(this);
                await JS.InvokeVoidAsync("PlaceCardEditor.init", _cardRef, _dotNetRef, Scale);
            }
        }
        
        /// <summary>
        /// Builds the fifteen element models from the flat per-field properties of _settings, each
        /// with a localised label and preview text. Keys here must match the cases in
        /// ApplyElementsToSettings exactly, or that element's edits are never written back. Custom
        /// texts preview the current free text, falling back to Text 1, Text 2 or Text 3 when it is
        /// null.
        /// </summary>
        private void BuildElements()
        {
            _elements = new List<PlaceCardElement>
            {
                MakeElement("Salutation", L["Salutation"], L["PlaceCard_SampleSalutation"], _settings!.SalutationPositionInMm, _settings.SalutationFontSize, _settings.SalutationColor, _settings.SalutationFontFamily, _settings.SalutationHorizontalAlignment, _settings.SalutationVisibility),
                MakeElement("FirstName", L["FirstName"], L["PlaceCard_SampleFirstName"], _settings.FirstNamePositionInMm, _settings.FirstNameFontSize, _settings.FirstNameColor, _settings.FirstNameFontFamily, _settings.FirstNameHorizontalAlignment, _settings.FirstNameVisibility),
                MakeElement("LastName", L["LastName"], L["PlaceCard_SampleLastName"], _settings.LastNamePositionInMm, _settings.LastNameFontSize, _settings.LastNameColor, _settings.LastNameFontFamily, _settings.LastNameHorizontalAlignment, _settings.LastNameVisibility),
                MakeElement("LastName2", L["PlaceCard_LastName2"], L["PlaceCard_SampleLastName2"], _settings.LastName2PositionInMm, _settings.LastName2FontSize, _settings.LastName2Color, _settings.LastName2FontFamily, _settings.LastName2HorizontalAlignment, _settings.LastName2Visibility),
                MakeElement("Date", L["Date"], "09.03.2026", _settings.DatePositionInMm, _settings.DateFontSize, _settings.DateColor, _settings.DateFontFamily, _settings.DateHorizontalAlignment, _settings.DateVisibility),
                MakeElement("StartTime", L["PlaceCard_StartTime"], "18:00", _settings.StartTimePositionInMm, _settings.StartTimeFontSize, _settings.StartTimeColor, _settings.StartTimeFontFamily, _settings.StartTimeHorizontalAlignment, _settings.StartTimeVisibility),
                MakeElement("EndTime", L["PlaceCard_EndTime"], "20:00", _settings.EndTimePositionInMm, _settings.EndTimeFontSize, _settings.EndTimeColor, _settings.EndTimeFontFamily, _settings.EndTimeHorizontalAlignment, _settings.EndTimeVisibility),
                MakeElement("GuestCount", L["Persons"], "4", _settings.GuestCountPositionInMm, _settings.GuestCountFontSize, _settings.GuestCountColor, _settings.GuestCountFontFamily, _settings.GuestCountHorizontalAlignment, _settings.GuestCountVisibility),
                MakeElement("GuestCountInfoText", L["PlaceCard_GuestCountInfo"], L["PlaceCard_SampleGuestCountInfo"], _settings.GuestCountInfoTextPositionInMm, _settings.GuestCountInfoTextFontSize, _settings.GuestCountInfoTextColor, _settings.GuestCountInfoTextFontFamily, _settings.GuestCountInfoTextHorizontalAlignment, _settings.GuestCountInfoTextVisibility),
                MakeElement("Tables", L["Tables"], "T01, T02", _settings.TablesPositionInMm, _settings.TablesFontSize, _settings.TablesColor, _settings.TablesFontFamily, _settings.TablesHorizontalAlignment, _settings.TablesVisibility),
                MakeElement("RoomRequest", L["Res_RoomPreference"], L["PlaceCard_SampleRoom"], _settings.RoomRequestPositionInMm, _settings.RoomRequestFontSize, _settings.RoomRequestColor, _settings.RoomRequestFontFamily, _settings.RoomRequestHorizontalAlignment, _settings.RoomRequestVisibility),
                MakeElement("Special", L["PlaceCard_Special"], L["PlaceCard_SampleSpecial"], _settings.SpecialPositionInMm, _settings.SpecialFontSize, _settings.SpecialColor, _settings.SpecialFontFamily, _settings.SpecialHorizontalAlignment, _settings.SpecialVisibility),
                MakeElement("CustomText1", L["PlaceCard_FreeText"] + " 1", _settings.FreiText1 ?? "Text 1", _settings.CustomText1PositionInMm, _settings.CustomText1FontSize, _settings.CustomText1Color, _settings.CustomText1FontFamily, _settings.CustomText1HorizontalAlignment, _settings.CustomText1Visibility),
                MakeElement("CustomText2", L["PlaceCard_FreeText"] + " 2", _settings.FreiText2 ?? "Text 2", _settings.CustomText2PositionInMm, _settings.CustomText2FontSize, _settings.CustomText2Color, _settings.CustomText2FontFamily, _settings.CustomText2HorizontalAlignment, _settings.CustomText2Visibility),
                MakeElement("CustomText3", L["PlaceCard_FreeText"] + " 3", _settings.FreiText3 ?? "Text 3", _settings.CustomText3PositionInMm, _settings.CustomText3FontSize, _settings.CustomText3Color, _settings.CustomText3FontFamily, _settings.CustomText3HorizontalAlignment, _settings.CustomText3Visibility)
            };
        }
        
        /// <summary>
        /// Turns one field's stored strings into an editable model. A blank or unparsable position
        /// yields 0, since TryParse sets its output to 0 on failure. Null style strings become
        /// empty and a null alignment becomes Center. Visibility is true when null or equal to
        /// Visible ignoring case; any other value, such as Collapsed, hides the element.
        /// </summary>
        private PlaceCardElement MakeElement(string key, string label, string sampleText, 
            string positionMm, string fontSize, string color, string fontFamily, string hAlign, string visibility)
        {
            double parsedPosition = 0;
            if (!string.IsNullOrWhiteSpace(positionMm))
                double.TryParse(positionMm, NumberStyles.Any, CultureInfo.InvariantCulture, out parsedPosition);
            
            return new PlaceCardElement
            {
                Key = key,
                Label = label,
                DisplayText = sampleText ?? key,
                PositionMm = parsedPosition,
                FontSize = fontSize ?? "",
                Color = color ?? "",
                FontFamily = fontFamily ?? "",
                HAlign = hAlign ?? "Center",
                Visible = visibility?.Equals("Visible", StringComparison.OrdinalIgnoreCase) ?? true
            };
        }
        
        /// <summary>
        /// Builds the inline CSS for one preview element. Blank colour, family or size add nothing,
        /// so the stylesheet decides. A positive font size is converted as size × Scale × 0.35, so
        /// 12 becomes 14.7 px; zero, negative or unparsable sizes are dropped.
        /// </summary>
        private string GetElementStyle(PlaceCardElement el)
        {
            var style = new StringBuilder();
            if (!string.IsNullOrWhiteSpace(el.Color))
                style.Append($"color:{el.Color};");
            if (!string.IsNullOrWhiteSpace(el.FontFamily))
                style.Append($"font-family:{el.FontFamily};");
            if (!string.IsNullOrWhiteSpace(el.FontSize))
            {
                if (double.TryParse(el.FontSize, NumberStyles.Any, CultureInfo.InvariantCulture, out var fs) && fs > 0)
                    style.Append($"font-size:{(fs * Scale * 0.35).ToString(CultureInfo.InvariantCulture)}px;");
            }
            
            // Compares lower-cased text. left and right pin the element 4 px from that edge.
            // Anything else, including Center, blank or unknown values, spans the full width with
            // centred text.
            var align = (el.HAlign ?? "Center").ToLowerInvariant() switch
            {
                "left" => "text-align:left;left:4px;right:auto;",
                "right" => "text-align:right;right:4px;left:auto;",
                _ => "text-align:center;left:0;right:0;"
            };
            style.Append(align);
            
            return style.ToString();
        }
        
        /// <summary>
        /// Only moves the selection; the calling event callback triggers the re-render.
        /// </summary>
        private void SelectElement(PlaceCardElement el)
        {
            _selectedElement = el;
        }
        
        
        /// <summary>
        /// Called from JavaScript after a drag, with an element key and a new position in
        /// millimetres. Unknown keys are ignored. The position gets the same 0-to-card-height clamp
        /// as typed input, and the dragged element becomes selected. The re-render is queued
        /// through InvokeAsync so it runs on the component's dispatcher rather than in the interop
        /// caller's context.
        /// </summary>
        [JSInvokable]
        public void OnElementDragged(string key, double newPositionMm)
        {
            var el = _elements.FirstOrDefault(e => e.Key == key);
            if (el != null)
            {
                el.PositionMm = Math.Max(0, Math.Min(newPositionMm, CardHeightMm));
                _selectedElement = el;
                _hasPendingChanges = true;
                
                InvokeAsync(StateHasChanged);
            }
        }
        
        
        /// <summary>
        /// Shared by the property inputs: it records a pending change and re-renders so the preview
        /// and the panel reflect the model.
        /// </summary>
        private void OnSettingChanged()
        {
            _hasPendingChanges = true;
            StateHasChanged();
        }
        
        
        /// <summary>
        /// Copies every element model back into its six flat properties on _settings, leaving the
        /// vertical alignment fields untouched. Position is written with up to two decimals in
        /// invariant culture, e.g. 7.4612 becomes 7.46, which MakeElement can parse back.
        /// Visibility is written as Visible or Collapsed, matching what MakeElement reads. An
        /// element whose key has no case here is skipped.
        /// </summary>
        private void ApplyElementsToSettings()
        {
            if (_settings == null) return;
            
            foreach (var el in _elements)
            {
                var posStr = el.PositionMm.ToString("0.##", CultureInfo.InvariantCulture);
                var visStr = el.Visible ? "Visible" : "Collapsed";
                
                // Keys come from BuildElements; each case writes the same six properties for one
                // field.
                switch (el.Key)
                {
                    case "Salutation":
                        _settings.SalutationPositionInMm = posStr;
                        _settings.SalutationFontSize = el.FontSize;
                        _settings.SalutationColor = el.Color;
                        _settings.SalutationFontFamily = el.FontFamily;
                        _settings.SalutationHorizontalAlignment = el.HAlign;
                        _settings.SalutationVisibility = visStr;
                        break;
                    case "FirstName":
                        _settings.FirstNamePositionInMm = posStr;
                        _settings.FirstNameFontSize = el.FontSize;
                        _settings.FirstNameColor = el.Color;
                        _settings.FirstNameFontFamily = el.FontFamily;
                        _settings.FirstNameHorizontalAlignment = el.HAlign;
                        _settings.FirstNameVisibility = visStr;
                        break;
                    case "LastName":
                        _settings.LastNamePositionInMm = posStr;
                        _settings.LastNameFontSize = el.FontSize;
                        _settings.LastNameColor = el.Color;
                        _settings.LastNameFontFamily = el.FontFamily;
                        _settings.LastNameHorizontalAlignment = el.HAlign;
                        _settings.LastNameVisibility = visStr;
                        break;
                    case "LastName2":
                        _settings.LastName2PositionInMm = posStr;
                        _settings.LastName2FontSize = el.FontSize;
                        _settings.LastName2Color = el.Color;
                        _settings.LastName2FontFamily = el.FontFamily;
                        _settings.LastName2HorizontalAlignment = el.HAlign;
                        _settings.LastName2Visibility = visStr;
                        break;
                    case "Date":
                        _settings.DatePositionInMm = posStr;
                        _settings.DateFontSize = el.FontSize;
                        _settings.DateColor = el.Color;
                        _settings.DateFontFamily = el.FontFamily;
                        _settings.DateHorizontalAlignment = el.HAlign;
                        _settings.DateVisibility = visStr;
                        break;
                    case "StartTime":
                        _settings.StartTimePositionInMm = posStr;
                        _settings.StartTimeFontSize = el.FontSize;
                        _settings.StartTimeColor = el.Color;
                        _settings.StartTimeFontFamily = el.FontFamily;
                        _settings.StartTimeHorizontalAlignment = el.HAlign;
                        _settings.StartTimeVisibility = visStr;
                        break;
                    case "EndTime":
                        _settings.EndTimePositionInMm = posStr;
                        _settings.EndTimeFontSize = el.FontSize;
                        _settings.EndTimeColor = el.Color;
                        _settings.EndTimeFontFamily = el.FontFamily;
                        _settings.EndTimeHorizontalAlignment = el.HAlign;
                        _settings.EndTimeVisibility = visStr;
                        break;
                    case "GuestCount":
                        _settings.GuestCountPositionInMm = posStr;
                        _settings.GuestCountFontSize = el.FontSize;
                        _settings.GuestCountColor = el.Color;
                        _settings.GuestCountFontFamily = el.FontFamily;
                        _settings.GuestCountHorizontalAlignment = el.HAlign;
                        _settings.GuestCountVisibility = visStr;
                        break;
                    case "GuestCountInfoText":
                        _settings.GuestCountInfoTextPositionInMm = posStr;
                        _settings.GuestCountInfoTextFontSize = el.FontSize;
                        _settings.GuestCountInfoTextColor = el.Color;
                        _settings.GuestCountInfoTextFontFamily = el.FontFamily;
                        _settings.GuestCountInfoTextHorizontalAlignment = el.HAlign;
                        _settings.GuestCountInfoTextVisibility = visStr;
                        break;
                    case "Tables":
                        _settings.TablesPositionInMm = posStr;
                        _settings.TablesFontSize = el.FontSize;
                        _settings.TablesColor = el.Color;
                        _settings.TablesFontFamily = el.FontFamily;
                        _settings.TablesHorizontalAlignment = el.HAlign;
                        _settings.TablesVisibility = visStr;
                        break;
                    case "RoomRequest":
                        _settings.RoomRequestPositionInMm = posStr;
                        _settings.RoomRequestFontSize = el.FontSize;
                        _settings.RoomRequestColor = el.Color;
                        _settings.RoomRequestFontFamily = el.FontFamily;
                        _settings.RoomRequestHorizontalAlignment = el.HAlign;
                        _settings.RoomRequestVisibility = visStr;
                        break;
                    case "Special":
                        _settings.SpecialPositionInMm = posStr;
                        _settings.SpecialFontSize = el.FontSize;
                        _settings.SpecialColor = el.Color;
                        _settings.SpecialFontFamily = el.FontFamily;
                        _settings.SpecialHorizontalAlignment = el.HAlign;
                        _settings.SpecialVisibility = visStr;
                        break;
                    case "CustomText1":
                        _settings.CustomText1PositionInMm = posStr;
                        _settings.CustomText1FontSize = el.FontSize;
                        _settings.CustomText1Color = el.Color;
                        _settings.CustomText1FontFamily = el.FontFamily;
                        _settings.CustomText1HorizontalAlignment = el.HAlign;
                        _settings.CustomText1Visibility = visStr;
                        break;
                    case "CustomText2":
                        _settings.CustomText2PositionInMm = posStr;
                        _settings.CustomText2FontSize = el.FontSize;
                        _settings.CustomText2Color = el.Color;
                        _settings.CustomText2FontFamily = el.FontFamily;
                        _settings.CustomText2HorizontalAlignment = el.HAlign;
                        _settings.CustomText2Visibility = visStr;
                        break;
                    case "CustomText3":
                        _settings.CustomText3PositionInMm = posStr;
                        _settings.CustomText3FontSize = el.FontSize;
                        _settings.CustomText3Color = el.Color;
                        _settings.CustomText3FontFamily = el.FontFamily;
                        _settings.CustomText3HorizontalAlignment = el.HAlign;
                        _settings.CustomText3Visibility = visStr;
                        break;
                }
            }
        }
        
        /// <summary>
        /// Returns at once without settings. Otherwise it folds element edits into _settings,
        /// builds the request and sends it through AppUtils.ApiCall, then clears the pending flag
        /// and shows a toast. The result of the API call is not inspected here.
        /// </summary>
        private async Task SaveSettings()
        {
            if (_settings == null) return;
            
            ApplyElementsToSettings();
            
            // Arguments are positional, so their order must follow the ReqPlaceCardPrintSettings
            // constructor rather than the element order; moving one can shift values into the
            // wrong fields. FontSize and the vertical alignment fields are forwarded as loaded,
            // since no input in this component edits them.
            var req = new ReqPlaceCardPrintSettings(
                _settings.FontSize,
                _settings.FreiText1, _settings.FreiText2, _settings.FreiText3,
                _settings.NumberOfColumns, _settings.NumberOfRows,
                _settings.PageHeight, _settings.PageWidth,
                
                _settings.SalutationColor, _settings.SalutationFontFamily, _settings.SalutationFontSize,
                _settings.SalutationHorizontalAlignment, _settings.SalutationPositionInMm,
                _settings.SalutationVerticalAlignment, _settings.SalutationVisibility,
                
                _settings.DateColor, _settings.DateFontFamily, _settings.DateFontSize,
                _settings.DateHorizontalAlignment, _settings.DatePositionInMm,
                _settings.DateVerticalAlignment, _settings.DateVisibility,
                
                _settings.EndTimeColor, _settings.EndTimeFontFamily, _settings.EndTimeFontSize,
                _settings.EndTimeHorizontalAlignment, _settings.EndTimePositionInMm,
                _settings.EndTimeVerticalAlignment, _settings.EndTimeVisibility,
                
                _settings.CustomText1Color, _settings.CustomText1FontFamily, _settings.CustomText1FontSize,
                _settings.CustomText1HorizontalAlignment, _settings.CustomText1PositionInMm,
                _settings.CustomText1VerticalAlignment, _settings.CustomText1Visibility,
                
                _settings.CustomText2Color, _settings.CustomText2FontFamily, _settings.CustomText2FontSize,
                _settings.CustomText2HorizontalAlignment, _settings.CustomText2PositionInMm,
                _settings.CustomText2VerticalAlignment, _settings.CustomText2Visibility,
                
                _settings.CustomText3Color, _settings.CustomText3FontFamily, _settings.CustomText3FontSize,
                _settings.CustomText3HorizontalAlignment, _settings.CustomText3PositionInMm,
                _settings.CustomText3VerticalAlignment, _settings.CustomText3Visibility,
                
                _settings.LastNameColor, _settings.LastNameFontFamily, _settings.LastNameFontSize,
                _settings.LastNameHorizontalAlignment, _settings.LastNamePositionInMm,
                _settings.LastNameVerticalAlignment, _settings.LastNameVisibility,
                
                _settings.LastName2Color, _settings.LastName2FontFamily, _settings.LastName2FontSize,
                _settings.LastName2HorizontalAlignment, _settings.LastName2PositionInMm,
                _settings.LastName2VerticalAlignment, _settings.LastName2Visibility,
                
                _settings.GuestCountColor, _settings.GuestCountFontFamily, _settings.GuestCountFontSize,
                _settings.GuestCountHorizontalAlignment, _settings.GuestCountPositionInMm,
                _settings.GuestCountVerticalAlignment, _settings.GuestCountVisibility,
                
                _settings.GuestCountInfoTextColor, _settings.GuestCountInfoTextFontFamily, _settings.GuestCountInfoTextFontSize,
                _settings.GuestCountInfoTextHorizontalAlignment, _settings.GuestCountInfoTextPositionInMm,
                _settings.GuestCountInfoTextVerticalAlignment, _settings.GuestCountInfoTextVisibility,
                
                _settings.SpecialColor, _settings.SpecialFontFamily, _settings.SpecialFontSize,
                _settings.SpecialHorizontalAlignment, _settings.SpecialPositionInMm,
                _settings.SpecialVerticalAlignment, _settings.SpecialVisibility,
                
                _settings.TablesColor, _settings.TablesFontFamily, _settings.TablesFontSize,
                _settings.TablesHorizontalAlignment, _settings.TablesPositionInMm,
                _settings.TablesVerticalAlignment, _settings.TablesVisibility,
                
                _settings.StartTimeColor, _settings.StartTimeFontFamily, _settings.StartTimeFontSize,
                _settings.StartTimeHorizontalAlignment, _settings.StartTimePositionInMm,
                _settings.StartTimeVerticalAlignment, _settings.StartTimeVisibility,
                
                _settings.FirstNameColor, _settings.FirstNameFontFamily, _settings.FirstNameFontSize,
                _settings.FirstNameHorizontalAlignment, _settings.FirstNamePositionInMm,
                _settings.FirstNameVerticalAlignment, _settings.FirstNameVisibility,
                
                _settings.RoomRequestColor, _settings.RoomRequestFontFamily, _settings.RoomRequestFontSize,
                _settings.RoomRequestHorizontalAlignment, _settings.RoomRequestPositionInMm,
                _settings.RoomRequestVerticalAlignment, _settings.RoomRequestVisibility);
            
            await AppUtils.ApiCall(async () =>
            {
                var api = new AdminApi();
                return await api.SetAdminPlaceCardSettingsAsync(req);
            });
            
            // If ApiCall throws, neither this reset nor the toast runs.
            _hasPendingChanges = false;
            await AppUtils.ShowToast(L["Saved"], L["PlaceCard_Saved"], AppUtils.ToastType.Info);
        }
        
        /// <summary>
        /// Cancels and disposes the token source if one is set. It also disposes the .NET reference
        /// so JavaScript can no longer call into this instance.
        /// </summary>
        public void Dispose()
        {
            _debounceTokenSource?.Cancel();
            _debounceTokenSource?.Dispose();
            _dotNetRef?.Dispose();
        }
        
        /// <summary>
        /// Editable view of one printable field. Values stay strings as in the API model, except
        /// position, held as millimetres, and visibility, held as a bool.
        /// </summary>
        private class PlaceCardElement
        {
            public string Key { get; set; } = "";
            public string Label { get; set; } = "";
            public string DisplayText { get; set; } = "";
            public double PositionMm { get; set; }
            public string FontSize { get; set; } = "";
            public string Color { get; set; } = "";
            public string FontFamily { get; set; } = "";
            public string HAlign { get; set; } = "Center";
            public bool Visible { get; set; } = true;
        }
    }
}
