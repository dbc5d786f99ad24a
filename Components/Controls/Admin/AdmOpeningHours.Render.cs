/*
 * Builds the markup of the opening-hours admin component by hand with a RenderTreeBuilder. It
 * draws a help button projected into the "top-bar-right" section, a toolbar with regular, special
 * and preview tabs, the content of the active tab, and two modals projected into the "modal-root"
 * section. What is drawn depends chiefly on fields read during the render, such as activeTab,
 * _wizardStep, subView, _isAddingSpecialDay, _showAdvancedOptions and the preview fields. User
 * actions go through EventCallbacks created with this component as receiver, so after a handler
 * such as SwitchTab, AddEntry or OnStartChanged changes those fields, Blazor re-renders and this
 * method rebuilds the tree from the new state. The regular and special tabs share subView and
 * _showAdvancedOptions, so the view mode and the advanced toggle carry over between tabs.
 */
using Blazored.LocalStorage;
using HtmlAgilityPack;
using Markdig;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Timers;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Resources;
using ObveVik.Model;

namespace ValreFen.Components.Controls.Admin
{
	public partial class AdmOpeningHours: ComponentBase, IAsyncDisposable
	{
		/// <summary>
		/// Rebuilds the whole tree on every render with no caching. Each helper it calls, such as
		/// GetPeriodOptions, StartOptions, GetSpecialEntries or GetPreviewHeaderTimes, therefore
		/// runs again on each re-render, and runs once per weekday, entry or special date where it
		/// sits inside a loop.
		/// </summary>
		protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
		{
			// The first integer of every builder call is a sequence number that ties the call to
			// its place in this source. Blazor's diff relies on it being a fixed literal per
			// position, so added or moved markup needs numbers of its own rather than reused or
			// computed ones.
			builder.OpenComponent<Microsoft.AspNetCore.Components.Sections.SectionContent>(0);
			// The button is not placed here: SectionContent hands its ChildContent to the
			// SectionOutlet named "top-bar-right", so it appears wherever the layout puts that
			// outlet.
			builder.AddComponentParameter(1, "SectionName", "top-bar-right");
			builder.AddAttribute(2, "ChildContent", (RenderFragment)((content) => {
				content.OpenElement(3, "button");
				content.AddAttribute(4, "class", "header-button help-button");
				// OpenHelpModal handles the click. The help modal itself is declared at the end of
				// this method, in the modal-root section.
				content.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenHelpModal));
				content.AddAttribute(6, "title", L["Help"]);
				content.AddAttribute(7, "b-fkl1qlzjpx");
				content.AddMarkupContent(8, "<i class=\"mdi mdi-help-circle-outline\" b-fkl1qlzjpx></i>");
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(9, "\r\n\r\n");
			// Toolbar: the left part holds the three tab buttons and the loading spinner, and the
			// right part holds the action that belongs to the active tab.
			builder.OpenElement(10, "div");
			builder.AddAttribute(11, "class", "page-toolbar");
			builder.AddAttribute(12, "b-fkl1qlzjpx");
			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "toolbar-left");
			builder.AddAttribute(15, "b-fkl1qlzjpx");
			builder.OpenElement(16, "div");
			builder.AddAttribute(17, "id", "tour-oh-tabs");
			builder.AddAttribute(18, "class", "tab-menu");
			builder.AddAttribute(19, "b-fkl1qlzjpx");
			builder.OpenElement(20, "button");
			builder.AddAttribute(21, "id", "tour-oh-tab-regular");
			// Tabs are identified by the plain strings "regular", "special" and "preview". The
			// same literals are compared again below to pick the content, so a new tab needs a
			// matching branch in each place. An inactive tab gets the class string with a trailing
			// space and no "active".
			builder.AddAttribute(22, "class", "btn tab-menu-button " + (activeTab == "regular" ? "active" : ""));
			// SwitchTab receives the literal of its own button; the lambda captures no loop
			// variable or field.
			builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchTab("regular")));
			builder.AddAttribute(24, "title", L["OpeningHours_Regular"]);
			builder.AddAttribute(25, "b-fkl1qlzjpx");
			builder.AddMarkupContent(26, "<i class=\"mdi mdi-clock-outline tab-icon\" b-fkl1qlzjpx></i>\r\n                ");
			builder.OpenElement(27, "span");
			builder.AddAttribute(28, "class", "tab-text");
			builder.AddAttribute(29, "b-fkl1qlzjpx");
			builder.AddContent(30, L["OpeningHours_Regular"]);
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(31, "\r\n            ");
			builder.OpenElement(32, "button");
			builder.AddAttribute(33, "id", "tour-oh-tab-special");
			builder.AddAttribute(34, "class", "btn tab-menu-button " + (activeTab == "special" ? "active" : ""));
			builder.AddAttribute(35, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchTab("special")));
			builder.AddAttribute(36, "title", L["OpeningHours_Special"]);
			builder.AddAttribute(37, "b-fkl1qlzjpx");
			builder.AddMarkupContent(38, "<i class=\"mdi mdi-calendar-star tab-icon\" b-fkl1qlzjpx></i>\r\n                ");
			builder.OpenElement(39, "span");
			builder.AddAttribute(40, "class", "tab-text");
			builder.AddAttribute(41, "b-fkl1qlzjpx");
			builder.AddContent(42, L["OpeningHours_Special"]);
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(43, "\r\n            ");
			builder.OpenElement(44, "button");
			builder.AddAttribute(45, "id", "tour-oh-tab-preview");
			builder.AddAttribute(46, "class", "btn tab-menu-button " + (activeTab == "preview" ? "active" : ""));
			builder.AddAttribute(47, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchTab("preview")));
			builder.AddAttribute(48, "title", L["Preview"]);
			builder.AddAttribute(49, "b-fkl1qlzjpx");
			builder.AddMarkupContent(50, "<i class=\"mdi mdi-eye-outline tab-icon\" b-fkl1qlzjpx></i>\r\n                ");
			builder.OpenElement(51, "span");
			builder.AddAttribute(52, "class", "tab-text");
			builder.AddAttribute(53, "b-fkl1qlzjpx");
			builder.AddContent(54, L["Preview"]);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			// The spinner sits beside the tabs on every tab whenever IsLoading is true, whichever
			// content is shown below.
			if (IsLoading) {
				builder.AddMarkupContent(55, "<span class=\"spinner small\" b-fkl1qlzjpx></span>");
			}
			// Closes toolbar-left. Each OpenElement in this method has one CloseElement further
			// on, and an unbalanced pair would shift all later nesting, so edits must add or
			// remove them together.
			builder.CloseElement();
			builder.AddMarkupContent(56, "\r\n    ");
			builder.OpenElement(57, "div");
			builder.AddAttribute(58, "class", "toolbar-right");
			builder.AddAttribute(59, "b-fkl1qlzjpx");
			// Only the regular and special tabs put an action into toolbar-right. On the preview
			// tab this div stays empty.
			if (activeTab == "regular") {
				builder.OpenComponent<TxAddButton>(60);
				builder.AddComponentParameter(61, "Id", "tour-oh-new-period");
				builder.AddComponentParameter(62, "Text", L["OpeningHours_NewPeriod"]);
				// ShowNewOpeningHoursWizard starts the flow that the _wizardStep branch below
				// renders.
				builder.AddComponentParameter(63, "OnClick", EventCallback.Factory.Create(this, ShowNewOpeningHoursWizard));
				builder.CloseComponent();
			}
			else if (activeTab == "special") {
				// While _isAddingSpecialDay is true, the add button is replaced by an inline date
				// picker. A chosen date goes to OnNewSpecialDateConfirmed, and cancelling clears
				// the flag, which brings the add button back on the next render.
				if (_isAddingSpecialDay) {
					builder.OpenElement(64, "div");
					builder.AddAttribute(65, "class", "special-date-picker-inline");
					builder.AddAttribute(66, "b-fkl1qlzjpx");
					builder.OpenComponent<TxDatePicker>(67);
					// InitialDate and MinDate both use DateTime.Today as read at render time, so
					// days before the current local day cannot be picked.
					builder.AddComponentParameter(68, "InitialDate", DateTime.Today);
					builder.AddComponentParameter(69, "OnDateSelected", EventCallback.Factory.Create<DateTime>(this, OnNewSpecialDateConfirmed));
					builder.AddComponentParameter(70, "OnCancel", EventCallback.Factory.Create(this, () => _isAddingSpecialDay = false));
					builder.AddComponentParameter(71, "MinDate", (DateTime?)DateTime.Today);
					builder.CloseComponent();
					builder.CloseElement();
				}
				else {
					builder.OpenComponent<TxAddButton>(72);
					builder.AddComponentParameter(73, "Id", "tour-oh-add-special");
					builder.AddComponentParameter(74, "Text", L["OpeningHours_AddSpecialDay"]);
					// The click only sets the flag; the re-render that follows the EventCallback
					// then takes the picker branch above.
					builder.AddComponentParameter(75, "OnClick", EventCallback.Factory.Create(this, () => _isAddingSpecialDay = true));
					builder.CloseComponent();
				}
			}
			builder.CloseElement();
			// Closes page-toolbar. The tab content that follows is a sibling of the toolbar, not
			// inside it.
			builder.CloseElement();

			// Regular tab content is chosen in this order: the wizard whenever _wizardStep is
			// above zero, otherwise an empty notice when there are no reservationTimes and loading
			// has finished, otherwise the period controls. With no data while IsLoading is still
			// true, none of the three branches runs and only the toolbar spinner shows.
			if (activeTab == "regular") {
				// Any positive step opens the oh-wizard container. Steps 1 and 2 have content; any
				// other positive value renders the container with nothing inside.
				if (_wizardStep > 0) {
					builder.OpenElement(76, "div");
					builder.AddAttribute(77, "class", "oh-wizard");
					builder.AddAttribute(78, "b-fkl1qlzjpx");
					// Step 1 asks for the start date of the new period. IsWizardDateValid is
					// evaluated twice per render, once for the error text and once to disable
					// Next, so both reflect the same state.
					if (_wizardStep == 1) {
						builder.OpenElement(79, "div");
						builder.AddAttribute(80, "class", "oh-wizard-step");
						builder.AddAttribute(81, "b-fkl1qlzjpx");
						builder.OpenElement(82, "h3");
						builder.AddAttribute(83, "b-fkl1qlzjpx");
						builder.AddContent(84, L["OpeningHours_Wizard_SelectDate"]);
						builder.CloseElement();
						builder.AddMarkupContent(85, "\r\n                    ");
						builder.OpenElement(86, "p");
						builder.AddAttribute(87, "class", "oh-wizard-info");
						builder.AddAttribute(88, "b-fkl1qlzjpx");
						builder.AddContent(89, L["OpeningHours_Wizard_SelectDateInfo"]);
						builder.CloseElement();
						builder.AddMarkupContent(90, "\r\n                    ");
						builder.OpenElement(91, "div");
						builder.AddAttribute(92, "class", "oh-wizard-content");
						builder.AddAttribute(93, "b-fkl1qlzjpx");
						builder.OpenComponent<TxDateInput>(94);
						// The nullable cast matches TxDateInput's DateTime? parameter. Changes
						// arrive through OnWizardDateChanged, and MinDate again keeps past days
						// out.
						builder.AddComponentParameter(95, "SelectedDate", (DateTime?)_wizardFromDate);
						builder.AddComponentParameter(96, "OnDateChanged", EventCallback.Factory.Create<DateTime>(this, OnWizardDateChanged));
						builder.AddComponentParameter(97, "MinDate", (DateTime?)DateTime.Today);
						builder.CloseComponent();
						if (!IsWizardDateValid()) {
							builder.OpenElement(98, "p");
							builder.AddAttribute(99, "class", "oh-wizard-error");
							builder.AddAttribute(100, "b-fkl1qlzjpx");
							builder.AddContent(101, L["OpeningHours_AlreadyExists"]);
							builder.CloseElement();
						}
						builder.CloseElement();
						builder.AddMarkupContent(102, "\r\n                    ");
						builder.OpenElement(103, "div");
						builder.AddAttribute(104, "class", "oh-wizard-actions");
						builder.AddAttribute(105, "b-fkl1qlzjpx");
						builder.OpenElement(106, "button");
						builder.AddAttribute(107, "class", "btn");
						builder.AddAttribute(108, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CancelWizard));
						builder.AddAttribute(109, "b-fkl1qlzjpx");
						builder.AddContent(110, L["Cancel"]);
						builder.CloseElement();
						builder.AddMarkupContent(111, "\r\n                        ");
						builder.OpenElement(112, "button");
						builder.AddAttribute(113, "class", "btn btn-primary");
						builder.AddAttribute(114, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, WizardNextStep));
						// Blazor drops a boolean attribute whose value is false, so the button
						// carries disabled only when IsWizardDateValid returns false.
						builder.AddAttribute(115, "disabled", !IsWizardDateValid());
						builder.AddAttribute(116, "b-fkl1qlzjpx");
						builder.AddContent(117, L["Next"]);
						builder.CloseElement();
						builder.CloseElement();
						builder.CloseElement();
					}
					else if (_wizardStep == 2) {
						builder.OpenElement(118, "div");
						builder.AddAttribute(119, "class", "oh-wizard-step");
						builder.AddAttribute(120, "b-fkl1qlzjpx");
						builder.OpenElement(121, "h3");
						builder.AddAttribute(122, "b-fkl1qlzjpx");
						builder.AddContent(123, L["OpeningHours_Wizard_CopyOrNew"]);
						builder.CloseElement();
						builder.AddMarkupContent(124, "\r\n                    ");
						builder.OpenElement(125, "p");
						builder.AddAttribute(126, "class", "oh-wizard-info");
						builder.AddAttribute(127, "b-fkl1qlzjpx");
						builder.AddContent(128, L["OpeningHours_Wizard_CopyOrNewInfo"]);
						builder.CloseElement();
						builder.AddMarkupContent(129, "\r\n                    ");
						builder.OpenElement(130, "div");
						builder.AddAttribute(131, "class", "oh-wizard-content");
						builder.AddAttribute(132, "b-fkl1qlzjpx");
						builder.OpenElement(133, "div");
						builder.AddAttribute(134, "class", "oh-wizard-options");
						builder.AddAttribute(135, "b-fkl1qlzjpx");
						builder.OpenElement(136, "button");
						builder.AddAttribute(137, "type", "button");
						builder.AddAttribute(138, "class", "oh-wizard-option " + (_wizardCopyFromDate == null ? "selected" : ""));
						// The create-new option calls its own handler, CreateNewDirectly, rather
						// than clearing _wizardCopyFromDate inline, so its click behaviour is
						// decided there.
						builder.AddAttribute(139, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CreateNewDirectly));
						builder.AddAttribute(140, "b-fkl1qlzjpx");
						builder.AddMarkupContent(141, "<i class=\"mdi mdi-plus-circle-outline\" b-fkl1qlzjpx></i>\r\n                                ");
						builder.OpenElement(142, "span");
						builder.AddAttribute(143, "b-fkl1qlzjpx");
						builder.AddContent(144, L["OpeningHours_Wizard_CreateNew"]);
						builder.CloseElement();
						builder.CloseElement();
						// The divider, the label and the template select appear only when
						// _allOpeningHoursForCopy has at least one item. With an empty list, only
						// the create-new option remains.
						if (_allOpeningHoursForCopy.Any()) {
							builder.OpenElement(145, "div");
							builder.AddAttribute(146, "class", "oh-wizard-divider");
							builder.AddAttribute(147, "b-fkl1qlzjpx");
							builder.AddContent(148, L["or"]);
							builder.CloseElement();
							builder.AddMarkupContent(149, "\r\n                                ");
							builder.OpenElement(150, "div");
							builder.AddAttribute(151, "class", "oh-wizard-copy-section");
							builder.AddAttribute(152, "b-fkl1qlzjpx");
							builder.OpenElement(153, "span");
							builder.AddAttribute(154, "class", "oh-wizard-copy-label");
							builder.AddAttribute(155, "b-fkl1qlzjpx");
							builder.AddContent(156, L["OpeningHours_CopyFromExisting"]);
							builder.AddContent(157, ":");
							builder.CloseElement();
							builder.AddMarkupContent(158, "\r\n                                    ");
							builder.OpenComponent<TxSelect<string>>(159);
							builder.AddComponentParameter(160, "Options", GetCopyFromOptions());
							builder.AddComponentParameter(161, "Value", _wizardCopyFromDate);
							// Selecting an option writes the value straight into
							// _wizardCopyFromDate. ShowEmptyOption adds the "---" entry as an
							// empty choice next to the real templates.
							builder.AddComponentParameter(162, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => _wizardCopyFromDate = v));
							builder.AddComponentParameter(163, "Placeholder", L["SelectTemplate"]);
							builder.AddComponentParameter(164, "ShowEmptyOption", true);
							builder.AddComponentParameter(165, "EmptyLabel", "---");
							builder.CloseComponent();
							builder.CloseElement();
						}
						builder.CloseElement();
						builder.CloseElement();
						builder.AddMarkupContent(166, "\r\n                    ");
						builder.OpenElement(167, "div");
						builder.AddAttribute(168, "class", "oh-wizard-actions");
						builder.AddAttribute(169, "b-fkl1qlzjpx");
						builder.OpenElement(170, "button");
						builder.AddAttribute(171, "class", "btn");
						// Back only resets _wizardStep to 1. _wizardFromDate and
						// _wizardCopyFromDate keep their values, so moving forward again shows the
						// earlier choices.
						builder.AddAttribute(172, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _wizardStep = 1));
						builder.AddAttribute(173, "b-fkl1qlzjpx");
						builder.AddContent(174, L["Back"]);
						builder.CloseElement();
						builder.AddMarkupContent(175, "\r\n                        ");
						builder.OpenElement(176, "button");
						builder.AddAttribute(177, "class", "btn btn-primary");
						// Create hands over to CompleteWizard, with the chosen date and copy
						// source still held in _wizardFromDate and _wizardCopyFromDate.
						builder.AddAttribute(178, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, CompleteWizard));
						builder.AddAttribute(179, "b-fkl1qlzjpx");
						builder.AddContent(180, L["Create"]);
						builder.CloseElement();
						builder.CloseElement();
						builder.CloseElement();
					}
					builder.CloseElement();
				}
				else if (!reservationTimes.Any() && !IsLoading) {
					builder.OpenElement(181, "div");
					builder.AddAttribute(182, "class", "page-empty");
					builder.AddAttribute(183, "b-fkl1qlzjpx");
					builder.AddMarkupContent(184, "<i class=\"mdi mdi-clock-outline\" b-fkl1qlzjpx></i>\r\n            ");
					builder.OpenElement(185, "p");
					builder.AddAttribute(186, "b-fkl1qlzjpx");
					builder.AddContent(187, L["OpeningHours_Empty"]);
					builder.CloseElement();
					builder.CloseElement();
				}
				else if (reservationTimes.Any()) {
					builder.OpenElement(188, "div");
					builder.AddAttribute(189, "id", "tour-oh-controls");
					builder.AddAttribute(190, "class", "opening-hours-controls");
					builder.AddAttribute(191, "b-fkl1qlzjpx");
					builder.OpenElement(192, "div");
					builder.AddAttribute(193, "class", "opening-hours-left");
					builder.AddAttribute(194, "b-fkl1qlzjpx");
					builder.OpenElement(195, "div");
					builder.AddAttribute(196, "id", "tour-oh-period-select");
					builder.AddAttribute(197, "b-fkl1qlzjpx");
					// The period select works on the int selectedIndex, and SelectOpeningHours
					// receives the newly chosen index. GetPeriodOptions builds its labels on each
					// render.
					builder.OpenComponent<TxSelect<int>>(198);
					builder.AddComponentParameter(199, "Value", selectedIndex);
					builder.AddComponentParameter(200, "ValueChanged", EventCallback.Factory.Create<int>(this, SelectOpeningHours));
					builder.AddComponentParameter(201, "Options", GetPeriodOptions());
					builder.AddComponentParameter(202, "Style", "min-width: 130px;");
					builder.CloseComponent();
					builder.CloseElement();
					builder.AddMarkupContent(203, "\r\n                ");
					builder.OpenElement(204, "div");
					builder.AddAttribute(205, "id", "tour-oh-view-toggle");
					builder.AddAttribute(206, "class", "view-toggle");
					builder.AddAttribute(207, "b-fkl1qlzjpx");
					builder.OpenElement(208, "button");
					// subView holds "grafisch" for the timeline or "karten" for the cards. The
					// content below tests only for "grafisch", so any other value shows the cards
					// view.
					builder.AddAttribute(209, "class", "btn btn-icon view-toggle-btn " + (subView == "grafisch" ? "active" : ""));
					builder.AddAttribute(210, "title", L["OpeningHours_ViewTimeline"]);
					builder.AddAttribute(211, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchSubView("grafisch")));
					builder.AddAttribute(212, "b-fkl1qlzjpx");
					builder.AddMarkupContent(213, "<i class=\"mdi mdi-chart-timeline-variant\" b-fkl1qlzjpx></i>");
					builder.CloseElement();
					builder.AddMarkupContent(214, "\r\n                    ");
					builder.OpenElement(215, "button");
					builder.AddAttribute(216, "class", "btn btn-icon view-toggle-btn " + (subView == "karten" ? "active" : ""));
					builder.AddAttribute(217, "title", L["OpeningHours_ViewCards"]);
					builder.AddAttribute(218, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchSubView("karten")));
					builder.AddAttribute(219, "b-fkl1qlzjpx");
					builder.AddMarkupContent(220, "<i class=\"mdi mdi-view-grid\" b-fkl1qlzjpx></i>");
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
					builder.AddMarkupContent(221, "\r\n            ");
					builder.OpenElement(222, "div");
					builder.AddAttribute(223, "id", "tour-oh-save");
					builder.AddAttribute(224, "class", "opening-hours-right");
					builder.AddAttribute(225, "b-fkl1qlzjpx");
					builder.OpenComponent<TxSaveButton>(226);
					// HasChanges reflects _hasUnsavedChanges for the regular periods. The special
					// tab uses its own flag and save handler.
					builder.AddComponentParameter(227, "HasChanges", _hasUnsavedChanges);
					builder.AddComponentParameter(228, "OnSave", EventCallback.Factory.Create(this, OnSaveRegular));
					builder.AddComponentParameter(229, "CssClass", "btn-sm");
					builder.CloseComponent();
					builder.CloseElement();
					builder.CloseElement();

					// When periods exist but SelectedOpeningHours is null, only the controls above
					// are drawn, with neither timeline nor cards.
					if (SelectedOpeningHours != null) {
						if (subView == "grafisch") {
							builder.OpenElement(230, "div");
							builder.AddAttribute(231, "id", "tour-oh-timeline");
							builder.AddAttribute(232, "class", "oh-timeline-vertical-wrapper");
							builder.AddAttribute(233, "b-fkl1qlzjpx");
							builder.OpenElement(234, "div");
							// The container id comes from _containerId, and the delete zone below
							// uses the same value plus "-delete", so code that knows one id can
							// derive the other.
							builder.AddAttribute(235, "id", _containerId);
							builder.AddAttribute(236, "class", "oh-timeline-vertical");
							builder.AddAttribute(237, "b-fkl1qlzjpx");

							// Content wrapper
							builder.OpenElement(238, "div");
							builder.AddAttribute(239, "class", "oh-timeline-vertical-content");
							builder.AddAttribute(240, "b-fkl1qlzjpx");

							// Time scale
							builder.OpenElement(241, "div");
							builder.AddAttribute(242, "class", "oh-time-scale");
							builder.AddAttribute(243, "b-fkl1qlzjpx");
							// Draws one label per hour in TimelineHours, placed by the percentage
							// string from GetTimeTopPosition. The hour is written as an int
							// followed by ":00", so 8 becomes "8:00" with no leading zero.
							foreach (int hour in TimelineHours) {
								string top = GetTimeTopPosition(hour);
								builder.OpenElement(244, "div");
								builder.AddAttribute(245, "class", "oh-time-label");
								builder.AddAttribute(246, "style", "top: " + top + "%;");
								builder.AddAttribute(247, "b-fkl1qlzjpx");
								builder.AddContent(248, hour);
								builder.AddContent(249, ":00");
								builder.CloseElement();
							}
							builder.CloseElement();
							builder.AddMarkupContent(250, "\r\n\r\n                        \r\n                        ");

							// Days container
							builder.OpenElement(251, "div");
							builder.AddAttribute(252, "class", "oh-days-container");
							builder.AddAttribute(253, "b-fkl1qlzjpx");

							// Day headers row
							builder.OpenElement(254, "div");
							// _highlightAddButtons adds a class to the whole header row, not to
							// single buttons.
							builder.AddAttribute(255, "class", "oh-day-headers " + (_highlightAddButtons ? "highlight-add" : ""));
							builder.AddAttribute(256, "b-fkl1qlzjpx");
							// Each header button adds a slot for its weekday. C# creates a fresh
							// foreach variable per iteration, so every lambda keeps its own
							// weekday rather than the last one.
							foreach (int weekday in Weekdays) {
								builder.OpenElement(257, "button");
								builder.AddAttribute(258, "class", "oh-day-header");
								builder.AddAttribute(259, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEntry(weekday)));
								builder.AddAttribute(260, "title", L["OpeningHours_NewTimeSlot"]);
								builder.AddAttribute(261, "b-fkl1qlzjpx");
								builder.OpenElement(262, "span");
								builder.AddAttribute(263, "b-fkl1qlzjpx");
								builder.AddContent(264, AppUtils.GetWeekdayShort(weekday));
								builder.CloseElement();
								builder.AddMarkupContent(265, "\r\n                                        <i class=\"mdi mdi-plus\" b-fkl1qlzjpx></i>");
								builder.CloseElement();
							}
							builder.CloseElement();
							builder.AddMarkupContent(266, "\r\n\r\n                            \r\n                            ");

							// Day bars row
							builder.OpenElement(267, "div");
							builder.AddAttribute(268, "class", "oh-day-bars");
							builder.AddAttribute(269, "b-fkl1qlzjpx");
							foreach (int weekday in Weekdays) {
								// A day's entries are sorted by StartTime as strings. This matches
								// clock order only while all times share one fixed-width form:
								// "08:00" sorts before "10:00", but "8:00" would sort after it.
								List<ReqAdminReservationTime> weekdayEntries = EditableEntries.Where(e => e.Weekday == weekday).OrderBy(e => e.StartTime).ToList();
								builder.OpenElement(270, "div");
								builder.AddAttribute(271, "class", "oh-day-bar");
								builder.AddAttribute(272, "data-weekday", weekday);
								builder.AddAttribute(273, "b-fkl1qlzjpx");
								// Only entries with both StartTime and EndTime set become blocks,
								// since a block's position needs both. Half-filled entries still
								// appear in the cards view, which lists every entry of the day.
								foreach (ReqAdminReservationTime entry in weekdayEntries.Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))) {
									// GetEntryKey feeds both the data-entry-key attribute and the
									// block's @key, so the DOM attribute and Blazor's element
									// identity match.
									string entryKey = GetEntryKey(entry);
									(string blockTop, string blockHeight) = GetBlockPositionVertical(entry);
									GetCloseTimeHeightVertical(entry);
									// The selected style is applied when this entry is == to
									// _editingEntry, which SelectEntry is given on click.
									bool isSelected = _editingEntry == entry;
									builder.OpenElement(274, "div");
									builder.AddAttribute(275, "class", "oh-timeline-block " + (isSelected ? "selected" : ""));
									builder.AddAttribute(276, "data-entry-key", entryKey);
									builder.AddAttribute(277, "data-weekday", weekday);
									// Top and height are percentage strings from
									// GetBlockPositionVertical, written straight into the inline
									// style.
									builder.AddAttribute(278, "style", "top: " + blockTop + "%; height: " + blockHeight + "%;");
									builder.AddAttribute(279, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectEntry(entry)));
									// Stopping propagation keeps a block click from also reaching
									// the day bar and every enclosing element.
									builder.AddEventStopPropagationAttribute(280, "onclick", true);
									builder.AddAttribute(281, "title", FormatEntryTooltip(entry));
									builder.AddAttribute(282, "b-fkl1qlzjpx");
									// Blazor throws on duplicate keys among siblings, so
									// GetEntryKey must return a different key for each entry
									// within one weekday bar.
									builder.SetKey(entryKey);
									// The resize handles are plain markup with no Blazor handler.
									// The data-entry-key and data-weekday attributes on the block
									// tell which entry and day a handle belongs to in the DOM.
									builder.AddMarkupContent(283, "<div class=\"oh-resize-handle oh-resize-top\" b-fkl1qlzjpx></div>\r\n\r\n                                                ");
									builder.OpenElement(284, "div");
									builder.AddAttribute(285, "class", "oh-block-content");
									builder.AddAttribute(286, "b-fkl1qlzjpx");
									builder.OpenElement(287, "span");
									builder.AddAttribute(288, "class", "oh-block-time");
									builder.AddAttribute(289, "b-fkl1qlzjpx");
									builder.AddContent(290, entry.StartTime);
									builder.CloseElement();
									builder.AddMarkupContent(291, "\r\n                                                    ");
									builder.OpenElement(292, "span");
									builder.AddAttribute(293, "class", "oh-block-time");
									builder.AddAttribute(294, "b-fkl1qlzjpx");
									builder.AddContent(295, entry.EndTime);
									builder.CloseElement();
									builder.CloseElement();
									builder.AddMarkupContent(296, "\r\n\r\n                                                <div class=\"oh-resize-handle oh-resize-bottom\" b-fkl1qlzjpx></div>");
									builder.CloseElement();
								}
								builder.CloseElement();
							}
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
							builder.AddMarkupContent(297, "\r\n\r\n                    \r\n                    ");

							// Delete zone
							builder.OpenElement(298, "div");
							builder.AddAttribute(299, "class", "oh-delete-zone");
							// The delete zone is a sibling of the timeline inside the wrapper and
							// has no Blazor handler of its own.
							builder.AddAttribute(300, "id", _containerId + "-delete");
							builder.AddAttribute(301, "b-fkl1qlzjpx");
							builder.AddMarkupContent(302, "<i class=\"mdi mdi-delete\" b-fkl1qlzjpx></i>\r\n                        ");
							builder.OpenElement(303, "span");
							builder.AddAttribute(304, "b-fkl1qlzjpx");
							builder.AddContent(305, L["Delete"]);
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
						}
						else {
							// Cards view
							builder.OpenElement(306, "div");
							builder.AddAttribute(307, "class", "oh-cards-header");
							builder.AddAttribute(308, "b-fkl1qlzjpx");
							builder.OpenElement(309, "label");
							builder.AddAttribute(310, "class", "advanced-toggle");
							builder.AddAttribute(311, "b-fkl1qlzjpx");
							builder.OpenElement(312, "input");
							builder.AddAttribute(313, "type", "checkbox");
							// This follows the @bind pattern for a checkbox: the bool is formatted
							// into checked, and the binder writes the new value into
							// _showAdvancedOptions on change. SetUpdatesAttributeName tells Blazor
							// that the browser itself updates checked.
							builder.AddAttribute(314, "checked", BindConverter.FormatValue(_showAdvancedOptions));
							builder.AddAttribute(315, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => _showAdvancedOptions = value, _showAdvancedOptions));
							builder.SetUpdatesAttributeName("checked");
							builder.AddAttribute(316, "b-fkl1qlzjpx");
							builder.CloseElement();
							builder.AddMarkupContent(317, "\r\n                        ");
							builder.OpenElement(318, "span");
							builder.AddAttribute(319, "b-fkl1qlzjpx");
							builder.AddContent(320, L["OpeningHours_ShowAdvanced"]);
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
							builder.AddMarkupContent(321, "\r\n                ");
							builder.OpenElement(322, "div");
							builder.AddAttribute(323, "class", "oh-cards-grid");
							builder.AddAttribute(324, "b-fkl1qlzjpx");
							foreach (int weekday in Weekdays) {
								// Cards use the same string-sorted per-day list as the timeline,
								// but without the start/end filter, so entries whose times are
								// still empty can be edited here.
								List<ReqAdminReservationTime> cardEntries = EditableEntries.Where(e => e.Weekday == weekday).OrderBy(e => e.StartTime).ToList();
								builder.OpenElement(325, "div");
								// A day with no entries gets the rest-day class and a RestDay
								// label instead of slots, but keeps its add button in the footer.
								builder.AddAttribute(326, "class", "oh-card " + (!cardEntries.Any() ? "rest-day" : ""));
								builder.AddAttribute(327, "b-fkl1qlzjpx");
								builder.OpenElement(328, "div");
								builder.AddAttribute(329, "class", "oh-card-header");
								builder.AddAttribute(330, "b-fkl1qlzjpx");
								builder.OpenElement(331, "span");
								builder.AddAttribute(332, "b-fkl1qlzjpx");
								builder.AddContent(333, AppUtils.GetWeekdayLong(weekday));
								builder.CloseElement();
								builder.CloseElement();
								builder.AddMarkupContent(334, "\r\n                            ");
								builder.OpenElement(335, "div");
								builder.AddAttribute(336, "class", "oh-card-body");
								builder.AddAttribute(337, "b-fkl1qlzjpx");
								if (!cardEntries.Any()) {
									builder.OpenElement(338, "span");
									builder.AddAttribute(339, "b-fkl1qlzjpx");
									builder.AddContent(340, L["RestDay"]);
									builder.CloseElement();
								}
								else {
									foreach (ReqAdminReservationTime entry in cardEntries) {
										builder.OpenElement(341, "div");
										builder.AddAttribute(342, "class", "oh-card-slot");
										builder.AddAttribute(343, "b-fkl1qlzjpx");
										// The card uses the same GetEntryKey value as the timeline
										// block, so the rule of unique keys among siblings applies
										// to this list too.
										builder.SetKey(GetEntryKey(entry));
										builder.OpenElement(344, "div");
										builder.AddAttribute(345, "class", "oh-card-slot-header");
										builder.AddAttribute(346, "b-fkl1qlzjpx");
										builder.OpenElement(347, "span");
										builder.AddAttribute(348, "b-fkl1qlzjpx");
										builder.AddContent(349, entry.StartTime);
										builder.AddContent(350, " - ");
										builder.AddContent(351, entry.EndTime);
										builder.CloseElement();
										builder.AddMarkupContent(352, "\r\n                                                ");
										builder.OpenElement(353, "button");
										builder.AddAttribute(354, "class", "btn btn-icon btn-sm btn-danger-icon");
										// RemoveEntry gets the entry object captured for this
										// iteration rather than an index, so removal does not
										// depend on the sorted position.
										builder.AddAttribute(355, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveEntry(entry)));
										builder.AddAttribute(356, "b-fkl1qlzjpx");
										builder.AddMarkupContent(357, "<i class=\"mdi mdi-close\" b-fkl1qlzjpx></i>");
										builder.CloseElement();
										builder.CloseElement();
										builder.AddMarkupContent(358, "\r\n                                            ");
										builder.OpenComponent<TxSelect<string>>(359);
										builder.AddComponentParameter(360, "Label", L["Start"]);
										// StartOptions and EndOptions build options per entry, so
										// each select can offer a range that depends on that
										// entry. Changes go to OnStartChanged or OnEndChanged
										// together with the entry.
										builder.AddComponentParameter(361, "Options", StartOptions(entry));
										builder.AddComponentParameter(362, "Value", entry.StartTime);
										builder.AddComponentParameter(363, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnStartChanged(entry, v)));
										builder.AddComponentParameter(364, "Placeholder", "--:--");
										builder.CloseComponent();
										builder.AddMarkupContent(365, "\r\n                                            ");
										builder.OpenComponent<TxSelect<string>>(366);
										builder.AddComponentParameter(367, "Label", L["End"]);
										builder.AddComponentParameter(368, "Options", EndOptions(entry));
										builder.AddComponentParameter(369, "Value", entry.EndTime);
										builder.AddComponentParameter(370, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnEndChanged(entry, v)));
										builder.AddComponentParameter(371, "Placeholder", "--:--");
										builder.CloseComponent();
										// The close-time and maximum-duration selects are added
										// only while _showAdvancedOptions is true. Hiding them
										// leaves entry.CloseTime and entry.MaxDuration unchanged.
										if (_showAdvancedOptions) {
											builder.OpenComponent<TxSelect<string>>(372);
											builder.AddComponentParameter(373, "Label", L["OpeningHours_CloseTime"]);
											builder.AddComponentParameter(374, "Options", CloseOptions(entry));
											builder.AddComponentParameter(375, "Value", entry.CloseTime);
											builder.AddComponentParameter(376, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnCloseChanged(entry, v)));
											builder.AddComponentParameter(377, "Placeholder", "--");
											builder.CloseComponent();
											builder.AddMarkupContent(378, "\r\n                                                ");
											builder.OpenComponent<TxSelect<string>>(379);
											builder.AddComponentParameter(380, "Label", L["OpeningHours_MaxDuration"]);
											builder.AddComponentParameter(381, "Options", DurationOptions(entry));
											builder.AddComponentParameter(382, "Value", entry.MaxDuration);
											builder.AddComponentParameter(383, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnDurationChanged(entry, v)));
											builder.AddComponentParameter(384, "Placeholder", "--");
											builder.CloseComponent();
										}
										builder.CloseElement();
									}
								}
								builder.CloseElement();
								builder.AddMarkupContent(385, "\r\n                            ");
								builder.OpenElement(386, "div");
								builder.AddAttribute(387, "class", "oh-card-footer");
								builder.AddAttribute(388, "b-fkl1qlzjpx");
								builder.OpenElement(389, "button");
								builder.AddAttribute(390, "class", "btn btn-sm oh-card-add-btn");
								// The footer button calls AddEntry with the same weekday as the
								// timeline header button, so both views add slots through one
								// path.
								builder.AddAttribute(391, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddEntry(weekday)));
								builder.AddAttribute(392, "b-fkl1qlzjpx");
								builder.AddMarkupContent(393, "<i class=\"mdi mdi-plus\" b-fkl1qlzjpx></i> ");
								builder.AddContent(394, L["OpeningHours_NewTimeSlot"]);
								builder.CloseElement();
								builder.CloseElement();
								builder.CloseElement();
							}
							builder.CloseElement();
						}
					}
				}
			}

			// Unlike the regular tab, the special tab renders its tour-oh-special container in
			// every state, including while loading or empty.
			if (activeTab == "special") {
				builder.OpenElement(395, "div");
				builder.AddAttribute(396, "id", "tour-oh-special");
				builder.AddAttribute(397, "b-fkl1qlzjpx");
				// Same empty notice and loading rule as the regular tab, here driven by
				// specialReservationTimes.
				if (!specialReservationTimes.Any() && !IsLoading) {
					builder.OpenElement(398, "div");
					builder.AddAttribute(399, "class", "page-empty");
					builder.AddAttribute(400, "b-fkl1qlzjpx");
					builder.AddMarkupContent(401, "<i class=\"mdi mdi-clock-outline\" b-fkl1qlzjpx></i>\r\n            ");
					builder.OpenElement(402, "p");
					builder.AddAttribute(403, "b-fkl1qlzjpx");
					builder.AddContent(404, L["OpeningHours_Empty"]);
					builder.CloseElement();
					builder.CloseElement();
				}
				else if (specialReservationTimes.Any()) {
					// The special tab has no period select. Its controls are the shared view
					// toggle and a save button bound to _hasUnsavedSpecialChanges and
					// OnSaveSpecial.
					builder.OpenElement(405, "div");
					builder.AddAttribute(406, "class", "opening-hours-controls");
					builder.AddAttribute(407, "b-fkl1qlzjpx");
					builder.OpenElement(408, "div");
					builder.AddAttribute(409, "class", "opening-hours-left");
					builder.AddAttribute(410, "b-fkl1qlzjpx");
					builder.OpenElement(411, "div");
					builder.AddAttribute(412, "class", "view-toggle");
					builder.AddAttribute(413, "b-fkl1qlzjpx");
					builder.OpenElement(414, "button");
					builder.AddAttribute(415, "class", "btn btn-icon view-toggle-btn " + (subView == "grafisch" ? "active" : ""));
					builder.AddAttribute(416, "title", L["OpeningHours_ViewTimeline"]);
					builder.AddAttribute(417, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchSubView("grafisch")));
					builder.AddAttribute(418, "b-fkl1qlzjpx");
					builder.AddMarkupContent(419, "<i class=\"mdi mdi-chart-timeline-variant\" b-fkl1qlzjpx></i>");
					builder.CloseElement();
					builder.AddMarkupContent(420, "\r\n                    ");
					builder.OpenElement(421, "button");
					builder.AddAttribute(422, "class", "btn btn-icon view-toggle-btn " + (subView == "karten" ? "active" : ""));
					builder.AddAttribute(423, "title", L["OpeningHours_ViewCards"]);
					builder.AddAttribute(424, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SwitchSubView("karten")));
					builder.AddAttribute(425, "b-fkl1qlzjpx");
					builder.AddMarkupContent(426, "<i class=\"mdi mdi-view-grid\" b-fkl1qlzjpx></i>");
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
					builder.AddMarkupContent(427, "\r\n            ");
					builder.OpenElement(428, "div");
					builder.AddAttribute(429, "class", "opening-hours-right");
					builder.AddAttribute(430, "b-fkl1qlzjpx");
					builder.OpenComponent<TxSaveButton>(431);
					builder.AddComponentParameter(432, "HasChanges", _hasUnsavedSpecialChanges);
					builder.AddComponentParameter(433, "OnSave", EventCallback.Factory.Create(this, OnSaveSpecial));
					builder.AddComponentParameter(434, "CssClass", "btn-sm");
					builder.CloseComponent();
					builder.CloseElement();
					builder.CloseElement();
					// The special timeline is horizontal: one row per date, with blocks placed by
					// left and width rather than top and height.
					if (subView == "grafisch") {
						builder.OpenElement(435, "div");
						builder.AddAttribute(436, "id", _specialContainerId);
						builder.AddAttribute(437, "class", "oh-timeline-container oh-special-timeline");
						builder.AddAttribute(438, "b-fkl1qlzjpx");
						builder.OpenElement(439, "div");
						builder.AddAttribute(440, "class", "oh-timeline-header");
						builder.AddAttribute(441, "b-fkl1qlzjpx");
						builder.AddMarkupContent(442, "<div class=\"oh-timeline-day-label\" b-fkl1qlzjpx></div>\r\n                    ");
						builder.OpenElement(443, "div");
						builder.AddAttribute(444, "class", "oh-timeline-scale");
						builder.AddAttribute(445, "b-fkl1qlzjpx");
						// GetHourLeftPosition gives each hour label its horizontal offset. Only
						// the hour number is shown, without ":00".
						foreach (int hour in TimelineHours) {
							builder.OpenElement(446, "span");
							builder.AddAttribute(447, "class", "oh-timeline-hour");
							builder.AddAttribute(448, "style", "left: " + GetHourLeftPosition(hour) + "%;");
							builder.AddAttribute(449, "b-fkl1qlzjpx");
							builder.AddContent(450, hour);
							builder.CloseElement();
						}
						builder.CloseElement();
						builder.AddMarkupContent(451, "\r\n                    <div class=\"oh-timeline-actions\" b-fkl1qlzjpx></div>");
						builder.CloseElement();
						// Dates are ordered by the Date string as text, so rows come out in
						// calendar order only if that string format sorts lexically in date order.
						foreach (ResAdminSpecialReservationTime special in specialReservationTimes.OrderBy(x => x.Date)) {
							List<ReqAdminReservationTime> specialEntries = GetSpecialEntries(special);
							// When ParseTxDate returns null for the stored string, the label falls
							// back to DateTime.Today, so an unparsable date is shown as the
							// current day.
							string friendlyLabel = AppUtils.FormatUserDate(AppUtils.ParseTxDate(special.Date) ?? DateTime.Today);
							// The row whose Date equals _newlyAddedSpecialDate gets the
							// newly-added class.
							bool isNewlyAdded = special.Date == _newlyAddedSpecialDate;
							builder.OpenElement(452, "div");
							// The row id is built from the date string, and the cards view reuses
							// the same id. Only one of the two views renders at a time, so the id
							// stays unique on the page.
							builder.AddAttribute(453, "id", "special-row-" + special.Date);
							builder.AddAttribute(454, "class", "oh-timeline-row oh-special-row " + (isNewlyAdded ? "newly-added" : ""));
							builder.AddAttribute(455, "data-date", special.Date);
							builder.AddAttribute(456, "b-fkl1qlzjpx");
							builder.OpenElement(457, "button");
							builder.AddAttribute(458, "class", "oh-special-date-btn");
							// Clicking the date label adds a slot to that date through
							// AddSpecialEntryInline, with the special object captured per
							// iteration.
							builder.AddAttribute(459, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSpecialEntryInline(special)));
							builder.AddAttribute(460, "title", L["OpeningHours_NewTimeSlot"]);
							builder.AddAttribute(461, "b-fkl1qlzjpx");
							builder.OpenElement(462, "span");
							builder.AddAttribute(463, "class", "oh-special-date-label");
							builder.AddAttribute(464, "title", friendlyLabel);
							builder.AddAttribute(465, "b-fkl1qlzjpx");
							builder.AddContent(466, FormatSpecialDateShort(special.Date));
							builder.CloseElement();
							builder.AddMarkupContent(467, "\r\n                            <i class=\"mdi mdi-plus\" b-fkl1qlzjpx></i>");
							builder.CloseElement();
							builder.AddMarkupContent(468, "\r\n                        ");
							builder.OpenElement(469, "div");
							builder.AddAttribute(470, "class", "oh-timeline-content");
							builder.AddAttribute(471, "b-fkl1qlzjpx");
							builder.OpenElement(472, "div");
							builder.AddAttribute(473, "class", "oh-timeline-bar");
							builder.AddAttribute(474, "b-fkl1qlzjpx");
							// Same filter as the regular timeline: entries missing a start or end
							// time stay out of the bar.
							foreach (ReqAdminReservationTime entry in specialEntries.Where(e => !string.IsNullOrEmpty(e.StartTime) && !string.IsNullOrEmpty(e.EndTime))) {
								// GetSpecialEntryKey combines the date object and the entry, and
								// its value must be unique within one bar for the @key rule.
								string entryKey = GetSpecialEntryKey(special, entry);
								(string left, string width) = GetBlockPosition(entry);
								GetCloseTimeWidth(entry);
								builder.OpenElement(475, "div");
								builder.AddAttribute(476, "class", "oh-timeline-block");
								builder.AddAttribute(477, "data-entry-key", entryKey);
								builder.AddAttribute(478, "data-date", special.Date);
								// GetBlockPosition returns left and width as percentage strings
								// for the horizontal layout.
								builder.AddAttribute(479, "style", "left: " + left + "%; width: " + width + "%;");
								builder.AddAttribute(480, "title", FormatEntryTooltip(entry));
								// These blocks have no click handler of their own, but propagation
								// is still stopped, so a click on a block does not reach the
								// enclosing bar and row.
								builder.AddEventStopPropagationAttribute(481, "onclick", true);
								builder.AddAttribute(482, "b-fkl1qlzjpx");
								builder.SetKey(entryKey);
								builder.AddMarkupContent(483, "<div class=\"oh-resize-handle oh-resize-start\" b-fkl1qlzjpx></div>\r\n                                        ");
								builder.OpenElement(484, "div");
								builder.AddAttribute(485, "class", "oh-block-content");
								builder.AddAttribute(486, "b-fkl1qlzjpx");
								builder.OpenElement(487, "span");
								builder.AddAttribute(488, "class", "oh-block-time");
								builder.AddAttribute(489, "b-fkl1qlzjpx");
								builder.AddContent(490, entry.StartTime);
								builder.AddContent(491, " - ");
								builder.AddContent(492, entry.EndTime);
								builder.CloseElement();
								builder.CloseElement();
								builder.AddMarkupContent(493, "\r\n                                        <div class=\"oh-resize-handle oh-resize-end\" b-fkl1qlzjpx></div>");
								builder.CloseElement();
							}
							builder.CloseElement();
							builder.CloseElement();
							builder.AddMarkupContent(494, "\r\n                        ");
							builder.OpenElement(495, "div");
							builder.AddAttribute(496, "class", "oh-timeline-actions");
							builder.AddAttribute(497, "b-fkl1qlzjpx");
							builder.OpenElement(498, "button");
							builder.AddAttribute(499, "class", "btn btn-icon btn-sm btn-delete-subtle");
							// Deleting a whole date passes only the date string to
							// ConfirmDeleteSpecial.
							builder.AddAttribute(500, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteSpecial(special.Date)));
							builder.AddAttribute(501, "title", L["Delete"]);
							builder.AddAttribute(502, "b-fkl1qlzjpx");
							builder.AddMarkupContent(503, "<i class=\"mdi mdi-delete-outline\" b-fkl1qlzjpx></i>");
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
						}
						// A single delete zone follows all rows inside the special container. Its
						// id again derives from the container id plus "-delete".
						builder.OpenElement(504, "div");
						builder.AddAttribute(505, "class", "oh-delete-zone");
						builder.AddAttribute(506, "id", _specialContainerId + "-delete");
						builder.AddAttribute(507, "b-fkl1qlzjpx");
						builder.AddMarkupContent(508, "<i class=\"mdi mdi-delete\" b-fkl1qlzjpx></i>\r\n                    ");
						builder.OpenElement(509, "span");
						builder.AddAttribute(510, "b-fkl1qlzjpx");
						builder.AddContent(511, L["Delete"]);
						builder.CloseElement();
						builder.CloseElement();
						builder.CloseElement();
					}
					else {
						// Cards view for special
						builder.OpenElement(512, "div");
						builder.AddAttribute(513, "class", "oh-cards-header");
						builder.AddAttribute(514, "b-fkl1qlzjpx");
						builder.OpenElement(515, "label");
						builder.AddAttribute(516, "class", "advanced-toggle");
						builder.AddAttribute(517, "b-fkl1qlzjpx");
						builder.OpenElement(518, "input");
						builder.AddAttribute(519, "type", "checkbox");
						// This checkbox binds the same _showAdvancedOptions field as the regular
						// cards view, so the choice carries over between tabs.
						builder.AddAttribute(520, "checked", BindConverter.FormatValue(_showAdvancedOptions));
						builder.AddAttribute(521, "onchange", EventCallback.Factory.CreateBinder(this, (bool value) => _showAdvancedOptions = value, _showAdvancedOptions));
						builder.SetUpdatesAttributeName("checked");
						builder.AddAttribute(522, "b-fkl1qlzjpx");
						builder.CloseElement();
						builder.AddMarkupContent(523, "\r\n                    ");
						builder.OpenElement(524, "span");
						builder.AddAttribute(525, "b-fkl1qlzjpx");
						builder.AddContent(526, L["OpeningHours_ShowAdvanced"]);
						builder.CloseElement();
						builder.CloseElement();
						builder.CloseElement();
						builder.AddMarkupContent(527, "\r\n            ");
						builder.OpenElement(528, "div");
						builder.AddAttribute(529, "class", "oh-cards-grid");
						builder.AddAttribute(530, "b-fkl1qlzjpx");
						foreach (ResAdminSpecialReservationTime special in specialReservationTimes.OrderBy(x => x.Date)) {
							List<ReqAdminReservationTime> specialEntries = GetSpecialEntries(special);
							// Same label fallback as the timeline: an unparsable date is labelled
							// with today's date.
							string friendlyLabel = AppUtils.FormatUserDate(AppUtils.ParseTxDate(special.Date) ?? DateTime.Today);
							bool isNewlyAdded = special.Date == _newlyAddedSpecialDate;
							builder.OpenElement(531, "div");
							builder.AddAttribute(532, "id", "special-row-" + special.Date);
							// Three parts are joined with spaces, so a card can carry rest-day,
							// newly-added, both or neither.
							builder.AddAttribute(533, "class", "oh-card " + (!specialEntries.Any() ? "rest-day" : "") + " " + (isNewlyAdded ? "newly-added" : ""));
							builder.AddAttribute(534, "b-fkl1qlzjpx");
							builder.OpenElement(535, "div");
							builder.AddAttribute(536, "class", "oh-card-header");
							builder.AddAttribute(537, "b-fkl1qlzjpx");
							builder.OpenElement(538, "span");
							builder.AddAttribute(539, "b-fkl1qlzjpx");
							builder.AddContent(540, friendlyLabel);
							builder.CloseElement();
							builder.AddMarkupContent(541, "\r\n                            ");
							builder.OpenElement(542, "div");
							builder.AddAttribute(543, "class", "oh-card-header-actions");
							builder.AddAttribute(544, "b-fkl1qlzjpx");
							builder.OpenElement(545, "button");
							builder.AddAttribute(546, "class", "btn btn-icon btn-sm btn-delete-subtle");
							builder.AddAttribute(547, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteSpecial(special.Date)));
							builder.AddAttribute(548, "title", L["Delete"]);
							builder.AddAttribute(549, "b-fkl1qlzjpx");
							builder.AddMarkupContent(550, "<i class=\"mdi mdi-delete-outline\" b-fkl1qlzjpx></i>");
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
							builder.AddMarkupContent(551, "\r\n                        ");
							builder.OpenElement(552, "div");
							builder.AddAttribute(553, "class", "oh-card-body");
							builder.AddAttribute(554, "b-fkl1qlzjpx");
							if (!specialEntries.Any()) {
								builder.OpenElement(555, "span");
								builder.AddAttribute(556, "b-fkl1qlzjpx");
								builder.AddContent(557, L["RestDay"]);
								builder.CloseElement();
							}
							else {
								foreach (ReqAdminReservationTime entry in specialEntries) {
									builder.OpenElement(558, "div");
									builder.AddAttribute(559, "class", "oh-card-slot");
									builder.AddAttribute(560, "b-fkl1qlzjpx");
									// Keyed per special date and entry, as in the special
									// timeline.
									builder.SetKey(GetSpecialEntryKey(special, entry));
									builder.OpenElement(561, "div");
									builder.AddAttribute(562, "class", "oh-card-slot-header");
									builder.AddAttribute(563, "b-fkl1qlzjpx");
									builder.OpenElement(564, "span");
									builder.AddAttribute(565, "b-fkl1qlzjpx");
									builder.AddContent(566, entry.StartTime);
									builder.AddContent(567, " - ");
									builder.AddContent(568, entry.EndTime);
									builder.CloseElement();
									builder.AddMarkupContent(569, "\r\n                                            ");
									builder.OpenElement(570, "button");
									builder.AddAttribute(571, "class", "btn btn-icon btn-sm btn-delete-subtle");
									// Removal passes both the date object and the entry to
									// RemoveSpecialEntryInline, since special entries are reached
									// through their date via GetSpecialEntries.
									builder.AddAttribute(572, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => RemoveSpecialEntryInline(special, entry)));
									builder.AddAttribute(573, "b-fkl1qlzjpx");
									builder.AddMarkupContent(574, "<i class=\"mdi mdi-close\" b-fkl1qlzjpx></i>");
									builder.CloseElement();
									builder.CloseElement();
									builder.AddMarkupContent(575, "\r\n                                        ");
									builder.OpenComponent<TxSelect<string>>(576);
									builder.AddComponentParameter(577, "Label", L["Start"]);
									// The start and end options take the special date as well as
									// the entry, while the close-time and duration options below
									// take the entry alone.
									builder.AddComponentParameter(578, "Options", SpecialStartOptions(special, entry));
									builder.AddComponentParameter(579, "Value", entry.StartTime);
									builder.AddComponentParameter(580, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnSpecialStartChangedInline(special, entry, v)));
									builder.AddComponentParameter(581, "Placeholder", "--:--");
									builder.CloseComponent();
									builder.AddMarkupContent(582, "\r\n                                        ");
									builder.OpenComponent<TxSelect<string>>(583);
									builder.AddComponentParameter(584, "Label", L["End"]);
									builder.AddComponentParameter(585, "Options", SpecialEndOptions(special, entry));
									builder.AddComponentParameter(586, "Value", entry.EndTime);
									builder.AddComponentParameter(587, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnSpecialEndChangedInline(special, entry, v)));
									builder.AddComponentParameter(588, "Placeholder", "--:--");
									builder.CloseComponent();
									if (_showAdvancedOptions) {
										builder.OpenComponent<TxSelect<string>>(589);
										builder.AddComponentParameter(590, "Label", L["OpeningHours_CloseTime"]);
										builder.AddComponentParameter(591, "Options", SpecialCloseOptions(entry));
										builder.AddComponentParameter(592, "Value", entry.CloseTime);
										builder.AddComponentParameter(593, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnSpecialCloseChangedInline(special, entry, v)));
										builder.AddComponentParameter(594, "Placeholder", "--");
										builder.CloseComponent();
										builder.AddMarkupContent(595, "\r\n                                            ");
										builder.OpenComponent<TxSelect<string>>(596);
										builder.AddComponentParameter(597, "Label", L["OpeningHours_MaxDuration"]);
										builder.AddComponentParameter(598, "Options", SpecialDurationOptions(entry));
										builder.AddComponentParameter(599, "Value", entry.MaxDuration);
										builder.AddComponentParameter(600, "ValueChanged", EventCallback.Factory.Create<string>(this, (string v) => OnSpecialDurationChangedInline(special, entry, v)));
										builder.AddComponentParameter(601, "Placeholder", "--");
										builder.CloseComponent();
									}
									builder.CloseElement();
								}
							}
							builder.CloseElement();
							builder.AddMarkupContent(602, "\r\n                        ");
							builder.OpenElement(603, "div");
							builder.AddAttribute(604, "class", "oh-card-footer");
							builder.AddAttribute(605, "b-fkl1qlzjpx");
							builder.OpenElement(606, "button");
							builder.AddAttribute(607, "class", "btn btn-sm oh-card-add-btn");
							builder.AddAttribute(608, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => AddSpecialEntryInline(special)));
							builder.AddAttribute(609, "b-fkl1qlzjpx");
							builder.AddMarkupContent(610, "<i class=\"mdi mdi-plus\" b-fkl1qlzjpx></i> ");
							builder.AddContent(611, L["OpeningHours_NewTimeSlot"]);
							builder.CloseElement();
							builder.CloseElement();
							builder.CloseElement();
						}
						builder.CloseElement();
					}
				}
				builder.CloseElement();
			}

			// Preview tab: a month-range select and a type legend on top, then one row per day of
			// _previewChartData, with its blocks placed on a shared time axis.
			if (activeTab == "preview") {
				builder.OpenElement(612, "div");
				builder.AddAttribute(613, "id", "tour-oh-preview");
				builder.AddAttribute(614, "class", "preview-container");
				builder.AddAttribute(615, "b-fkl1qlzjpx");
				builder.OpenElement(616, "div");
				builder.AddAttribute(617, "class", "preview-controls");
				builder.AddAttribute(618, "b-fkl1qlzjpx");
				builder.OpenElement(619, "div");
				builder.AddAttribute(620, "class", "preview-left");
				builder.AddAttribute(621, "b-fkl1qlzjpx");
				builder.OpenComponent<TxSelect<int>>(622);
				builder.AddComponentParameter(623, "Options", PreviewMonthOptions);
				builder.AddComponentParameter(624, "Value", _previewMonths);
				// Choosing a range only assigns _previewMonths; the rows below are drawn from
				// _previewChartData, not from this value.
				builder.AddComponentParameter(625, "ValueChanged", EventCallback.Factory.Create<int>(this, (int value) => _previewMonths = value));
				builder.CloseComponent();
				builder.CloseElement();
				builder.AddMarkupContent(626, "\r\n        ");
				builder.OpenElement(627, "div");
				builder.AddAttribute(628, "class", "preview-right");
				builder.AddAttribute(629, "b-fkl1qlzjpx");
				builder.OpenElement(630, "div");
				builder.AddAttribute(631, "class", "preview-legend");
				builder.AddAttribute(632, "b-fkl1qlzjpx");
				// Each legend entry is a tuple from PreviewFilterOptions. Type links the legend
				// button to the blocks through _previewVisibleTypes and the shared type-{Type}
				// class.
				foreach ((string Label, string Type, string Description) in PreviewFilterOptions) {
					bool isActive = _previewVisibleTypes.Contains(Type);
					builder.OpenElement(633, "button");
					builder.AddAttribute(634, "type", "button");
					builder.AddAttribute(635, "class", "legend-item " + (isActive ? "active" : ""));
					// isActive is captured at render time, and its negation goes to
					// OnPreviewTypeToggled, so the handler receives the new state: show a hidden
					// type or hide a shown one.
					builder.AddAttribute(636, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => OnPreviewTypeToggled(!isActive, Type)));
					builder.AddAttribute(637, "b-fkl1qlzjpx");
					builder.OpenElement(638, "span");
					builder.AddAttribute(639, "class", "legend-color type-" + Type);
					builder.AddAttribute(640, "b-fkl1qlzjpx");
					builder.CloseElement();
					builder.AddMarkupContent(641, "\r\n                        ");
					builder.OpenElement(642, "span");
					builder.AddAttribute(643, "class", "legend-label");
					builder.AddAttribute(644, "b-fkl1qlzjpx");
					builder.AddContent(645, Label);
					builder.CloseElement();
					builder.CloseElement();
				}
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
				// A null _previewChartData shows a spinner, while an empty list renders the header
				// with no rows.
				if (_previewChartData == null) {
					builder.AddMarkupContent(646, "<div class=\"page-loading\" b-fkl1qlzjpx><span class=\"spinner\" b-fkl1qlzjpx></span></div>");
				}
				else {
					// Gives the window length in minutes, forced to at least 1 so the percentage
					// divisions below never divide by zero or flip sign. For example, 06:00 to
					// 22:00 gives 960.
					double totalMinutes = (_previewShowTo - _previewShowFrom).TotalMinutes;
					if (totalMinutes <= 0) {
						totalMinutes = 1;
					}
					builder.OpenElement(647, "div");
					builder.AddAttribute(648, "class", "preview-timeline");
					builder.AddAttribute(649, "b-fkl1qlzjpx");
					builder.OpenElement(650, "div");
					builder.AddAttribute(651, "class", "preview-header");
					builder.AddAttribute(652, "b-fkl1qlzjpx");
					builder.AddMarkupContent(653, "<span class=\"preview-day-label\" b-fkl1qlzjpx></span>\r\n                <span class=\"preview-date-label\" b-fkl1qlzjpx></span>\r\n                ");
					builder.OpenElement(654, "div");
					builder.AddAttribute(655, "class", "preview-scale");
					builder.AddAttribute(656, "b-fkl1qlzjpx");
					foreach (TimeSpan hourTime in GetPreviewHeaderTimes()) {
						// Only even hours get a label. With the window starting at 06:00 and 960
						// minutes long, 08:00 sits at 120 / 960 * 100 = 12.5 percent.
						if (hourTime.Hours % 2 == 0) {
							double leftPct = (hourTime - _previewShowFrom).TotalMinutes / totalMinutes * 100;
							builder.OpenElement(657, "span");
							builder.AddAttribute(658, "class", "preview-hour");
							// InvariantCulture keeps the decimal point a dot, as CSS requires;
							// under a comma culture, 12.5 would become "12,5" and the style would
							// not apply. "0.##" keeps at most two decimals.
							builder.AddAttribute(659, "style", "left: " + leftPct.ToString("0.##", CultureInfo.InvariantCulture) + "%");
							builder.AddAttribute(660, "b-fkl1qlzjpx");
							// A TimeSpan custom format needs the colon escaped. hh is the hours
							// component, so eight hours prints as "08:00".
							builder.AddContent(661, hourTime.ToString("hh\\:mm"));
							builder.CloseElement();
						}
					}
					builder.CloseElement();
					builder.CloseElement();
					builder.AddMarkupContent(662, "\r\n\r\n            ");
					builder.OpenElement(663, "div");
					builder.AddAttribute(664, "class", "preview-rows");
					builder.AddAttribute(665, "b-fkl1qlzjpx");
					foreach (PreviewChartDay day in _previewChartData) {
						// Sunday and the current local day get extra classes. day.Date.Date drops
						// any time part before the comparison with DateTime.Today.
						bool isSunday = day.Date.DayOfWeek == DayOfWeek.Sunday;
						bool isToday = day.Date.Date == DateTime.Today;
						string rowClass = "preview-row" + (isSunday ? " sunday" : "") + (isToday ? " today" : "");
						builder.OpenElement(666, "div");
						builder.AddAttribute(667, "class", rowClass);
						builder.AddAttribute(668, "b-fkl1qlzjpx");
						builder.OpenElement(669, "span");
						builder.AddAttribute(670, "class", "preview-day-label");
						builder.AddAttribute(671, "b-fkl1qlzjpx");
						// The weekday abbreviation follows CurrentCulture, while "dd.MM" writes a
						// literal dot, e.g. "03.11" for the third of November.
						builder.AddContent(672, day.Date.ToString("ddd", CultureInfo.CurrentCulture));
						builder.CloseElement();
						builder.AddMarkupContent(673, "\r\n                        ");
						builder.OpenElement(674, "span");
						builder.AddAttribute(675, "class", "preview-date-label");
						builder.AddAttribute(676, "b-fkl1qlzjpx");
						builder.AddContent(677, day.Date.ToString("dd.MM"));
						builder.CloseElement();
						builder.AddMarkupContent(678, "\r\n                        ");
						builder.OpenElement(679, "div");
						builder.AddAttribute(680, "class", "preview-bar");
						// GetPreviewTooltipText gives the title for the whole day's bar.
						builder.AddAttribute(681, "title", GetPreviewTooltipText(day));
						builder.AddAttribute(682, "b-fkl1qlzjpx");

						// Same guarded window length as above, recomputed for each row.
						double totalPreviewMinutes = (_previewShowTo - _previewShowFrom).TotalMinutes;
						if (totalPreviewMinutes <= 0) totalPreviewMinutes = 1;

						// A block is kept when its type is visible and it overlaps the window,
						// starting before its end and ending after its start; a block that only
						// touches an edge is dropped. The ordering puts type "block" last in the
						// DOM, and because OrderBy is stable, the other blocks keep their order.
						foreach (PreviewTimeBlock block in day.Blocks.Where(b => _previewVisibleTypes.Contains(b.Type) && b.Start < _previewShowTo && b.End > _previewShowFrom).OrderBy(b => b.Type == "block" ? 1 : 0)) {
							// Clamps the block to the window. With a 06:00–22:00 window (960
							// minutes), a block from 05:00 to 07:00 becomes 06:00–07:00, giving
							// left 0 and width 60 / 960 * 100 = 6.25 percent.
							TimeSpan clampedStart = block.Start < _previewShowFrom ? _previewShowFrom : block.Start;
							TimeSpan clampedEnd = block.End > _previewShowTo ? _previewShowTo : block.End;
							double leftPct = (clampedStart - _previewShowFrom).TotalMinutes / totalPreviewMinutes * 100;
							double widthPct = (clampedEnd - clampedStart).TotalMinutes / totalPreviewMinutes * 100;
							// Skips blocks left with no width, such as one whose End is not after
							// its Start.
							if (widthPct <= 0) continue;
							builder.OpenElement(683, "div");
							builder.AddAttribute(684, "class", "preview-block type-" + block.Type);
							builder.AddAttribute(685, "style", "left: " + leftPct.ToString("0.##", CultureInfo.InvariantCulture) + "%; width: " + widthPct.ToString("0.##", CultureInfo.InvariantCulture) + "%;");
							builder.AddAttribute(686, "b-fkl1qlzjpx");
							builder.CloseElement();
						}

						builder.CloseElement();
						builder.CloseElement();
					}
					builder.CloseElement();
					builder.CloseElement();
				}
				builder.CloseElement();
			}

			// The modals go to the "modal-root" section outlet, so they render wherever the layout
			// places that outlet, not inside the page markup.
			builder.OpenComponent<Microsoft.AspNetCore.Components.Sections.SectionContent>(687);
			builder.AddComponentParameter(688, "SectionName", "modal-root");
			builder.AddAttribute(689, "ChildContent", (RenderFragment)((content) => {
				content.OpenComponent<AdmEditOpeningHoursWeekModal>(690);
				// The week modal reports back through OnModalSaved with a bool.
				content.AddComponentParameter(691, "OnSaved", EventCallback.Factory.Create<bool>(this, OnModalSaved));
				// weekModal and helpModal are set by reference capture once the component has
				// rendered. Until the first render completes they are unassigned, so handlers that
				// use them depend on at least one render having happened.
				content.AddComponentReferenceCapture(692, (value) => weekModal = (AdmEditOpeningHoursWeekModal)value);
				content.CloseComponent();
				content.AddMarkupContent(693, "\r\n\r\n    \r\n    ");
				content.OpenComponent<ValreFen.Components.Modals.ModalBase<bool>>(694);
				content.AddComponentParameter(695, "Style", "max-width: 600px;");
				content.AddAttribute(696, "Header", (RenderFragment)((header) => {
					header.AddMarkupContent(697, "<i class=\"mdi mdi-clock-time-four-outline\" style=\"margin-right: 8px;\" b-fkl1qlzjpx></i>\r\n            ");
					header.AddContent(698, L["Settings_OpeningHours"]);
				}));
				content.AddAttribute(699, "Body", (RenderFragment)((body) => {
					// While isLoadingHelpContent is true, a spinner shows. After that, a non-empty
					// helpContent is shown, and an empty or null one leaves the body blank.
					if (isLoadingHelpContent) {
						body.AddMarkupContent(700, "<div class=\"loading-container\" b-fkl1qlzjpx><i class=\"mdi mdi-loading mdi-spin\" b-fkl1qlzjpx></i></div>");
					}
					else if (!string.IsNullOrEmpty(helpContent)) {
						body.OpenElement(701, "div");
						body.AddAttribute(702, "class", "article-text");
						body.AddAttribute(703, "b-fkl1qlzjpx");
						// The cast to MarkupString makes Blazor insert helpContent as HTML without
						// encoding, so any escaping has to happen before the string is stored.
						body.AddContent(704, (MarkupString)helpContent);
						body.CloseElement();
					}
				}));
				content.AddAttribute(705, "Footer", (RenderFragment)((footer) => {
					footer.OpenElement(706, "div");
					footer.AddAttribute(707, "class", "footer-links");
					footer.AddAttribute(708, "b-fkl1qlzjpx");
					footer.OpenElement(709, "button");
					footer.AddAttribute(710, "class", "footer-link");
					// StartTourFromModal runs from the modal footer. The tour-oh-* ids placed
					// throughout this markup are fixed strings, so anything that looks elements up
					// by those ids depends on them staying unchanged.
					footer.AddAttribute(711, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, StartTourFromModal));
					footer.AddAttribute(712, "b-fkl1qlzjpx");
					footer.AddMarkupContent(713, "<i class=\"mdi mdi-play-circle-outline\" b-fkl1qlzjpx></i>\r\n                    ");
					footer.OpenElement(714, "span");
					footer.AddAttribute(715, "b-fkl1qlzjpx");
					footer.AddContent(716, L["Help_StartTour"]);
					footer.CloseElement();
					footer.CloseElement();
					footer.CloseElement();
				}));
				content.AddComponentReferenceCapture(717, (value) => helpModal = (ValreFen.Components.Modals.ModalBase<bool>)value);
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}
	}
}
