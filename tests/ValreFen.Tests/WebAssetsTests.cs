using System.Text.RegularExpressions;
using Xunit;

namespace ValreFen.Tests;

/// <summary>
/// The host page and the JS the components call, checked without a browser.
/// </summary>
public class WebAssetsTests
{
    internal static readonly string Root = FindRoot();
    static readonly string WebRoot = Path.Combine(Root, "wwwroot");

    /// <summary>The app's code files: the root's and its folders', but not those of the stand-ins, the tests and the build.</summary>
    internal static IEnumerable<string> AppCodeFiles() => Directory.EnumerateFiles(Root)
        .Concat(Directory.EnumerateDirectories(Root)
            .Where(d => !new[] { "stubs", "tests", "bin", "obj", "node_modules", ".git" }.Contains(Path.GetFileName(d)))
            .SelectMany(d => Directory.EnumerateFiles(d, "*.*", SearchOption.AllDirectories)))
        .Where(f => f.EndsWith(".cs") || f.EndsWith(".razor"));

    static string FindRoot()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !File.Exists(Path.Combine(dir.FullName, "ValreFen.sln")))
            dir = dir.Parent;
        return dir?.FullName ?? throw new DirectoryNotFoundException("ValreFen.sln");
    }

    [Fact]
    public void EveryJsFunctionTheComponentsCallIsDefined()
    {
        var js = File.ReadAllText(Path.Combine(WebRoot, "js", "app.js"));
        var called = AppCodeFiles()
            .Where(f => !f.Contains("ObveVik"))
            .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"Invoke(?:Void)?Async(?:<[^>]+>)?\(\s*""([A-Za-z_][\w.]*)""").Select(m => m.Groups[1].Value))
            .Where(n => n != "eval" && n != "window.print" && n != "webClearGastronomy"
                        && !Regex.IsMatch(n, @"^(console|localStorage|navigator)\."))
            .Distinct().ToList();

        Assert.Contains("TxUiHelper.place", called);
        var missing = called.Where(n =>
        {
            var parts = n.Split('.');
            return parts.Length == 1
                ? !Regex.IsMatch(js, $@"window\.{parts[0]}\s*=")
                : !Regex.IsMatch(js, $@"window\.{parts[0]}\s*=") || !Regex.IsMatch(js, $@"(^|\s){parts[1]}\s*\([^)]*\)\s*\{{", RegexOptions.Multiline);
        }).ToList();
        Assert.Empty(missing);
        // The NavMenu asks for this one to find out whether it runs in a web host; it must stay undefined.
        Assert.DoesNotContain("webClearGastronomy", js);
    }

    [Fact]
    public void HostPageLoadsOnlyFilesThatExist()
    {
        var html = File.ReadAllText(Path.Combine(WebRoot, "index.html"));
        Assert.Contains("<div id=\"app\">", html);
        var refs = Regex.Matches(html, @"(?:src|href)=""([^""]+)""").Select(m => m.Groups[1].Value)
            .Where(r => r != "" && r != "/" && !r.StartsWith("_framework/")).ToList();
        Assert.Contains("lib/quill/quill.js", refs);
        // lib/ is filled from npm by the build.
        Assert.Empty(refs.Where(r => !File.Exists(Path.Combine(WebRoot, r))));
    }
}
