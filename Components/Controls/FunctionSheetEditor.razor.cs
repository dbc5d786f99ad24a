/*
 * Renders and edits the function blocks of a reservation, which live in Reservation.FunctionBlocks
 * and are changed in place. An empty sheet shows template buttons. ApplyTemplate fills the list
 * and opens the block editor on the first block. A filled sheet shows one card per block, a picker
 * for the block types that are still missing, and print and e-mail buttons. Printing and mailing
 * both go through AskIncludePrices and GetAsHtml, which builds a standalone HTML document block by
 * block through AppendBlock.
 */
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ObveVik.Api;
using ObveVik.Model;
using ValreFen.Components.Functions;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

/// <summary>
/// The function sheet of a reservation: its function blocks as cards (edited in the
/// FunctionBlockEditorModal), templates to start an empty sheet, and the sheet as HTML for
/// printing and e-mail. It edits Reservation.FunctionBlocks in place.
/// </summary>
public class FunctionSheetEditor : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;
    [Inject] private IJSRuntime JS { get; set; } = null!;

    /// <summary>
    /// May be null. The render then outputs only an empty wrapper div.
    /// </summary>
    [Parameter] public ResReservation? Reservation { get; set; }
    [Parameter] public List<string>? AvailableTimes { get; set; }
    /// <summary>
    /// When not set, EditBlock returns at once, so cards and templates still change the list but no
    /// editor opens.
    /// </summary>
    [Parameter] public FunctionBlockEditorModal? BlockEditorModal { get; set; }

    /// <summary>
    /// Reading Blocks creates the list on the reservation when it is null, so even a read changes
    /// Reservation. It needs a non-null Reservation.
    /// </summary>
    private List<ResFunctionBlock> Blocks => Reservation!.FunctionBlocks ??= new List<ResFunctionBlock>();

    public bool HasBlocks => Reservation?.FunctionBlocks?.Count > 0;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "function-sheet");
        if (Reservation == null)
        {
            builder.CloseElement();
            return;
        }

        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "function-sheet-header");
        builder.OpenElement(4, "h2");
        builder.AddContent(5, L["Function"]);
        builder.CloseElement();
        if (HasBlocks)
        {
            // Lists the configured block types that no block has yet, so this picker adds each
            // type at most once. With all types present, the select is disabled and shows the "all
            // present" placeholder.
            var missingTypes = FunctionConfig.BlockTypes.Keys.Where(t => Blocks.All(b => b.Type != t)).ToList();
            builder.OpenComponent<TxSelect<string>>(6);
            builder.AddComponentParameter(7, "Placeholder", missingTypes.Count > 0 ? L["Function_AddBlock"] : L["Function_AllBlocksPresent"]);
            builder.AddComponentParameter(8, "PlaceholderIcon", "mdi-plus");
            builder.AddComponentParameter(9, "Disabled", missingTypes.Count == 0);
            builder.AddComponentParameter(10, "Options", (IEnumerable<SelectOption<string>>)missingTypes
                .Select(t => new SelectOption<string>(t, FunctionConfig.GetBlockLabel(t, L), null, FunctionConfig.GetBlockIcon(t))).ToList());
            // Value stays null, so the select works only as an action picker. The chosen type goes
            // to AddAndEditBlock.
            builder.AddComponentParameter(11, "Value", (string?)null);
            builder.AddComponentParameter(12, "ValueChanged", EventCallback.Factory.Create<string>(this, AddAndEditBlock));
            builder.CloseComponent();
            AddIconButton(builder, 13, "mdi-printer", L["Print"], PrintAsync);
            AddIconButton(builder, 14, "mdi-email-outline", L["Function_SendByEmail"], SendEmailAsync);
        }
        builder.CloseElement();

        if (!HasBlocks)
        {
            // An empty sheet starts from a template, which brings its set of blocks.
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "function-templates");
            foreach (var tpl in FunctionConfig.Templates)
            {
                var key = tpl.Key;
                builder.OpenElement(17, "button");
                builder.AddAttribute(18, "type", "button");
                builder.AddAttribute(19, "class", "btn function-template");
                builder.AddAttribute(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ApplyTemplate(key)));
                builder.AddMarkupContent(21, $"<i class=\"mdi {tpl.Value.Icon}\"></i>");
                builder.OpenElement(22, "span");
                builder.AddContent(23, FunctionConfig.GetTemplateLabel(key, L));
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        else
        {
            builder.OpenElement(24, "div");
            builder.AddAttribute(25, "class", "function-blocks");
            for (int i = 0; i < Blocks.Count; i++)
            {
                var block = Blocks[i];
                // The for-loop variable i is shared by every iteration's lambda. Without this
                // copy, every card would call EditBlock with Blocks.Count.
                var index = i;
                builder.OpenElement(26, "div");
                // Keys the card by the block object, so Blazor keeps the right element for each
                // block when a block is removed or the list changes.
                builder.SetKey(block);
                builder.AddAttribute(27, "class", "function-block-card" + (FunctionBlockHelper.HasContent(block) ? "" : " empty"));
                builder.AddAttribute(28, "title", L["Function_Edit"]);
                builder.AddAttribute(29, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditBlock(index)));
                builder.AddMarkupContent(30, $"<i class=\"mdi {FunctionConfig.GetBlockIcon(block.Type)}\"></i>");
                builder.OpenElement(31, "span");
                builder.AddAttribute(32, "class", "function-block-label");
                builder.AddContent(33, FunctionConfig.GetBlockLabel(block.Type, L));
                builder.CloseElement();
                if (!string.IsNullOrEmpty(block.Title))
                {
                    builder.OpenElement(34, "span");
                    builder.AddAttribute(35, "class", "function-block-title");
                    builder.AddContent(36, block.Title);
                    builder.CloseElement();
                }
                builder.OpenElement(37, "button");
                builder.AddAttribute(38, "type", "button");
                builder.AddAttribute(39, "class", "btn btn-icon");
                builder.AddAttribute(40, "title", L["Function_DeleteBlock"]);
                // Stopping propagation on the delete button keeps the card's own onclick from also
                // opening the editor.
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ConfirmDeleteBlock(block)));
                builder.AddEventStopPropagationAttribute(42, "onclick", true);
                builder.AddMarkupContent(43, "<i class=\"mdi mdi-delete-outline\"></i>");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
    }

    /// <summary>
    /// OpenRegion gives the button its own sequence numbers, so the inner 0 to 5 do not clash with
    /// the caller's numbers. Here it is called with 13 and 14.
    /// </summary>
    private void AddIconButton(RenderTreeBuilder builder, int sequence, string icon, string title, Func<Task> onClick)
    {
        builder.OpenRegion(sequence);
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", "btn btn-icon");
        builder.AddAttribute(3, "title", title);
        builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, onClick));
        builder.AddMarkupContent(5, $"<i class=\"mdi {icon}\"></i>");
        builder.CloseElement();
        builder.CloseRegion();
    }

    /// <summary>
    /// Every template block gets the template's default event type and its position i. After a
    /// re-render showing the new cards, the editor opens on the first block.
    /// </summary>
    private async Task ApplyTemplate(string templateKey)
    {
        var eventType = FunctionConfig.GetDefaultEventType(templateKey);
        var types = FunctionConfig.Templates[templateKey].BlockTypes;
        // "custom" brings no blocks; it starts with the info block so the sheet is not empty.
        if (types.Length == 0) types = new[] { "info" };
        for (int i = 0; i < types.Length; i++)
            Blocks.Add(FunctionBlockHelper.CreateBlock(types[i], i, eventType));
        StateHasChanged();
        await EditBlock(0);
    }

    private async Task EditBlock(int index)
    {
        if (BlockEditorModal == null) return;
        // The modal gets the whole list and a start index. The re-render afterwards shows what
        // changed in the blocks.
        await BlockEditorModal.ShowWithTabs(Blocks, index);
        StateHasChanged();
    }

    private async Task AddAndEditBlock(string blockType)
    {
        // An empty value from the picker adds nothing.
        if (string.IsNullOrEmpty(blockType)) return;
        await AddBlockByType(blockType);
        // AddBlockByType appends, so the new block is at Count - 1.
        await EditBlock(Blocks.Count - 1);
    }

    /// <summary>Adds an empty block of the type at the end of the sheet, with the sheet's event type.</summary>
    public Task AddBlockByType(string blockType)
    {
        // The sheet's event type is that of the first block that has one, or null when none has.
        var eventType = Blocks.FirstOrDefault(b => !string.IsNullOrEmpty(b.EventType))?.EventType;
        // Blocks.Count before the add is the new block's position. With 3 blocks, the new one gets
        // 3.
        Blocks.Add(FunctionBlockHelper.CreateBlock(blockType, Blocks.Count, eventType));
        StateHasChanged();
        return Task.CompletedTask;
    }

    public void DeleteBlock(ResFunctionBlock block)
    {
        // Does nothing when there is no list or the block is not in it.
        if (Reservation?.FunctionBlocks == null || !Reservation.FunctionBlocks.Remove(block)) return;
        // The remaining blocks keep their order, renumbered without gaps.
        for (int i = 0; i < Reservation.FunctionBlocks.Count; i++)
            Reservation.FunctionBlocks[i].SortOrder = i;
        StateHasChanged();
    }

    private async Task ConfirmDeleteBlock(ResFunctionBlock block)
    {
        var answer = await AppUtils.TxDialogInternal.ShowYesNo(L["Function_DeleteBlockTitle"], L["Function_DeleteBlockMessage"], L["Delete"], L["Cancel"], "btn-danger");
        if (answer == TxDialog.Option.YES) DeleteBlock(block);
    }

    /// <summary>
    /// Asks whether prices go into the sheet; null when the question was closed without an answer.
    /// </summary>
    private async Task<bool?> AskIncludePrices(string message)
    {
        // A sheet without any price is printed without prices, and no question is asked.
        if (!FunctionBlockHelper.HasAnyPrices(Blocks)) return false;
        var answer = await AppUtils.TxDialogInternal.ShowYesNoCancel(L["Function_IncludePricesTitle"], message, L["Function_WithPrices"], L["Function_WithoutPrices"], L["Cancel"]);
        // Closing the question, like Cancel, gives null, which callers treat as cancelling.
        return answer switch { TxDialog.Option.YES => true, TxDialog.Option.NO => false, _ => null };
    }

    public async Task PrintAsync()
    {
        if (!HasBlocks) return;
        var includePrices = await AskIncludePrices(L["Function_IncludePricesPrintMessage"]);
        // null means the user cancelled, so nothing is printed.
        if (includePrices == null) return;
        await JS.InvokeVoidAsync("TxUiHelper.printHtml", GetAsHtml(includePrices.Value));
    }

    /// <summary>
    /// The cancelled flag tells a cancelled question apart from an empty sheet. Both return "", but
    /// only an empty sheet returns (false, "").
    /// </summary>
    public async Task<(bool cancelled, string html)> GetHtmlForEmailAsync()
    {
        if (!HasBlocks) return (false, "");
        var includePrices = await AskIncludePrices(L["Function_IncludePricesMessage"]);
        if (includePrices == null) return (true, "");
        return (false, GetAsHtml(includePrices.Value));
    }

    /// <summary>Sends the sheet to the reservation's contact by e-mail.</summary>
    public async Task SendEmailAsync()
    {
        var email = Reservation?.Contact?.Email;
        // Without an address the user gets a toast and is never asked about prices.
        if (string.IsNullOrEmpty(email))
        {
            await AppUtils.ShowToast(L["Error"], L["Res_NoEmailAddress"], AppUtils.ToastType.Info);
            return;
        }
        var (cancelled, html) = await GetHtmlForEmailAsync();
        if (cancelled) return;
        if (string.IsNullOrEmpty(html))
        {
            await AppUtils.ShowToast(L["Error"], L["Res_NoFunctionData"], AppUtils.ToastType.Info);
            return;
        }
        // Reservation is not null here, since an e-mail address was read from it. The date is
        // formatted dd.MM.yyyy when it parses, and otherwise the raw Date (or "") is used.
        var date = AppUtils.ParseTxDate(Reservation!.Date);
        string subject = string.Format(L["Function_EmailSubject"], date.HasValue ? date.Value.ToString("dd.MM.yyyy") : Reservation.Date ?? "");
        // ?? checks only for null, so an empty first name is used as it is and the last name is
        // not tried.
        string guestName = Reservation.Contact.FirstName ?? Reservation.Contact.LastName ?? L["Guest"];
        string body = $"<p>{string.Format(L["Function_EmailGreeting"], Enc(guestName))}</p><p>{L["Function_EmailBody"]}</p><br>{html}";
        var result = await AppUtils.ApiCall<Res>(async () => await new MessagesApi().SendMailAsync(new ReqSendMail(subject, body, email)));
        // A null result counts as a failure.
        if (result?.Success == true)
            await AppUtils.ShowToast(L["Email"], L["Res_EmailSent"], AppUtils.ToastType.Info);
        else
            await AppUtils.ShowToast(L["Error"], L["Res_EmailSendError"], AppUtils.ToastType.Info);
    }

    private static string Enc(string? s) => WebUtility.HtmlEncode(s ?? "");

    /// <summary>
    /// N2 follows the current culture. For example, 1234.5 gives "1,234.50 €" under en-US and
    /// "1.234,50 €" under de-DE.
    /// </summary>
    private static string Money(double value) => value.ToString("N2") + " €";

    /// <summary>
    /// The sheet as an HTML document: reservation head, then every block that has content.
    /// </summary>
    public string GetAsHtml(bool includePrices = true)
    {
        // Blocks without content are left out of the document entirely.
        var blocks = FunctionBlockHelper.GetBlocksWithContent(Reservation?.FunctionBlocks);
        var sb = new StringBuilder();
        // Styles are inline because the HTML is printed or mailed on its own, without the app's
        // stylesheets.
        sb.Append("<!DOCTYPE html><html><head><meta charset='utf-8'><style>")
          .Append("body{font-family:sans-serif;font-size:10pt;margin:0}h1{font-size:14pt;margin:0 0 4px}")
          .Append("h2{font-size:11pt;border-bottom:1px solid #333;margin:14px 0 4px}.row{display:flex;justify-content:space-between}")
          .Append(".muted{color:#666}.total{font-weight:bold;text-align:right;margin-top:10px}</style></head><body>");

        var contact = Reservation?.Contact;
        var date = AppUtils.ParseTxDate(Reservation?.Date);
        // Trim removes the space when one name part is missing.
        sb.Append("<h1>").Append(Enc(L["Function"])).Append(": ").Append(Enc($"{contact?.FirstName} {contact?.LastName}".Trim())).Append("</h1>");
        sb.Append("<div class='muted'>")
          .Append(Enc(date.HasValue ? AppUtils.FormatUserDate(date.Value) : Reservation?.Date))
          .Append(' ').Append(Enc(Reservation?.StartTime))
          .Append(Reservation?.NumPeople != null ? $" · {Enc(L["Function_Guests"])}: {Reservation.NumPeople}" : "")
          .Append("</div>");

        foreach (var block in blocks)
        {
            sb.Append("<h2>").Append(Enc(FunctionConfig.GetBlockLabel(block.Type, L)));
            if (!string.IsNullOrEmpty(block.Title)) sb.Append(" – ").Append(Enc(block.Title));
            sb.Append("</h2>");
            AppendBlock(sb, block, includePrices);
        }

        // The grand total appears only when prices are included and at least one block has a
        // price.
        if (includePrices && FunctionBlockHelper.HasAnyPrices(blocks))
            sb.Append("<div class='total'>").Append(Enc(L["Function_GrandTotal"])).Append(": ").Append(Money(FunctionBlockHelper.GetGrandTotal(blocks))).Append("</div>");

        sb.Append("<p class='muted'>").Append(Enc(L["Function_CreatedWithSelretor"])).Append(" · ")
          .Append(Enc(string.Format(L["Function_PrintedAt"], DateTime.Now.ToString("dd.MM.yyyy HH:mm")))).Append("</p>");
        sb.Append("</body></html>");
        return sb.ToString();
    }

    private void AppendBlock(StringBuilder sb, ResFunctionBlock block, bool includePrices)
    {
        // The text is encoded. The price is inserted as it is, since it comes from Money.
        void Row(string text, string? price = null, string cls = "row") =>
            sb.Append($"<div class='{cls}'><span>").Append(Enc(text)).Append("</span>")
              .Append(price != null ? $"<span>{price}</span>" : "").Append("</div>");
        string Data(string key) => FunctionBlockHelper.GetBlockData(block, key);
        // A null item list is treated as empty.
        var items = block.Items ?? new List<ResFunctionBlockItem>();

        // A type not listed here gets only its heading.
        switch (block.Type)
        {
            case "info":
                if (!string.IsNullOrEmpty(block.EventType)) Row(L["Function_Occasion"] + ": " + FunctionConfig.GetEventTypeLabel(block.EventType, L));
                if (!string.IsNullOrEmpty(Data("expectedGuests"))) Row(L["Function_Guests"] + ": " + Data("expectedGuests"));
                if (!string.IsNullOrEmpty(Data("description"))) Row(Data("description"), null, "row muted");
                break;
            case "timeline":
                // Keeps items that have a time or a text and sorts by Value as a string. For
                // example, "09:00" comes before "18:30", but "9:00" comes after it.
                foreach (var item in items.Where(i => !string.IsNullOrEmpty(i.Value) || !string.IsNullOrEmpty(i.Text)).OrderBy(i => i.Value))
                    Row(item.Value + " — " + item.Text);
                break;
            case "menu":
            case "drinks":
            case "equipment":
                foreach (var item in items.Where(i => !string.IsNullOrEmpty(i.Text)))
                {
                    var label = block.Type == "menu" ? FunctionConfig.GetMenuCourseLabel(item.ItemKey, L) + ": "
                              : block.Type == "drinks" ? FunctionConfig.GetDrinkCategoryLabel(item.ItemKey, L) + ": " : "";
                    var qty = string.IsNullOrEmpty(item.Value) ? "" : $" (×{item.Value})";
                    // The price is ItemPrice times the quantity, or times 1 when Value is not an
                    // integer. At 12.5, "4" gives 50.00 € and "" gives 12.50 €. A null ItemPrice
                    // fails the > 0 test.
                    var price = includePrices && item.ItemPrice > 0
                        ? Money((item.ItemPrice ?? 0) * (int.TryParse(item.Value, out var q) ? q : 1)) : null;
                    Row(label + item.Text + qty, price);
                }
                if (includePrices && FunctionBlockHelper.GetItemsTotal(block) > 0)
                    Row(L["Function_Sum"], Money(FunctionBlockHelper.GetItemsTotal(block)), "row total");
                break;
            case "setup":
                if (!string.IsNullOrEmpty(Data("setupStyle"))) Row(L["Function_Setup"] + ": " + FunctionConfig.GetSetupStyleLabel(Data("setupStyle"), L));
                if (!string.IsNullOrEmpty(Data("tableCount"))) Row(L["Function_TableCount"] + ": " + Data("tableCount"));
                break;
            case "decoration":
                if (!string.IsNullOrEmpty(Data("theme"))) Row(L["Function_Theme"] + ": " + Data("theme"));
                if (FunctionBlockHelper.GetBlockBool(block, "flowers") == true) Row(L["Function_Flowers"]);
                break;
            case "notes":
                // Written without a check, so empty notes give an empty muted row.
                Row(Data("notes"), null, "row muted");
                break;
            case "billing":
                // A null TotalAmount fails the > 0 test, so Value is read only when it is set.
                if (includePrices && block.TotalAmount > 0) Row(L["Function_TotalAmount"], Money(block.TotalAmount.Value));
                // The deposit is printed as stored, without Money formatting.
                if (includePrices && !string.IsNullOrEmpty(Data("deposit"))) Row(L["Function_Deposit"] + ": " + Data("deposit"));
                if (!string.IsNullOrEmpty(Data("paymentMethod"))) Row(L["Function_Payment"] + ": " + FunctionConfig.GetPaymentMethodLabel(Data("paymentMethod"), L));
                if (block.IsPaid == true) Row("✓ " + L["Function_Paid"]);
                break;
        }
    }
}
