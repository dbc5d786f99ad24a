using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ValreFen.Components.Controls;

// Popup wyszukiwania pod anchorem.
public class TxSearchPopup : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = null!;

    [Parameter] public RenderFragment? ResultsContent { get; set; }
    [Parameter] public EventCallback OnClose { get; set; }
    [Parameter] public string? AnchorId { get; set; }

    const string CssScope = "b-asr6sph3nu";

    /// <summary>
    /// The ids are unique per instance, so several popups can be open together and each JS call
    /// targets its own elements.
    /// </summary>
    readonly string _popupId = $"txsearch-pop-{Guid.NewGuid():N}";
    readonly string _resultsId = $"txsearch-list-{Guid.NewGuid():N}";

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "tx-search-overlay");
        builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClose));
        builder.AddAttribute(3, CssScope);
        builder.CloseElement();

        // Sequence 4 is not used, so keep 5 onward fixed to preserve render diffing.
        builder.OpenElement(5, "div");
        builder.AddAttribute(6, "id", _popupId);
        builder.AddAttribute(7, "class", "tx-search-modal popdown");
        builder.AddAttribute(8, "role", "dialog");
        builder.AddAttribute(9, "aria-modal", "true");
        builder.AddAttribute(10, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, HandleDialogKeyDown));
        builder.AddAttribute(11, CssScope);

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "id", _resultsId);
        builder.AddAttribute(14, "class", "tx-search-results");
        builder.AddAttribute(15, "tabindex", "0");
        builder.AddAttribute(16, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnResultsKeyDown));
        // Propagation is stopped for every key inside the list; the default is left to the list
        // script, which keeps it for Tab only. Without this, Escape in the list would also reach
        // the dialog handler and OnClose would run twice.
        builder.AddEventPreventDefaultAttribute(17, "onkeydown", false);
        builder.AddEventStopPropagationAttribute(18, "onkeydown", true);
        builder.AddAttribute(19, CssScope);
        builder.AddContent(20, ResultsContent);
        builder.CloseElement();

        builder.CloseElement();
    }

    /// <summary>
    /// The popup is placed again on every render, because the result content and the anchor
    /// position may have changed.
    /// </summary>
    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        try
        {
            // Pozycjonowanie popupu i dopasowanie listy do viewportu przy każdym renderze.
            await JS.InvokeVoidAsync("TxUiHelper.place", AnchorId, _popupId,
                new { offset = 6, margin = 8, minWidth = 160, maxHeight = 400 });
            await JS.InvokeVoidAsync("TxUiHelper.fitScrollableToViewport", _resultsId,
                new { margin = 12, minHeight = 90, maxHeight = 400 });

            // The auto-fit, the anchor link and keyboard navigation are set up only once, and
            // DisposeAsync undoes auto-fit and navigation.
            if (firstRender)
            {
                // Automatyczne dopasowanie listy wyników przez cały czas otwarcia popupu —
                // uruchamiane tylko przy pierwszym renderze.
                await JS.InvokeVoidAsync("TxUiHelper.autoFitStart", _resultsId,
                    new { margin = 12, minHeight = 90, maxHeight = 400, observeContent = false });

                // Powiązanie anchora z listą wyników (przejście fokusu z pola do listy).
                await JS.InvokeVoidAsync("TxUiHelper.linkAnchorToResults", AnchorId, _resultsId);

                // Nawigacja klawiaturą (strzałki ↑/↓) po liście wyników.
                await JS.InvokeVoidAsync("TxUiHelper.enableSearchListNav", _resultsId);
            }
        }
        catch
        {
            // Błąd JS interop — pomijamy.
        }
    }

    public async ValueTask DisposeAsync()
    {
        try
        {
            // Both calls share one try, so if autoFitStop fails, the navigation teardown is
            // skipped.
            await JS.InvokeVoidAsync("TxUiHelper.autoFitStop", _resultsId);
            await JS.InvokeVoidAsync("TxUiHelper.disableSearchListNav", _resultsId);
        }
        catch
        {
            // Komponent i tak jest usuwany — błąd JS pomijamy.
        }
    }

    async Task OnResultsKeyDown(KeyboardEventArgs e)
    {
        if (e.Key == "Escape")
        {
            // OnClose is awaited before focus returns, so the input is focused after the parent
            // has handled the close.
            await OnClose.InvokeAsync();
            if (!string.IsNullOrWhiteSpace(AnchorId))
            {
                // Po zamknięciu popupu fokus wraca do pola wyszukiwania.
                await JS.InvokeVoidAsync(
                    "TxUiHelper.focusAnchorInput",
                    AnchorId,
                    true
                );
            }
        }
    }

    async Task HandleDialogKeyDown(KeyboardEventArgs e)
    {
        if (e.Key == "Escape")
            await OnClose.InvokeAsync();
    }
}
