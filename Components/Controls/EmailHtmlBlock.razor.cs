/*
 * Renders an HTML string as raw markup inside a div with the class emailHtml, after passing it
 * through EmailHtmlNormalizer.ToEmailSafe. A fixed style block emitted just before the div scopes
 * typography, image, table, link and Quill alignment and indent rules to that class, so the
 * inserted markup gets a uniform layout. Extra classes from Class and any attributes the caller
 * passes that match no parameter land on the same div.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using ValreFen.Components.Helper;
namespace ValreFen.Components.Controls;

/// <summary>
/// Rendert sicheren HTML-Inhalt für E-Mails/Massnahmen mit einheitlichen Layout-Regeln.
/// </summary>
public class EmailHtmlBlock : ComponentBase
{

    /// <summary>
    /// HTML-String.
    /// </summary>
    [Parameter]
    public string Html { get; set; }

    /// <summary>
    /// Zusätzliche Klassen am Wurzel-Div.
    /// </summary>
    [Parameter] public string Class { get; set; } = "";

    [Parameter] public string MinHeight { get; set; } = "300px";

    [Parameter(CaptureUnmatchedValues = true)]
    public Dictionary<string, object> AdditionalAttributes { get; set; }

    /// <summary>
    /// Null Html becomes an empty string before normalizing; the property is evaluated again on
    /// each render, so a changed Html parameter is normalized anew every time.
    /// </summary>
    private string SafeHtml => EmailHtmlNormalizer.ToEmailSafe(Html ?? "");

    [Inject] private IJSRuntime JS { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The style element is emitted once per rendered instance; every selector in it is
        // prefixed with .emailHtml, so it only affects content inside such a div.
        builder.AddMarkupContent(0, "<style>\r\n\r\n    .emailHtml {\r\n        font: 14px/1.5 -apple-system, Segoe UI, Roboto, Arial, sans-serif;\r\n        color: var(--text-color, #222);\r\n        overflow-wrap: anywhere;\r\n    }\r\n\r\n        .emailHtml img {\r\n            max-width: 100%;\r\n            height: auto;\r\n        }\r\n\r\n        .emailHtml table {\r\n            width: 100%;\r\n            border-collapse: collapse;\r\n        }\r\n\r\n        .emailHtml a {\r\n            color: #1565c0;\r\n            text-decoration: none;\r\n        }\r\n\r\n            .emailHtml a:hover {\r\n                text-decoration: underline;\r\n            }\r\n\r\n        /* Quill-Klassen, einmal zentral */\r\n        .emailHtml .ql-align-center {\r\n            text-align: center;\r\n        }\r\n\r\n        .emailHtml .ql-align-right {\r\n            text-align: right;\r\n        }\r\n\r\n        .emailHtml .ql-align-justify {\r\n            text-align: justify;\r\n        }\r\n\r\n        .emailHtml ul, .emailHtml ol {\r\n            padding-left: 1.5em;\r\n        }\r\n\r\n        .emailHtml li.ql-indent-1 {\r\n            margin-left: 24px;\r\n        }\r\n\r\n        .emailHtml li.ql-indent-2 {\r\n            margin-left: 48px;\r\n        }\r\n\r\n        .emailHtml li.ql-indent-3 {\r\n            margin-left: 72px;\r\n        }\r\n\r\n        .emailHtml li.ql-indent-4 {\r\n            margin-left: 96px;\r\n        }\r\n\r\n        .emailHtml .ql-direction-rtl {\r\n            direction: rtl;\r\n        }\r\n</style>\r\n\r\n\r\n");
        builder.OpenElement(1, "div");
        // With an empty Class the value ends in a trailing space, as in "emailHtml ", which the
        // browser ignores.
        builder.AddAttribute(2, "class", "emailHtml " + Class);
        // Attributes added after the explicit class take precedence in Blazor, so a class entry in
        // AdditionalAttributes replaces the combined value above.
        builder.AddMultipleAttributes(3, AdditionalAttributes);
        // The cast to MarkupString makes Blazor insert the normalized string as HTML instead of
        // escaped text.
        builder.AddContent(4, (MarkupString)SafeHtml);
        builder.CloseElement();
    }
}
