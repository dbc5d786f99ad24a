/*
 * Shows a small confirmation or message modal and returns the user's choice as an Option. A public
 * Show method first fills in label defaults. The private Show then stores the title, message,
 * labels and primary-button class in fields and awaits MBase.Show(). BuildRenderTree and
 * RenderFooter read those fields when drawing, and the footer buttons pass YES or NO to
 * MBase.SetResult. MBase is assigned by reference capture only after the component has rendered,
 * so the Show methods rely on an earlier render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;
using ValreFen.Components.Services;
using static ValreFen.Components.Modals.TxDialog;


namespace ValreFen.Components.Modals
{
    public class TxDialog : ComponentBase
    {
        /// <summary>
        /// CANCEL is never set by the footer buttons here; only YES and NO come from clicks.
        /// NONE is the name some callers use for the same "no choice" result, Option1 for the
        /// first (primary) button.
        /// </summary>
        public enum Option { CANCEL, YES, NO, NONE = CANCEL, Option1 = YES };
        [Inject] LocalizationService L { get; set; }
        [Inject] AppUtils AppUtils { get; set; }
        private string Title { get; set; } = "Dialog";
        private string Message { get; set; } = "";
        private bool ShowCancelButton { get; set; }
        private string CancelText { get; set; } = "";
        private bool ShowSecondaryButton { get; set; } = true;
        private string SecondaryText { get; set; } = "";
        private string PrimaryText { get; set; } = "";
        private string PrimaryButtonClass="";

        private ModalBase<Option> MBase;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            RenderFragment header = b => b.AddContent(3, Title);
            // Message is emitted as raw markup so that the "<br>" tags inserted by Show become
            // line breaks. For example, "Save?\nNow" renders on two lines.
            RenderFragment body = b => b.AddContent(5, new MarkupString(Message));
            // The header, body and footer fragments read the fields each time they render, so
            // values set in Show take effect on the modal's next render without being passed
            // again.
            RenderFragment footer = RenderFooter;

            builder.OpenComponent<ModalBase<Option>>(0);
            builder.AddComponentParameter(1, "Class", "modal--sm");
            builder.AddComponentParameter(2, "Header", header);
            builder.AddComponentParameter(4, "Body", body);
            builder.AddComponentParameter(6, "Footer", footer);
            builder.AddComponentReferenceCapture(15, value => MBase = (ModalBase<Option>)value);
            builder.CloseComponent();
        }

        private void RenderFooter(RenderTreeBuilder footer)
        {
            // The secondary button appears only when Show received a non-empty no label.
            // ShowMessage passes "", which leaves only the primary button.
            if (ShowSecondaryButton)
            {
                footer.OpenElement(7, "button");
                footer.AddAttribute(8, "class", "btn btn-secondary");
                footer.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.SetResult(Option.NO)));
                footer.AddContent(10, SecondaryText);
                footer.CloseElement();
            }

            footer.OpenElement(11, "button");
            // With yesButtonClass "btn-danger" this gives class "btn btn-danger c4". An empty
            // class falls back to "btn-primary" in Show.
            footer.AddAttribute(12, "class", "btn " + PrimaryButtonClass + " c4");
            footer.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MBase.SetResult(Option.YES)));
            footer.AddContent(14, PrimaryText);
            footer.CloseElement();
        }

        private async Task<Option> Show(string title, string message, string yesText, string noText,string cancelText,string yesButtonClass)
        {
            // Newlines are turned into "<br>" because the body renders Message as markup rather
            // than as plain text.
            var text = message.Replace("\n", "<br>");

            Title = title;
            Message = text;
            PrimaryText = string.IsNullOrEmpty(yesText) ? L["Yes"] : yesText;
            SecondaryText = string.IsNullOrEmpty(noText) ? "" : noText;
            CancelText = string.IsNullOrEmpty(cancelText) ? "" : cancelText;
            ShowCancelButton = !string.IsNullOrEmpty(cancelText);

            ShowSecondaryButton = !string.IsNullOrEmpty(noText);

            PrimaryButtonClass = string.IsNullOrEmpty(yesButtonClass) ? "btn-primary" : yesButtonClass;

            return await MBase.Show();
        }


        /// <summary>
        /// Empty labels resolve to the localized Yes and No, so the secondary button is always
        /// shown here. No cancel label is passed on. A click yields YES or NO.
        /// </summary>
        public async Task<Option> ShowYesNo(string title, string message,string yesText="",string noText="", string btnYesClass="")
        {
            var yesLabel = string.IsNullOrEmpty(yesText) ? L["Yes"] : yesText;
            var noLabel = string.IsNullOrEmpty(noText) ? L["No"] : noText;

            return await Show(title, message, yesLabel, noLabel, "",btnYesClass);
        }
        /// <summary>
        /// Resolves all three labels before calling Show. Only the yes and no labels reach a
        /// rendered button.
        /// </summary>
        public async Task<Option> ShowYesNoCancel(string title, string message, string yesText = "", string noText = "", string cancelText = "", string btnYesClass = "")
        {
            var yesLabel = string.IsNullOrEmpty(yesText) ? L["Yes"] : yesText;
            var noLabel = string.IsNullOrEmpty(noText) ? L["No"] : noText;
            var cancelLabel = string.IsNullOrEmpty(cancelText) ? L["Cancel"] : cancelText;

            return await Show(title, message, yesLabel, noLabel, cancelLabel, btnYesClass);
        }
        /// <summary>
        /// Offers a single localized OK button and awaits the modal, but discards the returned
        /// Option.
        /// </summary>
        public async Task ShowMessage(string title, string message)
        {
            await Show(title, message,L["OK"],"","","");
        }
    }
}
