using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
    /// <summary>
    /// Renders the host page as it is on disk, with each root component inside the element its
    /// selector ("#id") names, in place of that element's content. The page's BlazorWebView script
    /// is replaced by blazor.web.js, which connects the components to the server.
    /// </summary>
    internal sealed class HostPageComponent : ComponentBase
    {
        private static readonly IComponentRenderMode RenderMode = new InteractiveServerRenderMode(prerender: false);

        [Inject] private HostPageContent Content { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            var html = File.ReadAllText(Content.Path);
            html = Regex.Replace(html, @"<script[^>]*_framework/blazor\.webview\.js[^>]*>\s*</script>",
                "<script src=\"_framework/blazor.web.js\"></script>");

            var position = 0;
            foreach (var component in Content.RootComponents)
            {
                var id = component.Selector!.TrimStart('#');
                var open = Regex.Match(html[position..], $"<(\\w+)[^>]*\\bid=\"{Regex.Escape(id)}\"[^>]*>");
                if (!open.Success)
                {
                    throw new InvalidOperationException($"The host page has no element for the selector '{component.Selector}'.");
                }
                var contentStart = position + open.Index + open.Length;
                var contentEnd = ClosingTagAt(html, open.Groups[1].Value, contentStart);

                builder.AddMarkupContent(0, html[position..contentStart]);
                builder.OpenComponent(1, component.ComponentType!);
                builder.AddComponentRenderMode(RenderMode);
                builder.CloseComponent();
                position = contentEnd;
            }
            builder.AddMarkupContent(2, html[position..]);
        }

        // Where the element whose content starts at start closes, past any nested element of its tag.
        private static int ClosingTagAt(string html, string tag, int start)
        {
            var depth = 1;
            foreach (Match tagMatch in Regex.Matches(html[start..], $"<(/?){tag}\\b", RegexOptions.IgnoreCase))
            {
                depth += tagMatch.Groups[1].Length == 0 ? 1 : -1;
                if (depth == 0) return start + tagMatch.Index;
            }
            throw new InvalidOperationException($"The host page does not close its <{tag}> element.");
        }
    }
}
