/*
 * Code-behind for a Blazor context menu. Builder assembles items, and Show stores them and the
 * cursor position, re-renders, then calls JavaScript to place the menu, reveal it and focus the
 * element just before it. An enabled item click, a blocker click or Escape hides it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls;

public partial class ContextMenu : ComponentBase {
	[Inject]
	private LocalizationService L {
		get; set;
	}

	[Inject]
	IJSRuntime JS { get; set; }

	public List<ContextMenuItem> Items = new List<ContextMenuItem>();
	public bool Visible;
	public double PosX;
	public double PosY;
	/// <summary>
	/// Unique per instance, so the scripts find this menu's element even when several menus exist.
	/// </summary>
	private readonly string _menuId = $"ctxmenu-{Guid.NewGuid():N}";

	public class ContextMenuItem {
		// item or separator

		public bool IsSeparator = false;

		// normal item

		public string Label = "";
		public string IconClass = "";
		public bool Disabled = false;
		public bool Danger = false;
		public Func<Task> Action = async () => await Task.CompletedTask;
	}

	public class Builder {
		public List<ContextMenuItem> Items = new List<ContextMenuItem>();
		/// <summary>
		/// Cleared by the first AddItem, so a separator is never placed first, and a trailing
		/// request is dropped.
		/// </summary>
		private bool WantsSeparator = true;

		public void AddItem(string label, Func<Task> action) {
			AddItem(label, "", action, false);
		}

		public void AddItem(string label, string iconClass, Func<Task> action, bool disabled = false) {

			if (Items.Count == 0)
				WantsSeparator = false;

			// AddItem A, AddSeparator twice, AddItem B yields A, one separator, B.
			if (WantsSeparator) {
				Items.Add(new ContextMenuItem() { IsSeparator = true });
				WantsSeparator = false;
			}

			Items.Add(new ContextMenuItem() { IsSeparator = false, Label = label, IconClass = iconClass, Action = action, Disabled = disabled });
		}

		public void AddSeparator() {
			WantsSeparator = true;
		}
	}

	public void SetItems(List<ContextMenuItem> Items) {
		this.Items = Items;
	}

	private async Task ItemClicked(ContextMenuItem item) {

		if (item.Disabled)
			return;

		// Hidden before the action is awaited, so the menu closes even while a slow action runs.
		Visible = false;
		StateHasChanged();

		await item.Action();
	}

	public async Task Show(List<ContextMenuItem> Items, MouseEventArgs args) {
		this.Items = Items;
		PosX = args.ClientX;
		PosY = args.ClientY;
		Visible = true;

		StateHasChanged();

		// Yields so the render completes and the element exists before the script looks it up.
		await Task.Delay(1);

		await JS.InvokeVoidAsync("TxUiHelper.placeContextMenu", _menuId, PosX, PosY, new { PaddingTop = 8, PaddingRight = 4, PaddingBottom = 4 });
		await JS.InvokeVoidAsync("eval", $"document.getElementById('{_menuId}').style.opacity = '1'");
		await JS.InvokeVoidAsync("eval", $"document.getElementById('{_menuId}').previousElementSibling.focus()");
	}

	public async Task BlockerClicked() {
		Visible = false;
		StateHasChanged();
		await Task.CompletedTask;
	}

	private async Task OnKeyDown(KeyboardEventArgs e) {
		if (e.Key == "Escape")
			await BlockerClicked();
	}
}
