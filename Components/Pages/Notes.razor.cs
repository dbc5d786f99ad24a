/*
 * Shows the notes returned by the "future" query as a table, opens one shared NoteModal to add or
 * edit a note, and can print the list. Clicking a row or the plus button awaits the modal and then
 * reloads. BuildRenderTree fills the named sections "top-bar-left", "top-bar-right" and
 * "modal-root" and draws the table in place. OnInitialized creates the LoadMonitor before
 * OnInitializedAsync runs LoadNotes, which needs it. The render and print code both read
 * notesList, and each successful load replaces it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Sections;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ValreFen.Components.Modals;
using ValreFen.Components.Services;
using ValreFen.Utils;
using ObveVik.Api;
using ObveVik.Model;

namespace ValreFen.Components.Pages
{
    [Route("/notes")]
    public class Notes : ComponentBase
    {
        /// <summary>
        /// Starts empty rather than null, so the first render shows the loading text instead of a
        /// table.
        /// </summary>
        List<ResNote> notesList = new List<ResNote>();
        /// <summary>
        /// Set by the reference capture in the modal-root section, so it stays null until that
        /// section has rendered.
        /// </summary>
        private NoteModal noteModal;
        /// <summary>
        /// Used directly as a condition while rendering, and created in OnInitialized with
        /// StateHasChanged as its callback.
        /// </summary>
        private LoadMonitor IsLoading;

        [Inject]
        private IJSRuntime JS { get; set; }

        [Inject]
        private LocalizationService L { get; set; }

        [Inject]
        private AppUtils AppUtils { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<SectionContent>(0);
            builder.AddComponentParameter(1, "SectionName", "top-bar-left");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(left =>
            {
                left.OpenElement(3, "div");
                left.AddAttribute(4, "class", "header-group");
                left.OpenElement(5, "h1");
                left.AddContent(6, L["Notes_Title"]);
                left.CloseElement();
                // The spinner sits beside the title and shows even when rows from an earlier load
                // are still listed.
                if (IsLoading)
                {
                    left.AddMarkupContent(7, "<p class=\"smallspinner\" role=\"status\"></p>");
                }
                left.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<SectionContent>(9);
            builder.AddComponentParameter(10, "SectionName", "top-bar-right");
            builder.AddAttribute(11, "ChildContent", (RenderFragment)(right =>
            {
                // The print button appears only when there are notes to print, while the add
                // button is always shown.
                if (notesList?.Count > 0)
                {
                    right.OpenElement(12, "button");
                    right.AddAttribute(13, "class", "header-button");
                    right.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, PrintNotesAsync));
                    right.AddAttribute(15, "title", L["Print"]);
                    right.AddMarkupContent(16, "<i class=\"mdi mdi-printer\"></i>");
                    right.CloseElement();
                }
                right.OpenElement(17, "button");
                right.AddAttribute(18, "class", "header-button");
                right.AddAttribute(19, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddNoteClicked));
                right.AddMarkupContent(20, "<i class=\"fa-solid fa-plus\"></i>");
                right.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "page-container");
            // Rows take precedence over the loading text, so during a reload the previous rows
            // stay visible and only the header spinner signals the refresh.
            if (notesList?.Count > 0)
            {
                builder.OpenElement(24, "table");
                builder.AddAttribute(25, "class", "table");
                builder.OpenElement(26, "thead");
                builder.OpenElement(27, "tr");
                builder.OpenElement(28, "th");
                builder.AddAttribute(29, "style", "width:100px;");
                builder.AddContent(30, L["Date"]);
                builder.CloseElement();
                builder.OpenElement(32, "th");
                builder.AddContent(33, L["Note"]);
                builder.CloseElement();
                builder.OpenElement(35, "th");
                builder.AddAttribute(36, "style", "width:50px; text-align:right;");
                builder.AddContent(37, L["Notes_Splash"]);
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(39, "tbody");
                foreach (var note in notesList)
                {
                    builder.OpenElement(40, "tr");
                    // Each foreach iteration has its own note variable, so each row's handler
                    // edits the note of that row.
                    builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditNoteClicked(note)));
                    builder.OpenElement(42, "td");
                    builder.AddAttribute(43, "style", "font-weight:600");
                    // Any Date that parses is shown as day.month.year with dots, whatever its
                    // original layout.
                    builder.AddContent(44, System.DateTime.Parse(note.Date).ToString("dd.MM.yyyy"));
                    builder.CloseElement();
                    builder.OpenElement(46, "td");
                    // pre-line keeps the line breaks typed into the note while collapsing runs of
                    // spaces.
                    builder.AddAttribute(47, "style", "white-space:pre-line");
                    builder.AddContent(48, note.Text);
                    builder.CloseElement();
                    builder.OpenElement(50, "td");
                    builder.AddAttribute(51, "style", "text-align:right");
                    // Splash is compared with true, so both false and null leave the cell empty.
                    if (note.Splash == true)
                    {
                        builder.AddMarkupContent(52, "<div class=\"mdi mdi-fullscreen\" title=\"Splash\"></div>");
                    }
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
            }
            else if (IsLoading)
            {
                builder.OpenElement(53, "p");
                builder.AddContent(54, L["Loading"]);
                builder.AddContent(55, "...");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(56, "p");
                builder.AddContent(57, L["Notes_NoFutureNotes"]);
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.OpenComponent<SectionContent>(59);
            builder.AddComponentParameter(60, "SectionName", "modal-root");
            builder.AddAttribute(61, "ChildContent", (RenderFragment)(modal =>
            {
                modal.OpenComponent<NoteModal>(62);
                modal.AddComponentReferenceCapture(63, value => noteModal = (NoteModal)value);
                modal.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnInitializedAsync()
        {
            // Blazor runs OnInitialized before this async hook, so IsLoading already exists when
            // LoadNotes calls Begin.
            await LoadNotes();
        }

        protected override void OnInitialized()
        {
            IsLoading = new LoadMonitor(StateHasChanged);
        }

        private async Task LoadNotes()
        {
            // Disposing the scope from Begin ends the loading state after the finally block has
            // run.
            using (IsLoading.Begin())
            {
                try
                {
                    var api = new NotesApi();
                    // Keeps a note if its text has non-whitespace content or its Splash is true,
                    // so a blank note without splash is hidden. A null result becomes an empty
                    // list. Reading t.Result rethrows a failure from the call, and the catch then
                    // leaves notesList holding its previous contents.
                    notesList = await AppUtils.ApiCall(async () => await api.GetNotesAsync("future"))
                        .ContinueWith(t => t.Result?.Where(note => !string.IsNullOrWhiteSpace(note.Text) || note.Splash == true).ToList() ?? new List<ResNote>());
                }
                catch (System.Exception)
                {

                }
                finally
                {
                    // Re-renders after both success and failure, so the table reflects whatever
                    // notesList now holds.
                    StateHasChanged();
                }
            }
        }

        private async Task EditNoteClicked(ResNote note)
        {
            // The list is reloaded only after the task from Show completes.
            await noteModal.Show(note, null, false);
            await LoadNotes();
        }

        private async Task AddNoteClicked()
        {
            // Passing null as the note together with true, unlike the edit call, is the path used
            // for a new note.
            await noteModal.Show(null, null, true);
            await LoadNotes();
        }

        private async Task PrintNotesAsync()
        {
            // Mirrors the button's visibility rule, so an empty list produces no print document.
            if (notesList == null || notesList.Count == 0)
                return;

            var rows = new System.Text.StringBuilder();
            foreach (var note in notesList)
            {
                // Dates that fail to parse are printed exactly as stored rather than dropped.
                var dateStr = System.DateTime.TryParse(note.Date, out var gd)
                    ? gd.ToString("dd.MM.yyyy")
                    : note.Date;
                // Encoding happens before newlines become <br>, so the inserted tags survive while
                // markup typed into the note is escaped.
                var text = System.Web.HttpUtility.HtmlEncode(note.Text ?? "").Replace("\n", "<br>");
                // The print document links no stylesheets, so an inline SVG is used because the
                // icon-font class from the screen table would not render.
                var splash = note.Splash == true
                    ? "<svg viewBox='0 0 24 24' width='16' height='16' title='Splash'><path d='M5,5H10V7H7V10H5V5M14,5H19V10H17V7H14V5M17,14H19V19H14V17H17V14M10,17V19H5V14H7V17H10Z'/></svg>"
                    : "";
                rows.Append($"<tr><td style='font-weight:600;white-space:nowrap;vertical-align:top;'>{dateStr}</td><td>{text}</td><td style='text-align:center;'>{splash}</td></tr>");
            }

            // With no selection the heading starts with an empty name followed by the dash.
            var restName = App.Current?.SelectedGastronomy?.Name ?? "";
            // Doubled braces in this interpolated verbatim string produce the literal braces that
            // the CSS rules need.
            var html = $@"<!DOCTYPE html>
<html><head><meta charset='utf-8'>
<style>
    @page {{ size: A4 portrait; margin: 15mm; }}
    body {{ font-family: -apple-system, BlinkMacSystemFont, 'Segoe UI', sans-serif; font-size: 10pt; margin: 0; }}
    .header {{ display: flex; justify-content: space-between; margin-bottom: 10px; padding-bottom: 8px; border-bottom: 2px solid #333; }}
    .header h1 {{ margin: 0; font-size: 14pt; }}
    .header .meta {{ font-size: 9pt; color: #666; }}
    table {{ border-collapse: collapse; width: 100%; }}
    th, td {{ border: 1px solid #333; padding: 5px 8px; text-align: left; }}
    th {{ background: #eee; font-size: 9pt; }}
</style></head><body>
    <div class='header'>
        <h1>{System.Web.HttpUtility.HtmlEncode(restName)} — {L["Notes_Title"]}</h1>
        <div class='meta'>{System.DateTime.Now:dd.MM.yyyy HH:mm}</div>
    </div>
    <table>
        <thead><tr><th style='width:90px;'>{L["Date"]}</th><th>{L["Note"]}</th><th style='width:50px;'>{L["Notes_Splash"]}</th></tr></thead>
        <tbody>{rows}</tbody>
    </table>
</body></html>";

            // Serializing the HTML to JSON yields a valid JavaScript string literal, with quotes
            // and newlines escaped. The script removes any earlier print frame so repeated prints
            // don't leave frames behind, then places an A4-sized iframe off screen and writes the
            // document into it. After a 250 ms delay it prints, and one second later it removes
            // the frame.
            await JS.InvokeVoidAsync("eval", $@"
            (function() {{
                var f = document.getElementById('notes-print-frame');
                if (f) f.remove();
                var iframe = document.createElement('iframe');
                iframe.id = 'notes-print-frame';
                iframe.style.cssText = 'position:fixed;top:-10000px;left:-10000px;width:210mm;height:297mm;';
                document.body.appendChild(iframe);
                var doc = iframe.contentDocument || iframe.contentWindow.document;
                doc.open();
                doc.write({System.Text.Json.JsonSerializer.Serialize(html)});
                doc.close();
                iframe.contentWindow.focus();
                setTimeout(function() {{ iframe.contentWindow.print(); setTimeout(function() {{ iframe.remove(); }}, 1000); }}, 250);
            }})();
        ");
        }
    }
}
