namespace ValreFen.Components.Controls;

/// <summary>
/// One entry of a TxSelect/TxSelectPopup list: the value it stands for, the text shown, an optional
/// mdi icon and CSS class. Action entries are reported through OnActionChoose and keep the popup open.
/// </summary>
public class SelectOption<T>
{
    public T Value { get; set; } = default!;
    public string Label { get; set; } = "";
    /// <summary>Extra text about the entry (e.g. "past"/"current" for opening-hour periods).</summary>
    public string? Description { get; set; }
    public string? Icon { get; set; }
    public string? CssClass { get; set; }
    public bool IsAction { get; set; }

    public SelectOption() { }

    public SelectOption(T value, string label, string? description = null, string? icon = null)
    {
        Value = value;
        Label = label;
        Description = description;
        Icon = icon;
    }
}
