/*
 * Renders the /messages page, which lists SMS or email messages, with an outbox table and a sent
 * table on each tab, plus a search that replaces both tables with one result list. Reload is the
 * central entry point: it resets paging, opens a LoadMonitor scope and calls the normal or search
 * loaders for the current Tab. Tab switches, searches, clears, successful deletes and changed
 * modal results all end in Reload. Each list pages in by infinite scrolling: after every render
 * OnAfterRenderAsync registers the visible sentinel divs with the JS infiniteScroll helper, whose
 * callback OnReachedListEnd appends the next page through the matching loader. Each of the four
 * lists keeps a page counter, a has-next flag, a loading flag and an id set, and Reload, the
 * loaders and that callback all share them.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;

namespace ValreFen.Components.Pages
{
	/// <summary>
	/// Page component for the message lists. It implements IAsyncDisposable so that the JS scroll
	/// observers it registers are removed when the page is disposed.
	/// </summary>
	[Route("/messages")]
	public class Messages : ComponentBase, IAsyncDisposable
	{
		/// <summary>
		/// The reference captures in the modal-root section fill these during rendering, so they
		/// stay null until the first render. The handlers that call Show on them run from user
		/// clicks.
		/// </summary>
		EditReservationModal editReservationModal;
		EditContactModal editContactModal;
		ViewEmailMessageModal emailModal;
		ViewSmsMessageModal smsModal;

		/// <summary>
		/// Localized text lookup: every visible label and toast text is read through its indexer
		/// with a resource key.
		/// </summary>
		[Inject] LocalizationService L { get; set; }
		[Inject] NavigationManager NavigationManager { get; set; }
		[Inject] IJSRuntime JS { get; set; }
		[Inject] AppUtils AppUtils { get; set; }

		/// <summary>
		/// One client for the lifetime of the page, used for the list, search and delete calls. The
		/// reservation and contact lookups create their own clients instead.
		/// </summary>
		private readonly MessagesApi api = new();
		/// <summary>
		/// Active tab, "sms" or "email". Reload and OnAfterRenderAsync treat any value other than
		/// "sms" as email.
		/// </summary>
		private string Tab = "sms";
		/// <summary>
		/// Number of messages requested per page, shared by all four paged lists.
		/// </summary>
		private int _pageSize = 50;
		/// <summary>
		/// Each page counter holds the index of the next page to request, starting at 1. A loader
		/// raises it only when the server reports more pages, so after the last page it keeps
		/// pointing at that page and the matching _hasNext flag blocks further requests.
		/// </summary>
		private int _pageSmsOutbox = 1;
		private int _pageSmsSent = 1;
		private int _pageEmailOutbox = 1;
		private int _pageEmailSent = 1;
		/// <summary>
		/// True while the server's PageCount is larger than the page just loaded. OnReachedListEnd
		/// ignores a sentinel whose flag is false.
		/// </summary>
		private bool _hasNextSmsOutbox;
		private bool _hasNextSmsSent;
		private bool _hasNextEmailOutbox;
		private bool _hasNextEmailSent;
		/// <summary>
		/// Set only while an append runs. They show the loading-more line under a table, and they
		/// stop a second append on the same list while one is still pending.
		/// </summary>
		private bool _loadingSmsOutbox;
		private bool _loadingSmsSent;
		private bool _loadingEmailOutbox;
		private bool _loadingEmailSent;
		/// <summary>
		/// Reference passed to the JS helper so that it can call OnReachedListEnd. It is created on
		/// the first render and released in DisposeAsync.
		/// </summary>
		private DotNetObjectReference<Messages>? _dotRef;

		/// <summary>
		/// Page-wide loading state. It is read as a bool for the header spinner and for the Loading
		/// rows in both tables, and Reload and full SMS outbox loads open it as a disposable scope.
		/// </summary>
		private LoadMonitor IsLoading;
		/// <summary>
		/// Null means not loaded yet or cleared by a search. The SMS table renders null and empty
		/// lists the same way, while the email table renders null as a blank row.
		/// </summary>
		private List<ResSmsMessage>? SmsOutbox;
		private List<ResSmsMessage>? SmsSent;
		private List<ResSmsMessage>? SmsSearchResults;
		private List<ResEmailMessage>? EmailOutbox;
		private List<ResEmailMessage>? EmailSent;
		private List<ResEmailMessage>? EmailSearchResults;

		/// <summary>
		/// Message ids already shown in each list, so that a message returned again on a later page
		/// is not added twice. A full load rebuilds the set from the new list. Messages without an
		/// id count as 0 and never count as duplicates.
		/// </summary>
		private HashSet<int> _idsSmsOut = new();
		private HashSet<int> _idsSmsSent = new();
		private HashSet<int> _idsEmailOut = new();
		private HashSet<int> _idsEmailSent = new();

		/// <summary>
		/// Selected search field, "res" for reservation id or "contact" for contact name. It
		/// decides which input is rendered and which value OnSearch snapshots.
		/// </summary>
		private string _searchBy = "res";
		/// <summary>
		/// Raw input text bound to the search inputs. It is read only when a search is started.
		/// </summary>
		private string _searchReservationIdText = "";
		private string _searchContactName = "";


		/// <summary>
		/// Builds the page by hand with fixed sequence numbers: header content into the two top-bar
		/// sections, the tab switch and search box, the tables of the current tab, and the modals
		/// into the modal-root section. Each normal table is followed by an empty 1px sentinel div
		/// with a fixed id, which OnAfterRenderAsync registers for infinite scrolling. These
		/// sentinels exist only outside search mode and only for the visible tab.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			//TOPBAR________________________________________
			builder.OpenComponent<SectionContent>(0);
			builder.AddComponentParameter(1, "SectionName", "top-bar-left");
			builder.AddAttribute(2, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((content) =>
			{
				content.OpenElement(3, "div");
				content.AddAttribute(4, "class", "header-group");
				content.OpenElement(5, "h1");
				content.AddContent(6, L["Msg_Title"]);
				content.CloseElement();
				if (IsLoading)
				{
					content.AddMarkupContent(7, "<span class=\"spinner small\" role=\"status\"></span>");
				}
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(8, "\r\n\r\n");

			builder.OpenComponent<SectionContent>(9);
			builder.AddComponentParameter(10, "SectionName", "top-bar-right");
			builder.AddAttribute(11, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((content) =>
			{
				content.OpenElement(12, "button");
				content.AddAttribute(13, "class", "header-button");
				// Re-runs Reload in the current mode, so in search mode it repeats the active
				// search instead of resetting the lists.
				content.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, (Func<Task>)(async () => await Reload())));
				content.AddMarkupContent(15, "<i class=\"mdi mdi-reload\"></i>");
				content.CloseElement();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(16, "\r\n\r\n");

			//MAIN________________________________________
			builder.OpenElement(17, "div");
			builder.AddAttribute(18, "class", "page-container");

			//SWITCH________________
			builder.OpenElement(19, "div");
			builder.AddAttribute(20, "class", "block header");
			builder.OpenElement(21, "div");
			builder.AddAttribute(22, "class", "s1");
			builder.AddAttribute(23, "style", "align-self:start;");
			builder.OpenElement(24, "h2");
			builder.AddContent(25, L["Msg_Type"]);
			builder.CloseElement();
			builder.AddMarkupContent(26, "\r\n            ");
			builder.OpenElement(27, "div");
			builder.AddAttribute(28, "class", "tab-menu s2");
			builder.AddAttribute(29, "style", "flex-wrap:nowrap;");
			builder.OpenElement(30, "button");
			builder.AddAttribute(31, "style", "min-width:100px; width:100%;max-width:200px;");
			builder.AddAttribute(32, "class", "btn tab-menu-button " + (Tab == "sms" ? "active" : ""));
			builder.AddAttribute(33, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToSms));
			builder.AddMarkupContent(34, "\r\n                    SMS\r\n                ");
			builder.CloseElement();
			builder.AddMarkupContent(35, "\r\n                ");
			builder.OpenElement(36, "button");
			builder.AddAttribute(37, "style", "min-width:100px; width:100%; max-width:200px;");
			builder.AddAttribute(38, "class", "btn tab-menu-button " + (Tab == "email" ? "active" : ""));
			builder.AddAttribute(39, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, SwitchToEmail));
			builder.AddContent(40, L["Msg_Emails"]);
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(41, "\r\n\r\n        ");

			builder.OpenElement(42, "div");
			builder.AddAttribute(43, "class", "message-search-container s1 right");
			builder.OpenElement(44, "h2");
			builder.AddAttribute(45, "style", "text-align:left;");
			builder.AddContent(46, L["Search"]);
			builder.CloseElement();
			builder.AddMarkupContent(47, "\r\n            ");
			// Changing the search field goes through OnSearchByChanged, which also empties both
			// input texts.
			builder.OpenComponent<TxSelect<string>>(48);
			builder.AddComponentParameter(49, "Style", "margin-bottom:3px;");
			builder.AddComponentParameter(50, "Class", "s2");
			builder.AddComponentParameter(51, "Options", SearchByOptions);
			builder.AddComponentParameter(52, "Value", _searchBy);
			builder.AddComponentParameter(53, "ValueChanged", EventCallback.Factory.Create<string>(this, OnSearchByChanged));
			builder.CloseComponent();

			// Only one input exists at a time: a numeric one for the reservation id, a text one
			// for the name. Both refuse empty searches and share the OnSearch and OnSearchCleared
			// handlers.
			if (_searchBy == "res")
			{
				builder.OpenComponent<TxSearchInput>(54);
				builder.AddComponentParameter(55, "InputType", "number");
				builder.AddComponentParameter(56, "ShowIcon", false);
				builder.AddComponentParameter(57, "ShowSearchButton", true);
				builder.AddComponentParameter(58, "AllowEmptySearch", false);
				builder.AddComponentParameter(59, "OnCleared", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnSearchCleared));
				builder.AddComponentParameter(60, "OnSearch", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnSearch));
				builder.AddComponentParameter(61, "Placeholder", L["Msg_ExampleId"]);
				builder.AddComponentParameter(62, "Value", _searchReservationIdText);
				// Typing only stores the text. Nothing loads until OnSearch runs, which parses
				// this text through SearchReservationId.
				builder.AddComponentParameter(63, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchReservationIdText = value));
				builder.CloseComponent();
			}
			else
			{
				builder.OpenComponent<TxSearchInput>(64);
				builder.AddComponentParameter(65, "InputType", "text");
				builder.AddComponentParameter(66, "ShowIcon", false);
				builder.AddComponentParameter(67, "ShowSearchButton", true);
				builder.AddComponentParameter(68, "AllowEmptySearch", false);
				builder.AddComponentParameter(69, "OnCleared", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnSearchCleared));
				builder.AddComponentParameter(70, "OnSearch", Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnSearch));
				builder.AddComponentParameter(71, "Placeholder", L["Msg_ExampleName"]);
				builder.AddComponentParameter(72, "Value", _searchContactName);
				builder.AddComponentParameter(73, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _searchContactName = value));
				builder.CloseComponent();
			}

			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(74, "\r\n\r\n    \r\n\r\n    ");

			builder.OpenElement(75, "div");
			builder.AddAttribute(76, "class", "block c4");
			builder.OpenElement(77, "div");
			builder.AddAttribute(78, "class", "table-wrapper s4");
			if (Tab == "sms")
			{
				// Outside search mode both lists of the tab are shown, each followed by its scroll
				// sentinel. In search mode only the result table is shown and no sentinel exists.
				if (!SearchMode)
				{
					builder.OpenElement(79, "h2");
					builder.AddContent(80, L["Msg_SmsOutbox"]);
					builder.CloseElement();
					builder.AddContent(81, SmsTable(SmsOutbox));
					// This id must match the names used in OnAfterRenderAsync and in the switch in
					// OnReachedListEnd.
					builder.AddMarkupContent(82, "<div id=\"sms-outbox-sentinel\" style=\"height:1px;\"></div>");
					// The loading-more line appears only during an append, because full loads
					// leave this flag false.
					if (_loadingSmsOutbox)
					{
						builder.OpenElement(83, "div");
						builder.AddAttribute(84, "class", "muted s4");
						builder.AddAttribute(85, "style", "text-align:center; padding:8px 0;");
						builder.AddContent(86, L["Msg_LoadingMore"]);
						builder.CloseElement();
					}
					builder.OpenElement(87, "h2");
					builder.AddContent(88, L["Msg_SmsSent"]);
					builder.CloseElement();
					builder.AddContent(89, SmsTable(SmsSent));
					builder.AddMarkupContent(90, "<div id=\"sms-sent-sentinel\" style=\"height:1px;\"></div>");
					if (_loadingSmsSent)
					{
						builder.OpenElement(91, "div");
						builder.AddAttribute(92, "class", "muted s4");
						builder.AddAttribute(93, "style", "text-align:center; padding:8px 0;");
						builder.AddContent(94, L["Msg_LoadingMore"]);
						builder.CloseElement();
					}
				}
				else
				{
					builder.OpenElement(95, "h3");
					builder.AddContent(96, L["Msg_SmsSearchResults"]);
					builder.CloseElement();
					builder.AddContent(97, SmsTable(SmsSearchResults));
				}
			}

			// Not an else branch, but Tab is set only to "sms" or "email", so exactly one of the
			// two blocks renders.
			if (Tab == "email")
			{
				if (!SearchMode)
				{
					builder.OpenElement(98, "h2");
					builder.AddContent(99, L["Msg_EmailOutbox"]);
					builder.CloseElement();
					builder.AddContent(100, EmailTable(EmailOutbox));
					builder.AddMarkupContent(101, "<div id=\"email-outbox-sentinel\" style=\"height:1px;\"></div>");
					if (_loadingEmailOutbox)
					{
						builder.OpenElement(102, "div");
						builder.AddAttribute(103, "class", "muted s4");
						builder.AddAttribute(104, "style", "text-align:center; padding:8px 0;");
						builder.AddContent(105, L["Msg_LoadingMore"]);
						builder.CloseElement();
					}
					builder.OpenElement(106, "h2");
					builder.AddContent(107, L["Msg_EmailSent"]);
					builder.CloseElement();
					builder.AddContent(108, EmailTable(EmailSent));
					builder.AddMarkupContent(109, "<div id=\"email-sent-sentinel\" style=\"height:1px;\"></div>");
					if (_loadingEmailSent)
					{
						builder.OpenElement(110, "div");
						builder.AddAttribute(111, "class", "muted s4");
						builder.AddAttribute(112, "style", "text-align:center; padding:8px 0;");
						builder.AddContent(113, L["Msg_LoadingMore"]);
						builder.CloseElement();
					}
				}
				else
				{
					builder.OpenElement(114, "h3");
					builder.AddContent(115, L["Msg_EmailSearchResults"]);
					builder.CloseElement();
					builder.AddContent(116, EmailTable(EmailSearchResults));
				}
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(117, "\r\n\r\n");

			//MODALS
			builder.OpenComponent<SectionContent>(118);
			builder.AddComponentParameter(119, "SectionName", "modal-root");
			builder.AddAttribute(120, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment)((content) =>
			{
				content.OpenComponent<ViewSmsMessageModal>(121);
				content.AddComponentParameter(122, "OnOpenReservationRequested", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, ShowReservation));
				content.AddComponentParameter(123, "OnOpenContactRequested", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, ShowContact));
				content.AddComponentReferenceCapture(124, value => smsModal = (ValreFen.Components.Modals.ViewSmsMessageModal)value);
				content.CloseComponent();
				content.AddMarkupContent(125, "\r\n    ");
				
				content.OpenComponent<ViewEmailMessageModal>(126);
				content.AddComponentParameter(127, "OnOpenReservationRequested", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, ShowReservation));
				content.AddComponentParameter(128, "OnOpenContactRequested", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, ShowContact));
				content.AddComponentReferenceCapture(129, value => emailModal = (ValreFen.Components.Modals.ViewEmailMessageModal)value);
				content.CloseComponent();
				content.AddMarkupContent(130, "\r\n\r\n    ");
				content.OpenComponent<EditReservationModal>(131);
				content.AddComponentReferenceCapture(132, value => editReservationModal = (ValreFen.Components.Modals.EditReservationModal)value);
				content.CloseComponent();
				content.AddMarkupContent(133, "\r\n    ");
				
				content.OpenComponent<EditContactModal>(134);
				content.AddComponentReferenceCapture(135, value => editContactModal = (ValreFen.Components.Modals.EditContactModal)value);
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Created synchronously so that it exists before the first render and before
		/// OnInitializedAsync calls Reload, since both read it.
		/// </summary>
		protected override void OnInitialized()
		{
			IsLoading = new LoadMonitor(() => StateHasChanged());
		}

		/// <summary>
		/// A user who is not logged in is sent to /reservations and nothing is loaded; otherwise
		/// the first full load runs here.
		/// </summary>
		protected override async Task OnInitializedAsync()
		{
			//Not-logged-in __________________________
			var loggedIn = await AppUtils.EnsureLoggedInAsync();
			if (!loggedIn)
			{
				NavigationManager.NavigateTo("/reservations");
				return;
			}

			await Reload();
		}

		/// <summary>
		/// Re-registers the scroll sentinels after every render. All four are unobserved first and
		/// the two of the current tab are observed again, so after a tab switch the old tab's ids
		/// are no longer watched and the newly rendered divs are. Each observe call passes the
		/// element id, the .NET reference, the callback name and "400px" to the JS helper.
		/// </summary>
		protected override async Task OnAfterRenderAsync(bool firstRender)
		{
			// Created once and reused for every observe call on later renders.
			if (firstRender)
				_dotRef = DotNetObjectReference.Create(this);

			// In search mode nothing is observed, and any callback that still arrives is dropped
			// by the SearchMode check in OnReachedListEnd.
			if (!SearchMode)
			{
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "sms-outbox-sentinel");
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "sms-sent-sentinel");
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "email-outbox-sentinel");
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "email-sent-sentinel");

				if (Tab == "sms")
				{
					await JS.InvokeVoidAsync("infiniteScroll.observe", "sms-outbox-sentinel", _dotRef, "OnReachedListEnd", "400px");
					await JS.InvokeVoidAsync("infiniteScroll.observe", "sms-sent-sentinel", _dotRef, "OnReachedListEnd", "400px");
				}
				else
				{
					await JS.InvokeVoidAsync("infiniteScroll.observe", "email-outbox-sentinel", _dotRef, "OnReachedListEnd", "400px");
					await JS.InvokeVoidAsync("infiniteScroll.observe", "email-sent-sentinel", _dotRef, "OnReachedListEnd", "400px");
				}
			}
		}

		/// <summary>
		/// Unobserves all four sentinels before the .NET reference is disposed. Whatever the JS
		/// calls throw is ignored, so the reference is still disposed when interop is no longer
		/// available.
		/// </summary>
		public async ValueTask DisposeAsync()
		{
			try
			{
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "sms-outbox-sentinel");
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "sms-sent-sentinel");
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "email-outbox-sentinel");
				await JS.InvokeVoidAsync("infiniteScroll.unobserve", "email-sent-sentinel");
			}
			catch
			{
			}
			// Null if the page is disposed before its first render.
			_dotRef?.Dispose();
		}

		/// <summary>
		/// Called by the JS helper with the id of the sentinel that came into range. Each case
		/// appends the next page of its own list only when that list has more pages and no append
		/// of it is pending, so repeated callbacks during a request do nothing. Unknown ids match
		/// no case and have no effect.
		/// </summary>
		[JSInvokable]
		public async Task OnReachedListEnd(string elementId)
		{
			// protects against weird states
			if (IsLoading || SearchMode)
				return;

			switch (elementId)
			{
				case "sms-outbox-sentinel":
					if (!_hasNextSmsOutbox || _loadingSmsOutbox)
						return;
					await LoadSmsOutbox(append: true);
					break;

				case "sms-sent-sentinel":
					if (!_hasNextSmsSent || _loadingSmsSent)
						return;
					await LoadSmsSent(append: true);
					break;

				case "email-outbox-sentinel":
					if (!_hasNextEmailOutbox || _loadingEmailOutbox)
						return;
					await LoadEmailOutbox(append: true);
					break;

				case "email-sent-sentinel":
					if (!_hasNextEmailSent || _loadingEmailSent)
						return;
					await LoadEmailSent(append: true);
					break;
			}
		}
		/// <summary>
		/// Loads one page of the email outbox. With append false the list is replaced by the page
		/// at _pageEmailOutbox, which LoadEmailNormal sets to 1. With append true the page is added
		/// to the existing rows and duplicate ids are skipped. In both cases the counter moves on
		/// when more pages remain, and the page re-renders before the request and in finally, also
		/// when the call throws.
		/// </summary>
		private async Task LoadEmailOutbox(bool append)
		{
			if (append)
				_loadingEmailOutbox = true;

			// Re-renders before the request so that the loading-more line, or during a full load
			// the Loading rows, become visible.
			StateHasChanged();

			try
			{
				var res = await AppUtils.ApiCall(() =>
					 api.GetEmailsMessagesAsync(
						 pageSize: _pageSize,
						 pageIndex: _pageEmailOutbox,
						 isOutbox: true
				 ));

				// A null response or a null message list is handled as an empty page.
				var incoming = res?.Messages ?? [];

				if (append)
				{
					// Starts a new list if none exists yet.
					EmailOutbox ??= new();

					foreach (var m in incoming)
					{
						// A message without an id maps to 0 and is always appended, because 0
						// skips the duplicate check.
						var id = m.MessageId ?? 0;
						// HashSet.Add returns false for an id that is already present, so that
						// message is skipped. Example: ids 7, 8 and 9 are shown and the next page
						// returns 9 and 10; only 10 is appended.
						if (id == 0 || _idsEmailOut.Add(id))
							EmailOutbox.Add(m);
					}
				}
				else
				{
					// A full load replaces the list and rebuilds the id set from it, so ids from
					// earlier pages no longer block anything.
					EmailOutbox = incoming;
					_idsEmailOut = new HashSet<int>(EmailOutbox.Select(m => m.MessageId ?? 0));
				}

				// A missing response counts as one page, which ends paging. Example: with
				// PageCount 3 and page 1 just loaded, hasNext is true and the counter moves to 2;
				// after page 3, hasNext is false and the counter stays at 3.
				var pageCount = res?.PageCount ?? 1;
				_hasNextEmailOutbox = _pageEmailOutbox < pageCount;

				if (_hasNextEmailOutbox)
					_pageEmailOutbox++;
			}
			finally
			{
				// Clearing the flag in finally lets a later callback try this list again after a
				// failed request.
				if (append)
					_loadingEmailOutbox = false;

				StateHasChanged();
			}
		}

		/// <summary>
		/// Same flow as LoadEmailOutbox for the sent email list, with isOutbox false and its own
		/// page counter, flags and id set.
		/// </summary>
		private async Task LoadEmailSent(bool append)
		{
			if (append)
				_loadingEmailSent = true;

			StateHasChanged();

			try
			{
				var res = await AppUtils.ApiCall(() =>
					 api.GetEmailsMessagesAsync(
						 pageSize: _pageSize,
						 pageIndex: _pageEmailSent,
						 isOutbox: false
				 ));

				var incoming = res?.Messages ?? [];

				if (append)
				{
					EmailSent ??= new();

					foreach (var m in incoming)
					{
						var id = m.MessageId ?? 0;
						if (id == 0 || _idsEmailSent.Add(id))
							EmailSent.Add(m);
					}
				}
				else
				{
					EmailSent = incoming;
					_idsEmailSent = new HashSet<int>(EmailSent.Select(m => m.MessageId ?? 0));
				}

				var pageCount = res?.PageCount ?? 1;
				_hasNextEmailSent = _pageEmailSent < pageCount;

				if (_hasNextEmailSent)
					_pageEmailSent++;
			}
			finally
			{
				if (append)
					_loadingEmailSent = false;

				StateHasChanged();
			}
		}

		/// <summary>
		/// Handlers for the two tab buttons; both go through SwitchTab.
		/// </summary>
		private Task SwitchToSms()
		{
			return SwitchTab("sms");
		}

		private Task SwitchToEmail()
		{
			return SwitchTab("email");
		}

		/// <summary>
		/// Switching tab leaves search mode and reloads the newly visible tab from page 1. The
		/// search inputs keep their text, but a search must be started again to apply to the new
		/// tab.
		/// </summary>
		private async Task SwitchTab(string tab)
		{
			// Clicking the active tab does nothing, so its lists and paging state are kept.
			if (Tab == tab)
				return;

			Tab = tab;   
			// Must be cleared before Reload so that Reload resets paging and runs the normal
			// loaders.
			_searchActive = false;
			await Reload();
		}

		/// <summary>
		/// Rebuilt on every read, so the labels follow the current localization.
		/// </summary>
		private List<SelectOption<string>> SearchByOptions =>
		[
			new(value: "res", label: L["Msg_SearchByResId"]),
			new(value: "contact", label: L["Msg_SearchByName"]),
		];

		/// <summary>
		/// Parsed reservation id, or null when the text is null, blank or not an integer.
		/// Surrounding spaces are trimmed first. Example: " 42 " gives 42, "4a" gives null.
		/// </summary>
		private int? SearchReservationId
		{
			get
			{
				if (int.TryParse(_searchReservationIdText?.Trim(), out var id))
					return id;
				return null;
			}
		}

		/// <summary>
		/// SearchMode is a read-only view of _searchActive. The two _active fields hold the values
		/// the current search started with, unaffected by later typing.
		/// </summary>
		private bool SearchMode => _searchActive;
		private bool _searchActive;
		private int? _activeSearchResId;
		private string? _activeSearchContact;


		/// <summary>
		/// Only the selected field is used; the snapshot of the other field is set to null.
		/// Example: with "res" selected and the text "0", the id is 0, which counts as empty, so
		/// search mode ends and the normal lists reload.
		/// </summary>
		private async Task OnSearch()
		{
			// Snapshot nehmen – diese Werte gelten bis zum nächsten Suchen
			_activeSearchResId = _searchBy == "res" ? SearchReservationId : null;
			_activeSearchContact = _searchBy == "contact" ? _searchContactName?.Trim() : null;

			// Wenn beides leer: Suchmodus beenden
			if ((_activeSearchResId is null or <= 0) && string.IsNullOrWhiteSpace(_activeSearchContact))
			{
				_searchActive = false;
				await Reload();
				return;
			}

			_searchActive = true;
			await Reload();
		}

		/// <summary>
		/// Clears the inputs, the snapshots and search mode, then reloads the normal lists of the
		/// current tab.
		/// </summary>
		private async Task OnSearchCleared()
		{
			_searchReservationIdText = "";
			_searchContactName = "";
			_activeSearchResId = null;
			_activeSearchContact = null;
			_searchActive = false;
			await Reload();
		}

		/// <summary>
		/// Changing the field empties both inputs but keeps a running search: _searchActive and its
		/// snapshot stay, so the results remain until the next search or clear.
		/// </summary>
		private void OnSearchByChanged(string value)
		{
			_searchBy = value;        // "res" | "contact"
			_searchReservationIdText = "";
			_searchContactName = "";
			StateHasChanged();
		}


		/// <summary>
		/// Runs the loaders for the current tab inside one IsLoading scope, so the spinner and
		/// Loading rows stay until both lists or the search result have arrived.
		/// </summary>
		private async Task Reload()
		{
			// Paging state is reset only outside search mode, because the search loaders do not
			// page. The reset also clears any leftover append flags, so the first append after a
			// reload is allowed.
			if (!SearchMode)
			{
				_pageSmsOutbox = _pageSmsSent = _pageEmailOutbox = _pageEmailSent = 1;
				_hasNextSmsOutbox = _hasNextSmsSent = _hasNextEmailOutbox = _hasNextEmailSent = false;
				_loadingSmsOutbox = _loadingSmsSent = _loadingEmailOutbox = _loadingEmailSent = false;
			}

			// The scope closes when Reload returns, including when a loader throws.
			using var _ = IsLoading.Begin();

			// SMS
			if (Tab == "sms")
			{
				if (SearchMode)
					await LoadSmsSearch();
				else
					await LoadSmsNormal();
			}
			else // email
			{
				if (SearchMode)
					await LoadEmailSearch();
				else
					await LoadEmailNormal();
			}
		}


		/// <summary>
		/// Both SMS lists restart at page 1. Their requests run one after the other, not in
		/// parallel.
		/// </summary>
		private async Task LoadSmsNormal()
		{
			_pageSmsOutbox = 1;
			_pageSmsSent = 1;

			await LoadSmsOutbox(append: false);
			await LoadSmsSent(append: false);
		}

		/// <summary>
		/// Email counterpart of LoadSmsNormal: both email lists restart at page 1 and load one
		/// after the other.
		/// </summary>
		private async Task LoadEmailNormal()
		{
			_pageEmailOutbox = 1;
			_pageEmailSent = 1;

			await LoadEmailOutbox(append: false);
			await LoadEmailSent(append: false);
		}

		/// <summary>
		/// Unlike the other three loaders, this one calls StateHasChanged in finally only on an
		/// append. On a full load, the IsLoading.Begin scope triggers the re-render once it ends.
		/// </summary>
		private async Task LoadSmsOutbox(bool append)
		{
			if (append)
			{
				_loadingSmsOutbox = true;
				StateHasChanged();
			}

			// This nests inside Reload's own IsLoading scope during a full reload. On an append,
			// no scope is opened, so the tables keep their rows during the request.
			using IDisposable? _ = append ? null : IsLoading.Begin();
			try
			{
				var res = await AppUtils.ApiCall(() =>
					api.GetSmsMessagesAsync(pageSize: _pageSize, pageIndex: _pageSmsOutbox, isOutbox: true)
				);
				var incoming = res?.Messages ?? [];

				if (append)
				{
					SmsOutbox ??= [];

					foreach (var m in incoming)
					{
						var id = m.MessageId ?? 0;
						if (id == 0 || _idsSmsOut.Add(id))
							SmsOutbox.Add(m);
					}
				}
				else
				{
					SmsOutbox = incoming;
					_idsSmsOut = new HashSet<int>(SmsOutbox.Select(m => m.MessageId ?? 0));
				}

				var pageCount = res?.PageCount ?? 1;
				_hasNextSmsOutbox = _pageSmsOutbox < pageCount;
				if (_hasNextSmsOutbox) _pageSmsOutbox++;
			}
			finally
			{
				if (append)
				{
					_loadingSmsOutbox = false;
					StateHasChanged();
				}
			}
		}


		/// <summary>
		/// Runs the SMS search with the values snapshotted by OnSearch and shows the result in
		/// place of the normal lists.
		/// </summary>
		private async Task LoadSmsSearch()
		{

			// Repeats the check from OnSearch because Reload also reaches this method from the
			// reload button, a changed modal result or a delete. With nothing to search for,
			// search mode ends and the normal lists load instead.
			if ((_activeSearchResId is null or <= 0) && string.IsNullOrWhiteSpace(_activeSearchContact))
			{
				_searchActive = false;
				await LoadSmsNormal();
				return;
			}

			var list = await AppUtils.ApiCall(() =>
				api.SearchSmsMessagesAsync(_activeSearchResId, _activeSearchContact)
			) ?? new();

			// Sorts newest first by parsed SentTime. An entry whose SentTime is missing or
			// unparsable gets DateTime.MaxValue and so comes before every dated entry.
			SmsSearchResults = list
				.OrderByDescending(m => DateTime.TryParse(m.SentTime, out var d) ? d : DateTime.MaxValue)
				.ToList();

			// Clears the normal SMS lists while the result is shown; the next normal Reload fills
			// them again.
			SmsOutbox = null;
			SmsSent = null;
		}

		private async Task LoadEmailSearch()
		{
			if ((_activeSearchResId is null or <= 0) && string.IsNullOrWhiteSpace(_activeSearchContact))
			{
				_searchActive = false;
				await LoadEmailNormal();
				return;
			}

			var list = await AppUtils.ApiCall(() =>
				api.SearchEmailMessagesAsync(_activeSearchResId, _activeSearchContact)
			) ?? new();

			EmailSearchResults = list
				.OrderByDescending(m => DateTime.TryParse(m.SentTime, out var d) ? d : DateTime.MaxValue)
				.ToList();

			EmailOutbox = null;
			EmailSent = null;
		}



		/// <summary>
		/// Same flow as LoadEmailOutbox for the sent SMS list: isOutbox false, a re-render before
		/// the request and in finally on every call, and appends that skip duplicate ids.
		/// </summary>
		private async Task LoadSmsSent(bool append)
		{
			if (append)
				_loadingSmsSent = true;

			StateHasChanged();

			try
			{
				var res = await AppUtils.ApiCall(() =>
					 api.GetSmsMessagesAsync(
						 pageSize: _pageSize,
						 pageIndex: _pageSmsSent,
						 isOutbox: false));

				var incoming = res?.Messages ?? [];

				if (append)
				{
					SmsSent ??= new();

					foreach (var m in incoming)
					{
						var id = m.MessageId ?? 0;
						if (id == 0 || _idsSmsSent.Add(id))
							SmsSent.Add(m);
					}
				}
				else
				{
					SmsSent = incoming;
					_idsSmsSent = new HashSet<int>(SmsSent.Select(m => m.MessageId ?? 0));
				}

				var pageCount = res?.PageCount ?? 1;
				_hasNextSmsSent = _pageSmsSent < pageCount;

				if (_hasNextSmsSent)
					_pageSmsSent++;
			}
			finally
			{
				if (append)
					_loadingSmsSent = false;

				StateHasChanged();
			}
		}



		/// <summary>
		/// Builds one SMS table for the given list, using its own fixed sequence numbers 200 to
		/// 278. Each row shows a status icon with the sent time, the reservation id, the contact
		/// name and the number, and clicking a row opens the SMS view modal.
		/// </summary>
		private RenderFragment SmsTable(List<ResSmsMessage>? list) => builder =>
		{
			builder.OpenElement(200, "div");
			builder.AddAttribute(201, "class", "table-wrapper s4");
			builder.AddAttribute(202, "style", "margin-bottom:30px;");
			builder.OpenElement(203, "table");
			builder.OpenElement(204, "thead");
			builder.OpenElement(205, "tr");
			builder.OpenElement(206, "th");
			builder.AddAttribute(207, "style", "width:150px;");
			builder.AddContent(208, L["Msg_Sent"]);
			builder.CloseElement();
			builder.AddMarkupContent(209, "\r\n                        ");
			builder.OpenElement(210, "th");
			builder.AddAttribute(211, "style", "width:100px;");
			builder.AddContent(212, L["Msg_ResId"]);
			builder.CloseElement();
			builder.AddMarkupContent(213, "\r\n                        ");
			builder.OpenElement(214, "th");
			builder.AddAttribute(215, "class", "hide-mobile");
			builder.AddAttribute(216, "style", "width:250px;");
			builder.AddContent(217, L["Msg_Recipient"]);
			builder.CloseElement();
			builder.AddMarkupContent(218, "\r\n                        ");
			builder.OpenElement(219, "th");
			builder.AddAttribute(220, "class", "hide-tablet");
			builder.AddAttribute(221, "style", "width:auto;");
			builder.AddContent(222, L["Msg_Number"]);
			builder.CloseElement();
			builder.AddMarkupContent(223, "\r\n                        <th></th>");
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(224, "\r\n                ");
			builder.OpenElement(225, "tbody");
			// While IsLoading is true the table shows only the Loading row, whatever the list
			// holds.
			if (IsLoading)
			{
				builder.OpenElement(226, "tr");
				builder.OpenElement(227, "td");
				builder.AddAttribute(228, "colspan", "4");
				builder.OpenElement(229, "em");
				builder.AddContent(230, L["Loading"]);
				builder.AddMarkupContent(231, "…");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			else if (list is null)
			{
				builder.OpenElement(232, "tr");
				builder.OpenElement(233, "td");
				builder.AddAttribute(234, "colspan", "4");
				builder.OpenElement(235, "em");
				builder.AddContent(236, L["Msg_NoMessages"]);
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			else if (list.Count == 0)
			{
				builder.OpenElement(237, "tr");
				builder.OpenElement(238, "td");
				builder.AddAttribute(239, "colspan", "4");
				builder.OpenElement(240, "em");
				builder.AddContent(241, L["Msg_NoMessages"]);
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			else
			{
				// Each row's click lambda captures its own message m, so every row opens the
				// message it shows.
				foreach (var m in list)
				{
					// capture callback for THIS row
					builder.OpenElement(242, "tr");
					builder.AddAttribute(
		              243,
		              "onclick",
		              Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
		              this,
		              (global::System.Func<System.Threading.Tasks.Task>)(() => ShowSmsMessage(m))
		              )
		              );
					builder.OpenElement(244, "td");
					builder.OpenElement(245, "div");
					builder.AddAttribute(246, "style", "display:flex; flex-wrap:nowrap; align-items:center; gap:5px;");
					builder.OpenComponent<TxMessageStatus>(247);
					builder.AddComponentParameter(248, "Status", m.DeliverStatus);
					builder.AddComponentParameter(249, "ErrorMessage", m.ErrorMessage);
					builder.AddComponentParameter(250, "ShowLabel", false);
					builder.CloseComponent();
					builder.AddMarkupContent(251, "\r\n                                        ");
					builder.OpenElement(252, "label");
					builder.AddContent(253, m.SentTime);
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
					builder.AddMarkupContent(254, "\r\n                                ");
					builder.OpenElement(255, "td");
					builder.AddContent(256, m.ReservationId);
					builder.CloseElement();
					builder.AddMarkupContent(257, "\r\n\r\n                                ");
					builder.OpenElement(258, "td");
					builder.AddAttribute(259, "class", "hide-mobile");
					builder.AddContent(260, m.ContactName);
					builder.CloseElement();
					builder.AddMarkupContent(261, "\r\n                                ");
					builder.OpenElement(262, "td");
					builder.AddAttribute(263, "class", "hide-tablet");
					builder.AddContent(264, m.ToNumber);
					builder.CloseElement();
					builder.AddMarkupContent(265, "\r\n\r\n\r\n                                ");
					builder.OpenElement(266, "td");
					builder.AddAttribute(267, "class", "td-actions");
					// A non-empty error message adds a red alert icon whose tooltip holds the
					// error text.
					if (!string.IsNullOrEmpty(m.ErrorMessage))
					{
						builder.OpenElement(268, "i");
						builder.AddAttribute(269, "title", "Error: " + m.ErrorMessage);
						builder.AddAttribute(270, "class", "mdi mdi-alert");
						builder.AddAttribute(271, "style", "padding:0 5px; color:red;");
						builder.CloseElement();
					}
					// Only messages without a sent time get a delete button.
					if (string.IsNullOrEmpty(m.SentTime))
					{
						builder.OpenElement(272, "button");
						builder.AddAttribute(273, "class", "btn btn-danger-icon");
						// Stops the click from reaching the row, so deleting does not also open
						// the view modal.
						builder.AddEventStopPropagationAttribute(274, "onclick", true);
						builder.AddAttribute(275, "type", "button");
						builder.AddAttribute(276, "title", L["Msg_DeleteFromOutbox"]);
						builder.AddAttribute(
						             277,
						             "onclick",
						             Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
						               this,
						               (global::System.Func<System.Threading.Tasks.Task>)(() => DeleteMessage(m.MessageId.Value))
						             )
						           );
						builder.AddMarkupContent(278, "<i class=\"mdi mdi-delete-outline\"></i>");
						builder.CloseElement();
					}
					builder.CloseElement();
					builder.CloseElement();
				}
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		};

		/// <summary>
		/// Builds an email table the same way as SmsTable, with sequence numbers 300 to 370, the
		/// subject in place of the number, and no delete button.
		/// </summary>
		private RenderFragment EmailTable(List<ResEmailMessage>? list) => builder =>
		{
			builder.OpenElement(300, "div");
			builder.AddAttribute(301, "class", "table-wrapper s4");
			builder.AddAttribute(302, "style", "margin-bottom:30px;");
			builder.OpenElement(303, "table");
			builder.OpenElement(304, "thead");
			builder.OpenElement(305, "tr");
			builder.OpenElement(306, "th");
			builder.AddAttribute(307, "style", "width:150px;");
			builder.AddContent(308, L["Msg_Sent"]);
			builder.CloseElement();
			builder.AddMarkupContent(309, "\r\n                        ");
			builder.OpenElement(310, "th");
			builder.AddAttribute(311, "style", "width:100px;");
			builder.AddContent(312, L["Msg_ResId"]);
			builder.CloseElement();
			builder.AddMarkupContent(313, "\r\n                        ");
			builder.OpenElement(314, "th");
			builder.AddAttribute(315, "class", "hide-mobile");
			builder.AddAttribute(316, "style", "width:250px;");
			builder.AddContent(317, L["Msg_Recipient"]);
			builder.CloseElement();
			builder.AddMarkupContent(318, "\r\n                        ");
			builder.OpenElement(319, "th");
			builder.AddAttribute(320, "class", "hide-tablet");
			builder.AddAttribute(321, "style", "width:auto;");
			builder.AddContent(322, L["Msg_Subject"]);
			builder.CloseElement();
			builder.AddMarkupContent(323, "\r\n                        <th></th>");
			builder.CloseElement();
			builder.CloseElement();
			builder.AddMarkupContent(324, "\r\n                ");
			builder.OpenElement(325, "tbody");
			if (IsLoading)
			{
				builder.OpenElement(326, "tr");
				builder.OpenElement(327, "td");
				builder.AddAttribute(328, "colspan", "5");
				builder.OpenElement(329, "em");
				builder.AddContent(330, L["Loading"]);
				builder.AddMarkupContent(331, "…");
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			else if (list is null)
			{
				// Unlike the SMS table, a null list renders a blank row instead of the no-messages
				// text.
				builder.AddMarkupContent(332, "<tr><td colspan=\"5\"><span class=\"muted\"></span></td></tr>");
			}
			else if (list.Count == 0)
			{
				builder.OpenElement(333, "tr");
				builder.OpenElement(334, "td");
				builder.AddAttribute(335, "colspan", "5");
				builder.OpenElement(336, "em");
				builder.AddContent(337, L["Msg_NoMessages"]);
				builder.CloseElement();
				builder.CloseElement();
				builder.CloseElement();
			}
			else
			{
				foreach (var m in list)
				{
					builder.OpenElement(338, "tr");
					builder.AddAttribute(
		  339,
		  "onclick",
		  Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(
		  this,
		  (global::System.Func<System.Threading.Tasks.Task>)(() => ShowEmailMessage(m))
		  )
		  );
					builder.OpenElement(340, "td");
					builder.OpenElement(341, "div");
					builder.AddAttribute(342, "style", "display:flex; flex-wrap:nowrap; align-items:center; gap:5px;");
					builder.OpenComponent<TxMessageStatus>(343);
					builder.AddComponentParameter(344, "Status", m.DeliverStatus);
					builder.AddComponentParameter(345, "ErrorMessage", m.ErrorMessage);
					builder.AddComponentParameter(346, "ShowLabel", false);
					builder.CloseComponent();
					builder.AddMarkupContent(347, "\r\n                                        ");
					builder.OpenElement(348, "label");
					builder.AddContent(349, m.SentTime);
					builder.CloseElement();
					builder.CloseElement();
					builder.CloseElement();
					builder.AddMarkupContent(350, "\r\n                                ");
					builder.OpenElement(351, "td");
					builder.AddContent(352, m.ReservationId);
					builder.CloseElement();
					builder.AddMarkupContent(353, "\r\n                                ");
					builder.OpenElement(354, "td");
					builder.AddAttribute(355, "class", "hide-mobile");
					// Hovering over the name shows the recipient address.
					builder.AddAttribute(356, "title", m.RecipientEmail);
					builder.AddContent(357, m.ContactName);
					builder.CloseElement();
					builder.AddMarkupContent(358, "\r\n                                ");
					builder.OpenElement(359, "td");
					builder.AddAttribute(360, "class", "hide-tablet");
					builder.AddAttribute(361, "style", "font-weight:600");
					builder.OpenElement(362, "label");
					builder.AddContent(363, m.Subject);
					builder.CloseElement();
					builder.CloseElement();
					builder.AddMarkupContent(364, "\r\n                                ");
					builder.OpenElement(365, "td");
					builder.AddAttribute(366, "class", "td-actions");
					// A whitespace-only error text shows no icon in this table.
					if (!string.IsNullOrWhiteSpace(m.ErrorMessage))
					{
						builder.OpenElement(367, "i");
						builder.AddAttribute(368, "title", "Error: " + m.ErrorMessage);
						builder.AddAttribute(369, "class", "mdi mdi-alert");
						builder.AddAttribute(370, "style", "padding:0 5px; color:red;");
						builder.CloseElement();
					}
					builder.CloseElement();
					builder.CloseElement();
				}
			}
			builder.CloseElement();
			builder.CloseElement();
			builder.CloseElement();
		};

		/// <summary>
		/// Opens the reservation editor for an id sent by a view modal, after checking login again;
		/// when not logged in it returns without feedback. The reservation is fetched with a new
		/// client directly, not through AppUtils.ApiCall. Closing the editor does not reload the
		/// lists.
		/// </summary>
		private async Task ShowReservation(int reservationId)
		{
			//Not-logged-in __________________________
			var loggedIn = await AppUtils.EnsureLoggedInAsync();
			if (!loggedIn)
				return;

			var api = new ReservationsApi();
			var reservation = await api.ReservationAsync(reservationId);
			await editReservationModal.Show(reservation);
		}

		/// <summary>
		/// Fetches the contact through AppUtils.ApiCall, and a null result skips the editor. A
		/// non-null editor result reloads the lists so the tables show the saved contact data.
		/// </summary>
		private async Task ShowContact(string contactId)
		{
			var api = new ContactsApi();
			var contact = await AppUtils.ApiCall(() => api.GetContactAsync(contactId));
			if (contact != null)
			{
				var result = await editContactModal.Show(contact);

				if (result != null)
					await Reload();
			}
		}

		/// <summary>
		/// The view modal reports whether anything changed, and only then are the lists reloaded.
		/// </summary>
		private async Task ShowSmsMessage(ResSmsMessage m)
		{
			var changed = await smsModal.Show(m);
			if (changed)
				await Reload();
		}
		/// <summary>
		/// Email counterpart of ShowSmsMessage: the lists reload only when the modal reports a
		/// change.
		/// </summary>
		private async Task ShowEmailMessage(ResEmailMessage m)
		{
			var changed = await emailModal.Show(m);
			if (changed)
				await Reload();
		}

		//______________________________________
		private async Task DeleteMessage(int messageId)
		{
			// Asks for confirmation first; any answer other than YES leaves the message untouched.
			// On success a toast is shown and the lists reload. A failed result shows the server's
			// error text or a localized fallback, and an exception is shown as a toast instead of
			// leaving the click handler.
			try
			{
				
				var option = await AppUtils.TxDialogInternal.ShowYesNo(L["Msg_DeleteTitle"], L["Msg_DeleteConfirm"], L["Delete"], L["Cancel"], "btn btn-danger");
				if (option == TxDialog.Option.YES)
				{
					var res = await AppUtils.ApiCall(() => api.DeleteMessageAsync(messageId));
					// Success must be explicitly true; a null response or a null Success counts as
					// failure.
					if (res != null && res.Success == true)
					{
						await AppUtils.ShowToast(L["Deleted"], L["Msg_DeletedSuccess"], AppUtils.ToastType.Info);
						await Reload();
					}
					else
					{
						await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Msg_DeleteError"], AppUtils.ToastType.Info);
					}
				}
			}
			catch (Exception ex)
			{
				await AppUtils.ShowToast(L["Error"], ex.Message, AppUtils.ToastType.Info);
			}
		}


	}
}
