/*
 * Contract to print an HTML string as a named job, plus a support flag.
 */
namespace ValreFen.Services;

public interface IPrintService
{
    Task PrintHtmlAsync(string html, string jobName);
    bool IsSupported { get; }
}
