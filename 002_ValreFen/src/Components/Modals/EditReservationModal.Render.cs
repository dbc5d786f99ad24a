#pragma warning disable CS8618

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik.Model;

namespace ValreFen.Components.Modals
{
    public partial class EditReservationModal : ComponentBase
    {
        /// <summary>
        /// The dialog: title and help button on top, the reservation form as body, tabs and save
        /// buttons (__Render2) as footer, then the dialogs the editor opens.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenComponent<ModalBase<ResReservation>>(0);
            __builder.AddComponentParameter(1, "Class", "modal--lg");
            __builder.AddComponentParameter(2, "id", "edit-reservation");
            __builder.AddComponentParameter(3, "OnBeforeCancel", (Func<Task<bool>>)OnBeforeCancel);
            __builder.AddComponentParameter(4, "Header", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(5, Reservation?.Id > 0 ? L["Reservation"] : L["Res_NewReservation"]);
                __builder2.OpenElement(6, "button");
                __builder2.AddAttribute(7, "type", "button");
                __builder2.AddAttribute(8, "class", "header-button help-button");
                __builder2.AddAttribute(9, "title", L["Help"]);
                __builder2.AddAttribute(10, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OpenHelpModal));
                __builder2.AddMarkupContent(11, "<i class=\"mdi mdi-help-circle-outline\"></i>");
                __builder2.CloseElement();
            }));
            __builder.AddComponentParameter(12, "Body", (RenderFragment)BuildReservationForm);
            __builder.AddComponentParameter(13, "Footer", (RenderFragment)__Render2);
            __builder.AddComponentReferenceCapture(14, __value => MBase = (ModalBase<ResReservation>)__value);
            __builder.CloseComponent();

            __builder.OpenComponent<ConfirmReservationModal>(582);
            __builder.AddComponentReferenceCapture(583, __value => confirmReservationModal = (ConfirmReservationModal)__value);
            __builder.CloseComponent();
            __builder.OpenComponent<TableSelectionModal>(584);
            __builder.AddComponentReferenceCapture(585, __value => tableSelectionModal = (TableSelectionModal)__value);
            __builder.CloseComponent();
            __builder.OpenComponent<HotelRoomSelectionModal>(586);
            __builder.AddComponentReferenceCapture(587, __value => hotelRoomSelectionModal = (HotelRoomSelectionModal)__value);
            __builder.CloseComponent();
            __builder.OpenComponent<FunctionBlockEditorModal>(588);
            __builder.AddComponentParameter(589, "AvailableTimes", availableTimes);
            __builder.AddComponentParameter(590, "StartTime", Reservation?.StartTime);
            __builder.AddComponentParameter(591, "EndTime", Reservation?.EndTime);
            __builder.AddComponentParameter(592, "ContactEmail", Reservation?.Contact?.Email);
            __builder.AddComponentParameter(593, "OnDelete", EventCallback.Factory.Create<ResFunctionBlock>(this, HandleFunctionBlockDelete));
            __builder.AddComponentParameter(594, "OnPrint", EventCallback.Factory.Create(this, HandlePrintFunctionSheet));
            __builder.AddComponentParameter(595, "OnSendEmail", EventCallback.Factory.Create(this, HandleSendFunctionSheetEmail));
            __builder.AddComponentParameter(596, "OnAddBlockType", EventCallback.Factory.Create<string>(this, HandleAddBlockType));
            __builder.AddComponentReferenceCapture(597, __value => functionBlockEditorModal = (FunctionBlockEditorModal)__value);
            __builder.CloseComponent();
            __builder.OpenComponent<PaymentModal>(598);
            __builder.AddComponentReferenceCapture(599, __value => paymentModal = (PaymentModal)__value);
            __builder.CloseComponent();
            __builder.OpenComponent<ViewSmsMessageModal>(600);
            __builder.AddComponentReferenceCapture(601, __value => smsModal = (ViewSmsMessageModal)__value);
            __builder.CloseComponent();
            __builder.OpenComponent<ViewEmailMessageModal>(602);
            __builder.AddComponentReferenceCapture(603, __value => emailModal = (ViewEmailMessageModal)__value);
            __builder.CloseComponent();

            __builder.OpenComponent<ModalBase<bool>>(604);
            __builder.AddComponentParameter(605, "Class", "modal--md");
            __builder.AddComponentParameter(606, "Header", (RenderFragment)(__builder2 => __builder2.AddContent(607, L["Help"])));
            __builder.AddComponentParameter(608, "Body", (RenderFragment)(__builder2 =>
            {
                if (isLoadingHelpContent)
                    __builder2.AddMarkupContent(609, "<div class=\"spinner\"></div>");
                else if (!string.IsNullOrEmpty(helpContent))
                {
                    __builder2.OpenElement(610, "div");
                    __builder2.AddAttribute(611, "class", "article-text");
                    __builder2.AddContent(612, (MarkupString)helpContent);
                    __builder2.CloseElement();
                }
            }));
            __builder.AddComponentReferenceCapture(613, __value => helpModal = (ModalBase<bool>)__value);
            __builder.CloseComponent();
        }

        /// <summary>
        /// Builds the reservation dialog's form: a stacked set of tab panels (main, contact,
        /// series, log) plus a hidden submit button. Every panel is always rendered, and IsActive
        /// only toggles the "active" class, so switching tabs keeps each panel's component state
        /// and input values instead of recreating them.
        /// </summary>
        private void BuildReservationForm(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder2)
        {
            // The sequence numbers passed to the builder are fixed per source position, not per
            // render. Blazor diffs by them, so a repeated element inside a loop or branch reuses
            // the same number, and renumbering or reordering calls changes how existing elements
            // are matched and kept on re-render.
            __builder2.OpenElement(31, "form");
            __builder2.AddAttribute(32, "id", "reservation-form");
            __builder2.AddAttribute(33, "class", "reservation-form");
            // Submitting the form, including Enter in a text field through the hidden submit
            // button at the end, runs OnFormSubmit. The prevent-default attribute that follows
            // stops the browser from also doing a native form post and reloading the page.
            __builder2.AddAttribute<EventArgs>(34, "onsubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(OnFormSubmit)));
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(__builder2, 35, "onsubmit", true);
            // Every element carries the same scoped-CSS marker attribute so the component's
            // isolated styles match it. An element added without it will not pick up those styles.
            __builder2.AddAttribute(36, "b-vebe4uw0tl");
            __builder2.OpenElement(37, "div");
            __builder2.AddAttribute(38, "class", "tab-content tab-content--stack");
            __builder2.AddAttribute(39, "b-vebe4uw0tl");
            __builder2.OpenElement(40, "div");
            // Passing null for the inactive case means the class value ends in a trailing space,
            // for example "tab-content-panel ", rather than carrying an extra class name.
            __builder2.AddAttribute(41, "class", "tab-content-panel " + (this.IsActive("main") ? "active" : (string)null));
            __builder2.AddAttribute(42, "id", "tab-main");
            __builder2.AddAttribute(43, "b-vebe4uw0tl");
            __builder2.OpenElement(44, "div");
            __builder2.AddAttribute(45, "class", "res-grid");
            __builder2.AddAttribute(46, "b-vebe4uw0tl");
            __builder2.OpenElement(47, "section");
            __builder2.AddAttribute(48, "id", "tour-res-reservation");
            __builder2.AddAttribute(49, "class", "res-section res-reservation");
            __builder2.AddAttribute(50, "b-vebe4uw0tl");
            __builder2.OpenElement(51, "h2");
            __builder2.AddAttribute(52, "b-vebe4uw0tl");
            __builder2.AddContent(53, this.L["Reservation"]);
            __builder2.CloseElement();
            __builder2.AddMarkupContent(54, "\r\n\r\n                            ");
            __builder2.OpenElement(55, "div");
            __builder2.AddAttribute(56, "class", "res-fields");
            __builder2.AddAttribute(57, "b-vebe4uw0tl");
            __builder2.OpenComponent<Controls.TxDateInput>(58);
            __builder2.AddComponentParameter(59, "Class", (object)"span-2");
            __builder2.AddComponentParameter(60, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Date"]));
            // The date picker is bound one way. Changes come back through HandleDateChanged and
            // are not written straight into ParsedDate, so any logic that handler runs for a new
            // date happens only there.
            __builder2.AddComponentParameter(61, "SelectedDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>((DateTime?)this.ParsedDate));
            __builder2.AddComponentParameter(62, "OnDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, new System.Func<DateTime, System.Threading.Tasks.Task>(this.HandleDateChanged))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(63, "\r\n                                ");
            __builder2.OpenComponent<Controls.TxPlusMinus>(64);
            __builder2.AddComponentParameter(65, "MinusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_MinusDay"]));
            __builder2.AddComponentParameter(66, "PlusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PlusDay"]));
            // The day and person minus buttons take their disabled state from properties computed
            // elsewhere. The minus handlers below still run whatever that state is, so whatever
            // floor applies is enforced only by disabling the button or inside the called method.
            __builder2.AddComponentParameter(67, "DisabledMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsMinusDateDisabled));
            __builder2.AddComponentParameter(68, "OnMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                // Stepping the date by a day assigns ParsedDate directly and skips
                // HandleDateChanged. Any work that handler does for a new date is therefore not
                // repeated for the plus and minus buttons.
                this.ParsedDate = this.ParsedDate.AddDays(-1.0);
                return;
            }))));
            __builder2.AddComponentParameter(69, "OnPlus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                this.ParsedDate = this.ParsedDate.AddDays(1.0);
                return;
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(70, "\r\n\r\n                                \r\n                                ");
            __builder2.OpenComponent<Controls.TxSelect<string>>(71);
            __builder2.AddComponentParameter(72, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Start"]));
            __builder2.AddComponentParameter(73, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.StartTimeOptions));
            // Start and end are strings chosen from StartTimeOptions and EndTimeOptions. Their
            // change handlers are async, so any follow-up such as recomputing the other list runs
            // inside them, not in this binding.
            __builder2.AddComponentParameter(74, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.StartTime));
            __builder2.AddComponentParameter(75, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, new System.Func<string, System.Threading.Tasks.Task>(this.OnStartTimeChanged))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(76, "\r\n                                ");
            __builder2.OpenComponent<Controls.TxSelect<string>>(77);
            __builder2.AddComponentParameter(78, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["End"]));
            __builder2.AddComponentParameter(79, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.EndTimeOptions));
            __builder2.AddComponentParameter(80, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.EndTime));
            __builder2.AddComponentParameter(81, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, new System.Func<string, System.Threading.Tasks.Task>(this.OnEndTimeChanged))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(82, "\r\n                                ");
            __builder2.OpenComponent<Controls.TxPlusMinus>(83);
            __builder2.AddComponentParameter(84, "MinusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_Minus15Min"]));
            __builder2.AddComponentParameter(85, "PlusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_Plus15Min"]));
            __builder2.AddComponentParameter(86, "DisabledMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsMinusTimeDisabled));
            __builder2.AddComponentParameter(87, "OnMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Func<System.Threading.Tasks.Task>)(async () =>
            {
                // Time moves in 15-minute steps through AdjustTime, which is awaited so that its
                // async follow-up finishes before the callback completes and the component
                // re-renders.
                await this.AdjustTime(-15);
                return;
            }))));
            __builder2.AddComponentParameter(88, "OnPlus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Func<System.Threading.Tasks.Task>)(async () =>
            {
                await this.AdjustTime(15);
                return;
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(89, "\r\n\r\n                                \r\n                                ");
            __builder2.OpenComponent<Controls.TxInput<int?>>(90);
            __builder2.AddComponentParameter(91, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Guests"]));
            // The guest count is marked as required while it is null or not positive. With
            // NumPeople null the check uses 0, so the label is flagged.
            __builder2.AddComponentParameter(92, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((this.Reservation.NumPeople ?? 0) <= 0 ? "required-label" : ""));
            __builder2.AddComponentParameter(93, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(this.Reservation.NumPeople));
            __builder2.AddComponentParameter(94, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>((object)this, (Action<int?>)((int? __value) =>
            {
                this.Reservation.NumPeople = __value;
                return;
            }), this.Reservation.NumPeople))));
            __builder2.CloseComponent();
            // When kids' chairs are hidden, an empty div takes their place so that the grid keeps
            // the same number of cells and the fields that follow stay in their columns.
            if (this.ShowKidsChairs)
            {
                // This helper is generated for a generic component whose type is inferred from its
                // arguments. The sequence numbers 95 to 98 belong to the component and each of its
                // parameters, in order.
                __Blazor.ValreFen.Components.Modals.EditReservationModal.TypeInference.CreateTxInput_0<int?>(__builder2, 95, 96, this.L["Res_KidsChairs"], 97, this.Reservation.NumChildren, 98, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>((object)this, (Action<int?>)((int? __value) =>
                {
                    this.Reservation.NumChildren = __value;
                    return;
                }), this.Reservation.NumChildren)));
            }
            else
                __builder2.AddMarkupContent(99, "<div b-vebe4uw0tl></div>");
            __builder2.OpenComponent<Controls.TxPlusMinus>(100);
            __builder2.AddComponentParameter(101, "MinusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_MinusPerson"]));
            __builder2.AddComponentParameter(102, "PlusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PlusPerson"]));
            __builder2.AddComponentParameter(103, "DisabledMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsMinusPeopleDisabled));
            __builder2.AddComponentParameter(104, "OnMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                // AdjustNumPeople changes the count by one person. It is synchronous, so the
                // change shows on the re-render that follows the click.
                this.AdjustNumPeople(-1);
                return;
            }))));
            __builder2.AddComponentParameter(105, "OnPlus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                this.AdjustNumPeople(1);
                return;
            }))));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(106, "\r\n\r\n                                \r\n                                ");
            __builder2.OpenElement(107, "div");
            __builder2.AddAttribute(108, "class", "span-2 form-field");
            __builder2.AddAttribute(109, "b-vebe4uw0tl");
            __builder2.OpenElement(110, "label");
            __builder2.AddAttribute(111, "b-vebe4uw0tl");
            __builder2.AddContent(112, this.L["Tables"]);
            __builder2.CloseElement();
            __builder2.AddMarkupContent(113, "\r\n                                    ");
            __builder2.OpenElement(114, "button");
            __builder2.AddAttribute(115, "type", "button");
            __builder2.AddAttribute(116, "class", "btn-table-list");
            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(117, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.ShowTableSelectionModal)));
            __builder2.AddAttribute(118, "b-vebe4uw0tl");
            // Main and alternative tables are listed together. When both lists are empty, the
            // reservation is shown as on the waiting list. Both lists are read without a null
            // check, so both must be non-null here.
            if (this.Reservation.Tables.Count + this.Reservation.TablesAlternative.Count > 0)
            {
                foreach (ResTable table in this.Reservation.Tables)
                {
                    __builder2.OpenElement(119, "span");
                    // A table whose Id is in ConflictingTableIds gets the "conflict" class in both
                    // lists. Otherwise the class string ends in a trailing space.
                    __builder2.AddAttribute(120, "class", "table-chip " + (this.ConflictingTableIds.Contains(table.Id) ? "conflict" : ""));
                    __builder2.AddAttribute(121, "b-vebe4uw0tl");
                    __builder2.AddContent(122, table.Name);
                    __builder2.CloseElement();
                }
                foreach (ResTable resTable in this.Reservation.TablesAlternative)
                {
                    __builder2.OpenElement(123, "span");
                    __builder2.AddAttribute(124, "class", "table-chip alternative " + (this.ConflictingTableIds.Contains(resTable.Id) ? "conflict" : ""));
                    __builder2.AddAttribute(125, "b-vebe4uw0tl");
                    __builder2.AddContent(126, resTable.Name);
                    __builder2.CloseElement();
                }
            }
            else
            {
                __builder2.OpenElement(127, "span");
                __builder2.AddAttribute(128, "b-vebe4uw0tl");
                __builder2.AddContent(129, this.L["WaitingList"]);
                __builder2.CloseElement();
            }
            // A null RoomPreference list is treated as empty. Each room chip falls back to the
            // room's Id when it has no name.
            foreach (ResRoomInfo roompreference in this.Reservation.RoomPreference ?? Enumerable.Empty<ResRoomInfo>())
            {
                __builder2.OpenElement(130, "span");
                __builder2.AddAttribute(131, "class", "table-chip roompreference");
                __builder2.AddAttribute(132, "b-vebe4uw0tl");
                __builder2.AddContent(133, string.IsNullOrEmpty(roompreference.Name) ? roompreference.Id : roompreference.Name);
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(134, "\r\n                                ");
            __builder2.OpenElement(135, "div");
            __builder2.AddAttribute(136, "class", "table-buttons");
            __builder2.AddAttribute(137, "b-vebe4uw0tl");
            __builder2.OpenElement(138, "button");
            __builder2.AddAttribute(139, "type", "button");
            __builder2.AddAttribute(140, "class", "btn btn-secondary");
            __builder2.AddAttribute(141, "style", "width:40px");
            __builder2.AddAttribute(142, "title", this.L["Res_RoomPreference"]);
            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(143, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.ShowRoomPreferenceModal)));
            __builder2.AddAttribute(144, "b-vebe4uw0tl");
            __builder2.AddMarkupContent(145, "<i class=\"mdi mdi-table-chair\" b-vebe4uw0tl></i>");
            __builder2.CloseElement();
            __builder2.AddMarkupContent(146, "\r\n                                    ");
            __builder2.OpenElement(147, "button");
            __builder2.AddAttribute(148, "type", "button");
            __builder2.AddAttribute(149, "class", "btn btn-secondary");
            __builder2.AddAttribute(150, "style", "width:40px");
            __builder2.AddAttribute(151, "title", this.L["Res_Assign"]);
            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(152, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.OnAutoAssignClicked)));
            __builder2.AddAttribute(153, "b-vebe4uw0tl");
            // The auto-assign button shows a spinner while isAutoAssigning is set, and that flag
            // is expected to be set and cleared by OnAutoAssignClicked. The button is not disabled
            // meanwhile, so a second click can start another run.
            if (this.isAutoAssigning)
                __builder2.AddMarkupContent(154, "<div class=\"spinner small\" b-vebe4uw0tl></div>");
            else
                __builder2.AddMarkupContent(155, "<i class=\"mdi mdi-auto-fix\" b-vebe4uw0tl></i>");
            __builder2.CloseElement();
            __builder2.CloseElement();
            if (this.ShowHotelRooms)
            {
                __builder2.OpenElement(156, "div");
                __builder2.AddAttribute(157, "class", "form-field span-3");
                __builder2.AddAttribute(158, "b-vebe4uw0tl");
                __builder2.OpenElement(159, "label");
                __builder2.AddAttribute(160, "b-vebe4uw0tl");
                __builder2.AddContent(161, this.L["Res_Rooms"]);
                __builder2.CloseElement();
                __builder2.AddMarkupContent(162, "\r\n                                        ");
                __builder2.OpenElement(163, "button");
                __builder2.AddAttribute(164, "type", "button");
                __builder2.AddAttribute(165, "class", "btn-table-list");
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(166, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.ShowHotelRoomSelectionModal)));
                __builder2.AddAttribute(167, "b-vebe4uw0tl");
                // Any() is compared with true because the null-conditional chain yields a bool?
                // that is null when Reservation or HotelRoomIds is null. Both of those cases show
                // the "select rooms" placeholder.
                if (this.Reservation?.HotelRoomIds?.Any() == true)
                {
                    foreach (string hotelRoomId in this.Reservation.HotelRoomIds)
                    {
                        __builder2.OpenElement(168, "span");
                        __builder2.AddAttribute(169, "class", "chip chip--hotelroom");
                        __builder2.AddAttribute(170, "b-vebe4uw0tl");
                        // Hotel rooms are stored as ids only, so each chip's display name comes
                        // from GetHotelRoomName.
                        __builder2.AddContent(171, this.GetHotelRoomName(hotelRoomId));
                        __builder2.CloseElement();
                    }
                }
                else
                {
                    __builder2.OpenElement(172, "span");
                    __builder2.AddAttribute(173, "class", "placeholder-text");
                    __builder2.AddAttribute(174, "b-vebe4uw0tl");
                    __builder2.AddContent(175, this.L["Res_SelectRooms"]);
                    __builder2.CloseElement();
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            __builder2.OpenComponent<Controls.TxTextArea>(176);
            __builder2.AddComponentParameter(177, "Class", (object)"span-3");
            __builder2.AddComponentParameter(178, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_NoteReservation"]));
            __builder2.AddComponentParameter(179, "Rows", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
            __builder2.AddComponentParameter(180, "Id", (object)"note");
            __builder2.AddComponentParameter(181, "TextAreaClass", (object)"grow");
            __builder2.AddComponentParameter(182, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Note));
            __builder2.AddComponentParameter(183, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
            {
                this.Reservation.Note = __value;
                return;
            }), this.Reservation.Note))));
            __builder2.CloseComponent();
            if (this.ShowPaymentOption)
            {
                __builder2.OpenElement(184, "section");
                __builder2.AddAttribute(185, "class", "res-section res-payment span-3");
                __builder2.AddAttribute(186, "b-vebe4uw0tl");
                __builder2.OpenElement(187, "div");
                __builder2.AddAttribute(188, "style", "display:flex; flex-direction:column; gap:10px;");
                __builder2.AddAttribute(189, "b-vebe4uw0tl");
                // The payment section has three states. A deposited payment shows a link that
                // opens the payment modal. A requested but unpaid payment shows a checked box and
                // a waiting-for-guest icon. Otherwise there is a plain checkbox to request
                // payment. Null booleans count as false.
                if (this.Reservation.PaymentDeposited.GetValueOrDefault())
                {
                    __builder2.OpenElement(190, "button");
                    __builder2.AddAttribute(191, "type", "button");
                    __builder2.AddAttribute(192, "class", "btn btn-link");
                    __builder2.AddAttribute(193, "title", this.L["Res_PaymentDepositedTooltip"]);
                    __builder2.AddAttribute(194, "style", "color:var(--success-color); padding:0; text-decoration:none; align-self:start;");
                    __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(195, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.OpenPayment)));
                    __builder2.AddAttribute(196, "b-vebe4uw0tl");
                    __builder2.AddMarkupContent(197, "<i class=\"mdi mdi-credit-card-check-outline\" style=\"color:var(--primary)\" b-vebe4uw0tl></i> ");
                    __builder2.AddContent(198, this.L["Res_PaymentDeposited"]);
                    __builder2.CloseElement();
                }
                else
                {
                    if (this.Reservation.PaymentRequired.GetValueOrDefault())
                    {
                        __builder2.OpenElement(199, "div");
                        __builder2.AddAttribute(200, "style", "display:flex; align-items:center; gap:10px;");
                        __builder2.AddAttribute(201, "b-vebe4uw0tl");
                        __builder2.OpenComponent<Controls.TxCheckbox>(202);
                        __builder2.AddComponentParameter(203, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PaymentRequested"]));
                        // The checkbox parameter really is named "Titel" and must match
                        // TxCheckbox's parameter name exactly. Blazor matches parameters by name
                        // at runtime and throws when it cannot find the name.
                        __builder2.AddComponentParameter(204, "Titel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PaymentRequestedTooltip"]));
                        __builder2.AddComponentParameter(205, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(this.Reservation.PaymentRequired));
                        __builder2.AddComponentParameter(206, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool?>((object)this, (Action<bool?>)((bool? __value) =>
                        {
                            this.Reservation.PaymentRequired = __value;
                            return;
                        }), this.Reservation.PaymentRequired))));
                        __builder2.CloseComponent();
                        __builder2.AddMarkupContent(207, "\r\n                                                    ");
                        __builder2.OpenElement(208, "i");
                        __builder2.AddAttribute(209, "class", "mdi mdi-clock-outline");
                        __builder2.AddAttribute(210, "style", "color:var(--warning-color);");
                        __builder2.AddAttribute(211, "title", this.L["Res_WaitingForGuest"]);
                        __builder2.AddAttribute(212, "b-vebe4uw0tl");
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                        // This trailing empty div comes from static markup and gives the requested
                        // state an empty second row in the column.
                        __builder2.AddMarkupContent(213, "\r\n                                                <div style=\"color:var(--text-muted); font-size:12px;\" b-vebe4uw0tl></div>");
                    }
                    else
                    {
                        __builder2.OpenComponent<Controls.TxCheckbox>(214);
                        __builder2.AddComponentParameter(215, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_RequestPayment"]));
                        __builder2.AddComponentParameter(216, "Titel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_RequestPaymentTooltip"]));
                        __builder2.AddComponentParameter(217, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(this.Reservation.PaymentRequired));
                        __builder2.AddComponentParameter(218, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool?>((object)this, (Action<bool?>)((bool? __value) =>
                        {
                            this.Reservation.PaymentRequired = __value;
                            return;
                        }), this.Reservation.PaymentRequired))));
                        __builder2.CloseComponent();
                    }
                }
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(219, "\r\n\r\n                        \r\n                        ");
            __builder2.OpenElement(220, "section");
            __builder2.AddAttribute(221, "id", "tour-res-contact");
            __builder2.AddAttribute(222, "class", "res-section res-contact");
            __builder2.AddAttribute(223, "b-vebe4uw0tl");
            __builder2.OpenElement(224, "div");
            __builder2.AddAttribute(225, "class", "section-header");
            __builder2.AddAttribute(226, "b-vebe4uw0tl");
            __builder2.OpenElement(227, "h2");
            __builder2.AddAttribute(228, "b-vebe4uw0tl");
            __builder2.AddContent(229, this.L["Contact"]);
            __builder2.CloseElement();
            // On the walk-in path the contact header has no remove button. Instead of the contact
            // fields, a contact search and a "new contact" button are shown, and otherwise the
            // contact is edited in place.
            if (!this.CreateWalkin)
            {
                __builder2.OpenElement(230, "button");
                __builder2.AddAttribute(231, "class", "btn btn-danger-icon");
                __builder2.AddAttribute(232, "type", "button");
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(233, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.DeleteContactClicked)));
                __builder2.AddAttribute(234, "title", this.L["Res_RemoveContact"]);
                __builder2.AddAttribute(235, "b-vebe4uw0tl");
                __builder2.AddMarkupContent(236, "<i class=\"mdi-set mdi-account-minus\" b-vebe4uw0tl></i>");
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
            if (this.CreateWalkin)
            {
                __builder2.OpenElement(237, "div");
                __builder2.AddAttribute(238, "class", "contact-search");
                __builder2.AddAttribute(239, "b-vebe4uw0tl");
                __builder2.OpenElement(240, "div");
                __builder2.AddAttribute(241, "class", "form-field");
                __builder2.AddAttribute(242, "b-vebe4uw0tl");
                __builder2.AddMarkupContent(243, "<label b-vebe4uw0tl>&nbsp;</label>\r\n                                        ");
                __builder2.OpenComponent<Controls.TxSearchInput>(244);
                __builder2.AddComponentParameter(245, "Id", (object)"contact-search-anchor");
                __builder2.AddComponentParameter(246, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_SearchContact"]));
                __builder2.AddComponentParameter(247, "ShowIcon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddComponentParameter(248, "ShowSearchButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                __builder2.AddComponentParameter(249, "ShowClearButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddComponentParameter(250, "AutoFocus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // Every keystroke starts a contact search. Each search is awaited separately, so
                // overlapping searches can finish out of order.
                __builder2.AddComponentParameter(251, "OnInputChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, (Func<string, System.Threading.Tasks.Task>)(async (string _) =>
                {
                    await this.SearchContacts();
                    return;
                }))));
                __builder2.AddComponentParameter(252, "OnSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, new System.Func<System.Threading.Tasks.Task>(this.SearchContacts))));
                __builder2.AddComponentParameter(253, "OnCleared", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)this.ResetContactSearch)));
                __builder2.AddComponentParameter(254, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.contactSearchText));
                __builder2.AddComponentParameter(255, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                {
                    this.contactSearchText = __value;
                    return;
                }), this.contactSearchText))));
                __builder2.CloseComponent();
                // The popup shows only while there are results. Closing it replaces the list with
                // an empty one, and a null list also keeps it hidden.
                if (this.searchResults?.Count > 0)
                {
                    __builder2.OpenComponent<Controls.TxSearchPopup>(256);
                    __builder2.AddComponentParameter(257, "AnchorId", (object)"contact-search-anchor");
                    __builder2.AddComponentParameter(258, "OnClose", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
                    {
                        this.searchResults = new List<ResContact>();
                        return;
                    }))));
                    // The results content is passed as a RenderFragment through AddAttribute. It
                    // renders with its own builder (__builder3) and sequence numbers, inside
                    // TxSearchPopup.
                    __builder2.AddAttribute(259, "ResultsContent", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder3) =>
                {
                    __builder3.OpenElement(260, "table");
                    __builder3.AddAttribute(261, "style", "grid-template-columns:minmax(200px, 1fr) minmax(200px, 1fr)");
                    __builder3.AddAttribute(262, "b-vebe4uw0tl");
                    foreach (ResContact contact in this.searchResults)
                    {
                        __builder3.OpenElement(263, "tr");
                        __builder3.AddAttribute(264, "class", "tx-search-item");
                        // The lambda captures the loop variable. Because a C# foreach variable is
                        // new for each iteration, each row selects its own contact.
                        __builder3.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(265, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Action)(() =>
                        {
                            this.SelectContact(contact);
                            return;
                        })));
                        __builder3.AddAttribute(266, "b-vebe4uw0tl");
                        __builder3.OpenElement(267, "td");
                        __builder3.AddAttribute(268, "style", "width:200px;");
                        __builder3.AddAttribute(269, "b-vebe4uw0tl");
                        __builder3.OpenElement(270, "b");
                        __builder3.AddAttribute(271, "b-vebe4uw0tl");
                        __builder3.AddContent(272, contact.LastName);
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(273, "<br b-vebe4uw0tl>");
                        __builder3.AddContent(274, contact.FirstName);
                        __builder3.CloseElement();
                        __builder3.AddMarkupContent(275, "\r\n                                                                ");
                        __builder3.OpenElement(276, "td");
                        __builder3.AddAttribute(277, "style", "width:250px;");
                        __builder3.AddAttribute(278, "b-vebe4uw0tl");
                        // The mobile number is shown as "area code / number" only when the
                        // national number is present. The email is added after it on its own line.
                        if (!string.IsNullOrEmpty(contact.MobileNationalNumber))
                        {
                            __builder3.AddContent(279, contact.MobileAreaCode);
                            __builder3.AddMarkupContent(280, "<span b-vebe4uw0tl>/</span>");
                            __builder3.AddContent(281, contact.MobileNationalNumber);
                            __builder3.AddMarkupContent(282, "<br b-vebe4uw0tl>");
                        }
                        if (!string.IsNullOrEmpty(contact.Email))
                            __builder3.AddContent(283, contact.Email);
                        __builder3.CloseElement();
                        __builder3.CloseElement();
                    }
                    __builder3.CloseElement();
                }));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
                __builder2.AddMarkupContent(284, "\r\n\r\n                                    ");
                __builder2.OpenElement(285, "button");
                __builder2.AddAttribute(286, "type", "button");
                __builder2.AddAttribute(287, "class", "btn btn-primary");
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(288, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Action(this.ShowContactForm)));
                __builder2.AddAttribute(289, "title", this.L["Res_CreateNewContact"]);
                __builder2.AddAttribute(290, "b-vebe4uw0tl");
                __builder2.AddMarkupContent(291, "<i class=\"mdi-set mdi-account-plus\" b-vebe4uw0tl></i>\r\n                                        ");
                __builder2.AddContent(292, this.L["New"]);
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            else
            {
                __builder2.OpenElement(293, "div");
                __builder2.AddAttribute(294, "class", "res-fields");
                __builder2.AddAttribute(295, "b-vebe4uw0tl");
                if (this.ShowSalutation)
                {
                    __builder2.OpenComponent<Controls.TxSelect<string>>(296);
                    __builder2.AddComponentParameter(297, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Salutation"]));
                    // Whether the salutation, mobile and email labels are marked as required is
                    // decided by AppUtils.RequiredLabel, from a field key, the party size (0 when
                    // unknown) and the current value.
                    __builder2.AddComponentParameter(298, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.AppUtils.RequiredLabel("salutation", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.Salutation)));
                    __builder2.AddComponentParameter(299, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.SalutationSelectOptions));
                    __builder2.AddComponentParameter(300, "ShowEmptyOption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    __builder2.AddComponentParameter(301, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.Salutation));
                    __builder2.AddComponentParameter(302, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                    {
                        this.Reservation.Contact.Salutation = __value;
                        return;
                    }), this.Reservation.Contact.Salutation))));
                    __builder2.CloseComponent();
                    // The two empty divs after the salutation fill the rest of its grid row, so
                    // the company or name fields start on a new row.
                    __builder2.AddMarkupContent(303, "<div b-vebe4uw0tl></div>\r\n                                        <div b-vebe4uw0tl></div>");
                }
                if (this.ShowCompany)
                {
                    __builder2.OpenComponent<Controls.TxInput<string>>(304);
                    __builder2.AddComponentParameter(305, "Class", (object)"span-3");
                    __builder2.AddComponentParameter(306, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Company"]));
                    __builder2.AddComponentParameter(307, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.CompanyName));
                    __builder2.AddComponentParameter(308, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                    {
                        this.Reservation.Contact.CompanyName = __value;
                        return;
                    }), this.Reservation.Contact.CompanyName))));
                    __builder2.CloseComponent();
                }
                __builder2.OpenComponent<Controls.TxInput<string>>(309);
                __builder2.AddComponentParameter(310, "Class", (object)"span-3");
                __builder2.AddComponentParameter(311, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["FirstName"]));
                __builder2.AddComponentParameter(312, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.FirstName));
                __builder2.AddComponentParameter(313, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                {
                    this.Reservation.Contact.FirstName = __value;
                    return;
                }), this.Reservation.Contact.FirstName))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(314, "\r\n                                    ");
                __builder2.OpenComponent<Controls.TxInput<string>>(315);
                __builder2.AddComponentParameter(316, "Class", (object)"span-3");
                __builder2.AddComponentParameter(317, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["LastName"]));
                // The last name is the one contact field that is always marked as required here,
                // while it is null or whitespace.
                __builder2.AddComponentParameter(318, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(string.IsNullOrWhiteSpace(this.Reservation.Contact.LastName) ? "required-label" : ""));
                __builder2.AddComponentParameter(319, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.LastName));
                __builder2.AddComponentParameter(320, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                {
                    this.Reservation.Contact.LastName = __value;
                    return;
                }), this.Reservation.Contact.LastName))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(321, "\r\n\r\n                                    \r\n                                    ");
                __builder2.OpenComponent<Controls.TxSelect<string>>(322);
                __builder2.AddComponentParameter(323, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["AreaCode"]));
                // When IsEmailOrMobileRequired is true, area code, mobile and email are all
                // flagged as required regardless of the per-field rule, because either contact
                // channel can satisfy it.
                __builder2.AddComponentParameter(324, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsEmailOrMobileRequired ? "required-label" : this.AppUtils.RequiredLabel("mobile_number", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.MobileAreaCode)));
                __builder2.AddComponentParameter(325, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.MobileAreaCodeSelectOptions));
                __builder2.AddComponentParameter(326, "ShowEmptyOption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                __builder2.AddComponentParameter(327, "EmptyLabel", (object)"");
                __builder2.AddComponentParameter(328, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.MobileAreaCode));
                __builder2.AddComponentParameter(329, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                {
                    this.Reservation.Contact.MobileAreaCode = __value;
                    return;
                }), this.Reservation.Contact.MobileAreaCode))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(330, "\r\n                                    ");
                __builder2.OpenComponent<Controls.TxInput<string>>(331);
                __builder2.AddComponentParameter(332, "Class", (object)"span-2");
                __builder2.AddComponentParameter(333, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Mobile"]));
                // The tel: link joins the area code and national number and strips spaces. For
                // example, area code "+49" and number "170 123" give "tel:+49170123".
                __builder2.AddComponentParameter(334, "LabelHref", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(this.Reservation?.Contact?.MobileNationalNumber) ? ("tel:" + this.Reservation.Contact.MobileAreaCode + this.Reservation.Contact.MobileNationalNumber).Replace(" ", "") : null));
                __builder2.AddComponentParameter(335, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsEmailOrMobileRequired ? "required-label" : this.AppUtils.RequiredLabel("mobile_number", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.MobileNationalNumber)));
                __builder2.AddComponentParameter(336, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.MobileNationalNumber));
                __builder2.AddComponentParameter(337, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                {
                    this.Reservation.Contact.MobileNationalNumber = __value;
                    return;
                }), this.Reservation.Contact.MobileNationalNumber))));
                __builder2.CloseComponent();
                __builder2.AddMarkupContent(338, "\r\n\r\n                                    \r\n                                    ");
                __builder2.OpenComponent<Controls.TxInput<string>>(339);
                __builder2.AddComponentParameter(340, "Class", (object)"span-3");
                __builder2.AddComponentParameter(341, "Label", (object)"Email");
                __builder2.AddComponentParameter(342, "LabelHref", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(this.Reservation?.Contact?.Email) ? "mailto:" + this.Reservation.Contact.Email : null));
                __builder2.AddComponentParameter(343, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsEmailOrMobileRequired ? "required-label" : this.AppUtils.RequiredLabel("email", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.Email)));
                __builder2.AddComponentParameter(344, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.Email));
                __builder2.AddComponentParameter(345, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                {
                    this.Reservation.Contact.Email = __value;
                    return;
                }), this.Reservation.Contact.Email))));
                __builder2.CloseComponent();
                if (this.ShowBirthday)
                {
                    __builder2.OpenComponent<Controls.TxDateInput>(346);
                    __builder2.AddComponentParameter(347, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Birthday"]));
                    __builder2.AddComponentParameter(348, "Class", (object)"span-3");
                    // The birthday is kept as a string. It is parsed for display with
                    // ParseBirthday and written back through AppUtils.FormatTxDate, and the picker
                    // limits the date to between 1920-01-01 and today.
                    __builder2.AddComponentParameter(349, "SelectedDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(this.ParseBirthday(this.Reservation.Contact.Birthday)));
                    __builder2.AddComponentParameter(350, "MinDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(new DateTime?(new DateTime(1920, 1, 1))));
                    __builder2.AddComponentParameter(351, "MaxDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(new DateTime?(DateTime.Today)));
                    __builder2.AddComponentParameter(352, "OnDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, (Action<DateTime>)((DateTime date) =>
                    {
                        this.Reservation.Contact.Birthday = this.AppUtils.FormatTxDate(date);
                        return;
                    }))));
                    __builder2.CloseComponent();
                }
                // The contact note field appears only when the contact as first loaded
                // (OriginalContact) had a note. Clearing the note while editing does not hide the
                // field in the middle of editing.
                if (!string.IsNullOrWhiteSpace(this.OriginalContact.Note))
                {
                    __builder2.OpenComponent<Controls.TxTextArea>(353);
                    __builder2.AddComponentParameter(354, "Class", (object)"span-3");
                    __builder2.AddComponentParameter(355, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_NoteContact"]));
                    __builder2.AddComponentParameter(356, "Rows", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
                    __builder2.AddComponentParameter(357, "Id", (object)"note-contact");
                    __builder2.AddComponentParameter(358, "TextAreaClass", (object)"grow");
                    __builder2.AddComponentParameter(359, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.Note));
                    __builder2.AddComponentParameter(360, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string __value) =>
                    {
                        this.Reservation.Contact.Note = __value;
                        return;
                    }), this.Reservation.Contact.Note))));
                    __builder2.CloseComponent();
                }
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
            __builder2.AddMarkupContent(361, "\r\n\r\n                        \r\n\r\n                        ");
            __builder2.OpenElement(362, "section");
            __builder2.AddAttribute(363, "id", "tour-res-flags");
            __builder2.AddAttribute(364, "class", "res-section res-flags");
            __builder2.AddAttribute(365, "b-vebe4uw0tl");
            __builder2.AddMarkupContent(366, "<h2 b-vebe4uw0tl>Flags</h2>\r\n                            ");
            __builder2.OpenElement(367, "div");
            __builder2.AddAttribute(368, "class", "flags-container");
            __builder2.AddAttribute(369, "b-vebe4uw0tl");
            __builder2.OpenElement(370, "div");
            // Request is a fixed flag stored as a nullable bool on the reservation. It is not part
            // of the flags list, and clicking it toggles it, with null treated as false.
            __builder2.AddAttribute(371, "class", "flag-chip " + (this.Reservation.IsRequest.GetValueOrDefault() ? "selected" : ""));
            __builder2.AddAttribute(372, "style", "--flag-color:#dc3545");
            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(373, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Action)(() =>
            {
                this.Reservation.IsRequest = new bool?(!this.Reservation.IsRequest.GetValueOrDefault());
                return;
            })));
            __builder2.AddAttribute(374, "title", this.L["Res_RequestTooltip"]);
            __builder2.AddAttribute(375, "b-vebe4uw0tl");
            __builder2.OpenElement(376, "span");
            __builder2.AddAttribute(377, "class", "flag-text");
            __builder2.AddAttribute(378, "b-vebe4uw0tl");
            __builder2.AddContent(379, this.L["Request"]);
            __builder2.CloseElement();
            __builder2.CloseElement();
            foreach (ResFlag flag in this.flags)
            {
                // A flag counts as selected when an entry in Reservation.Flags has an equal
                // nullable Id. Both ids null counts as a match, while null against 0 does not.
                bool isSelected = this.Reservation.Flags.Any<ResFlag>((Func<ResFlag, bool>)(f =>
                {
                    int? id1 = f.Id;
                    int? id2 = flag.Id;
                    if (id1.GetValueOrDefault() == id2.GetValueOrDefault())
                        return id1.HasValue == id2.HasValue;
                    return false;
                }));
                __builder2.OpenElement(380, "div");
                __builder2.AddAttribute(381, "class", "flag-chip " + (isSelected ? "selected" : ""));
                __builder2.AddAttribute(382, "style", "--flag-color:" + flag.Color);
                __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(383, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Action)(() =>
                {
                    // The closure captures this iteration's flag, so each chip toggles its own
                    // flag.
                    this.ToggleFlag(flag);
                    return;
                })));
                __builder2.AddAttribute(384, "title", flag.Label);
                __builder2.AddAttribute(385, "b-vebe4uw0tl");
                __builder2.OpenElement(386, "span");
                __builder2.AddAttribute(387, "class", "flag-text");
                __builder2.AddAttribute(388, "b-vebe4uw0tl");
                __builder2.AddContent(389, flag.Label);
                __builder2.CloseElement();
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
            __builder2.CloseElement();
            if (this.ShowFunctionOption)
            {
                __builder2.OpenElement(390, "div");
                __builder2.AddAttribute(391, "id", "function-sheet-section");
                __builder2.AddAttribute(392, "style", "grid-column: 1 / -1;");
                __builder2.AddAttribute(393, "b-vebe4uw0tl");
                __builder2.OpenComponent<Controls.FunctionSheetEditor>(394);
                // The function sheet editor receives the same Reservation instance and edits it
                // directly. The reference capture fills functionSheetEditor only while
                // ShowFunctionOption renders this block, and otherwise leaves it unset or stale.
                __builder2.AddComponentParameter(395, "Reservation", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ResReservation>(this.Reservation));
                __builder2.AddComponentParameter(396, "AvailableTimes", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<string>>(this.availableTimes));
                __builder2.AddComponentParameter(397, "BlockEditorModal", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FunctionBlockEditorModal>(this.functionBlockEditorModal));
                __builder2.AddComponentReferenceCapture(398, (Action<object>)(__value => this.functionSheetEditor = (Controls.FunctionSheetEditor)__value));
                __builder2.CloseComponent();
                __builder2.CloseElement();
            }
            __builder2.CloseElement();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(399, "\r\n\r\n                \r\n                ");
            __builder2.OpenElement(400, "div");
            __builder2.AddAttribute(401, "class", "tab-content-panel " + (this.IsActive("contact") ? "active" : (string)null));
            __builder2.AddAttribute(402, "id", "tab-contact");
            __builder2.AddAttribute(403, "b-vebe4uw0tl");
            __builder2.OpenComponent<ContactFields>(404);
            __builder2.AddComponentParameter(405, "Contact", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ResContact>(this.Reservation?.Contact));
            // An empty or whitespace ContactId is passed on as null, and stats are shown only when
            // a contact id exists.
            __builder2.AddComponentParameter(406, "ContactId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(this.Reservation?.ContactId) ? this.Reservation.ContactId : null));
            __builder2.AddComponentParameter(407, "ShowStats", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!string.IsNullOrWhiteSpace(this.Reservation?.ContactId)));
            __builder2.CloseComponent();
            __builder2.CloseElement();
            __builder2.AddMarkupContent(408, "\r\n\r\n\r\n                \r\n\r\n                ");
            __builder2.OpenElement(409, "div");
            __builder2.AddAttribute(410, "class", "tab-content-panel " + (this.IsActive("series") ? "active" : (string)null));
            __builder2.AddAttribute(411, "id", "tab-series");
            __builder2.AddAttribute(412, "b-vebe4uw0tl");
            // The series and log tabs wait for isLoading to clear. The series tab shows a spinner
            // meanwhile, while the log tab stays empty.
            if (this.isLoading)
                __builder2.AddMarkupContent(413, "<div class=\"spinner\" b-vebe4uw0tl></div>");
            else
            {
                __builder2.OpenComponent<SeriesDateSelector>(414);
                __builder2.AddComponentParameter(415, "StartDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime>(this.seriesStartDate));
                __builder2.AddComponentParameter(416, "StartDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, new System.Func<DateTime, System.Threading.Tasks.Task>(this.OnSeriesStartDateChanged))));
                __builder2.AddComponentParameter(417, "EndDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(this.seriesEndDate));
                __builder2.AddComponentParameter(418, "EndDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, new System.Func<DateTime, System.Threading.Tasks.Task>(this.OnSeriesEndDateChanged))));
                // The selected series days are passed as the HashSet itself, and changes come back
                // through OnSeriesDatesChanged rather than a plain assignment.
                __builder2.AddComponentParameter(419, "SelectedDays", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<HashSet<DateTime>>(this.seriesDates));
                __builder2.AddComponentParameter(420, "SelectedDaysChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<HashSet<DateTime>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<HashSet<DateTime>>((object)this, new System.Func<HashSet<DateTime>, System.Threading.Tasks.Task>(this.OnSeriesDatesChanged))));
                __builder2.CloseComponent();
            }
            __builder2.CloseElement();
            __builder2.AddMarkupContent(421, "\r\n\r\n                \r\n                ");
            __builder2.OpenElement(422, "div");
            __builder2.AddAttribute(423, "class", "tab-content-panel " + (this.IsActive("log") ? "active" : (string)null));
            __builder2.AddAttribute(424, "id", "tab-log");
            __builder2.AddAttribute(425, "b-vebe4uw0tl");
            if (!this.isLoading)
            {
                // A null log and an empty log both show the "no entries" message.
                bool hasLogEntries = this.ReservationLog != null && this.ReservationLog.Any<ResLogMessage>();
                if (!hasLogEntries)
                {
                    __builder2.OpenElement(426, "div");
                    __builder2.AddAttribute(427, "class", "muted");
                    __builder2.AddAttribute(428, "b-vebe4uw0tl");
                    __builder2.AddContent(429, this.L["Res_NoLogEntries"]);
                    __builder2.CloseElement();
                }
                else
                {
                    __builder2.OpenElement(430, "table");
                    __builder2.AddAttribute(431, "b-vebe4uw0tl");
                    __builder2.OpenElement(432, "thead");
                    __builder2.AddAttribute(433, "b-vebe4uw0tl");
                    __builder2.OpenElement(434, "tr");
                    __builder2.AddAttribute(435, "b-vebe4uw0tl");
                    __builder2.OpenElement(436, "th");
                    __builder2.AddAttribute(437, "style", "width:160px;");
                    __builder2.AddAttribute(438, "b-vebe4uw0tl");
                    __builder2.AddContent(439, this.L["Time"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(440, "\r\n                                    ");
                    __builder2.OpenElement(441, "th");
                    __builder2.AddAttribute(442, "class", "hide-mobile");
                    __builder2.AddAttribute(443, "style", "width:160px;");
                    __builder2.AddAttribute(444, "b-vebe4uw0tl");
                    __builder2.AddContent(445, this.L["User"]);
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(446, "\r\n                                    ");
                    __builder2.AddMarkupContent(447, "<th b-vebe4uw0tl>Log</th>\r\n                                    ");
                    __builder2.AddMarkupContent(448, "<th style=\"width:60px;\" b-vebe4uw0tl>SMS</th>\r\n                                    ");
                    __builder2.OpenElement(449, "th");
                    __builder2.AddAttribute(450, "style", "width:60px;");
                    __builder2.AddAttribute(451, "b-vebe4uw0tl");
                    __builder2.AddContent(452, this.L["Email"]);
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                    __builder2.AddMarkupContent(453, "\r\n                            ");
                    __builder2.OpenElement(454, "tbody");
                    __builder2.AddAttribute(455, "b-vebe4uw0tl");
                    foreach (ResLogMessage log in this.ReservationLog)
                    {
                        // SMS and email are read into locals so that each row's button lambda
                        // opens that row's message. A missing message leaves its cell empty.
                        ResSmsMessage sms = log.SmsMessage;
                        ResEmailMessage mail = log.EmailMessage;
                        __builder2.OpenElement(456, "tr");
                        __builder2.AddAttribute(457, "b-vebe4uw0tl");
                        __builder2.OpenElement(458, "td");
                        __builder2.AddAttribute(459, "b-vebe4uw0tl");
                        __builder2.AddContent(460, log.LogDatetime);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(461, "\r\n                                        ");
                        __builder2.OpenElement(462, "td");
                        __builder2.AddAttribute(463, "class", "hide-mobile");
                        __builder2.AddAttribute(464, "b-vebe4uw0tl");
                        __builder2.AddContent(465, log.UserName);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(466, "\r\n                                        ");
                        __builder2.OpenElement(467, "td");
                        __builder2.AddAttribute(468, "style", "white-space:pre-wrap");
                        __builder2.AddAttribute(469, "b-vebe4uw0tl");
                        __builder2.AddContent(470, log.LogMessage);
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(471, "\r\n                                        ");
                        __builder2.OpenElement(472, "td");
                        __builder2.AddAttribute(473, "b-vebe4uw0tl");
                        if (sms != null)
                        {
                            __builder2.OpenElement(474, "button");
                            __builder2.AddAttribute(475, "type", "button");
                            __builder2.AddAttribute(476, "class", "icon-btn");
                            // When the delivery status is null, the tooltip uses the localized
                            // "unknown" text.
                            __builder2.AddAttribute(477, "title", "SMS • " + (sms.DeliverStatus ?? this.L["Unknown"]));
                            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(478, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Func<System.Threading.Tasks.Task>)(() => this.ShowSmsMessage(sms))));
                            __builder2.AddAttribute(479, "b-vebe4uw0tl");
                            __builder2.OpenComponent<TxMessageStatus>(480);
                            __builder2.AddComponentParameter(481, "Class", (object)"inline");
                            __builder2.AddComponentParameter(482, "Status", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(sms.DeliverStatus));
                            __builder2.AddComponentParameter(483, "ErrorMessage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(sms.ErrorMessage));
                            __builder2.AddComponentParameter(484, "ShowLabel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                        }
                        __builder2.CloseElement();
                        __builder2.AddMarkupContent(485, "\r\n                                        ");
                        __builder2.OpenElement(486, "td");
                        __builder2.AddAttribute(487, "b-vebe4uw0tl");
                        if (mail != null)
                        {
                            __builder2.OpenElement(488, "button");
                            __builder2.AddAttribute(489, "type", "button");
                            __builder2.AddAttribute(490, "class", "icon-btn");
                            __builder2.AddAttribute(491, "title", "E-Mail • " + (mail.DeliverStatus ?? this.L["Unknown"]));
                            __builder2.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(492, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Func<System.Threading.Tasks.Task>)(() => this.ShowEmailMessage(mail))));
                            __builder2.AddAttribute(493, "b-vebe4uw0tl");
                            __builder2.OpenComponent<TxMessageStatus>(494);
                            __builder2.AddComponentParameter(495, "Class", (object)"inline");
                            __builder2.AddComponentParameter(496, "Status", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(mail.DeliverStatus));
                            __builder2.AddComponentParameter(497, "ErrorMessage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(mail.ErrorMessage));
                            __builder2.AddComponentParameter(498, "ShowLabel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                            __builder2.CloseComponent();
                            __builder2.CloseElement();
                        }
                        __builder2.CloseElement();
                        __builder2.CloseElement();
                    }
                    __builder2.CloseElement();
                    __builder2.CloseElement();
                }
            }
            __builder2.CloseElement();
            __builder2.CloseElement();
            // This hidden submit button lets Enter in a field submit the form through the onsubmit
            // handler above. The tabindex and aria-hidden settings keep it out of keyboard and
            // screen-reader navigation.
            __builder2.AddMarkupContent(499, "\r\n\r\n            <button type=\"submit\" style=\"display:none\" tabindex=\"-1\" aria-hidden=\"true\" b-vebe4uw0tl></button>");
            __builder2.CloseElement();
        }
    }
}

namespace __Blazor.ValreFen.Components.Modals.EditReservationModal
{
    internal static class TypeInference
    {
        /// <summary>
        /// Places a TxInput whose value type comes from the value passed in.
        /// </summary>
        public static void CreateTxInput_0<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, TValue __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg2)
        {
            __builder.OpenComponent<global::ValreFen.Components.Controls.TxInput<TValue>>(seq);
            __builder.AddComponentParameter(__seq0, "Label", __arg0);
            __builder.AddComponentParameter(__seq1, "Value", __arg1);
            __builder.AddComponentParameter(__seq2, "ValueChanged", __arg2);
            __builder.CloseComponent();
        }
    }
}
