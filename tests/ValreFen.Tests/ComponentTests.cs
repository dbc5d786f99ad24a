using Bunit;
using Microsoft.AspNetCore.Components;
using ValreFen.Components.Controls;
using Xunit;

namespace ValreFen.Tests;

public class ComponentTests : BunitContext
{
    [Fact]
    public async Task SortableList_drop_reorders_the_rows()
    {
        JSInterop.Mode = JSRuntimeMode.Loose;
        var items = new List<string> { "A", "B", "C" };
        // The parent moves the item itself, as the admin lists do in their OnUpdate handlers.
        var cut = Render<SortableList<string>>(p => p
            .Add(x => x.Items, items)
            .Add(x => x.Handle, ".drag-handle")
            .Add(x => x.OnUpdate, ((int oldIndex, int newIndex) a) =>
            {
                var moved = items[a.oldIndex];
                items.RemoveAt(a.oldIndex);
                items.Insert(a.newIndex, moved);
            })
            .Add(x => x.SortableItemTemplate, item => $"<tr><td>{item}</td></tr>"));

        JSInterop.VerifyInvoke("SortableListInterop.init");

        // What the script calls after a drop: row 0 went to position 2.
        await cut.InvokeAsync(() => cut.Instance.OnUpdateJS(0, 2));
        cut.Render();

        Assert.Equal(new[] { "B", "C", "A" }, cut.FindAll("td").Select(td => td.TextContent));
    }
}
