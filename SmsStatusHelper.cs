/*
 * Turns an SMS delivery status code into a Blazor render fragment. The fragment is a span with a
 * status CSS class, holding an icon element and a German label. GetStatusParts picks the icon,
 * class and label from the code.
 */
using Microsoft.AspNetCore.Components;

public static class SmsStatusHelper
{
    public static RenderFragment RenderStatus(string? status) => builder =>
    {
        var (icon, cls, text) = GetStatusParts(status);
        // A single counter supplies the sequence numbers, increasing by one for each frame or
        // attribute, so every call gets its own number in order.
        int i = 0;
        builder.OpenElement(i++, "span");
        builder.AddAttribute(i++, "class", "sms-status " + cls);

        builder.OpenElement(i++, "i");
        builder.AddAttribute(i++, "class", $"mdi {icon}");
        builder.CloseElement();

        builder.AddContent(i++, " ");
        builder.AddContent(i++, text);
        builder.CloseElement();
    };

    /// <summary>
    /// Null and empty codes show a dash, and any other unlisted code shows its raw text as the
    /// label.
    /// </summary>
    private static (string icon, string cls, string text) GetStatusParts(string? status) => status switch
    {
        null or "" => ("mdi-help-circle-outline", "status-unknown", "–"),
        "SENT" => ("mdi-clock-outline", "status-pending", "Gesendet (noch kein Zustellbericht)"),
        "DELIVERED" => ("mdi-check-circle", "status-ok", "Zugestellt"),
        "NOTDELIVERED" => ("mdi-close-circle", "status-error", "Nicht zugestellt"),
        "BUFFERED" => ("mdi-progress-clock", "status-warn", "Zwischengespeichert (Handy evtl. aus)"),
        _ => ("mdi-help-circle", "status-unknown", status ?? "?")
    };

}
