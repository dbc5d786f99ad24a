/*
 * Wraps an HTML body fragment in a complete standalone HTML document with a fixed embedded
 * stylesheet and a centered container capped at 680px. The stylesheet also maps the ql-indent-1 to
 * 4 and ql-align classes to CSS, so leftover editor classes still render.
 */
namespace ValreFen.Components.Helper;

public static class EmailHtmlRenderer
{
    public static string BuildDocument(string bodyHtml)
    {
        // Doubled braces become single CSS braces in this interpolated verbatim string. bodyHtml
        // is inserted as is, without escaping, inside the container div.
        return $@"
<!doctype html>
<html>
<head>
  <meta charset=""utf-8"">
  <meta name=""viewport"" content=""width=device-width, initial-scale=1"">
  <style>
    html,body{{margin:0;padding:0;background:#fff;color:#222}}
    body{{font:14px/1.5 -apple-system, Segoe UI, Roboto, Arial, sans-serif}}
    a{{color:#1565c0}}
    .container{{max-width:680px;margin:0 auto;padding:0px}}
    img{{max-width:100%;height:auto}}

    /* Quill-kompatibel */
    li.ql-indent-1 {{ margin-left:24px; }}
    li.ql-indent-2 {{ margin-left:48px; }}
    li.ql-indent-3 {{ margin-left:72px; }}
    li.ql-indent-4 {{ margin-left:96px; }}
    ul, ol {{ padding-left: 1.5em; }}
    .ql-align-center  {{ text-align: center;  }}
    .ql-align-right   {{ text-align: right;   }}
    .ql-align-justify {{ text-align: justify; }}
  </style>
</head>
<body>
  <div class=""container"">{bodyHtml}</div>
</body>
</html>";
    }
}
