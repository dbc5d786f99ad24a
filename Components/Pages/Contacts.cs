/*
 * Renders the contacts page at /contacts by hand with RenderTreeBuilder: a search box, an add
 * button, a results table and an edit modal. Typing updates searchTerm through the input's
 * ValueChanged callback, and a search calls SearchContacts, which queries the contacts API inside
 * a LoadMonitor scope and stores the list the table draws from. Clicking a row or the add button
 * opens the modal held through a captured component reference, and a non-null result from it
 * re-runs the search to refresh the table. The title and the modal are sent into the named
 * sections "top-bar-left" and "modal-root", not rendered in place.
 */
using ValreFen.Components.Controls;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Pages;

[Microsoft.AspNetCore.Components.Route("/contacts")]
public class Contacts : ComponentBase
{
    /// <summary>
    /// Scoped-CSS attribute added to every element so the component's stylesheet selectors match;
    /// the raw markup strings repeat the same attribute literally, so a change here must also be
    /// made in them.
    /// </summary>
    private const string CssScope = "b-zpyp082j9s";

    [Inject]
    LocalizationService L { get; set; }
    [Inject]
    AppUtils AppUtils { get; set; }
    [Inject]
    private NavigationManager NavigationManager { get; set; }

    /// <summary>
    /// Stays null until the first search; null leaves the results area empty, an empty list shows
    /// the no-results message, and anything else fills the table.
    /// </summary>
    private List<ResContact> contacts;
    /// <summary>
    /// Starts empty, so a search before the user types anything returns early without calling the
    /// API.
    /// </summary>
    private string searchTerm = "";
    
    
    /// <summary>
    /// Used as a condition in BuildRenderTree to show the spinner, and created in OnInitialized
    /// with StateHasChanged.
    /// </summary>
    private LoadMonitor IsLoading;

    // modal
    private EditContactModal editContactModal;

    /// <summary>
    /// Sequence numbers are fixed per source position and must stay unique and constant, because
    /// the renderer diffs by them; the numbers inside the section fragments continue the outer
    /// count.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // title in the top bar
        builder.OpenComponent<SectionContent>(0);
        builder.AddComponentParameter(1, "SectionName", "top-bar-left");
        // This fragment is shown wherever the layout places the "top-bar-left" section, not inside
        // this page's markup.
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(top =>
        {
            top.OpenElement(3, "div");
            top.AddAttribute(4, "class", "header-group");
            top.AddAttribute(5, CssScope);
            top.OpenElement(6, "h1");
            top.AddAttribute(7, CssScope);
            top.AddContent(8, L["Contacts_Title"]);
            top.CloseElement();
            top.CloseElement();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(9, "\n\n\n");

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "page-container");
        builder.AddAttribute(12, CssScope);

        // search header
        builder.OpenElement(13, "div");
        builder.AddAttribute(14, "class", "block header");
        builder.AddAttribute(15, CssScope);
        builder.OpenElement(16, "h2");
        builder.AddAttribute(17, "class", "s1");
        builder.AddAttribute(18, CssScope);
        builder.AddContent(19, L["Contacts_Search"]);
        // The spinner appears while a search is running and goes away once the loading scope ends.
        if (IsLoading)
        {
            builder.AddMarkupContent(20, "<div class=\"spinner small\" role=\"status\" b-zpyp082j9s></div>");
        }
        builder.CloseElement();
        builder.AddMarkupContent(21, "\n        ");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "style", "display:flex; gap:7px;");
        builder.AddAttribute(24, "class", "s1 right");
        builder.AddAttribute(25, CssScope);
        builder.OpenComponent<TxSearchInput>(26);
        builder.AddComponentParameter(27, "Placeholder", L["Contacts_SearchPlaceholder"]);
        builder.AddComponentParameter(28, "ShowClearButton", true);
        builder.AddComponentParameter(29, "ShowSearchButton", true);
        // OnSearch runs SearchContacts, which reads searchTerm, so it depends on ValueChanged
        // below having already stored the current text.
        builder.AddComponentParameter(30, "OnSearch", EventCallback.Factory.Create(this, SearchContacts));
        builder.AddComponentParameter(31, "Value", searchTerm);
        builder.AddComponentParameter(32, "ValueChanged", EventCallback.Factory.Create<string>(this, value => searchTerm = value));
        builder.CloseComponent();
        builder.AddMarkupContent(33, "\n            ");
        builder.OpenElement(34, "button");
        builder.AddAttribute(35, "class", "btn btn-circle");
        builder.AddAttribute(36, "title", L["Contacts_Add"]);
        // Opens the modal with a blank contact, so the same modal serves both creating and
        // editing.
        builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddContact));
        builder.AddAttribute(38, CssScope);
        builder.AddMarkupContent(39, "<i class=\"fa-solid fa-user-plus\" b-zpyp082j9s></i>");
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(40, "\n\n    ");

        // results
        builder.OpenElement(41, "div");
        builder.AddAttribute(42, "class", "block c4");
        builder.AddAttribute(43, CssScope);
        builder.OpenElement(44, "div");
        builder.AddAttribute(45, "class", "table-wrapper s4");
        builder.AddAttribute(46, CssScope);
        // Three states: null shows nothing, an empty list shows the message, and a non-empty list
        // falls through to the table branch.
        if (contacts != null && !contacts.Any())
        {
            builder.OpenElement(47, "p");
            builder.AddAttribute(48, "style", "color:gray;");
            builder.AddAttribute(49, CssScope);
            builder.OpenElement(50, "em");
            builder.AddAttribute(51, CssScope);
            builder.AddContent(52, L["Contacts_NoResults"]);
            builder.CloseElement();
            builder.CloseElement();
        }
        else if (contacts != null)
        {
            builder.OpenElement(53, "table");
            builder.AddAttribute(54, CssScope);
            builder.OpenElement(55, "thead");
            builder.AddAttribute(56, CssScope);
            builder.OpenElement(57, "tr");
            builder.AddAttribute(58, CssScope);
            builder.OpenElement(59, "th");
            builder.AddAttribute(60, "class", "hide-tablet");
            builder.AddAttribute(61, CssScope);
            builder.AddContent(62, L["Contacts_Salutation"]);
            builder.CloseElement();
            builder.AddMarkupContent(63, "\n                            ");
            builder.OpenElement(64, "th");
            builder.AddAttribute(65, "class", "lastname");
            builder.AddAttribute(66, CssScope);
            builder.AddContent(67, L["Name"]);
            builder.CloseElement();
            builder.AddMarkupContent(68, "\n                            ");
            builder.OpenElement(69, "th");
            builder.AddAttribute(70, "class", "firstname");
            builder.AddAttribute(71, CssScope);
            builder.AddContent(72, L["Contacts_FirstName"]);
            builder.CloseElement();
            builder.AddMarkupContent(73, "\n                            ");
            builder.OpenElement(74, "th");
            builder.AddAttribute(75, "class", "hide-mobile");
            builder.AddAttribute(76, CssScope);
            builder.AddContent(77, L["Email"]);
            builder.CloseElement();
            builder.AddMarkupContent(78, "\n                            ");
            builder.OpenElement(79, "th");
            builder.AddAttribute(80, "class", "hide-tablet");
            builder.AddAttribute(81, CssScope);
            builder.AddContent(82, L["Contacts_Mobile"]);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(83, "\n                    ");
            builder.OpenElement(84, "tbody");
            builder.AddAttribute(85, CssScope);
            // Every row reuses the same sequence numbers and has no key, so the diff matches rows
            // by position.
            foreach (var contact in contacts)
            {
                builder.OpenElement(86, "tr");
                // The lambda captures the foreach variable, which C# makes fresh on each pass, so
                // each row opens its own contact.
                builder.AddAttribute(87, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ShowContactDetails(contact)));
                builder.AddAttribute(88, CssScope);
                builder.OpenElement(89, "td");
                builder.AddAttribute(90, "class", "hide-tablet");
                builder.AddAttribute(91, CssScope);
                builder.AddContent(92, contact.Salutation);
                builder.CloseElement();
                builder.AddMarkupContent(93, "\n                                ");
                builder.OpenElement(94, "td");
                builder.AddAttribute(95, CssScope);
                builder.AddContent(96, contact.LastName);
                builder.CloseElement();
                builder.AddMarkupContent(97, "\n                                ");
                builder.OpenElement(98, "td");
                builder.AddAttribute(99, CssScope);
                builder.AddContent(100, contact.FirstName);
                builder.CloseElement();
                builder.AddMarkupContent(101, "\n                                ");
                builder.OpenElement(102, "td");
                builder.AddAttribute(103, "class", "hide-mobile");
                builder.AddAttribute(104, CssScope);
                builder.AddContent(105, contact.Email);
                builder.CloseElement();
                builder.AddMarkupContent(106, "\n                                ");
                builder.OpenElement(107, "td");
                builder.AddAttribute(108, "class", "hide-tablet");
                builder.AddAttribute(109, CssScope);
                // Area code, a space and the national number are written as three pieces, so the
                // cell holds at least the space even when both numbers are empty.
                builder.AddContent(110, contact.MobileAreaCode);
                builder.AddContent(111, " ");
                builder.AddContent(112, contact.MobileNationalNumber);
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
        builder.AddMarkupContent(113, "\n\n");

        // modal
        builder.OpenComponent<SectionContent>(114);
        builder.AddComponentParameter(115, "SectionName", "modal-root");
        // Sending the modal to the "modal-root" section places it outside the page container.
        builder.AddAttribute(116, "ChildContent", (RenderFragment)(modal =>
        {
            modal.OpenComponent<EditContactModal>(117);
            modal.AddComponentReferenceCapture(118, reference => editContactModal = (EditContactModal)reference);
            modal.CloseComponent();
        }));
        builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        // Created before the first render, which reads IsLoading to decide on the spinner.
        IsLoading = new LoadMonitor(StateHasChanged);
        
        base.OnInitialized();
    }

    private async Task SearchContacts()
    {
        // A blank or whitespace-only term returns here with no API call and leaves the current
        // list as it is, including after the modal closes with a result.
        if(string.IsNullOrWhiteSpace(searchTerm)) return;
        // The scope returned by Begin is disposed when this block ends, whether the call finishes
        // normally or throws.
        using (IsLoading.Begin())
        {
            var api = new ContactsApi();
            // The value returned through AppUtils.ApiCall replaces the whole list, and the table
            // is rebuilt from it on the next render.
            contacts = await AppUtils.ApiCall(
                async () => await api.SearchContactsAsync(searchTerm)
            );
        }
    }

    async Task ShowContactDetails(ResContact contact)
    {
        // Show is awaited until the modal closes; a non-null result triggers a new search with the
        // term currently in the box, so the table shows the saved state.
        var result = await editContactModal.Show(contact);

        if (result is not null)
        {
            await SearchContacts();
        }
    }

    async Task AddContact()
    {
        // A new, empty ResContact puts the modal in create mode; as with editing, a non-null
        // result refreshes the list only when the search box has text.
        var result = await editContactModal.Show(new ResContact());
        if (result is not null)
        {
            await SearchContacts();
        }
    }
}
