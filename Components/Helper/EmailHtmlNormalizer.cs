using HtmlAgilityPack;
using System.Linq;
using System.Text.RegularExpressions;

namespace ValreFen.Components.Helper;

/// <summary>
/// Rewrites editor-style rich-text HTML so alignment, indent and list kinds survive in e-mail
/// clients that ignore class-based CSS, by turning classes into inline styles and fixing list tags.
/// </summary>
public static class EmailHtmlNormalizer
{
    /// <summary>
    /// Appends a declaration to the inline style, first closing the old value with ";" so the two
    /// don't merge. The check is a plain case-insensitive substring test, so an identical
    /// declaration is never added twice.
    /// </summary>
    private static void AddStyle(HtmlNode n, string css)
    {
        var cur = (n.GetAttributeValue("style", "") ?? "").Trim();
        if (!string.IsNullOrEmpty(cur) && !cur.EndsWith(";")) cur += ";";
        if (!cur.Contains(css, System.StringComparison.OrdinalIgnoreCase))
            cur = (cur + " " + css).Trim();
        n.SetAttributeValue("style", cur);
    }

    /// <summary>
    /// Returns the inner HTML of the wrapper, not a full document. If the wrapper can't be found,
    /// the input comes back unchanged, or as an empty string when it was null.
    /// </summary>
    public static string ToEmailSafe(string html)
    {
        var doc = new HtmlDocument();
        // jeden Fragment als Ganzes parsen
        doc.LoadHtml("<div id='root'>" + html + "</div>");
        var root = doc.GetElementbyId("root");
        if (root == null) return html ?? "";

        // ---------- A) Ausrichtung & Einzug von Absätzen ----------
        foreach (var n in root.Descendants().ToList())
        {
            // Nodes without a class, including text nodes, are skipped.
            var cls = n.GetAttributeValue("class", "");
            if (string.IsNullOrWhiteSpace(cls)) continue;

            // ql-align-*
            if (cls.Contains("ql-align-center")) { AddStyle(n, "text-align:center;"); cls = cls.Replace("ql-align-center", ""); }
            if (cls.Contains("ql-align-right")) { AddStyle(n, "text-align:right;"); cls = cls.Replace("ql-align-right", ""); }
            if (cls.Contains("ql-align-justify")) { AddStyle(n, "text-align:justify;"); cls = cls.Replace("ql-align-justify", ""); }

            // ql-indent-X (1..4 üblich; falls höher: 24px pro Level rechnen)
            var m = RxIndent.Match(cls);
            // Each indent level is 24px and the level has no upper cap, so ql-indent-3 becomes
            // margin-left:72px and ql-indent-6 becomes 144px.
            if (m.Success && int.TryParse(m.Groups[1].Value, out var lvl))
            {
                AddStyle(n, $"margin-left:{lvl * 24}px;");
                cls = RxIndent.Replace(cls, "");
            }

            // Klassen bereinigen
            cls = string.Join(" ", cls.Split(' ', System.StringSplitOptions.RemoveEmptyEntries));
            // Once every known class is removed, the attribute is dropped rather than left as
            // class="".
            if (string.IsNullOrWhiteSpace(cls)) n.Attributes.Remove("class");
            else n.SetAttributeValue("class", cls);
        }

        // ---------- B) Quill-ul/ol entknoten: <li data-list="..."> ----------
        // Ziel: <ol><li data-list="bullet"> → <ul><li>; <ul><li data-list="ordered"> → <ol><li>
        // Und alle data-list Attribute entfernen.
        foreach (var li in root.Descendants("li").ToList())
        {
            // The style is added before the list tags are renamed or split, so each item keeps its
            // marker even inside a list of the other kind.
            var dl = li.GetAttributeValue("data-list", null);
            if (dl == "bullet") AddStyle(li, "list-style-type:disc;");
            if (dl == "ordered") AddStyle(li, "list-style-type:decimal;");
        }

        // Achsen-gleich sortieren: ol->ul / ul->ol je nach li[data-list]
        foreach (var ol in root.Descendants().Where(n => n.Name == "ol" || n.Name == "ul").ToList())
        {
            // Only direct li children count, so nested lists are judged on their own.
            var items = ol.Elements("li").ToList();
            if (items.Count == 0) continue;

            bool allBullets = items.All(li => li.GetAttributeValue("data-list", "") == "bullet");
            // An item with no data-list counts as ordered here, but a ul becomes ol only when at
            // least one item is marked ordered.
            bool allOrdered = items.All(li => (li.GetAttributeValue("data-list", "") == "" || li.GetAttributeValue("data-list", "") == "ordered"))
                && items.Any(li => li.GetAttributeValue("data-list", "") == "ordered");

            // wenn <ol> nur Bullets hat → <ul>
            if (ol.Name == "ol" && allBullets) ol.Name = "ul";
            // wenn <ul> nur Ordered hat → <ol>
            else if (ol.Name == "ul" && allOrdered) ol.Name = "ol";
        }

        // Bei gemischten Listen: splitten in je bullet- / ordered-Blöcke
        foreach (var ol in root.Descendants("ol").ToList())
        {
            var items = ol.Elements("li").ToList();
            if (items.Count == 0) continue;

            bool hasBullet = items.Any(li => li.GetAttributeValue("data-list", "") == "bullet");
            // Every non-bullet value counts as ordered, including a missing attribute.
            bool hasOrdered = items.Any(li => li.GetAttributeValue("data-list", "") != "bullet"); // ordered oder leer

            // Splits a mixed ol into runs of consecutive items of the same kind, in their original
            // order. For example bullet, bullet, ordered becomes one ul with two items followed by
            // one ol with one item.
            if (hasBullet && hasOrdered)
            {
                int i = 0;
                while (i < items.Count)
                {
                    bool runIsBullet = items[i].GetAttributeValue("data-list", "") == "bullet";
                    var tag = runIsBullet ? "ul" : "ol";
                    var newList = HtmlNode.CreateNode($"<{tag}></{tag}>");
                    // Each new list is inserted before the old ol, so the runs keep their order in
                    // the document.
                    ol.ParentNode.InsertBefore(newList, ol);

                    while (i < items.Count)
                    {
                        var li = items[i];
                        bool isBullet = li.GetAttributeValue("data-list", "") == "bullet";
                        var want = isBullet ? "ul" : "ol";
                        if (want != tag) break; // nächster Block

                        li.Attributes.Remove("data-list"); // data-list killen
                        newList.AppendChild(li);           // verschieben
                        i++;
                    }
                }
                // The old ol is removed only after all its items have moved out.
                ol.Remove(); // altes ol entfernen
            }
        }

        // Letzter Sweep: übrig gebliebene data-list Attribute löschen
        foreach (var li in root.Descendants("li"))
            li.Attributes.Remove("data-list");

        // The final sweep above strips data-list from items that were never moved.
        return root.InnerHtml;
    }

    private static readonly Regex RxIndent = new(@"\bql-indent-(\d+)\b", RegexOptions.Compiled);
}
