/*
 * Checks the string resources against the code and the LocalizationService: every key the app's
 * sources name must have a non-blank text in both the invariant and the English set, and switching
 * the language must raise the event once and keep the choice in localStorage.
 */
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Text.RegularExpressions;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.Extensions.DependencyInjection;
using ValreFen.Components.Services;
using Xunit;

namespace ValreFen.Tests;

public class LocalizationTests
{
    [Fact]
    public void EveryKeyTheCodeNamesHasATextInBothLanguages()
    {
        var keys = new HashSet<string>();
        foreach (var file in WebAssetsTests.AppCodeFiles())
        {
            var text = File.ReadAllText(file);
            // L["..."], the designers' GetString("..."), and the keys the function tables and
            // the nav menu hand to L[...] at run time.
            var pattern = Path.GetFileName(file) is "FunctionConfig.cs" or "NavMenu.razor.cs"
                ? @"\bL\[""([^""]+)""\]|""((?:Fn[A-Za-z]+|NavMenu)_\w+)"""
                : @"\bL\[""([^""]+)""\]|ResourceManager\.GetString\(""([^""]+)""";
            // Group 1 holds a key written as L["..."], group 2 the other form; the alternation
            // lets exactly one of them match per hit.
            foreach (Match m in Regex.Matches(text, pattern))
                keys.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value);
        }
        // A lower bound, so that a broken pattern, which would find nothing and pass, does not go
        // unnoticed.
        Assert.True(keys.Count > 1000, $"only {keys.Count} keys found");

        var manager = new ResourceManager("ValreFen.Resources.Strings.Resources", typeof(LocalizationService).Assembly);
        foreach (var culture in new[] { CultureInfo.InvariantCulture, new CultureInfo("en") })
        {
            // tryParents is false, so a key found only in the invariant set does not count for
            // English; blank values count as missing.
            var texts = manager.GetResourceSet(culture, true, false)!.Cast<DictionaryEntry>()
                .Where(e => !string.IsNullOrWhiteSpace(e.Value as string))
                .Select(e => (string)e.Key).ToHashSet();
            // Sorted, so a failure lists the missing keys in a stable order.
            Assert.Empty(keys.Where(k => !texts.Contains(k)).Order());
        }
    }

    [Fact]
    public async Task SwitchingTheLanguageChangesTextsAndIsStored()
    {
        using var ctx = new BunitContext();
        ctx.JSInterop.Mode = JSRuntimeMode.Loose;
        ctx.Services.AddBlazoredLocalStorage();
        // Loose JS interop answers localStorage.getItem with null, so the service starts in
        // German.
        var L = new LocalizationService(ctx.Services.GetRequiredService<ILocalStorageService>());

        await L.InitializeAsync();
        Assert.Equal("de", L.CurrentLanguage);
        Assert.Equal("Ja", L["Yes"]);
        // An unknown key comes back as itself.
        Assert.Equal("No_Such_Key", L["No_Such_Key"]);

        var raised = 0;
        L.OnLanguageChanged += () => raised++;
        await L.SetLanguageAsync("en");

        Assert.Equal(1, raised);
        Assert.Equal("Yes", L["Yes"]);
        Assert.Equal("en", L.CurrentCulture.TwoLetterISOLanguageName);
        // The day names come back separated by spaces in resource order; sorting them makes the
        // check independent of that order.
        Assert.Equal("Fri Mon Sat Sun Thu Tue Wed", string.Join(" ", L.GetValuesWithPrefix("Day_").Split(' ').Order()));
        ctx.JSInterop.VerifyInvoke("localStorage.setItem");

        // The next start reads the stored language.
        ctx.JSInterop.Setup<string>("localStorage.getItem", _ => true).SetResult("en");
        var next = new LocalizationService(ctx.Services.GetRequiredService<ILocalStorageService>());
        await next.InitializeAsync();
        Assert.Equal("Yes", next["Yes"]);
    }
}
