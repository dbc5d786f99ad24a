using Markdig;
using Newtonsoft.Json;
using ValreFen.Services;

namespace ValreFen.Components.Services;

/// <summary>
/// Liest die Hilfe aus den App-Paketdateien: help/{sprache}/index.json, Artikel als Markdown
/// (als HTML zurückgegeben) und Touren unter help/{sprache}/tours/{id}.json. Fehlt eine Datei in
/// der aktuellen Sprache, wird die deutsche Fassung verwendet.
/// </summary>
public class HelpService
{
    public const string FallbackLanguage = "de";

    private static readonly MarkdownPipeline Pipeline = new MarkdownPipelineBuilder().UseAdvancedExtensions().Build();

    private readonly IAppPackageFileProvider _files;
    private readonly ILocalizationService _localization;

    public HelpService(IAppPackageFileProvider files, ILocalizationService localization)
    {
        _files = files;
        _localization = localization;
    }

    private string Language
    {
        get
        {
            var lang = _localization.CurrentLanguage;
            return string.IsNullOrWhiteSpace(lang) ? FallbackLanguage : lang.Split('-', '_')[0].ToLowerInvariant();
        }
    }

    public async Task<HelpIndex?> GetIndexAsync()
    {
        var (json, _) = await ReadWithFallbackAsync("index.json");
        return json == null ? null : JsonConvert.DeserializeObject<HelpIndex>(json);
    }

    public async Task<string?> GetArticleContentAsync(string file)
        => (await GetArticleContentWithFallbackAsync(file)).Content;

    /// <summary>
    /// Artikel als HTML; IsFallback ist true, wenn er nicht in der aktuellen Sprache vorliegt und
    /// die deutsche Fassung geliefert wird. Content ist null, wenn es den Artikel nicht gibt.
    /// </summary>
    public async Task<(string? Content, bool IsFallback)> GetArticleContentWithFallbackAsync(string file)
    {
        var (markdown, isFallback) = await ReadWithFallbackAsync(file);
        return (markdown == null ? null : Markdown.ToHtml(markdown, Pipeline), isFallback);
    }

    public async Task<TourData?> GetTourAsync(string tourId)
    {
        var (json, _) = await ReadWithFallbackAsync($"tours/{tourId}.json");
        return json == null ? null : JsonConvert.DeserializeObject<TourData>(json);
    }

    private async Task<(string? Text, bool IsFallback)> ReadWithFallbackAsync(string file)
    {
        var lang = Language;
        var text = await ReadAsync($"help/{lang}/{file}");
        if (text != null || lang == FallbackLanguage) return (text, false);
        text = await ReadAsync($"help/{FallbackLanguage}/{file}");
        return (text, text != null);
    }

    private async Task<string?> ReadAsync(string path)
    {
        try
        {
            await using var stream = await _files.OpenFileAsync(path);
            if (stream == null) return null;
            using var reader = new StreamReader(stream);
            return await reader.ReadToEndAsync();
        }
        catch (FileNotFoundException) { return null; }
        catch (DirectoryNotFoundException) { return null; }
    }
}

public class HelpIndex
{
    public List<HelpCategory> Categories { get; set; } = new();
}

public class HelpCategory
{
    public string Id { get; set; } = "";
    public string Name { get; set; } = "";
    public string? Icon { get; set; }
    public List<HelpArticle> Articles { get; set; } = new();
    public List<HelpLink>? Links { get; set; }
}

public class HelpArticle
{
    public string Title { get; set; } = "";
    public string? Icon { get; set; }
    /// <summary>Pfad des Markdown-Artikels unterhalb von help/{sprache}/</summary>
    public string File { get; set; } = "";
    /// <summary>Statt eines Artikels eine Aktion der Support-Seite (feedback, bug, whatsnew, ...)</summary>
    public string? Action { get; set; }
    public List<HelpLink>? Links { get; set; }
}

public class HelpLink
{
    public string Label { get; set; } = "";
    public string? Icon { get; set; }
    public string Url { get; set; } = "";
    public string? Tab { get; set; }
    public string? TourId { get; set; }
}

public class TourData
{
    public List<TourDataStep> Steps { get; set; } = new();
}

public class TourDataStep
{
    public string Selector { get; set; } = "";
    public string Title { get; set; } = "";
    public string Description { get; set; } = "";
    /// <summary>Aktion der Seite vor diesem Schritt, z.B. "openReservationModal"</summary>
    public string? Action { get; set; }
}
