/*
 * Loads the text variables of LanguageId through AppUtils and offers them in a searchable
 * TxSelect, each shown as its name plus its description when it has one. Choosing one raises
 * OnInsert with the bare name. The list is fetched again only when LanguageId changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ObveVik.Model;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

/// <summary>
/// Picker of the text variables of one language; choosing one reports its name through OnInsert
/// so the parent can insert it into the focused editor.
/// </summary>
public class TxPlaceholderInsertBox : ComponentBase
{
    [Inject] private LocalizationService L { get; set; } = null!;
    [Inject] private AppUtils AppUtils { get; set; } = null!;

    [Parameter] public int? LanguageId { get; set; }
    [Parameter] public EventCallback<string> OnInsert { get; set; }

    private List<ResAdminTextVariable> Variables = new();
    private int? loadedLanguageId;

    protected override async Task OnParametersSetAsync()
    {
        // Both values start null, so a box without a language fetches nothing and stays disabled
        // with an empty list. Setting the same id again causes no new request.
        if (LanguageId == loadedLanguageId) return;
        loadedLanguageId = LanguageId;
        // A null API result becomes an empty list.
        Variables = LanguageId.HasValue
            ? await AppUtils.ApiCall(() => AppUtils.GetTextVariablesAsync(LanguageId.Value, false)) ?? new()
            : new();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<TxSelect<string>>(0);
        builder.AddComponentParameter(1, "Class", "tx-placeholder-insert");
        builder.AddComponentParameter(2, "Placeholder", L["InsertVariable"]);
        builder.AddComponentParameter(3, "PlaceholderIcon", "mdi-code-braces");
        builder.AddComponentParameter(4, "ShowSearch", true);
        builder.AddComponentParameter(5, "Disabled", Variables.Count == 0);
        // A variable with a description is shown as "name – description"; an empty description
        // shows just the name.
        builder.AddComponentParameter(6, "Options", (IEnumerable<SelectOption<string>>)Variables
            .Select(v => new SelectOption<string>(v.Name, string.IsNullOrEmpty(v.Description) ? v.Name : v.Name + " – " + v.Description))
            .ToList());
        // Value is always given as null, and each choice reaches the parent only through Insert.
        builder.AddComponentParameter(7, "Value", (string?)null);
        builder.AddComponentParameter(8, "ValueChanged", EventCallback.Factory.Create<string>(this, Insert));
        builder.CloseComponent();
    }

    private async Task Insert(string name)
    {
        // An empty selection is ignored.
        if (!string.IsNullOrEmpty(name)) await OnInsert.InvokeAsync(name);
    }
}
