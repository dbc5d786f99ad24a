/*
 * Text input with two modes chosen by ShowToolbar: a plain textarea bound through oninput, or a
 * formatting toolbar plus a contenteditable div whose content the TxUiHelper script functions
 * manage. currentValue holds the text for both modes. OnParametersSet copies a changed Value into
 * it, and user edits flow back through ValueChanged, from OnInput or from OnRichTextChanged, which
 * the script calls through a DotNetObjectReference. In rich mode OnAfterRenderAsync sets the
 * editor up after rendering and pushes currentValue into it whenever needsContentUpdate is set.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace ValreFen.Components.Controls
{
    public class TxTextArea : ComponentBase, IAsyncDisposable
    {
        [Inject] private IJSRuntime JS { get; set; } = default!;

        /// <summary>
        /// Defaults to a new GUID for each instance. It links the label's for attribute to the
        /// input and is the key passed to every TxUiHelper call.
        /// </summary>
        [Parameter] public string Id { get; set; } = Guid.NewGuid().ToString();
        [Parameter] public string? Label { get; set; }
        [Parameter] public string? LabelClass { get; set; }
        [Parameter] public string? Class { get; set; }
        [Parameter] public string? Style { get; set; }
        /// <summary>
        /// Applied only to the plain textarea, since the rich editor always uses
        /// tx-richtext-editor.
        /// </summary>
        [Parameter] public string? TextAreaClass { get; set; } = "grow";

        /// <summary>
        /// Sets the rows of the textarea. In rich mode it becomes a min-height of Rows times 1.5em.
        /// </summary>
        [Parameter] public int Rows { get; set; } = 4;
        [Parameter] public int? Cols { get; set; }
        [Parameter] public bool Disabled { get; set; } = false;
        [Parameter] public string? Placeholder { get; set; }

        /// <summary>
        /// Sets the textarea's maxlength and the counter's limit. The rich editor gets no length
        /// limit from it.
        /// </summary>
        [Parameter] public int? MaxLength { get; set; }
        [Parameter] public bool ShowCounter { get; set; } = false;

        [Parameter] public bool ShowToolbar { get; set; } = false;

        [Parameter] public string? Value { get; set; }
        [Parameter] public EventCallback<string> ValueChanged { get; set; }

        /// <summary>
        /// Local copy of the text. In rich mode it holds the editor's HTML.
        /// </summary>
        private string? currentValue;
        private DotNetObjectReference<TxTextArea>? dotnetRef;
        /// <summary>
        /// True once the script has set up the current editor element. It is reset whenever the
        /// toolbar is turned off.
        /// </summary>
        private bool richTextInitialized = false;
        /// <summary>
        /// Set when Value changes from outside after setup, so that the next OnAfterRenderAsync
        /// pushes the new text into the editor.
        /// </summary>
        private bool needsContentUpdate = false;

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            // Class is appended after form-field, and a null or blank Class leaves only a trailing
            // space.
            builder.AddAttribute(1, "class", "form-field " + (string.IsNullOrWhiteSpace(Class) ? "" : Class));
            builder.AddAttribute(2, "style", Style);
            builder.AddAttribute(3, "b-puftckueu8");
            if (!string.IsNullOrEmpty(Label))
            {
                builder.OpenElement(4, "label");
                builder.AddAttribute(5, "for", Id);
                builder.AddAttribute(6, "class", LabelClass);
                builder.AddAttribute(7, "b-puftckueu8");
                builder.AddContent(8, Label);
                builder.CloseElement();
            }
            if (ShowToolbar)
            {
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "tx-textarea-toolbar");
                builder.AddAttribute(11, "b-puftckueu8");
                builder.OpenElement(12, "button");
                builder.AddAttribute(13, "type", "button");
                builder.AddAttribute(14, "title", "Bold");
                builder.AddAttribute(15, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ExecCommand("bold")));
                builder.AddAttribute(16, "b-puftckueu8");
                builder.AddMarkupContent(17, "<i class=\"mdi mdi-format-bold\" b-puftckueu8></i>");
                builder.CloseElement();
                builder.AddMarkupContent(18, "\r\n            ");
                builder.OpenElement(19, "button");
                builder.AddAttribute(20, "type", "button");
                builder.AddAttribute(21, "title", "Italic");
                builder.AddAttribute(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ExecCommand("italic")));
                builder.AddAttribute(23, "b-puftckueu8");
                builder.AddMarkupContent(24, "<i class=\"mdi mdi-format-italic\" b-puftckueu8></i>");
                builder.CloseElement();
                builder.AddMarkupContent(25, "\r\n            ");
                builder.OpenElement(26, "button");
                builder.AddAttribute(27, "type", "button");
                builder.AddAttribute(28, "title", "Underline");
                builder.AddAttribute(29, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, () => ExecCommand("underline")));
                builder.AddAttribute(30, "b-puftckueu8");
                builder.AddMarkupContent(31, "<i class=\"mdi mdi-format-underline\" b-puftckueu8></i>");
                builder.CloseElement();
                builder.AddMarkupContent(32, "\r\n            <span class=\"toolbar-divider\" b-puftckueu8></span>\r\n            ");
                builder.OpenElement(33, "select");
                builder.AddAttribute(34, "class", "toolbar-select");
                builder.AddAttribute(35, "title", "Schriftgröße");
                // Option values 1 to 5 are passed on as the fontSize argument. The first option
                // has an empty value, which OnFontSizeChanged ignores.
                builder.AddAttribute(36, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.ChangeEventArgs, System.Threading.Tasks.Task>(OnFontSizeChanged)));
                builder.AddAttribute(37, "b-puftckueu8");
                builder.OpenElement(38, "option");
                builder.AddAttribute(39, "value");
                builder.AddAttribute(40, "b-puftckueu8");
                builder.AddMarkupContent(41, "Größe");
                builder.CloseElement();
                builder.AddMarkupContent(42, "\r\n                ");
                builder.OpenElement(43, "option");
                builder.AddAttribute(44, "value", "1");
                builder.AddAttribute(45, "b-puftckueu8");
                builder.AddContent(46, "Sehr klein");
                builder.CloseElement();
                builder.AddMarkupContent(47, "\r\n                ");
                builder.OpenElement(48, "option");
                builder.AddAttribute(49, "value", "2");
                builder.AddAttribute(50, "b-puftckueu8");
                builder.AddContent(51, "Klein");
                builder.CloseElement();
                builder.AddMarkupContent(52, "\r\n                ");
                builder.OpenElement(53, "option");
                builder.AddAttribute(54, "value", "3");
                builder.AddAttribute(55, "b-puftckueu8");
                builder.AddContent(56, "Normal");
                builder.CloseElement();
                builder.AddMarkupContent(57, "\r\n                ");
                builder.OpenElement(58, "option");
                builder.AddAttribute(59, "value", "4");
                builder.AddAttribute(60, "b-puftckueu8");
                builder.AddMarkupContent(61, "Groß");
                builder.CloseElement();
                builder.AddMarkupContent(62, "\r\n                ");
                builder.OpenElement(63, "option");
                builder.AddAttribute(64, "value", "5");
                builder.AddAttribute(65, "b-puftckueu8");
                builder.AddMarkupContent(66, "Sehr groß");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(67, "\r\n            ");
                builder.OpenElement(68, "label");
                builder.AddAttribute(69, "class", "toolbar-color");
                builder.AddAttribute(70, "title", "Textfarbe");
                builder.AddAttribute(71, "b-puftckueu8");
                builder.AddMarkupContent(72, "<i class=\"mdi mdi-format-color-text\" b-puftckueu8></i>\r\n                ");
                builder.OpenElement(73, "input");
                builder.AddAttribute(74, "type", "color");
                builder.AddAttribute(75, "value", "#000000");
                builder.AddAttribute(76, "onchange", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.ChangeEventArgs>(this, new System.Func<Microsoft.AspNetCore.Components.ChangeEventArgs, System.Threading.Tasks.Task>(OnColorChanged)));
                builder.AddAttribute(77, "b-puftckueu8");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(78, "\r\n            <span class=\"toolbar-divider\" b-puftckueu8></span>\r\n            ");
                builder.OpenElement(79, "button");
                builder.AddAttribute(80, "type", "button");
                builder.AddAttribute(81, "title", "Zeilenumbruch");
                builder.AddAttribute(82, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(this, InsertLineBreak));
                builder.AddAttribute(83, "b-puftckueu8");
                builder.AddMarkupContent(84, "<i class=\"mdi mdi-keyboard-return\" b-puftckueu8></i>");
                builder.CloseElement();
                builder.CloseElement();
                // Blazor adds no children to this div. Its content comes from setRichTextContent
                // and from the user's edits.
                builder.OpenElement(85, "div");
                builder.AddAttribute(86, "id", Id);
                builder.AddAttribute(87, "class", "tx-richtext-editor");
                builder.AddAttribute(88, "contenteditable", Disabled ? "false" : "true");
                // Example: Rows 4 gives min-height: 6em, while Rows 0 or less gives an empty
                // style.
                builder.AddAttribute(89, "style", Rows > 0 ? $"min-height: {Rows * 1.5}em;" : "");
                builder.AddAttribute(90, "b-puftckueu8");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(91, "textarea");
                builder.AddAttribute(92, "id", Id);
                builder.AddAttribute(93, "class", TextAreaClass);
                builder.AddAttribute(94, "rows", Rows);
                builder.AddAttribute(95, "cols", Cols);
                builder.AddAttribute(96, "maxlength", MaxLength);
                builder.AddAttribute(97, "placeholder", Placeholder);
                builder.AddAttribute(98, "disabled", Disabled);
                builder.AddAttribute(99, "value", Microsoft.AspNetCore.Components.BindConverter.FormatValue(currentValue));
                // On each input event the binder first stores the text in currentValue, then
                // OnInput reports it to the parent.
                builder.AddAttribute(100, "oninput", Microsoft.AspNetCore.Components.EventCallback.Factory.CreateBinder(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredBindSetter<string?>(value => { currentValue = value; return OnInput(); }, currentValue), currentValue));
                builder.SetUpdatesAttributeName("value");
                builder.AddAttribute(101, "b-puftckueu8");
                builder.CloseElement();
            }
            if (ShowCounter)
            {
                // The counter needs both ShowCounter and MaxLength. In rich mode it counts the
                // characters of the HTML string, tags included.
                if (MaxLength.HasValue)
                {
                    builder.OpenElement(102, "small");
                    builder.AddAttribute(103, "class", "char-counter");
                    builder.AddAttribute(104, "b-puftckueu8");
                    Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder o = builder;
                    int p = 105;
                    // Example: 12 characters with MaxLength 200 shows 12/200, and null text counts
                    // as 0.
                    o.AddContent(p, $"{currentValue?.Length ?? 0}/{MaxLength}");
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
        }

        protected override void OnParametersSet()
        {
            // A parent Value equal to currentValue, such as the one just reported by OnInput or
            // OnRichTextChanged, changes nothing here.
            if (currentValue != Value)
            {
                currentValue = Value;
                // Before setup, the first-run branch of OnAfterRenderAsync already pushes
                // currentValue, so the flag is needed only afterwards.
                if (ShowToolbar && richTextInitialized)
                {
                    needsContentUpdate = true;
                }
            }
            // Without the toolbar the editor element is gone, so a later switch back needs a fresh setup.
            if (!ShowToolbar)
            {
                richTextInitialized = false;
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (ShowToolbar)
            {
                // Runs on the first render, and again after the toolbar was turned off and back
                // on, because the editor element is new then.
                if (firstRender || !richTextInitialized)
                {
                    // The previous reference is released before a new one is created, so only
                    // one is held at a time and DisposeAsync releases it.
                    dotnetRef?.Dispose();
                    dotnetRef = DotNetObjectReference.Create(this);
                    // Setup comes before the content push. That push also covers any pending
                    // update, which is why needsContentUpdate is cleared here as well.
                    await JS.InvokeVoidAsync("TxUiHelper.initRichText", Id, dotnetRef);
                    await JS.InvokeVoidAsync("TxUiHelper.setRichTextContent", Id, currentValue ?? "");
                    richTextInitialized = true;
                    needsContentUpdate = false;
                }
                else if (needsContentUpdate)
                {
                    await JS.InvokeVoidAsync("TxUiHelper.setRichTextContent", Id, currentValue ?? "");
                    needsContentUpdate = false;
                }
            }
        }

        [JSInvokable]
        public async Task OnRichTextChanged(string html)
        {
            currentValue = html;
            // Value is updated too, so that when the parent passes the same HTML back,
            // OnParametersSet sees no change and the editor is not rewritten with its own content.
            Value = currentValue;
            // Unlike OnInput, this reports every call, even when the HTML has not changed.
            await ValueChanged.InvokeAsync(currentValue);
        }

        private async Task OnInput()
        {
            // Skips the callback when the text matches what the parent last sent.
            if (currentValue != Value)
            {
                Value = currentValue;
                await ValueChanged.InvokeAsync(currentValue);
            }
        }

        private async Task ExecCommand(string command)
        {
            // Acts on the editor with this Id. The toolbar exists only in rich mode, so these
            // handlers are reachable only there.
            await JS.InvokeVoidAsync("TxUiHelper.richTextExec", Id, command);
        }

        private async Task OnFontSizeChanged(ChangeEventArgs e)
        {
            var val = e.Value?.ToString();
            // The first option has an empty value, so choosing it sends nothing.
            if (!string.IsNullOrEmpty(val))
                await JS.InvokeVoidAsync("TxUiHelper.richTextExec", Id, "fontSize", val);
        }

        private async Task OnColorChanged(ChangeEventArgs e)
        {
            var val = e.Value?.ToString();
            // The value of the color input is passed as the foreColor argument, and an empty value
            // sends nothing.
            if (!string.IsNullOrEmpty(val))
                await JS.InvokeVoidAsync("TxUiHelper.richTextExec", Id, "foreColor", val);
        }

        private async Task InsertLineBreak()
        {
            // Inserts the markup <br> into the editor through richTextInsertHtml.
            await JS.InvokeVoidAsync("TxUiHelper.richTextInsertHtml", Id, "<br>");
        }

        public async ValueTask DisposeAsync()
        {
            // dotnetRef is null if rich mode never ran. Otherwise disposing it stops the script
            // from reaching OnRichTextChanged on this instance.
            dotnetRef?.Dispose();
        }
    }
}
