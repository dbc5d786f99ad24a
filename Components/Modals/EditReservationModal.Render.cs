/*
 * Builds the render tree for the reservation editor dialog and the helper dialogs it opens, with
 * warning CS8618 about non-nullable members left uninitialized switched off for the file.
 * BuildRenderTree opens a large ModalBase<ResReservation> whose header holds the title and a help
 * button, whose body is BuildReservationForm and whose footer is RenderFooter. It then places the
 * selection, payment, message and help dialogs beside it and keeps each instance in a field
 * through reference capture. BuildReservationForm lays out one form with four tab panels (main,
 * contact, series, log); all four are built on every pass, and IsActive only decides which one
 * gets the active class. Many fields read straight from Reservation or Reservation.Contact and
 * write the new value back through a ValueChanged lambda, so edits change the shared Reservation
 * object in place, and each callback is created with this as receiver so the component re-renders
 * after it runs.
 */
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
        /// buttons (RenderFooter) as footer, then the dialogs the editor opens.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // The main dialog is a ModalBase typed on ResReservation with the large size class;
            // sequence numbers 0 to 14 belong to this component, and the sibling dialogs below
            // continue from 582 so no two frames at this level share a number.
            builder.OpenComponent<ModalBase<ResReservation>>(0);
            builder.AddComponentParameter(1, "Class", "modal--lg");
            builder.AddComponentParameter(2, "id", "edit-reservation");
            // OnBeforeCancel is handed over as a Func<Task<bool>> delegate, so the dialog can
            // await the component's own check before it goes ahead with a cancel; what it does
            // with a false result is decided inside ModalBase.
            builder.AddComponentParameter(3, "OnBeforeCancel", (Func<Task<bool>>)OnBeforeCancel);
            // The header fragment is a lambda with its own builder, so its sequence numbers (5 to
            // 11) are counted apart from those of the outer tree.
            builder.AddComponentParameter(4, "Header", (RenderFragment)(header =>
            {
                // Reservation?.Id > 0 is a lifted comparison: a null Reservation or a null Id
                // gives false, as does Id 0, and the title reads as a new reservation; an Id of 12
                // gives true and the plain reservation title.
                header.AddContent(5, Reservation?.Id > 0 ? L["Reservation"] : L["Res_NewReservation"]);
                header.OpenElement(6, "button");
                header.AddAttribute(7, "type", "button");
                header.AddAttribute(8, "class", "header-button help-button");
                header.AddAttribute(9, "title", L["Help"]);
                // The help button is a type="button" element, so a click never submits the form;
                // the callback is bound to this, so the component re-renders once OpenHelpModal
                // finishes and can show its loading state.
                header.AddAttribute(10, "onclick", EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, OpenHelpModal));
                header.AddMarkupContent(11, "<i class=\"mdi mdi-help-circle-outline\"></i>");
                header.CloseElement();
            }));
            // Body and Footer are method groups cast to RenderFragment, so BuildReservationForm
            // and RenderFooter run again each time the dialog renders its content and always read
            // the current field values.
            builder.AddComponentParameter(12, "Body", (RenderFragment)BuildReservationForm);
            builder.AddComponentParameter(13, "Footer", (RenderFragment)RenderFooter);
            // Reference capture stores the dialog instance in MBase once it exists, so other
            // members of the component can reach the dialog through that field.
            builder.AddComponentReferenceCapture(14, value => MBase = (ModalBase<ResReservation>)value);
            builder.CloseComponent();

            // The dialogs from here on sit beside the main dialog rather than inside it, so they
            // are not part of its body or footer; most get no parameters at all and are reached
            // only through the instance kept by the matching reference capture.
            builder.OpenComponent<ConfirmReservationModal>(582);
            builder.AddComponentReferenceCapture(583, value => confirmReservationModal = (ConfirmReservationModal)value);
            builder.CloseComponent();
            builder.OpenComponent<TableSelectionModal>(584);
            builder.AddComponentReferenceCapture(585, value => tableSelectionModal = (TableSelectionModal)value);
            builder.CloseComponent();
            builder.OpenComponent<HotelRoomSelectionModal>(586);
            builder.AddComponentReferenceCapture(587, value => hotelRoomSelectionModal = (HotelRoomSelectionModal)value);
            builder.CloseComponent();
            // The function block editor is the one side dialog that receives parameters; each
            // render passes the current available times, reservation start and end time and
            // contact email, and the ?. operators turn a missing Reservation or Contact into null
            // values.
            builder.OpenComponent<FunctionBlockEditorModal>(588);
            builder.AddComponentParameter(589, "AvailableTimes", availableTimes);
            builder.AddComponentParameter(590, "StartTime", Reservation?.StartTime);
            builder.AddComponentParameter(591, "EndTime", Reservation?.EndTime);
            builder.AddComponentParameter(592, "ContactEmail", Reservation?.Contact?.Email);
            // The four callbacks route delete, print, email and add-block actions from the editor
            // back to handlers of this component, each bound to this so the component re-renders
            // when a handler finishes.
            builder.AddComponentParameter(593, "OnDelete", EventCallback.Factory.Create<ResFunctionBlock>(this, HandleFunctionBlockDelete));
            builder.AddComponentParameter(594, "OnPrint", EventCallback.Factory.Create(this, HandlePrintFunctionSheet));
            builder.AddComponentParameter(595, "OnSendEmail", EventCallback.Factory.Create(this, HandleSendFunctionSheetEmail));
            builder.AddComponentParameter(596, "OnAddBlockType", EventCallback.Factory.Create<string>(this, HandleAddBlockType));
            builder.AddComponentReferenceCapture(597, value => functionBlockEditorModal = (FunctionBlockEditorModal)value);
            builder.CloseComponent();
            builder.OpenComponent<PaymentModal>(598);
            builder.AddComponentReferenceCapture(599, value => paymentModal = (PaymentModal)value);
            builder.CloseComponent();
            builder.OpenComponent<ViewSmsMessageModal>(600);
            builder.AddComponentReferenceCapture(601, value => smsModal = (ViewSmsMessageModal)value);
            builder.CloseComponent();
            builder.OpenComponent<ViewEmailMessageModal>(602);
            builder.AddComponentReferenceCapture(603, value => emailModal = (ViewEmailMessageModal)value);
            builder.CloseComponent();

            // The help dialog is a medium ModalBase<bool>; its body shows a spinner while
            // isLoadingHelpContent is true, the help text once helpContent is non-empty, and
            // nothing in any other case.
            builder.OpenComponent<ModalBase<bool>>(604);
            builder.AddComponentParameter(605, "Class", "modal--md");
            builder.AddComponentParameter(606, "Header", (RenderFragment)(header => header.AddContent(607, L["Help"])));
            builder.AddComponentParameter(608, "Body", (RenderFragment)(body =>
            {
                if (isLoadingHelpContent)
                    body.AddMarkupContent(609, "<div class=\"spinner\"></div>");
                else if (!string.IsNullOrEmpty(helpContent))
                {
                    body.OpenElement(610, "div");
                    body.AddAttribute(611, "class", "article-text");
                    // Casting helpContent to MarkupString makes the renderer insert it as HTML
                    // markup instead of escaped text, so tags inside it become real elements.
                    body.AddContent(612, (MarkupString)helpContent);
                    body.CloseElement();
                }
            }));
            // The help dialog instance is kept in helpModal, which gives other members of the
            // component a way to reach it.
            builder.AddComponentReferenceCapture(613, value => helpModal = (ModalBase<bool>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds the dialog body: one form holding four stacked tab panels. The sections of the
        /// main panel come one after another in a single res-grid container, and the other three
        /// panels follow. Elements are opened and closed in strict pairs, so any edit must keep
        /// every OpenElement matched by a CloseElement at the same depth, or later frames end up
        /// nested in the wrong parent.
        /// </summary>
        private void BuildReservationForm(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(31, "form");
            builder.AddAttribute(32, "id", "reservation-form");
            builder.AddAttribute(33, "class", "reservation-form");
            // Submitting the form runs OnFormSubmit; it is the only handler attached to the form
            // element itself.
            builder.AddAttribute<EventArgs>(34, "onsubmit", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(OnFormSubmit)));
            // Prevent-default on submit stops the browser from carrying out a real form post and
            // reloading the page, so saving goes only through OnFormSubmit.
            Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventPreventDefaultAttribute(builder, 35, "onsubmit", true);
            // The b-vebe4uw0tl attribute is added to every element this component writes,
            // including those inside markup strings, so the component's scoped CSS rules match
            // them; elements rendered inside child components do not receive it.
            builder.AddAttribute(36, "b-vebe4uw0tl");
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "tab-content tab-content--stack");
            builder.AddAttribute(39, "b-vebe4uw0tl");
            builder.OpenElement(40, "div");
            // IsActive picks the panel; when it returns false the class is "tab-content-panel " +
            // null, and concatenating null adds nothing, so only the active panel carries the
            // extra class while the others stay in the DOM.
            builder.AddAttribute(41, "class", "tab-content-panel " + (this.IsActive("main") ? "active" : (string)null));
            builder.AddAttribute(42, "id", "tab-main");
            builder.AddAttribute(43, "b-vebe4uw0tl");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "res-grid");
            builder.AddAttribute(46, "b-vebe4uw0tl");
            // The first section of the main panel holds the date, time, guest, table, room, note
            // and payment fields.
            builder.OpenElement(47, "section");
            builder.AddAttribute(48, "id", "tour-res-reservation");
            builder.AddAttribute(49, "class", "res-section res-reservation");
            builder.AddAttribute(50, "b-vebe4uw0tl");
            builder.OpenElement(51, "h2");
            builder.AddAttribute(52, "b-vebe4uw0tl");
            builder.AddContent(53, this.L["Reservation"]);
            builder.CloseElement();
            builder.AddMarkupContent(54, "\r\n\r\n                            ");
            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "res-fields");
            builder.AddAttribute(57, "b-vebe4uw0tl");
            // The date picker shows ParsedDate widened to DateTime?, and a picked date goes
            // through HandleDateChanged rather than straight into a field.
            builder.OpenComponent<Controls.TxDateInput>(58);
            builder.AddComponentParameter(59, "Class", (object)"span-2");
            builder.AddComponentParameter(60, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Date"]));
            builder.AddComponentParameter(61, "SelectedDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>((DateTime?)this.ParsedDate));
            builder.AddComponentParameter(62, "OnDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, new System.Func<DateTime, System.Threading.Tasks.Task>(this.HandleDateChanged))));
            builder.CloseComponent();
            builder.AddMarkupContent(63, "\r\n                                ");
            // The day stepper is disabled on its minus side whenever IsMinusDateDisabled is true,
            // which blocks stepping back through this control.
            builder.OpenComponent<Controls.TxPlusMinus>(64);
            builder.AddComponentParameter(65, "MinusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_MinusDay"]));
            builder.AddComponentParameter(66, "PlusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PlusDay"]));
            builder.AddComponentParameter(67, "DisabledMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsMinusDateDisabled));
            builder.AddComponentParameter(68, "OnMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                // Both day buttons set ParsedDate directly, one day back or forward, and do not go
                // through HandleDateChanged.
                this.ParsedDate = this.ParsedDate.AddDays(-1.0);
                return;
            }))));
            builder.AddComponentParameter(69, "OnPlus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                this.ParsedDate = this.ParsedDate.AddDays(1.0);
                return;
            }))));
            builder.CloseComponent();
            builder.AddMarkupContent(70, "\r\n\r\n                                \r\n                                ");
            // The start time select lists StartTimeOptions and hands a picked value to
            // OnStartTimeChanged; Reservation is dereferenced without ?. here, so the body must
            // not render while Reservation is null.
            builder.OpenComponent<Controls.TxSelect<string>>(71);
            builder.AddComponentParameter(72, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Start"]));
            builder.AddComponentParameter(73, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.StartTimeOptions));
            builder.AddComponentParameter(74, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.StartTime));
            builder.AddComponentParameter(75, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, new System.Func<string, System.Threading.Tasks.Task>(this.OnStartTimeChanged))));
            builder.CloseComponent();
            builder.AddMarkupContent(76, "\r\n                                ");
            // The end time select follows the same pattern with EndTimeOptions and
            // OnEndTimeChanged.
            builder.OpenComponent<Controls.TxSelect<string>>(77);
            builder.AddComponentParameter(78, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["End"]));
            builder.AddComponentParameter(79, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.EndTimeOptions));
            builder.AddComponentParameter(80, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.EndTime));
            builder.AddComponentParameter(81, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, new System.Func<string, System.Threading.Tasks.Task>(this.OnEndTimeChanged))));
            builder.CloseComponent();
            builder.AddMarkupContent(82, "\r\n                                ");
            // The quarter-hour stepper calls AdjustTime with -15 or +15 minutes and awaits it, so
            // the re-render after the click waits for the adjustment to finish.
            builder.OpenComponent<Controls.TxPlusMinus>(83);
            builder.AddComponentParameter(84, "MinusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_Minus15Min"]));
            builder.AddComponentParameter(85, "PlusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_Plus15Min"]));
            builder.AddComponentParameter(86, "DisabledMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsMinusTimeDisabled));
            builder.AddComponentParameter(87, "OnMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Func<System.Threading.Tasks.Task>)(async () =>
            {
                await this.AdjustTime(-15);
                return;
            }))));
            builder.AddComponentParameter(88, "OnPlus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Func<System.Threading.Tasks.Task>)(async () =>
            {
                await this.AdjustTime(15);
                return;
            }))));
            builder.CloseComponent();
            builder.AddMarkupContent(89, "\r\n\r\n                                \r\n                                ");
            builder.OpenComponent<Controls.TxInput<int?>>(90);
            builder.AddComponentParameter(91, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Guests"]));
            // The guest field is marked required when NumPeople is null or at most zero: null
            // becomes 0 and gives "required-label", while 4 gives an empty class.
            builder.AddComponentParameter(92, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>((this.Reservation.NumPeople ?? 0) <= 0 ? "required-label" : ""));
            builder.AddComponentParameter(93, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(this.Reservation.NumPeople));
            // The inferred callback writes the typed value straight into Reservation.NumPeople, so
            // a cleared field stores null rather than 0.
            builder.AddComponentParameter(94, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>((object)this, (Action<int?>)((int? value) =>
            {
                this.Reservation.NumPeople = value;
                return;
            }), this.Reservation.NumPeople))));
            builder.CloseComponent();
            // When ShowKidsChairs is false an empty div takes the place of the children field, so
            // the elements after it keep the same order of slots in the res-fields container.
            if (this.ShowKidsChairs)
            {
                // The children count field goes through the TypeInference helper, which takes
                // TValue from the int? of NumChildren and receives the sequence numbers 95 to 98
                // from this call.
                __Blazor.ValreFen.Components.Modals.EditReservationModal.TypeInference.CreateTxInput<int?>(builder, 95, 96, this.L["Res_KidsChairs"], 97, this.Reservation.NumChildren, 98, Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<int?>((object)this, (Action<int?>)((int? value) =>
                {
                    this.Reservation.NumChildren = value;
                    return;
                }), this.Reservation.NumChildren)));
            }
            else
                builder.AddMarkupContent(99, "<div b-vebe4uw0tl></div>");
            builder.OpenComponent<Controls.TxPlusMinus>(100);
            builder.AddComponentParameter(101, "MinusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_MinusPerson"]));
            builder.AddComponentParameter(102, "PlusTitle", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PlusPerson"]));
            // The minus-person button is disabled whenever IsMinusPeopleDisabled is true.
            builder.AddComponentParameter(103, "DisabledMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(this.IsMinusPeopleDisabled));
            builder.AddComponentParameter(104, "OnMinus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                // Each person button changes the guest count by one through AdjustNumPeople.
                this.AdjustNumPeople(-1);
                return;
            }))));
            builder.AddComponentParameter(105, "OnPlus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
            {
                this.AdjustNumPeople(1);
                return;
            }))));
            builder.CloseComponent();
            builder.AddMarkupContent(106, "\r\n\r\n                                \r\n                                ");
            builder.OpenElement(107, "div");
            builder.AddAttribute(108, "class", "span-2 form-field");
            builder.AddAttribute(109, "b-vebe4uw0tl");
            builder.OpenElement(110, "label");
            builder.AddAttribute(111, "b-vebe4uw0tl");
            builder.AddContent(112, this.L["Tables"]);
            builder.CloseElement();
            builder.AddMarkupContent(113, "\r\n                                    ");
            // The whole table list is one button that opens the table selection dialog;
            // type="button" keeps a click from submitting the form.
            builder.OpenElement(114, "button");
            builder.AddAttribute(115, "type", "button");
            builder.AddAttribute(116, "class", "btn-table-list");
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(117, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.ShowTableSelectionModal)));
            builder.AddAttribute(118, "b-vebe4uw0tl");
            // Tables and TablesAlternative are read without null checks, so both lists must exist;
            // with 0 main and 1 alternative table the sum is 1, one alternative chip appears and
            // the waiting-list label does not.
            if (this.Reservation.Tables.Count + this.Reservation.TablesAlternative.Count > 0)
            {
                foreach (ResTable table in this.Reservation.Tables)
                {
                    builder.OpenElement(119, "span");
                    // A table whose Id is in ConflictingTableIds gets the conflict class next to
                    // the chip class; otherwise the class ends with a trailing space and nothing
                    // more.
                    builder.AddAttribute(120, "class", "table-chip " + (this.ConflictingTableIds.Contains(table.Id) ? "conflict" : ""));
                    builder.AddAttribute(121, "b-vebe4uw0tl");
                    builder.AddContent(122, table.Name);
                    builder.CloseElement();
                }
                foreach (ResTable resTable in this.Reservation.TablesAlternative)
                {
                    builder.OpenElement(123, "span");
                    // Alternative tables use the same chip with the alternative class added, and
                    // the same conflict check.
                    builder.AddAttribute(124, "class", "table-chip alternative " + (this.ConflictingTableIds.Contains(resTable.Id) ? "conflict" : ""));
                    builder.AddAttribute(125, "b-vebe4uw0tl");
                    builder.AddContent(126, resTable.Name);
                    builder.CloseElement();
                }
            }
            else
            {
                builder.OpenElement(127, "span");
                builder.AddAttribute(128, "b-vebe4uw0tl");
                builder.AddContent(129, this.L["WaitingList"]);
                builder.CloseElement();
            }
            // Room preferences are listed after the tables inside the same button and appear
            // whatever the table count; a null RoomPreference is replaced by an empty sequence, so
            // it just adds no chips.
            foreach (ResRoomInfo roompreference in this.Reservation.RoomPreference ?? Enumerable.Empty<ResRoomInfo>())
            {
                builder.OpenElement(130, "span");
                builder.AddAttribute(131, "class", "table-chip roompreference");
                builder.AddAttribute(132, "b-vebe4uw0tl");
                // A preference with an empty or null Name shows its Id instead.
                builder.AddContent(133, string.IsNullOrEmpty(roompreference.Name) ? roompreference.Id : roompreference.Name);
                builder.CloseElement();
            }
            // These two closes end the table-list button and then the span-2 field wrapper that
            // holds label and button.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(134, "\r\n                                ");
            builder.OpenElement(135, "div");
            builder.AddAttribute(136, "class", "table-buttons");
            builder.AddAttribute(137, "b-vebe4uw0tl");
            builder.OpenElement(138, "button");
            builder.AddAttribute(139, "type", "button");
            builder.AddAttribute(140, "class", "btn btn-secondary");
            builder.AddAttribute(141, "style", "width:40px");
            builder.AddAttribute(142, "title", this.L["Res_RoomPreference"]);
            // The first table button opens the room preference dialog through
            // ShowRoomPreferenceModal.
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(143, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.ShowRoomPreferenceModal)));
            builder.AddAttribute(144, "b-vebe4uw0tl");
            builder.AddMarkupContent(145, "<i class=\"mdi mdi-table-chair\" b-vebe4uw0tl></i>");
            builder.CloseElement();
            builder.AddMarkupContent(146, "\r\n                                    ");
            builder.OpenElement(147, "button");
            builder.AddAttribute(148, "type", "button");
            builder.AddAttribute(149, "class", "btn btn-secondary");
            builder.AddAttribute(150, "style", "width:40px");
            builder.AddAttribute(151, "title", this.L["Res_Assign"]);
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(152, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.OnAutoAssignClicked)));
            builder.AddAttribute(153, "b-vebe4uw0tl");
            // While isAutoAssigning is true the auto-assign button shows a small spinner in place
            // of its icon; the flag itself is set and cleared outside this method.
            if (this.isAutoAssigning)
                builder.AddMarkupContent(154, "<div class=\"spinner small\" b-vebe4uw0tl></div>");
            else
                builder.AddMarkupContent(155, "<i class=\"mdi mdi-auto-fix\" b-vebe4uw0tl></i>");
            builder.CloseElement();
            builder.CloseElement();
            // The hotel room field is only placed when ShowHotelRooms is true and spans three
            // columns.
            if (this.ShowHotelRooms)
            {
                builder.OpenElement(156, "div");
                builder.AddAttribute(157, "class", "form-field span-3");
                builder.AddAttribute(158, "b-vebe4uw0tl");
                builder.OpenElement(159, "label");
                builder.AddAttribute(160, "b-vebe4uw0tl");
                builder.AddContent(161, this.L["Res_Rooms"]);
                builder.CloseElement();
                builder.AddMarkupContent(162, "\r\n                                        ");
                builder.OpenElement(163, "button");
                builder.AddAttribute(164, "type", "button");
                builder.AddAttribute(165, "class", "btn-table-list");
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(166, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.ShowHotelRoomSelectionModal)));
                builder.AddAttribute(167, "b-vebe4uw0tl");
                // HotelRoomIds?.Any() == true is false for both a null list and an empty one, and
                // either case shows the select-rooms placeholder instead of chips.
                if (this.Reservation?.HotelRoomIds?.Any() == true)
                {
                    foreach (string hotelRoomId in this.Reservation.HotelRoomIds)
                    {
                        builder.OpenElement(168, "span");
                        builder.AddAttribute(169, "class", "chip chip--hotelroom");
                        builder.AddAttribute(170, "b-vebe4uw0tl");
                        // Each room chip shows the name GetHotelRoomName returns for the stored
                        // id, so the list keeps ids while the chips show names.
                        builder.AddContent(171, this.GetHotelRoomName(hotelRoomId));
                        builder.CloseElement();
                    }
                }
                else
                {
                    builder.OpenElement(172, "span");
                    builder.AddAttribute(173, "class", "placeholder-text");
                    builder.AddAttribute(174, "b-vebe4uw0tl");
                    builder.AddContent(175, this.L["Res_SelectRooms"]);
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            // The reservation note is a two-row text area bound to Reservation.Note with the id
            // "note".
            builder.OpenComponent<Controls.TxTextArea>(176);
            builder.AddComponentParameter(177, "Class", (object)"span-3");
            builder.AddComponentParameter(178, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_NoteReservation"]));
            builder.AddComponentParameter(179, "Rows", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
            builder.AddComponentParameter(180, "Id", (object)"note");
            builder.AddComponentParameter(181, "TextAreaClass", (object)"grow");
            builder.AddComponentParameter(182, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Note));
            builder.AddComponentParameter(183, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
            {
                this.Reservation.Note = value;
                return;
            }), this.Reservation.Note))));
            builder.CloseComponent();
            // The payment block has three states: deposited shows a link button that opens the
            // payment dialog; not deposited but required shows a checked request box with a clock
            // icon; otherwise a box to request payment. Nulls count as false, so Deposited=null
            // with Required=true lands in the second state.
            if (this.ShowPaymentOption)
            {
                builder.OpenElement(184, "section");
                builder.AddAttribute(185, "class", "res-section res-payment span-3");
                builder.AddAttribute(186, "b-vebe4uw0tl");
                builder.OpenElement(187, "div");
                builder.AddAttribute(188, "style", "display:flex; flex-direction:column; gap:10px;");
                builder.AddAttribute(189, "b-vebe4uw0tl");
                // GetValueOrDefault turns a null PaymentDeposited into false, so a reservation
                // with no payment data falls to the checkbox states.
                if (this.Reservation.PaymentDeposited.GetValueOrDefault())
                {
                    builder.OpenElement(190, "button");
                    builder.AddAttribute(191, "type", "button");
                    builder.AddAttribute(192, "class", "btn btn-link");
                    builder.AddAttribute(193, "title", this.L["Res_PaymentDepositedTooltip"]);
                    builder.AddAttribute(194, "style", "color:var(--success-color); padding:0; text-decoration:none; align-self:start;");
                    builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(195, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.OpenPayment)));
                    builder.AddAttribute(196, "b-vebe4uw0tl");
                    builder.AddMarkupContent(197, "<i class=\"mdi mdi-credit-card-check-outline\" style=\"color:var(--primary)\" b-vebe4uw0tl></i> ");
                    builder.AddContent(198, this.L["Res_PaymentDeposited"]);
                    builder.CloseElement();
                }
                else
                {
                    // Both checkbox branches bind to the same PaymentRequired value; once the box
                    // in this branch is unchecked and writes false, the next render switches to
                    // the request-payment branch below.
                    if (this.Reservation.PaymentRequired.GetValueOrDefault())
                    {
                        builder.OpenElement(199, "div");
                        builder.AddAttribute(200, "style", "display:flex; align-items:center; gap:10px;");
                        builder.AddAttribute(201, "b-vebe4uw0tl");
                        builder.OpenComponent<Controls.TxCheckbox>(202);
                        builder.AddComponentParameter(203, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PaymentRequested"]));
                        builder.AddComponentParameter(204, "Titel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_PaymentRequestedTooltip"]));
                        builder.AddComponentParameter(205, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(this.Reservation.PaymentRequired));
                        builder.AddComponentParameter(206, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool?>((object)this, (Action<bool?>)((bool? value) =>
                        {
                            this.Reservation.PaymentRequired = value;
                            return;
                        }), this.Reservation.PaymentRequired))));
                        builder.CloseComponent();
                        builder.AddMarkupContent(207, "\r\n                                                    ");
                        builder.OpenElement(208, "i");
                        builder.AddAttribute(209, "class", "mdi mdi-clock-outline");
                        builder.AddAttribute(210, "style", "color:var(--warning-color);");
                        builder.AddAttribute(211, "title", this.L["Res_WaitingForGuest"]);
                        builder.AddAttribute(212, "b-vebe4uw0tl");
                        builder.CloseElement();
                        builder.CloseElement();
                        // An empty muted div follows the checkbox row inside the column layout of
                        // the payment block.
                        builder.AddMarkupContent(213, "\r\n                                                <div style=\"color:var(--text-muted); font-size:12px;\" b-vebe4uw0tl></div>");
                    }
                    else
                    {
                        builder.OpenComponent<Controls.TxCheckbox>(214);
                        builder.AddComponentParameter(215, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_RequestPayment"]));
                        builder.AddComponentParameter(216, "Titel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_RequestPaymentTooltip"]));
                        builder.AddComponentParameter(217, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(this.Reservation.PaymentRequired));
                        builder.AddComponentParameter(218, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<bool?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<bool?>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<bool?>((object)this, (Action<bool?>)((bool? value) =>
                        {
                            this.Reservation.PaymentRequired = value;
                            return;
                        }), this.Reservation.PaymentRequired))));
                        builder.CloseComponent();
                    }
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(219, "\r\n\r\n                        \r\n                        ");
            // The contact section follows the reservation section inside the same res-grid.
            builder.OpenElement(220, "section");
            builder.AddAttribute(221, "id", "tour-res-contact");
            builder.AddAttribute(222, "class", "res-section res-contact");
            builder.AddAttribute(223, "b-vebe4uw0tl");
            builder.OpenElement(224, "div");
            builder.AddAttribute(225, "class", "section-header");
            builder.AddAttribute(226, "b-vebe4uw0tl");
            builder.OpenElement(227, "h2");
            builder.AddAttribute(228, "b-vebe4uw0tl");
            builder.AddContent(229, this.L["Contact"]);
            builder.CloseElement();
            // The remove-contact button appears only when CreateWalkin is false, that is only
            // alongside the editable contact fields.
            if (!this.CreateWalkin)
            {
                builder.OpenElement(230, "button");
                builder.AddAttribute(231, "class", "btn btn-danger-icon");
                builder.AddAttribute(232, "type", "button");
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(233, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new System.Func<System.Threading.Tasks.Task>(this.DeleteContactClicked)));
                builder.AddAttribute(234, "title", this.L["Res_RemoveContact"]);
                builder.AddAttribute(235, "b-vebe4uw0tl");
                builder.AddMarkupContent(236, "<i class=\"mdi-set mdi-account-minus\" b-vebe4uw0tl></i>");
                builder.CloseElement();
            }
            builder.CloseElement();
            // When CreateWalkin is true the section shows contact search and a new-contact button
            // instead of the contact fields.
            if (this.CreateWalkin)
            {
                builder.OpenElement(237, "div");
                builder.AddAttribute(238, "class", "contact-search");
                builder.AddAttribute(239, "b-vebe4uw0tl");
                builder.OpenElement(240, "div");
                builder.AddAttribute(241, "class", "form-field");
                builder.AddAttribute(242, "b-vebe4uw0tl");
                // The label holds only a non-breaking space, so the search box lines up with
                // fields that carry a real label.
                builder.AddMarkupContent(243, "<label b-vebe4uw0tl>&nbsp;</label>\r\n                                        ");
                builder.OpenComponent<Controls.TxSearchInput>(244);
                // The id "contact-search-anchor" is also passed to the popup below as AnchorId, so
                // both strings must stay equal.
                builder.AddComponentParameter(245, "Id", (object)"contact-search-anchor");
                builder.AddComponentParameter(246, "Placeholder", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_SearchContact"]));
                builder.AddComponentParameter(247, "ShowIcon", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                builder.AddComponentParameter(248, "ShowSearchButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                builder.AddComponentParameter(249, "ShowClearButton", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                builder.AddComponentParameter(250, "AutoFocus", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // OnInputChanged throws away the text it receives and calls SearchContacts; the
                // typed text reaches this component through the ValueChanged binding into
                // contactSearchText.
                builder.AddComponentParameter(251, "OnInputChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, (Func<string, System.Threading.Tasks.Task>)(async (string _) =>
                {
                    await this.SearchContacts();
                    return;
                }))));
                builder.AddComponentParameter(252, "OnSearch", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, new System.Func<System.Threading.Tasks.Task>(this.SearchContacts))));
                // Clearing the search box calls ResetContactSearch.
                builder.AddComponentParameter(253, "OnCleared", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)this.ResetContactSearch)));
                builder.AddComponentParameter(254, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.contactSearchText));
                builder.AddComponentParameter(255, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                {
                    this.contactSearchText = value;
                    return;
                }), this.contactSearchText))));
                builder.CloseComponent();
                // searchResults?.Count > 0 is false for a null list as well as an empty one, so
                // the popup is only placed while there are results to show.
                if (this.searchResults?.Count > 0)
                {
                    builder.OpenComponent<Controls.TxSearchPopup>(256);
                    builder.AddComponentParameter(257, "AnchorId", (object)"contact-search-anchor");
                    builder.AddComponentParameter(258, "OnClose", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create((object)this, (Action)(() =>
                    {
                        // Closing the popup replaces the results with a new empty list, which
                        // removes the popup on the next render.
                        this.searchResults = new List<ResContact>();
                        return;
                    }))));
                    // The results content is passed as a RenderFragment through AddAttribute. It
                    // renders with its own builder (resultsContent) and sequence numbers, inside
                    // TxSearchPopup.
                    builder.AddAttribute(259, "ResultsContent", (System.MulticastDelegate)(Microsoft.AspNetCore.Components.RenderFragment)((Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder resultsContent) =>
                {
                    // Results form a table with one row per contact: the name column and a column
                    // with phone and email.
                    resultsContent.OpenElement(260, "table");
                    resultsContent.AddAttribute(261, "style", "grid-template-columns:minmax(200px, 1fr) minmax(200px, 1fr)");
                    resultsContent.AddAttribute(262, "b-vebe4uw0tl");
                    foreach (ResContact contact in this.searchResults)
                    {
                        resultsContent.OpenElement(263, "tr");
                        resultsContent.AddAttribute(264, "class", "tx-search-item");
                        // Each row's click lambda captures the foreach variable, which is a fresh
                        // variable per pass, so every row selects its own contact through
                        // SelectContact.
                        resultsContent.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(265, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Action)(() =>
                        {
                            this.SelectContact(contact);
                            return;
                        })));
                        resultsContent.AddAttribute(266, "b-vebe4uw0tl");
                        resultsContent.OpenElement(267, "td");
                        resultsContent.AddAttribute(268, "style", "width:200px;");
                        resultsContent.AddAttribute(269, "b-vebe4uw0tl");
                        resultsContent.OpenElement(270, "b");
                        resultsContent.AddAttribute(271, "b-vebe4uw0tl");
                        resultsContent.AddContent(272, contact.LastName);
                        resultsContent.CloseElement();
                        resultsContent.AddMarkupContent(273, "<br b-vebe4uw0tl>");
                        resultsContent.AddContent(274, contact.FirstName);
                        resultsContent.CloseElement();
                        resultsContent.AddMarkupContent(275, "\r\n                                                                ");
                        resultsContent.OpenElement(276, "td");
                        resultsContent.AddAttribute(277, "style", "width:250px;");
                        resultsContent.AddAttribute(278, "b-vebe4uw0tl");
                        // The phone line is only written when MobileNationalNumber is non-empty
                        // and shows area code and number split by a slash; the area code alone is
                        // not shown.
                        if (!string.IsNullOrEmpty(contact.MobileNationalNumber))
                        {
                            resultsContent.AddContent(279, contact.MobileAreaCode);
                            resultsContent.AddMarkupContent(280, "<span b-vebe4uw0tl>/</span>");
                            resultsContent.AddContent(281, contact.MobileNationalNumber);
                            resultsContent.AddMarkupContent(282, "<br b-vebe4uw0tl>");
                        }
                        // Email is shown under the phone line only when it is non-empty.
                        if (!string.IsNullOrEmpty(contact.Email))
                            resultsContent.AddContent(283, contact.Email);
                        resultsContent.CloseElement();
                        resultsContent.CloseElement();
                    }
                    resultsContent.CloseElement();
                }));
                    builder.CloseComponent();
                }
                builder.CloseElement();
                builder.AddMarkupContent(284, "\r\n\r\n                                    ");
                builder.OpenElement(285, "button");
                builder.AddAttribute(286, "type", "button");
                builder.AddAttribute(287, "class", "btn btn-primary");
                // The new-contact button calls ShowContactForm, a synchronous handler, through an
                // Action.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(288, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Action(this.ShowContactForm)));
                builder.AddAttribute(289, "title", this.L["Res_CreateNewContact"]);
                builder.AddAttribute(290, "b-vebe4uw0tl");
                builder.AddMarkupContent(291, "<i class=\"mdi-set mdi-account-plus\" b-vebe4uw0tl></i>\r\n                                        ");
                builder.AddContent(292, this.L["New"]);
                builder.CloseElement();
                builder.CloseElement();
            }
            else
            {
                // This branch edits Reservation.Contact directly and reads it without null checks,
                // so a contact object must exist whenever CreateWalkin is false.
                builder.OpenElement(293, "div");
                builder.AddAttribute(294, "class", "res-fields");
                builder.AddAttribute(295, "b-vebe4uw0tl");
                // The salutation select is only shown when ShowSalutation is true; two empty divs
                // follow it to fill the rest of its row in the field layout.
                if (this.ShowSalutation)
                {
                    builder.OpenComponent<Controls.TxSelect<string>>(296);
                    builder.AddComponentParameter(297, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Salutation"]));
                    // Whether salutation is marked required is left to AppUtils.RequiredLabel,
                    // which gets the field key, the guest count (0 when Reservation is null) and
                    // the current value.
                    builder.AddComponentParameter(298, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.AppUtils.RequiredLabel("salutation", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.Salutation)));
                    builder.AddComponentParameter(299, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.SalutationSelectOptions));
                    builder.AddComponentParameter(300, "ShowEmptyOption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                    builder.AddComponentParameter(301, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.Salutation));
                    builder.AddComponentParameter(302, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                    {
                        this.Reservation.Contact.Salutation = value;
                        return;
                    }), this.Reservation.Contact.Salutation))));
                    builder.CloseComponent();
                    builder.AddMarkupContent(303, "<div b-vebe4uw0tl></div>\r\n                                        <div b-vebe4uw0tl></div>");
                }
                // The company field only appears when ShowCompany is true and writes into
                // Contact.CompanyName.
                if (this.ShowCompany)
                {
                    builder.OpenComponent<Controls.TxInput<string>>(304);
                    builder.AddComponentParameter(305, "Class", (object)"span-3");
                    builder.AddComponentParameter(306, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Company"]));
                    builder.AddComponentParameter(307, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.CompanyName));
                    builder.AddComponentParameter(308, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                    {
                        this.Reservation.Contact.CompanyName = value;
                        return;
                    }), this.Reservation.Contact.CompanyName))));
                    builder.CloseComponent();
                }
                builder.OpenComponent<Controls.TxInput<string>>(309);
                builder.AddComponentParameter(310, "Class", (object)"span-3");
                builder.AddComponentParameter(311, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["FirstName"]));
                builder.AddComponentParameter(312, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.FirstName));
                builder.AddComponentParameter(313, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                {
                    this.Reservation.Contact.FirstName = value;
                    return;
                }), this.Reservation.Contact.FirstName))));
                builder.CloseComponent();
                builder.AddMarkupContent(314, "\r\n                                    ");
                builder.OpenComponent<Controls.TxInput<string>>(315);
                builder.AddComponentParameter(316, "Class", (object)"span-3");
                builder.AddComponentParameter(317, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["LastName"]));
                // Last name is marked required while it is null, empty or whitespace only.
                builder.AddComponentParameter(318, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(string.IsNullOrWhiteSpace(this.Reservation.Contact.LastName) ? "required-label" : ""));
                builder.AddComponentParameter(319, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.LastName));
                builder.AddComponentParameter(320, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                {
                    this.Reservation.Contact.LastName = value;
                    return;
                }), this.Reservation.Contact.LastName))));
                builder.CloseComponent();
                builder.AddMarkupContent(321, "\r\n\r\n                                    \r\n                                    ");
                builder.OpenComponent<Controls.TxSelect<string>>(322);
                builder.AddComponentParameter(323, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["AreaCode"]));
                // IsEmailOrMobileRequired forces the required class on area code, mobile and email
                // alike; when it is false each field asks RequiredLabel with its own key and
                // value.
                builder.AddComponentParameter(324, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsEmailOrMobileRequired ? "required-label" : this.AppUtils.RequiredLabel("mobile_number", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.MobileAreaCode)));
                builder.AddComponentParameter(325, "Options", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<IEnumerable<Controls.SelectOption<string>>>((IEnumerable<Controls.SelectOption<string>>)this.MobileAreaCodeSelectOptions));
                builder.AddComponentParameter(326, "ShowEmptyOption", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                // An empty EmptyLabel shows the blank choice with no text, so the area code can be
                // left unset.
                builder.AddComponentParameter(327, "EmptyLabel", (object)"");
                builder.AddComponentParameter(328, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.MobileAreaCode));
                builder.AddComponentParameter(329, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                {
                    this.Reservation.Contact.MobileAreaCode = value;
                    return;
                }), this.Reservation.Contact.MobileAreaCode))));
                builder.CloseComponent();
                builder.AddMarkupContent(330, "\r\n                                    ");
                builder.OpenComponent<Controls.TxInput<string>>(331);
                builder.AddComponentParameter(332, "Class", (object)"span-2");
                builder.AddComponentParameter(333, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Mobile"]));
                // The mobile label becomes a tel: link only when the national number is not blank;
                // area code and number are joined and spaces removed, so "+12" and "345 67" give
                // "tel:+1234567".
                builder.AddComponentParameter(334, "LabelHref", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(this.Reservation?.Contact?.MobileNationalNumber) ? ("tel:" + this.Reservation.Contact.MobileAreaCode + this.Reservation.Contact.MobileNationalNumber).Replace(" ", "") : null));
                builder.AddComponentParameter(335, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsEmailOrMobileRequired ? "required-label" : this.AppUtils.RequiredLabel("mobile_number", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.MobileNationalNumber)));
                builder.AddComponentParameter(336, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.MobileNationalNumber));
                builder.AddComponentParameter(337, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                {
                    this.Reservation.Contact.MobileNationalNumber = value;
                    return;
                }), this.Reservation.Contact.MobileNationalNumber))));
                builder.CloseComponent();
                builder.AddMarkupContent(338, "\r\n\r\n                                    \r\n                                    ");
                builder.OpenComponent<Controls.TxInput<string>>(339);
                builder.AddComponentParameter(340, "Class", (object)"span-3");
                builder.AddComponentParameter(341, "Label", (object)"Email");
                // The email label becomes a mailto: link only when an address is present, and null
                // keeps it plain text.
                builder.AddComponentParameter(342, "LabelHref", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(this.Reservation?.Contact?.Email) ? "mailto:" + this.Reservation.Contact.Email : null));
                builder.AddComponentParameter(343, "LabelClass", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.IsEmailOrMobileRequired ? "required-label" : this.AppUtils.RequiredLabel("email", this.Reservation?.NumPeople ?? 0, this.Reservation?.Contact?.Email)));
                builder.AddComponentParameter(344, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.Email));
                builder.AddComponentParameter(345, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                {
                    this.Reservation.Contact.Email = value;
                    return;
                }), this.Reservation.Contact.Email))));
                builder.CloseComponent();
                // The birthday picker only appears when ShowBirthday is true; the stored string
                // goes through ParseBirthday for display and picks are limited to 1 January 1920
                // up to today.
                if (this.ShowBirthday)
                {
                    builder.OpenComponent<Controls.TxDateInput>(346);
                    builder.AddComponentParameter(347, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Birthday"]));
                    builder.AddComponentParameter(348, "Class", (object)"span-3");
                    builder.AddComponentParameter(349, "SelectedDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(this.ParseBirthday(this.Reservation.Contact.Birthday)));
                    builder.AddComponentParameter(350, "MinDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(new DateTime?(new DateTime(1920, 1, 1))));
                    builder.AddComponentParameter(351, "MaxDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(new DateTime?(DateTime.Today)));
                    builder.AddComponentParameter(352, "OnDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, (Action<DateTime>)((DateTime date) =>
                    {
                        // A picked date is stored back as a string made by AppUtils.FormatTxDate;
                        // the callback gets a non-nullable DateTime, so this control only ever
                        // writes a date.
                        this.Reservation.Contact.Birthday = this.AppUtils.FormatTxDate(date);
                        return;
                    }))));
                    builder.CloseComponent();
                }
                // Whether the contact note field appears depends on OriginalContact.Note, not the
                // edited Contact.Note, so emptying the note while editing keeps the field visible.
                if (!string.IsNullOrWhiteSpace(this.OriginalContact.Note))
                {
                    builder.OpenComponent<Controls.TxTextArea>(353);
                    builder.AddComponentParameter(354, "Class", (object)"span-3");
                    builder.AddComponentParameter(355, "Label", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.L["Res_NoteContact"]));
                    builder.AddComponentParameter(356, "Rows", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(2));
                    builder.AddComponentParameter(357, "Id", (object)"note-contact");
                    builder.AddComponentParameter(358, "TextAreaClass", (object)"grow");
                    builder.AddComponentParameter(359, "Value", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(this.Reservation.Contact.Note));
                    builder.AddComponentParameter(360, "ValueChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>((object)this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback<string>((object)this, (Action<string>)((string value) =>
                    {
                        this.Reservation.Contact.Note = value;
                        return;
                    }), this.Reservation.Contact.Note))));
                    builder.CloseComponent();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddMarkupContent(361, "\r\n\r\n                        \r\n\r\n                        ");
            // The flags section follows the contact section and always starts with the request
            // chip.
            builder.OpenElement(362, "section");
            builder.AddAttribute(363, "id", "tour-res-flags");
            builder.AddAttribute(364, "class", "res-section res-flags");
            builder.AddAttribute(365, "b-vebe4uw0tl");
            builder.AddMarkupContent(366, "<h2 b-vebe4uw0tl>Flags</h2>\r\n                            ");
            builder.OpenElement(367, "div");
            builder.AddAttribute(368, "class", "flags-container");
            builder.AddAttribute(369, "b-vebe4uw0tl");
            builder.OpenElement(370, "div");
            // The request chip shows selected when IsRequest is true; a null IsRequest counts as
            // false.
            builder.AddAttribute(371, "class", "flag-chip " + (this.Reservation.IsRequest.GetValueOrDefault() ? "selected" : ""));
            builder.AddAttribute(372, "style", "--flag-color:#dc3545");
            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(373, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Action)(() =>
            {
                // A click flips IsRequest, and a null value is treated as false, so the first
                // click on a reservation with no value sets it to true.
                this.Reservation.IsRequest = new bool?(!this.Reservation.IsRequest.GetValueOrDefault());
                return;
            })));
            builder.AddAttribute(374, "title", this.L["Res_RequestTooltip"]);
            builder.AddAttribute(375, "b-vebe4uw0tl");
            builder.OpenElement(376, "span");
            builder.AddAttribute(377, "class", "flag-text");
            builder.AddAttribute(378, "b-vebe4uw0tl");
            builder.AddContent(379, this.L["Request"]);
            builder.CloseElement();
            builder.CloseElement();
            // One chip is drawn for each entry in flags; a chip counts as selected when
            // Reservation.Flags holds a flag with the same Id, so matching is by Id, not by
            // object, and Reservation.Flags must not be null.
            foreach (ResFlag flag in this.flags)
            {
                bool isSelected = this.Reservation.Flags.Any(f => f.Id == flag.Id);
                builder.OpenElement(380, "div");
                builder.AddAttribute(381, "class", "flag-chip " + (isSelected ? "selected" : ""));
                // The flag's own Color goes into a CSS custom property, so each chip takes its
                // colour from data instead of a class.
                builder.AddAttribute(382, "style", "--flag-color:" + flag.Color);
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(383, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Action)(() =>
                {
                    // The click lambda captures the foreach variable, a fresh one per pass, so
                    // each chip toggles its own flag through ToggleFlag.
                    this.ToggleFlag(flag);
                    return;
                })));
                builder.AddAttribute(384, "title", flag.Label);
                builder.AddAttribute(385, "b-vebe4uw0tl");
                builder.OpenElement(386, "span");
                builder.AddAttribute(387, "class", "flag-text");
                builder.AddAttribute(388, "b-vebe4uw0tl");
                builder.AddContent(389, flag.Label);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
            // The function sheet area spans the whole grid row ("1 / -1") and is only placed when
            // ShowFunctionOption is true.
            if (this.ShowFunctionOption)
            {
                builder.OpenElement(390, "div");
                builder.AddAttribute(391, "id", "function-sheet-section");
                builder.AddAttribute(392, "style", "grid-column: 1 / -1;");
                builder.AddAttribute(393, "b-vebe4uw0tl");
                builder.OpenComponent<Controls.FunctionSheetEditor>(394);
                builder.AddComponentParameter(395, "Reservation", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ResReservation>(this.Reservation));
                builder.AddComponentParameter(396, "AvailableTimes", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<List<string>>(this.availableTimes));
                // The editor receives the block editor dialog through the field filled by
                // reference capture in BuildRenderTree, not through a new instance.
                builder.AddComponentParameter(397, "BlockEditorModal", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<FunctionBlockEditorModal>(this.functionBlockEditorModal));
                // The sheet editor instance is kept in functionSheetEditor, which only holds a
                // value while ShowFunctionOption keeps the editor placed.
                builder.AddComponentReferenceCapture(398, (Action<object>)(value => this.functionSheetEditor = (Controls.FunctionSheetEditor)value));
                builder.CloseComponent();
                builder.CloseElement();
            }
            // These two closes end the res-grid container and then the main tab panel.
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(399, "\r\n\r\n                \r\n                ");
            builder.OpenElement(400, "div");
            builder.AddAttribute(401, "class", "tab-content-panel " + (this.IsActive("contact") ? "active" : (string)null));
            builder.AddAttribute(402, "id", "tab-contact");
            builder.AddAttribute(403, "b-vebe4uw0tl");
            builder.OpenComponent<ContactFields>(404);
            builder.AddComponentParameter(405, "Contact", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ResContact>(this.Reservation?.Contact));
            // A blank ContactId is passed as null rather than as an empty string, and ShowStats is
            // true only when a non-blank ContactId exists.
            builder.AddComponentParameter(406, "ContactId", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(!string.IsNullOrWhiteSpace(this.Reservation?.ContactId) ? this.Reservation.ContactId : null));
            builder.AddComponentParameter(407, "ShowStats", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!string.IsNullOrWhiteSpace(this.Reservation?.ContactId)));
            builder.CloseComponent();
            builder.CloseElement();
            builder.AddMarkupContent(408, "\r\n\r\n\r\n                \r\n\r\n                ");
            builder.OpenElement(409, "div");
            builder.AddAttribute(410, "class", "tab-content-panel " + (this.IsActive("series") ? "active" : (string)null));
            builder.AddAttribute(411, "id", "tab-series");
            builder.AddAttribute(412, "b-vebe4uw0tl");
            // While isLoading is true the series panel shows only a spinner; afterwards
            // SeriesDateSelector gets start, end and picked days, and each change goes through its
            // own handler instead of a direct assignment.
            if (this.isLoading)
                builder.AddMarkupContent(413, "<div class=\"spinner\" b-vebe4uw0tl></div>");
            else
            {
                builder.OpenComponent<SeriesDateSelector>(414);
                builder.AddComponentParameter(415, "StartDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime>(this.seriesStartDate));
                builder.AddComponentParameter(416, "StartDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, new System.Func<DateTime, System.Threading.Tasks.Task>(this.OnSeriesStartDateChanged))));
                builder.AddComponentParameter(417, "EndDate", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<DateTime?>(this.seriesEndDate));
                builder.AddComponentParameter(418, "EndDateChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<DateTime>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<DateTime>((object)this, new System.Func<DateTime, System.Threading.Tasks.Task>(this.OnSeriesEndDateChanged))));
                // seriesDates is passed as the set object itself, and changes come back through
                // OnSeriesDatesChanged.
                builder.AddComponentParameter(419, "SelectedDays", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<HashSet<DateTime>>(this.seriesDates));
                builder.AddComponentParameter(420, "SelectedDaysChanged", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<EventCallback<HashSet<DateTime>>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<HashSet<DateTime>>((object)this, new System.Func<HashSet<DateTime>, System.Threading.Tasks.Task>(this.OnSeriesDatesChanged))));
                builder.CloseComponent();
            }
            builder.CloseElement();
            builder.AddMarkupContent(421, "\r\n\r\n                \r\n                ");
            builder.OpenElement(422, "div");
            builder.AddAttribute(423, "class", "tab-content-panel " + (this.IsActive("log") ? "active" : (string)null));
            builder.AddAttribute(424, "id", "tab-log");
            builder.AddAttribute(425, "b-vebe4uw0tl");
            // While isLoading is true the log panel stays empty, without a spinner.
            if (!this.isLoading)
            {
                // A null or empty ReservationLog gives the no-entries message, so the table is
                // only built when there is at least one entry.
                bool hasLogEntries = this.ReservationLog != null && this.ReservationLog.Any<ResLogMessage>();
                if (!hasLogEntries)
                {
                    builder.OpenElement(426, "div");
                    builder.AddAttribute(427, "class", "muted");
                    builder.AddAttribute(428, "b-vebe4uw0tl");
                    builder.AddContent(429, this.L["Res_NoLogEntries"]);
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(430, "table");
                    builder.AddAttribute(431, "b-vebe4uw0tl");
                    builder.OpenElement(432, "thead");
                    builder.AddAttribute(433, "b-vebe4uw0tl");
                    builder.OpenElement(434, "tr");
                    builder.AddAttribute(435, "b-vebe4uw0tl");
                    builder.OpenElement(436, "th");
                    builder.AddAttribute(437, "style", "width:160px;");
                    builder.AddAttribute(438, "b-vebe4uw0tl");
                    builder.AddContent(439, this.L["Time"]);
                    builder.CloseElement();
                    builder.AddMarkupContent(440, "\r\n                                    ");
                    builder.OpenElement(441, "th");
                    builder.AddAttribute(442, "class", "hide-mobile");
                    builder.AddAttribute(443, "style", "width:160px;");
                    builder.AddAttribute(444, "b-vebe4uw0tl");
                    builder.AddContent(445, this.L["User"]);
                    builder.CloseElement();
                    builder.AddMarkupContent(446, "\r\n                                    ");
                    // The Log and SMS headers are fixed text inside markup, while Time, User and
                    // Email use localized strings.
                    builder.AddMarkupContent(447, "<th b-vebe4uw0tl>Log</th>\r\n                                    ");
                    builder.AddMarkupContent(448, "<th style=\"width:60px;\" b-vebe4uw0tl>SMS</th>\r\n                                    ");
                    builder.OpenElement(449, "th");
                    builder.AddAttribute(450, "style", "width:60px;");
                    builder.AddAttribute(451, "b-vebe4uw0tl");
                    builder.AddContent(452, this.L["Email"]);
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.AddMarkupContent(453, "\r\n                            ");
                    builder.OpenElement(454, "tbody");
                    builder.AddAttribute(455, "b-vebe4uw0tl");
                    foreach (ResLogMessage log in this.ReservationLog)
                    {
                        // SMS and email are read once per log row; the status buttons below are
                        // only drawn when the matching message exists, so a row can have none, one
                        // or both.
                        ResSmsMessage sms = log.SmsMessage;
                        ResEmailMessage mail = log.EmailMessage;
                        builder.OpenElement(456, "tr");
                        builder.AddAttribute(457, "b-vebe4uw0tl");
                        builder.OpenElement(458, "td");
                        builder.AddAttribute(459, "b-vebe4uw0tl");
                        builder.AddContent(460, log.LogDatetime);
                        builder.CloseElement();
                        builder.AddMarkupContent(461, "\r\n                                        ");
                        builder.OpenElement(462, "td");
                        builder.AddAttribute(463, "class", "hide-mobile");
                        builder.AddAttribute(464, "b-vebe4uw0tl");
                        builder.AddContent(465, log.UserName);
                        builder.CloseElement();
                        builder.AddMarkupContent(466, "\r\n                                        ");
                        builder.OpenElement(467, "td");
                        // pre-wrap keeps line breaks and runs of spaces in the log text.
                        builder.AddAttribute(468, "style", "white-space:pre-wrap");
                        builder.AddAttribute(469, "b-vebe4uw0tl");
                        builder.AddContent(470, log.LogMessage);
                        builder.CloseElement();
                        builder.AddMarkupContent(471, "\r\n                                        ");
                        builder.OpenElement(472, "td");
                        builder.AddAttribute(473, "b-vebe4uw0tl");
                        if (sms != null)
                        {
                            builder.OpenElement(474, "button");
                            builder.AddAttribute(475, "type", "button");
                            builder.AddAttribute(476, "class", "icon-btn");
                            // The SMS button title joins "SMS • " with the delivery status, or
                            // with the localized unknown text when DeliverStatus is null.
                            builder.AddAttribute(477, "title", "SMS • " + (sms.DeliverStatus ?? this.L["Unknown"]));
                            // The lambda captures the per-row local sms, so each button opens its
                            // own message through ShowSmsMessage.
                            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(478, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Func<System.Threading.Tasks.Task>)(() => this.ShowSmsMessage(sms))));
                            builder.AddAttribute(479, "b-vebe4uw0tl");
                            builder.OpenComponent<TxMessageStatus>(480);
                            builder.AddComponentParameter(481, "Class", (object)"inline");
                            builder.AddComponentParameter(482, "Status", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(sms.DeliverStatus));
                            builder.AddComponentParameter(483, "ErrorMessage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(sms.ErrorMessage));
                            // ShowLabel false makes TxMessageStatus draw only its status mark,
                            // since the title already carries the text.
                            builder.AddComponentParameter(484, "ShowLabel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.AddMarkupContent(485, "\r\n                                        ");
                        builder.OpenElement(486, "td");
                        builder.AddAttribute(487, "b-vebe4uw0tl");
                        if (mail != null)
                        {
                            builder.OpenElement(488, "button");
                            builder.AddAttribute(489, "type", "button");
                            builder.AddAttribute(490, "class", "icon-btn");
                            builder.AddAttribute(491, "title", "E-Mail • " + (mail.DeliverStatus ?? this.L["Unknown"]));
                            // As with SMS, the captured per-row mail lets each button open its own
                            // email through ShowEmailMessage.
                            builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(492, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, (Func<System.Threading.Tasks.Task>)(() => this.ShowEmailMessage(mail))));
                            builder.AddAttribute(493, "b-vebe4uw0tl");
                            builder.OpenComponent<TxMessageStatus>(494);
                            builder.AddComponentParameter(495, "Class", (object)"inline");
                            builder.AddComponentParameter(496, "Status", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(mail.DeliverStatus));
                            builder.AddComponentParameter(497, "ErrorMessage", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(mail.ErrorMessage));
                            builder.AddComponentParameter(498, "ShowLabel", (object)Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                            builder.CloseComponent();
                            builder.CloseElement();
                        }
                        builder.CloseElement();
                        builder.CloseElement();
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            // These closes end the log panel and then the stacked tab container.
            builder.CloseElement();
            builder.CloseElement();
            // The hidden submit button gives the form a submit button; tabindex -1 keeps it out of
            // keyboard focus and aria-hidden out of the accessibility tree.
            builder.AddMarkupContent(499, "\r\n\r\n            <button type=\"submit\" style=\"display:none\" tabindex=\"-1\" aria-hidden=\"true\" b-vebe4uw0tl></button>");
            // This close ends the form element opened at the top of the method.
            builder.CloseElement();
        }
    }
}

namespace __Blazor.ValreFen.Components.Modals.EditReservationModal
{
    /// <summary>
    /// Static helper for opening a generic component whose type argument is taken from a value,
    /// used for the children count field where TxInput needs its TValue.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// Places a TxInput whose value type comes from the value passed in.
        /// </summary>
        public static void CreateTxInput<TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder, int seq, int labelSeq, string label, int valueSeq, TValue value, int valueChangedSeq, global::Microsoft.AspNetCore.Components.EventCallback<TValue> valueChanged)
        {
            // All four sequence numbers come from the caller, so the frames match the caller's own
            // numbering as if the component had been opened inline.
            builder.OpenComponent<global::ValreFen.Components.Controls.TxInput<TValue>>(seq);
            builder.AddComponentParameter(labelSeq, "Label", label);
            builder.AddComponentParameter(valueSeq, "Value", value);
            // ValueChanged must have the same TValue as Value, which is how the method pins the
            // type of both parameters together.
            builder.AddComponentParameter(valueChangedSeq, "ValueChanged", valueChanged);
            builder.CloseComponent();
        }
    }
}
