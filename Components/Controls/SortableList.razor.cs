using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;

namespace ValreFen.Components.Controls;

/// <summary>
/// Table body whose rows (one SortableItemTemplate per item) can be reordered by dragging
/// (sortablejs, started through SortableListInterop.init). The list itself is not changed here: a
/// drop reports (oldIndex, newIndex) through OnUpdate and the parent moves the item in its list.
/// </summary>
public class SortableList<T> : ComponentBase, IAsyncDisposable
{
    [Inject] private IJSRuntime JS { get; set; } = null!;

    [Parameter] public string Id { get; set; } = $"sortable-{Guid.NewGuid():N}";
    [Parameter] public List<T>? Items { get; set; }
    [Parameter] public RenderFragment<T>? SortableItemTemplate { get; set; }
    [Parameter] public EventCallback<(int oldIndex, int newIndex)> OnUpdate { get; set; }
    /// <summary>CSS selector of the drag handle inside a row; null lets the whole row drag.</summary>
    [Parameter] public string? Handle { get; set; }

    private DotNetObjectReference<SortableList<T>>? selfReference;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "tbody");
        builder.AddAttribute(1, "id", Id);
        builder.AddAttribute(2, "class", "sortable-list");
        if (Items != null && SortableItemTemplate != null)
        {
            foreach (var item in Items)
            {
                builder.AddContent(3, SortableItemTemplate(item));
            }
        }
        builder.CloseElement();
    }

    protected override async Task OnAfterRenderAsync(bool firstRender)
    {
        if (firstRender)
        {
            selfReference = DotNetObjectReference.Create(this);
            await JS.InvokeVoidAsync("SortableListInterop.init", Id, Handle, selfReference);
        }
    }

    /// <summary>Called by the script when a row was dropped at a new position.</summary>
    [JSInvokable]
    public async Task OnUpdateJS(int oldIndex, int newIndex)
    {
        if (oldIndex == newIndex) return;
        await OnUpdate.InvokeAsync((oldIndex, newIndex));
    }

    public async ValueTask DisposeAsync()
    {
        try { await JS.InvokeVoidAsync("SortableListInterop.destroy", Id); } catch { }
        selfReference?.Dispose();
    }
}
