/*
 * Blazor modal that collects a repair request for a list of reservation signs. Show turns the
 * given signs into RepairItem rows, opens the wrapped ModalBase and awaits its result. The body
 * renders one issue dropdown per row plus a free-text field, and the footer's submit button stays
 * disabled until every row has an issue. SubmitRepair builds an HTML mail from all rows and sends
 * it through MessagesApi, then posts a JSON summary, fills each row's IssueLabel and completes the
 * modal with the rows. Show must run after the component has rendered, because MBase is only set
 * by the reference capture.
 */
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Controls;
using ValreFen.Components.Services;
using ObveVik.Api;
using ObveVik.Model;
using static ValreFen.Components.Services.AppUtils;

namespace ValreFen.Components.Modals
{
    public class RepairAufstellerModal : ComponentBase
    {
        /// <summary>
        /// Added as a valueless attribute to each element this component renders itself, so styles
        /// scoped to it match them; child components such as TxSelect do not get it from here.
        /// </summary>
        private const string ScopeAttribute = "b-fs6t62212r";

        [Inject] private LocalizationService L { get; set; }
        [Inject] private AppUtils AppUtils { get; set; }

        /// <summary>
        /// Set by the reference capture in BuildRenderTree; Show and SubmitRepair both go through
        /// it, so it must be populated before either runs.
        /// </summary>
        private ModalBase<List<RepairItem>>? MBase;

        /// <summary>
        /// Replaced as a whole in Show; the dropdown callbacks in RenderBody write straight into
        /// these objects.
        /// </summary>
        private List<RepairItem> items = new List<RepairItem>();
        private string additionalInfo = "";

        /// <summary>
        /// SelectedIssue holds an option key such as "not_starting". IssueLabel is only filled with
        /// the localized text just before the result is returned.
        /// </summary>
        public class RepairItem
        {
            public string AufstellerId { get; set; } = "";
            public string TableName { get; set; } = "";
            public string SelectedIssue { get; set; } = "";
            public string IssueLabel { get; set; } = "";
            public int? TableIdSelretor { get; set; }
        }

        /// <summary>
        /// Header, Body and Footer are the methods below. They run again on each render, so the
        /// header count and the button state follow the current items.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ModalBase<List<RepairItem>>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddAttribute(2, "Header", (RenderFragment)RenderHeader);
            builder.AddAttribute(3, "Body", (RenderFragment)RenderBody);
            builder.AddAttribute(4, "Footer", (RenderFragment)RenderFooter);
            builder.AddComponentReferenceCapture(5, component => MBase = (ModalBase<List<RepairItem>>)component);
            builder.CloseComponent();
        }

        /// <summary>
        /// For three rows this yields e.g. "&lt;request repair text&gt; (3 &lt;sign text&gt;)".
        /// </summary>
        private void RenderHeader(RenderTreeBuilder builder)
        {
            builder.AddContent(0, L["Aufsteller_RequestRepair"]);
            builder.AddContent(1, " (");
            builder.AddContent(2, items.Count);
            builder.AddContent(3, " ");
            builder.AddContent(4, L["Aufsteller"]);
            builder.AddContent(5, ")");
        }

        private void RenderBody(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "repair-container");
            builder.AddAttribute(2, ScopeAttribute);

            // Sequence numbers 3 to 7 repeat on each pass, which Blazor allows for loop content.
            // Each lambda captures its own item, so a selection updates only that row. A null
            // value is stored as "", so AllIssuesSelected still counts the row as unselected.
            foreach (var item in items)
            {
                builder.OpenComponent<TxSelect<string>>(3);
                builder.AddComponentParameter(4, "Label", item.TableName + " (" + item.AufstellerId + ")");
                builder.AddComponentParameter(5, "Options", (IEnumerable<SelectOption<string>>)IssueSelectOptions);
                builder.AddComponentParameter(6, "Value", item.SelectedIssue);
                builder.AddComponentParameter(7, "ValueChanged",
                    EventCallback.Factory.Create<string>(this, new Action<string>(v => item.SelectedIssue = v ?? "")));
                builder.CloseComponent();
            }

            // Rendered once, after all dropdowns, whatever the row count.
            builder.OpenComponent<TxTextArea>(8);
            builder.AddComponentParameter(9, "Label", L["Aufsteller_AdditionalInfo"]);
            builder.AddComponentParameter(10, "Rows", 3);
            builder.AddComponentParameter(11, "Placeholder", L["Aufsteller_AdditionalInfoPlaceholder"]);
            builder.AddComponentParameter(12, "Value", additionalInfo);
            builder.AddComponentParameter(13, "ValueChanged",
                EventCallback.Factory.Create<string>(this, new Action<string>(value => additionalInfo = value)));
            builder.CloseComponent();

            builder.CloseElement();
        }

        private void RenderFooter(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "modal-footer-left");
            builder.AddAttribute(2, ScopeAttribute);
            builder.OpenComponent<TxTooltipButton>(3);
            builder.AddComponentParameter(4, "AllowHtml", true);
            builder.AddComponentParameter(5, "Text", RepairInfoText);
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "modal-footer-right");
            builder.AddAttribute(8, ScopeAttribute);
            builder.OpenElement(9, "button");
            builder.AddAttribute(10, "type", "button");
            builder.AddAttribute(11, "class", "btn btn-primary");
            // Disabled is recomputed on each render. Because All returns true on an empty list,
            // the button is enabled when there are zero rows.
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, new Func<Task>(SubmitRepair)));
            builder.AddAttribute(13, "disabled", !AllIssuesSelected);
            builder.AddAttribute(14, ScopeAttribute);
            // Raw markup, so the icon element carries the scope attribute too.
            builder.AddMarkupContent(15, $"<i class=\"mdi mdi-wrench\" {ScopeAttribute}></i> ");
            builder.AddContent(16, L["Aufsteller_RequestRepair"]);
            builder.CloseElement();
            builder.CloseElement();
        }

        private string RepairInfoText
        {
            get
            {
                // Returned as HTML because the tooltip button is given AllowHtml, so the tags
                // render as formatting.
                return $"<b>{L["Aufsteller_RequestRepair"]}</b><br><br>" +
                       $"{L["Aufsteller_RepairInfo1"]}<br><br>" +
                       $"{L["Aufsteller_RepairInfo2"]}<br><br>" +
                       $"<b>{L["Important"]}:</b> {L["Aufsteller_RepairShipTo"]}<br>" +
                       $"Sample Repair Service<br>" +
                       $"Beispielweg 1<br>" +
                       $"1010 Musterstadt<br><br>" +
                       $"<b>{L["Aufsteller_TipRestart"]}</b><br>" +
                       $"{L["Aufsteller_RestartInfo"]}";
            }
        }

        /// <summary>
        /// True only when every row has a non-empty key. The placeholder option's value is "", so
        /// picking it counts as unselected.
        /// </summary>
        private bool AllIssuesSelected => items.All(i => !string.IsNullOrEmpty(i.SelectedIssue));

        /// <summary>
        /// Rebuilt on each access, so labels follow the current localization. The first entry is
        /// the empty placeholder.
        /// </summary>
        private List<SelectOption<string>> IssueSelectOptions => new List<SelectOption<string>>
        {
            new SelectOption<string> { Value = "", Label = L["PleaseSelect"] },
            new SelectOption<string> { Value = "not_connecting", Label = L["Aufsteller_Issue_NotConnecting"] },
            new SelectOption<string> { Value = "not_starting", Label = L["Aufsteller_Issue_NotStarting"] },
            new SelectOption<string> { Value = "display_broken", Label = L["Aufsteller_Issue_DisplayBroken"] },
            new SelectOption<string> { Value = "other", Label = L["Aufsteller_Issue_Other"] },
        };

        /// <summary>
        /// Same keys as the options, without the placeholder. Lookups below fall back to the raw
        /// key when it is not found.
        /// </summary>
        private Dictionary<string, string> IssueLabels => new Dictionary<string, string>
        {
            { "not_connecting", L["Aufsteller_Issue_NotConnecting"] },
            { "not_starting", L["Aufsteller_Issue_NotStarting"] },
            { "display_broken", L["Aufsteller_Issue_DisplayBroken"] },
            { "other", L["Aufsteller_Issue_Other"] },
        };

        public async Task<List<RepairItem>> Show(List<TableReservatonSign> aufsteller)
        {
            // Null ids or names become "". Rows and additional info are reset on every call, so a
            // previous dialog leaves nothing behind.
            items = aufsteller.Select(a => new RepairItem
            {
                AufstellerId = a.AufstellerId ?? "",
                TableName = a.TableName ?? "",
                TableIdSelretor = a.TableIdSelretor,
                SelectedIssue = ""
            }).ToList();

            additionalInfo = "";
            // Completes with whatever ModalBase yields; after a successful submit, that is the
            // list passed to SetResult.
            return await MBase.Show();
        }

        private async Task SubmitRepair()
        {
            // Checked here as well as through the disabled attribute. On failure a toast is shown
            // and the dialog stays open.
            if (!AllIssuesSelected)
            {
                await AppUtils.ShowToast(L["Error"], L["Aufsteller_SelectIssueForAll"], ToastType.Info);
                return;
            }

            // The mail and the repair-service post are in separate try blocks. If the mail fails,
            // an error toast appears and the dialog stays open; a failed post is not reported.
            try
            {
                var currentGastro = App.Current.SelectedGastronomy;

                // Uses "?" when no gastronomy is selected.
                string subject = $"[Tablini] Reparatur ({items.Count} Aufsteller) - {currentGastro?.Name ?? "?"}";

                string body = $"<b>TABLINI REPARATURANFRAGE</b><br><br>" +
                              $"<b>RESTAURANT</b><br>" +
                              $"{WebUtility.HtmlEncode(currentGastro?.Name ?? "?")}<br><br>" +
                              $"<b>AUFSTELLER ({items.Count})</b><br>";

                // User-supplied text is HTML-encoded before it goes into the body, so a name
                // containing "<" shows as text. Example: table "T1", id "A7" and key
                // "not_starting" give the bullet "T1 (ID: A7) - <localized not-starting label>".
                foreach (var item in items)
                {
                    string issueLabel = IssueLabels.GetValueOrDefault(item.SelectedIssue, item.SelectedIssue);
                    body += $"• {WebUtility.HtmlEncode(item.TableName)} (ID: {WebUtility.HtmlEncode(item.AufstellerId)}) - {WebUtility.HtmlEncode(issueLabel)}<br>";
                }

                if (!string.IsNullOrWhiteSpace(additionalInfo))
                {
                    body += $"<br><b>ZUSÄTZLICHE INFORMATIONEN</b><br>" +
                            $"{WebUtility.HtmlEncode(additionalInfo)}<br>";
                }

                MessagesApi messagesApi = new MessagesApi();
                var mailRequest = new ReqSendMail(
                    subject,
                    body,
                    "support@repairs.example"
                );

                // A null result, or Success other than true, shows the returned message or a
                // generic send error. It then returns before the post and before SetResult.
                var res = await AppUtils.ApiCall(async () =>
                {
                    return await messagesApi.SendMailAsync(mailRequest);
                });
                if (res?.Success != true)
                {
                    await AppUtils.ShowToast(L["Error"], res?.ErrorMessage ?? L["Res_EmailSendError"], ToastType.Info);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building or sending the mail also end the submit here.
                await AppUtils.ShowToast(L["Error"], ex.Message, ToastType.Info);
                return;
            }

            try
            {
                using (var httpClient = new HttpClient())
                {
                    string apiUrl = $"http://localhost:5280/api/repairs";

                    var currentGastro = App.Current.SelectedGastronomy;
                    // Plain text, not encoded. Two rows give "T1 (A7): label1; T2 (A9): label2",
                    // and any additional info is appended after two newlines.
                    string issueSummary = string.Join("; ", items.Select(item =>
                    {
                        string issueLabel = IssueLabels.GetValueOrDefault(item.SelectedIssue, item.SelectedIssue);
                        return $"{item.TableName} ({item.AufstellerId}): {issueLabel}";
                    }));

                    if (!string.IsNullOrWhiteSpace(additionalInfo))
                    {
                        issueSummary += "\n\nZusätzliche Info: " + additionalInfo;
                    }

                    // Serialized with default System.Text.Json options, so the property names keep
                    // the camelCase written here. gastroId and errorDescription are always empty.
                    var saveData = new
                    {
                        gastroName = currentGastro?.Name ?? "",
                        gastroId = "",
                        gastroMail = currentGastro?.Email ?? "",
                        gastroPhone = currentGastro?.Phone ?? "",
                        aufstellerIds = string.Join(", ", items.Select(i => i.AufstellerId)),
                        aufstellerCount = items.Count,
                        issues = issueSummary,
                        errorDescription = ""
                    };

                    var json = JsonSerializer.Serialize(saveData);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    await httpClient.PostAsync(apiUrl, content);
                }
            }
            catch (Exception)
            {
            }

            // Reached after a successful mail, whatever happened to the post. Each row gets its
            // localized label, so the caller receives readable text alongside the key.
            foreach (var item in items)
            {
                item.IssueLabel = IssueLabels.GetValueOrDefault(item.SelectedIssue, item.SelectedIssue);
            }

            // Completes the task awaited in Show with the same row objects held in items.
            MBase.SetResult(items);
        }
    }
}
