/*
 * A four-step ordering wizard shown in a modal: the user picks a material, picks tables grouped by
 * room, adds a contact name and notes, then reviews prices and submits. Show resets the wizard
 * state, pre-fills company data from the selected gastronomy and loads the rooms and tables before
 * it opens the modal. currentStep selects which step BuildRenderTree draws and which footer
 * buttons appear. The order quantity is the number of selected table ids, and every price figure
 * is recomputed from that count and the chosen material. SubmitOrder posts the order as JSON,
 * sends a notification mail and a confirmation mail, and then always hands an
 * OrderAufstellerResult to the modal base.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Modals {
	/// <summary>
	/// The component has no markup of its own; it wraps ModalBase and supplies its header, body and
	/// footer as render fragments.
	/// </summary>
	public class OrderAufstellerModal : ComponentBase {
		/// <summary>
		/// Set only by the reference capture in BuildRenderTree, so Show and SubmitOrder need the
		/// component to have rendered at least once.
		/// </summary>
		private ModalBase<OrderAufstellerResult> MBase { get; set; }

		[Inject] private LocalizationService L { get; set; }

		[Inject] AppUtils AppUtils { get; set; }

		// State
		private int currentStep = 0;
		/// <summary>
		/// Must match the length of StepLabels and the four step branches in RenderBody; the last
		/// index (3) is the overview step that shows the order button.
		/// </summary>
		private const int totalSteps = 4;
		/// <summary>
		/// Holds a material id, a key of MaterialPrices, and not a display label.
		/// </summary>
		private string selectedMaterial = "holz";
		/// <summary>
		/// companyName, email and phone are filled only by Show; the contact step edits just
		/// contactName and notes.
		/// </summary>
		private string companyName = "";
		private string contactName = "";
		private string email = "";
		private string phone = "";
		private string notes = "";
		/// <summary>
		/// True while Show awaits LoadTables, so the tables step shows a spinner in place of the
		/// room list.
		/// </summary>
		private bool isLoadingTables = false;
		/// <summary>
		/// A reorder drops the sender and setup charges from the total and changes the header and
		/// mail wording.
		/// </summary>
		private bool isReorder = false;

		// Gastro data
		private Dictionary<string, List<ResTable>> tablesByRoom = new();
		/// <summary>
		/// Holds table ids, so the selection survives re-rendering and is independent of room
		/// names.
		/// </summary>
		private HashSet<string> selectedTables = new();

		// Preview
		private string previewImage = "";
		/// <summary>
		/// An empty previewImage means no preview overlay is rendered.
		/// </summary>
		private string previewMaterial = "";

		/// <summary>
		/// Every currency value in the overview and in both mails is formatted with this culture.
		/// </summary>
		private static readonly System.Globalization.CultureInfo culture =
			new System.Globalization.CultureInfo("de-AT");

		/// <summary>
		/// The order must follow the step indices 0 to 3 used by RenderBody, because RenderProgress
		/// indexes this array by step.
		/// </summary>
		private string[] StepLabels => [
			L["Order_Material"],
			L["Tables"],
			L["Order_Contact"],
			L["Order_Overview"]
		];

		// Derived
		private int quantity => selectedTables.Count;

		/// <summary>
		/// SenderPrice and SetupFee are one-time charges added only to first orders, 388 together.
		/// </summary>
		private const decimal SenderPrice = 189m;
		private const decimal SetupFee = 199m;

		/// <summary>
		/// Rendered as HTML by the tooltip button in the footer, so the localized texts are
		/// inserted as markup without encoding.
		/// </summary>
		private string orderInfoText => $@"
        <b>{L["Order_InfoTitle"]}</b><br><br>
        {L["Order_InfoText1"]}<br><br>
        <b>{L["Order_VolumeDiscount"]}:</b><br>
        • {L["Order_Discount25"]}<br>
        • {L["Order_Discount50"]}<br>
        • {L["Order_Discount75"]}<br><br>
        <b>{L["Order_FirstOrder"]}:</b><br>
        {L["Order_FirstOrderInfo"]}<br><br>
        <b>{L["Order_Reorder"]}:</b><br>
        {L["Order_ReorderInfo"]}<br><br>
        {L["Order_ConfirmationNote"]}
    ";

		// Materials
		private static readonly Dictionary<string, decimal> MaterialPrices = new()
		{
			["holz"] = 199m,
			["kunststoff"] = 189m,
			["beton"] = 219m,
			["duo"] = 189m
		};

		/// <summary>
		/// Sets the order in which material cards are drawn; ids must match the keys of
		/// MaterialPrices.
		/// </summary>
		private List<(string id, string label)> materials => [
			("holz", L["Order_MaterialWood"]),
				("kunststoff", L["Order_MaterialPlastic"]),
				("beton", L["Order_MaterialConcite"]),
				("duo", L["Order_MaterialDuo"])
		];

		/// <summary>
		/// Sorted from the highest threshold down, because GetDiscountPercent returns the first
		/// threshold the quantity reaches.
		/// </summary>
		private static readonly List<(int threshold, int percent)> VolumeDiscounts = [
			(75, 13), (50, 10), (25, 5)
		];

		/// <summary>
		/// Used for the order button and as the guard in SubmitOrder; the contact fields are not
		/// required.
		/// </summary>
		private bool IsFormValid => quantity > 0;

		/// <summary>
		/// Only the material and tables steps can block Next; since SelectMaterial ignores empty
		/// ids, step 0 passes after Show has set the default.
		/// </summary>
		private bool CanProceed => currentStep switch
		{
			0 => !string.IsNullOrEmpty(selectedMaterial),
			1 => quantity > 0,
			2 => true,
			_ => true
		};

		/// <summary>
		/// Order matters: state is reset before the first StateHasChanged so the previous order
		/// does not flash, and tables load before the modal is shown. The method awaits MBase.Show
		/// and returns its value.
		/// </summary>
		public async Task<OrderAufstellerResult> Show(bool reorder = false) {
			isReorder = reorder;
			currentStep = 0;

			// Pre-fill contact info from current gastro
			var gastro = App.Current.SelectedGastronomy;
			// Missing gastronomy data becomes empty strings, so the mail bodies and the JSON
			// payload never contain null text.
			companyName = gastro?.Name ?? "";
			email = gastro?.Email ?? "";
			phone = gastro?.Phone ?? "";
			contactName = "";
			notes = "";
			// The selection is cleared here rather than in LoadTables, so a reopened wizard starts
			// with no tables.
			selectedTables.Clear();
			selectedMaterial = "holz";

			isLoadingTables = true;
			StateHasChanged();

			// The finally block clears the spinner even if loading throws, so the tables step
			// cannot stay stuck in the loading state.
			try {
				await LoadTables();
			} finally {
				isLoadingTables = false;
				StateHasChanged();
			}

			return await MBase.Show();
		}

		/// <summary>
		/// Only backward jumps are allowed from the progress bar; clicking the current or a later
		/// step does nothing, so CanProceed cannot be bypassed.
		/// </summary>
		private void GoToStep(int step) {
			if (step < currentStep) {
				currentStep = step;
			}
		}

		/// <summary>
		/// The CanProceed check repeats the disabled state of the Next button; the upper bound
		/// stops the index at the overview step.
		/// </summary>
		private void NextStep() {
			if (CanProceed && currentStep < totalSteps - 1) {
				currentStep++;
			}
		}

		private void PreviousStep() {
			if (currentStep > 0) {
				currentStep--;
			}
		}

		/// <summary>
		/// Fills tablesByRoom from the rooms API; a failure shows a toast and leaves the dictionary
		/// empty, because it is cleared only after the call returns.
		/// </summary>
		private async Task LoadTables() {
			try {
				var roomsApi = new RoomsAndTablesApi();
				var response = await roomsApi.GetRoomsAndTablesAsync();
				tablesByRoom.Clear();

				if (response?.Rooms != null) {
					foreach (var room in response.Rooms) {
						// Rooms without tables are skipped, so every stored room has at least one
						// table.
						if (room.Tables != null && room.Tables.Count > 0) {
							string roomName = room.Name ?? L["Unknown"];
							// The indexer overwrites, so rooms with the same name, or several
							// unnamed rooms under the Unknown label, end up with the tables of the
							// last one.
							tablesByRoom[roomName] = room.Tables;
						}
					}
				}
			} catch (Exception) {
				await AppUtils.ShowToast(L["Error"], L["Order_TablesLoadFailed"], AppUtils.ToastType.Info);
			}
		}

		/// <summary>
		/// Adds the id when absent and removes it when present; quantity follows at once because it
		/// is the set's count.
		/// </summary>
		private void ToggleTable(string tableId) {
			if (selectedTables.Contains(tableId)) {
				selectedTables.Remove(tableId);
			} else {
				selectedTables.Add(tableId);
			}
		}

		/// <summary>
		/// Selects the whole room unless every table id in it is already selected, in which case it
		/// clears the room. With ids A and B and only A selected, one click selects both, a second
		/// click clears both.
		/// </summary>
		private void ToggleRoomSelection(string roomName) {
			if (!tablesByRoom.TryGetValue(roomName, out var tables)) return;

			// Tables without an id are left out, so they are never added or removed by a room
			// click.
			var tableIds = tables.Select(t => t.Id ?? "").Where(id => !string.IsNullOrEmpty(id)).ToList();
			bool allSelected = tableIds.All(id => selectedTables.Contains(id));

			if (allSelected) {
				foreach (var id in tableIds) {
					selectedTables.Remove(id);
				}
			} else {
				foreach (var id in tableIds) {
					selectedTables.Add(id);
				}
			}
		}

		/// <summary>
		/// Empty ids are ignored, so selectedMaterial keeps a value and step 0 stays passable.
		/// </summary>
		private void SelectMaterial(string material) {
			if (!string.IsNullOrEmpty(material))
				selectedMaterial = material;
		}

		/// <summary>
		/// Unknown ids fall back to the raw id, so the summary and mails still show some text.
		/// </summary>
		private string GetMaterialLabel(string material) {
			return material switch
			{
				"holz" => L["Order_MaterialWood"],
				"kunststoff" => L["Order_MaterialPlastic"],
				"beton" => L["Order_MaterialConcite"],
				"duo" => L["Order_MaterialDuo"],
				_ => material
			};
		}

		/// <summary>
		/// An unknown material is priced at 0 rather than throwing, which makes the subtotal 0 as
		/// well.
		/// </summary>
		private decimal GetMaterialPrice(string material) =>
			MaterialPrices.TryGetValue(material, out var price) ? price : 0m;

		/// <summary>
		/// Walks the list from the largest threshold down: 80 tables give 13, 60 give 10, 30 give
		/// 5, and 24 give 0.
		/// </summary>
		private int GetDiscountPercent() {
			foreach (var (threshold, percent) in VolumeDiscounts) {
				if (quantity >= threshold) return percent;
			}
			return 0;
		}

		/// <summary>
		/// Unit price times table count, for example 30 tables of holz at 199 give 5970.
		/// </summary>
		private decimal GetAufstellerSubtotal() =>
			GetMaterialPrice(selectedMaterial) * quantity;

		/// <summary>
		/// The discount applies only to the stand subtotal: 30 tables of holz give 5970 × 5 / 100 =
		/// 298.50.
		/// </summary>
		private decimal GetDiscountAmount() {
			int pct = GetDiscountPercent();
			if (pct == 0) return 0m;
			return GetAufstellerSubtotal() * pct / 100m;
		}

		/// <summary>
		/// Subtotal minus discount plus the one-time charges unless it is a reorder. A first order
		/// of 30 holz is 5970 − 298.50 + 388 = 6059.50; a reorder of 75 duo is 14175 − 1842.75 =
		/// 12332.25.
		/// </summary>
		private decimal GetTotal() {
			decimal aufsteller = GetAufstellerSubtotal();
			decimal discount = GetDiscountAmount();
			decimal setup = isReorder ? 0m : SenderPrice + SetupFee;
			decimal total = aufsteller - discount + setup;
			return total;
		}

		// Image preview
		private void ShowPreview(string imageSrc, string material) {
			// The label doubles as the image alt text and the caption under the preview.
			previewImage = imageSrc;
			previewMaterial = material;
		}

		/// <summary>
		/// Clearing previewImage is what hides the overlay on the next render.
		/// </summary>
		private void ClosePreview() {
			previewImage = "";
			previewMaterial = "";
		}

		/// <summary>
		/// Lists selected tables as "room | table" in dictionary order, then table order, without
		/// HTML encoding; SubmitOrder turns the separators into commas for the JSON payload.
		/// </summary>
		private string GetSelectedTablesText() {
			var tableList = new List<string>();
			foreach (var room in tablesByRoom) {
				foreach (var table in room.Value) {
					if (selectedTables.Contains(table.Id ?? "")) {
						tableList.Add($"{room.Key} | {table.Name}");
					}
				}
			}
			return string.Join("<br>", tableList);
		}

		/// <summary>
		/// Same list as GetSelectedTablesText, but each entry is HTML-encoded before joining,
		/// because it is inserted into the mail bodies as markup.
		/// </summary>
		private string GetSelectedTablesHtml() {
			var tableList = new List<string>();
			foreach (var room in tablesByRoom) {
				foreach (var table in room.Value) {
					if (selectedTables.Contains(table.Id ?? "")) {
						tableList.Add(WebUtility.HtmlEncode($"{room.Key} | {table.Name}"));
					}
				}
			}
			return string.Join("<br>", tableList);
		}

		/// <summary>
		/// Runs three phases in order: store the order through the HTTP API, send the two mails,
		/// then set the modal result. Failures in the first two phases are swallowed, so the result
		/// is set whenever at least one table is selected.
		/// </summary>
		private async Task SubmitOrder() {
			if (!IsFormValid) {
				await AppUtils.ShowToast(L["Error"], L["Order_SelectAtLeastOneTable"], AppUtils.ToastType.Info);
				return;
			}

			// Send order data to API for storage
			try {
				// The payload sends the localized material label, the unit price, the computed
				// total and the discount as a percentage, not as an amount.
				using var httpClient = new HttpClient();
				var apiUrl = "http://localhost:5280/api/orders";
				var content = new StringContent(
					JsonSerializer.Serialize(new {
						companyName = companyName,
						contactName = contactName,
						email = email,
						phone = phone,
						material = GetMaterialLabel(selectedMaterial),
						quantity = quantity,
						tables = GetSelectedTablesText().Replace("<br>", ", "),
						price = GetMaterialPrice(selectedMaterial),
						total = GetTotal(),
						discount = GetDiscountPercent(),
						isReorder = isReorder,
						notes = notes
					}),
					Encoding.UTF8,
					"application/json"
				);
				// The response is not inspected, so an error status from the endpoint does not
				// stop the mails.
				var apiResponse = await httpClient.PostAsync(apiUrl, content);
			} catch (Exception) {
				// API storage failed, but continue with email
			}

			// Send order notification email to support
			try {
				// Both mails share one try block, so if the support mail throws, the customer
				// confirmation is not sent.
				var orderType = isReorder ? L["Order_Reorder"] : L["Order_FirstOrder"];
				var emailApi = new MessagesApi();

				// Prepare discount HTML
				string discountText = GetDiscountPercent() > 0
					? $"Mengenrabatt ({GetDiscountPercent()}%): -{GetDiscountAmount().ToString("C", culture)}<br>"
					: "";

				// Email to support (NOTIFICATION)
				var selectedTablesText = GetSelectedTablesHtml();
				// The support mail encodes every user-entered field and uses the encoded table
				// list; the discount line is built once and reused in both bodies.
				var supportSubject = $"[Tablini] {orderType} - {companyName}";
				var supportBody =
					$"<b>TABLINI AUFSTELLER {orderType.ToUpper()}</b><br><br>" +
					$"<b>KONTAKTDATEN</b><br>" +
					$"Restaurant: {WebUtility.HtmlEncode(companyName)}<br>" +
					$"Ansprechpartner: {WebUtility.HtmlEncode(contactName)}<br>" +
					$"E-Mail: {WebUtility.HtmlEncode(email)}<br>" +
					$"Telefon: {WebUtility.HtmlEncode(phone)}<br><br>" +
					$"<b>BESTELLUNG</b><br>" +
					$"Material: {GetMaterialLabel(selectedMaterial)}<br>" +
					$"Anzahl: {quantity} Stück<br>" +
					$"Einzelpreis: {GetMaterialPrice(selectedMaterial).ToString("C", culture)}<br>" +
					$"Zwischensumme: {GetAufstellerSubtotal().ToString("C", culture)}<br>" +
					$"{discountText}" +
					$"{(!isReorder ? $"Sender (USB-C): {SenderPrice.ToString("C", culture)}<br>Einrichtung: {SetupFee.ToString("C", culture)}<br>" : "")}" +
					$"<br><b>GESAMT (netto): {GetTotal().ToString("C", culture)}</b><br><br>" +
					$"<b>AUSGEWÄHLTE TISCHE</b><br>{selectedTablesText}<br><br>" +
					$"{(string.IsNullOrWhiteSpace(notes) ? "" : "<b>ANMERKUNGEN</b><br>" + WebUtility.HtmlEncode(notes) + "<br>")}";

				// The support mail goes to a fixed recipient; the customer confirmation goes to
				// the email field taken from the gastronomy in Show.
				var supportMailRequest = new ObveVik.Model.ReqSendMail(supportSubject, supportBody, "support@company.example");
				await AppUtils.ApiCall<Res>(async () => {
					return await emailApi.SendMailAsync(supportMailRequest);
				});

				// Email to customer (CONFIRMATION)
				var customerSubject = $"Ihre Tablini {orderType} - Bestätigung";
				// Without a contact name the greeting has no name; otherwise the name is
				// HTML-encoded like the other user input.
				var customerGreeting = string.IsNullOrWhiteSpace(contactName) ? "Guten Tag," : $"Guten Tag {WebUtility.HtmlEncode(contactName)},";
				var customerBody =
					$"<b>Vielen Dank für Ihre Bestellung!</b><br><br>" +
					$"{customerGreeting}<br><br>" +
					$"wir haben Ihre {orderType} erhalten und werden diese schnellstmöglich bearbeiten.<br><br>" +
					$"<b>BESTELLÜBERSICHT</b><br>" +
					$"Material: {GetMaterialLabel(selectedMaterial)}<br>" +
					$"Anzahl: {quantity} Stück<br>" +
					$"Einzelpreis: {GetMaterialPrice(selectedMaterial).ToString("C", culture)}<br>" +
					$"Zwischensumme: {GetAufstellerSubtotal().ToString("C", culture)}<br>" +
					$"{discountText}" +
					$"{(!isReorder ? $"Sender (USB-C): {SenderPrice.ToString("C", culture)}<br>Einrichtung: {SetupFee.ToString("C", culture)}<br>" : "")}" +
					$"<br><b>GESAMT (netto): {GetTotal().ToString("C", culture)}</b><br><br>" +
					$"Bei Fragen stehen wir Ihnen gerne zur Verfügung.<br><br>" +
					$"Mit freundlichen Grüßen,<br>Ihr Selretor Team<br><br>" +
					$"<small>Selretor Gastro Software GmbH | Musterstraße 1, 1010 Wien | support@company.example</small>";

				// The customer body carries the same price lines as the support body but leaves
				// out the contact data and the table list.
				var customerMailRequest = new ObveVik.Model.ReqSendMail(customerSubject, customerBody, email);
				await AppUtils.ApiCall<Res>(async () => {
					return await emailApi.SendMailAsync(customerMailRequest);
				});
			} catch (Exception) {
				// Email sending failed, but still show confirmation to user
			}


			// Material is the id, not the label sent in the JSON payload and the mails.
			var result = new OrderAufstellerResult
			{
				IsReorder = isReorder,
				Material = selectedMaterial,
				Quantity = quantity,
				CompanyName = companyName,
				ContactName = contactName,
				Email = email,
				Phone = phone,
				Notes = notes
			};

			// Reached even when storage or mail sending failed, so the caller cannot tell from the
			// result whether those steps succeeded.
			MBase.SetResult(result);
		}

		// Rendering
		protected override void BuildRenderTree(RenderTreeBuilder builder) {
			// Header, Body and Footer are bound to methods, so each render reads the current
			// wizard state.
			builder.OpenComponent<ModalBase<OrderAufstellerResult>>(0);
			builder.AddComponentParameter(1, "Class", "modal--md");
			builder.AddComponentParameter(2, "Style", "height:100dVH; max-height:850px;");
			builder.AddComponentParameter(3, "Header", new RenderFragment(RenderHeader));
			builder.AddComponentParameter(4, "Body", new RenderFragment(RenderBody));
			builder.AddComponentParameter(5, "Footer", new RenderFragment(RenderFooter));
			// This capture is the only place MBase is set.
			builder.AddComponentReferenceCapture(6, value => MBase = (ModalBase<OrderAufstellerResult>)value);
			builder.CloseComponent();
		}

		private void RenderHeader(RenderTreeBuilder builder) {
			// The step number is shown 1-based, so step index 0 reads as step 1 of 4.
			builder.AddContent(0, isReorder ? L["Order_Reorder"] : L["Order_Order"]);
			builder.AddContent(1, $" - {L["Order_Step"]} {currentStep + 1} {L["of"]} {totalSteps}");
		}

		/// <summary>
		/// The preview overlay and exactly one step are drawn; each branch uses its own sequence
		/// number so Blazor can tell the steps apart when diffing.
		/// </summary>
		private void RenderBody(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "order-aufsteller-container");
			builder.AddContent(2, new RenderFragment(RenderProgress));

			if (!string.IsNullOrEmpty(previewImage)) {
				builder.AddContent(3, new RenderFragment(RenderPreview));
			}

			if (currentStep == 0) {
				builder.AddContent(4, new RenderFragment(RenderMaterialStep));
			}
			if (currentStep == 1) {
				builder.AddContent(5, new RenderFragment(RenderTablesStep));
			}
			if (currentStep == 2) {
				builder.AddContent(6, new RenderFragment(RenderContactStep));
			}
			if (currentStep == 3) {
				builder.AddContent(7, new RenderFragment(RenderOverviewStep));
			}

			builder.CloseElement();
		}

		private void RenderProgress(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wizard-progress");

			// Draws one indicator per step and a connector after each step but the last, three
			// connectors for four steps.
			for (int i = 0; i < totalSteps; i++) {
				// The loop variable is copied because a for-loop variable is shared across
				// iterations; a lambda capturing i would see 4 when clicked, not its own step.
				int stepIndex = i;

				builder.OpenElement(2, "div");
				// Steps before the current one are marked completed and show a check icon instead
				// of their number.
				builder.AddAttribute(3, "class", "wizard-step " + (stepIndex == currentStep ? "active" : "") + " " + (stepIndex < currentStep ? "completed" : ""));
				builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => GoToStep(stepIndex)));

				builder.OpenElement(5, "div");
				builder.AddAttribute(6, "class", "step-indicator");
				if (stepIndex < currentStep) {
					builder.AddMarkupContent(7, "<i class=\"mdi mdi-check\"></i>");
				} else {
					builder.AddContent(8, stepIndex + 1);
				}
				builder.CloseElement();

				builder.OpenElement(9, "span");
				builder.AddAttribute(10, "class", "step-label");
				builder.AddContent(11, StepLabels[stepIndex]);
				builder.CloseElement();

				builder.CloseElement();

				if (stepIndex < totalSteps - 1) {
					builder.OpenElement(12, "div");
					builder.AddAttribute(13, "class", "step-connector " + (stepIndex < currentStep ? "completed" : ""));
					builder.CloseElement();
				}
			}

			builder.CloseElement();
		}

		/// <summary>
		/// Clicking the dark overlay closes the preview; the inner content stops propagation so
		/// clicks on the image do not close it, and the close button calls ClosePreview itself.
		/// </summary>
		private void RenderPreview(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "image-preview-overlay");
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePreview));

			builder.OpenElement(3, "div");
			builder.AddAttribute(4, "class", "image-preview-content");
			builder.AddEventStopPropagationAttribute(5, "onclick", true);

			builder.OpenElement(6, "img");
			builder.AddAttribute(7, "src", previewImage);
			builder.AddAttribute(8, "alt", previewMaterial);
			builder.CloseElement();

			builder.OpenElement(9, "div");
			builder.AddAttribute(10, "class", "image-preview-label");
			builder.AddContent(11, previewMaterial);
			builder.CloseElement();

			builder.OpenElement(12, "button");
			builder.AddAttribute(13, "class", "image-preview-close");
			builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ClosePreview));
			builder.AddMarkupContent(15, "<i class=\"mdi mdi-close\"></i>");
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Draws one card per entry in materials; the card marked selected follows
		/// selectedMaterial, and the duo card gets the bestseller badge.
		/// </summary>
		private void RenderMaterialStep(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wizard-step-content");

			builder.OpenElement(2, "h3");
			builder.AddContent(3, L["Order_SelectMaterial"]);
			builder.CloseElement();

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "product-grid");

			foreach (var (id, label) in materials) {
				bool isSelected = selectedMaterial == id;
				bool isBestseller = id == "duo";
				// Image paths come from the material id, so each id needs a matching image file.
				string imageSrc = "images/" + id + ".jpg";

				builder.OpenElement(6, "div");
				builder.AddAttribute(7, "class", "product-card " + (isSelected ? "selected" : "") + " " + (isBestseller ? "bestseller" : ""));
				builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SelectMaterial(id)));

				if (isBestseller) {
					builder.OpenElement(9, "div");
					builder.AddAttribute(10, "class", "bestseller-badge");
					builder.AddContent(11, L["Order_Bestseller"]);
					builder.CloseElement();
				}

				builder.OpenElement(12, "div");
				builder.AddAttribute(13, "class", "product-card-image");
				// Clicking the image opens the preview, and stopping propagation keeps the same
				// click from also selecting the material.
				builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowPreview(imageSrc, label)));
				builder.AddEventStopPropagationAttribute(15, "onclick", true);
				builder.OpenElement(16, "img");
				builder.AddAttribute(17, "src", imageSrc);
				builder.AddAttribute(18, "alt", label);
				builder.CloseElement();
				builder.AddMarkupContent(19, "<div class=\"zoom-hint\"><i class=\"mdi mdi-magnify-plus-outline\"></i></div>");
				builder.CloseElement();

				builder.OpenElement(20, "div");
				builder.AddAttribute(21, "class", "product-card-footer");

				builder.OpenElement(22, "div");
				builder.AddAttribute(23, "class", "product-card-radio");
				builder.OpenElement(24, "div");
				builder.AddAttribute(25, "class", "radio-outer");
				if (isSelected) {
					builder.AddMarkupContent(26, "<div class=\"radio-inner\"></div>");
				}
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(27, "div");
				builder.AddAttribute(28, "class", "product-card-info");
				builder.OpenElement(29, "span");
				builder.AddAttribute(30, "class", "product-card-name");
				builder.AddContent(31, label);
				builder.CloseElement();
				builder.CloseElement();

				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// While tables load, only the spinner shows; afterwards each room gets a header that
		/// toggles the whole room and a button per table.
		/// </summary>
		private void RenderTablesStep(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wizard-step-content");

			builder.OpenElement(2, "h3");
			builder.AddContent(3, L["Order_SelectTables"]);
			builder.AddContent(4, " ");
			builder.OpenElement(5, "span");
			builder.AddAttribute(6, "class", "selection-count");
			builder.AddContent(7, $"({selectedTables.Count} {L["Order_Selected"]})");
			builder.CloseElement();
			builder.CloseElement();

			if (isLoadingTables) {
				builder.OpenElement(8, "div");
				builder.AddAttribute(9, "class", "loading-tables");
				builder.AddMarkupContent(10, "<p class=\"smallspinner\" role=\"status\"></p>");
				builder.OpenElement(11, "span");
				builder.AddContent(12, L["Order_LoadingTables"]);
				builder.CloseElement();
				builder.CloseElement();
			} else {
				builder.OpenElement(13, "div");
				builder.AddAttribute(14, "class", "table-list");

				foreach (var room in tablesByRoom) {
					string roomName = room.Key;
					// Counts selected tables in this room for the "selected / total" badge,
					// looking them up by id like ToggleTable does.
					int selectedInRoom = room.Value.Count(t => selectedTables.Contains(t.Id ?? ""));

					builder.OpenElement(15, "div");
					builder.AddAttribute(16, "class", "room-group");

					builder.OpenElement(17, "div");
					builder.AddAttribute(18, "class", "room-header");
					builder.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleRoomSelection(roomName)));
					builder.OpenElement(20, "span");
					builder.AddAttribute(21, "class", "room-name");
					builder.AddContent(22, roomName);
					builder.CloseElement();
					builder.OpenElement(23, "span");
					builder.AddAttribute(24, "class", "room-count");
					builder.AddContent(25, $"{selectedInRoom} / {room.Value.Count}");
					builder.CloseElement();
					builder.CloseElement();

					builder.OpenElement(26, "div");
					builder.AddAttribute(27, "class", "room-tables");
					foreach (var table in room.Value) {
						string tableId = table.Id ?? "";
						bool isSelected = selectedTables.Contains(tableId);

						builder.OpenElement(28, "div");
						builder.AddAttribute(29, "class", "btn table-button " + (isSelected ? "selected" : ""));
						builder.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ToggleTable(tableId)));
						builder.AddContent(31, table.Name);
						builder.CloseElement();
					}
					builder.CloseElement();

					builder.CloseElement();
				}

				builder.CloseElement();
			}

			builder.CloseElement();
		}

		/// <summary>
		/// Only contact name and notes are editable; Value and ValueChanged give two-way binding
		/// into the component's fields.
		/// </summary>
		private void RenderContactStep(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wizard-step-content");

			builder.OpenElement(2, "h3");
			builder.AddContent(3, L["Order_ContactAndNotes"]);
			builder.CloseElement();

			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "contact-section");

			builder.OpenComponent<TxInput<string>>(6);
			builder.AddComponentParameter(7, "Label", L["Order_ContactPerson"]);
			builder.AddComponentParameter(8, "Value", contactName);
			builder.AddComponentParameter(9, "ValueChanged", EventCallback.Factory.Create<string>(this, value => contactName = value));
			builder.CloseComponent();

			builder.OpenComponent<TxTextArea>(10);
			builder.AddComponentParameter(11, "Label", L["Order_Notes"]);
			builder.AddComponentParameter(12, "Rows", 4);
			builder.AddComponentParameter(13, "Placeholder", L["Order_NotesPlaceholder"]);
			builder.AddComponentParameter(14, "Value", notes);
			builder.AddComponentParameter(15, "ValueChanged", EventCallback.Factory.Create<string>(this, value => notes = value));
			builder.CloseComponent();

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Shows material, count and the optional contact and notes, then price rows that mirror
		/// GetTotal line by line.
		/// </summary>
		private void RenderOverviewStep(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "wizard-step-content");

			builder.OpenElement(2, "h3");
			builder.AddContent(3, L["Order_ReviewOrder"]);
			builder.CloseElement();

			// Summary
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "summary-section");

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "summary-item");
			builder.OpenElement(8, "span");
			builder.AddAttribute(9, "class", "summary-label");
			builder.AddContent(10, L["Order_Material"]);
			builder.CloseElement();
			builder.OpenElement(11, "span");
			builder.AddAttribute(12, "class", "summary-value");
			builder.AddContent(13, GetMaterialLabel(selectedMaterial));
			builder.CloseElement();
			builder.CloseElement();

			builder.OpenElement(14, "div");
			builder.AddAttribute(15, "class", "summary-item");
			builder.OpenElement(16, "span");
			builder.AddAttribute(17, "class", "summary-label");
			builder.AddContent(18, L["Order_TableCount"]);
			builder.CloseElement();
			builder.OpenElement(19, "span");
			builder.AddAttribute(20, "class", "summary-value");
			builder.AddContent(21, $"{quantity} {L["Order_Pieces"]}");
			builder.CloseElement();
			builder.CloseElement();

			// Contact person and notes rows appear only when they hold more than whitespace.
			if (!string.IsNullOrWhiteSpace(contactName)) {
				builder.OpenElement(22, "div");
				builder.AddAttribute(23, "class", "summary-item");
				builder.OpenElement(24, "span");
				builder.AddAttribute(25, "class", "summary-label");
				builder.AddContent(26, L["Order_ContactPersonLabel"]);
				builder.CloseElement();
				builder.OpenElement(27, "span");
				builder.AddAttribute(28, "class", "summary-value");
				builder.AddContent(29, contactName);
				builder.CloseElement();
				builder.CloseElement();
			}

			if (!string.IsNullOrWhiteSpace(notes)) {
				builder.OpenElement(30, "div");
				builder.AddAttribute(31, "class", "summary-item");
				builder.OpenElement(32, "span");
				builder.AddAttribute(33, "class", "summary-label");
				builder.AddContent(34, L["Order_NotesLabel"]);
				builder.CloseElement();
				builder.OpenElement(35, "span");
				builder.AddAttribute(36, "class", "summary-value");
				builder.AddContent(37, notes);
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.CloseElement();

			// Price overview
			builder.OpenElement(38, "div");
			builder.AddAttribute(39, "class", "order-preview");

			builder.OpenElement(40, "h4");
			builder.AddContent(41, L["Order_PriceOverview"]);
			builder.CloseElement();

			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "price-card");

			builder.OpenElement(44, "div");
			builder.AddAttribute(45, "class", "price-row");
			builder.OpenElement(46, "span");
			builder.AddAttribute(47, "class", "price-label");
			builder.AddContent(48, $"{quantity} x Tablini {GetMaterialLabel(selectedMaterial)}");
			builder.CloseElement();
			builder.OpenElement(49, "span");
			builder.AddAttribute(50, "class", "price-value");
			builder.AddContent(51, GetAufstellerSubtotal().ToString("C", culture));
			builder.CloseElement();
			builder.CloseElement();

			// The discount row appears only when a threshold is reached, at 25 tables or more.
			if (GetDiscountPercent() > 0) {
				builder.OpenElement(52, "div");
				builder.AddAttribute(53, "class", "price-row discount");
				builder.OpenElement(54, "span");
				builder.AddAttribute(55, "class", "price-label");
				builder.AddContent(56, $"{L["Order_VolumeDiscount"]} ({GetDiscountPercent()}%)");
				builder.CloseElement();
				builder.OpenElement(57, "span");
				builder.AddAttribute(58, "class", "price-value");
				builder.AddContent(59, "-" + GetDiscountAmount().ToString("C", culture));
				builder.CloseElement();
				builder.CloseElement();
			}

			// The sender and setup rows are left out for reorders, matching the zero setup charge
			// in GetTotal.
			if (!isReorder) {
				builder.OpenElement(60, "div");
				builder.AddAttribute(61, "class", "price-row");
				builder.OpenElement(62, "span");
				builder.AddAttribute(63, "class", "price-label");
				builder.AddContent(64, "1 x " + L["Order_Sender"]);
				builder.CloseElement();
				builder.OpenElement(65, "span");
				builder.AddAttribute(66, "class", "price-value");
				builder.AddContent(67, SenderPrice.ToString("C", culture));
				builder.CloseElement();
				builder.CloseElement();

				builder.OpenElement(68, "div");
				builder.AddAttribute(69, "class", "price-row");
				builder.OpenElement(70, "span");
				builder.AddAttribute(71, "class", "price-label");
				builder.AddContent(72, "1 x " + L["Order_SetupFee"]);
				builder.CloseElement();
				builder.OpenElement(73, "span");
				builder.AddAttribute(74, "class", "price-value");
				builder.AddContent(75, SetupFee.ToString("C", culture));
				builder.CloseElement();
				builder.CloseElement();
			}

			builder.OpenElement(76, "div");
			builder.AddAttribute(77, "class", "price-row total");
			builder.OpenElement(78, "span");
			builder.AddAttribute(79, "class", "price-label");
			builder.AddContent(80, L["Order_TotalNet"]);
			builder.CloseElement();
			builder.OpenElement(81, "span");
			builder.AddAttribute(82, "class", "price-value");
			builder.AddContent(83, GetTotal().ToString("C", culture));
			builder.CloseElement();
			builder.CloseElement();

			builder.CloseElement();

			builder.OpenElement(84, "p");
			builder.AddAttribute(85, "class", "preview-note");
			builder.AddMarkupContent(86, "<i class=\"mdi mdi-information-outline\"></i> ");
			builder.AddContent(87, L["Order_PriceNote"]);
			builder.CloseElement();

			builder.CloseElement();
			builder.CloseElement();
		}

		/// <summary>
		/// Back shows from step 1 on, Next on steps 0 to 2, and the order button only on the
		/// overview step, disabled without a selected table.
		/// </summary>
		private void RenderFooter(RenderTreeBuilder builder) {
			builder.OpenElement(0, "div");
			builder.AddAttribute(1, "class", "modal-footer-left");
			builder.OpenComponent<TxTooltipButton>(2);
			// AllowHtml lets the tooltip render the markup built in orderInfoText.
			builder.AddComponentParameter(3, "AllowHtml", true);
			builder.AddComponentParameter(4, "Text", orderInfoText);
			builder.CloseComponent();
			builder.CloseElement();

			builder.OpenElement(5, "div");
			builder.AddAttribute(6, "class", "modal-footer-right");

			if (currentStep > 0) {
				builder.OpenElement(7, "button");
				builder.AddAttribute(8, "type", "button");
				builder.AddAttribute(9, "class", "btn");
				builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PreviousStep));
				builder.AddMarkupContent(11, "<i class=\"mdi mdi-chevron-left\"></i> ");
				builder.AddContent(12, L["Back"]);
				builder.CloseElement();
			}

			if (currentStep < totalSteps - 1) {
				builder.OpenElement(13, "button");
				builder.AddAttribute(14, "type", "button");
				builder.AddAttribute(15, "class", "btn btn-primary");
				builder.AddAttribute(16, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NextStep));
				builder.AddAttribute(17, "disabled", !CanProceed);
				builder.AddContent(18, L["Next"]);
				builder.AddMarkupContent(19, " <i class=\"mdi mdi-chevron-right\"></i>");
				builder.CloseElement();
			} else {
				builder.OpenElement(20, "button");
				builder.AddAttribute(21, "type", "button");
				builder.AddAttribute(22, "class", "btn btn-primary");
				builder.AddAttribute(23, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SubmitOrder));
				builder.AddAttribute(24, "disabled", !IsFormValid);
				builder.AddMarkupContent(25, "<i class=\"mdi mdi-cart-check\"></i> ");
				builder.AddContent(26, L["Order_OrderNow"]);
				builder.CloseElement();
			}

			builder.CloseElement();
		}

		/// <summary>
		/// Returned through the modal after a submit; it carries the material id, the table count
		/// and the contact data, but no prices or table ids.
		/// </summary>
		public class OrderAufstellerResult
		{
			public string Material { get; set; } = "";
			public int Quantity { get; set; }
			public bool IsReorder { get; set; }
			public string CompanyName { get; set; } = "";
			public string ContactName { get; set; } = "";
			public string Email { get; set; } = "";
			public string Phone { get; set; } = "";
			public string Notes { get; set; } = "";
		}
	}
}
