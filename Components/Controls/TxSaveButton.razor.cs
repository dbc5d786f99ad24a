/*
 * Renders a save button that runs OnSave and moves from Idle to Saving, then to Success or Error,
 * and back to Idle after FeedbackDuration milliseconds. The current state is exposed as a CSS
 * class on the button. A version counter ties each delayed reset to the click that started it.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls
{
    public class TxSaveButton : ComponentBase
    {
        private const string ScopeId = "b-lmmvsbgg5v";

        [Inject] private LocalizationService L { get; set; }

        [Parameter] public string Text { get; set; }
        [Parameter] public bool HasChanges { get; set; } = true;
        
        /// <summary>
        /// Callback when button is clicked. An exception thrown by it is shown as an error.
        /// </summary>
        [Parameter] public EventCallback OnSave { get; set; }
        
        /// <summary>
        /// How long to show success/error feedback in milliseconds.
        /// </summary>
        [Parameter] public int FeedbackDuration { get; set; } = 1500;
        
        [Parameter] public string CssClass { get; set; }
        [Parameter] public bool Disabled { get; set; }

        private enum SaveState { Idle, Saving, Success, Error }
        private SaveState _state = SaveState.Idle;
        /// <summary>
        /// Raised by each click. A pending reset to Idle applies only if no later click has started
        /// since.
        /// </summary>
        private int _saveVersion;

        /// <summary>
        /// Also true while saving, so a second click cannot start a parallel save.
        /// </summary>
        private bool IsDisabled => Disabled || !HasChanges || _state == SaveState.Saving;
        
        /// <summary>
        /// In Idle with no changes the button is given "hidden". During Saving, Success and Error
        /// it keeps its state class even if HasChanges is false.
        /// </summary>
        private string StateClass => _state switch
        {
            SaveState.Saving => "saving",
            SaveState.Success => "success",
            SaveState.Error => "error",
            _ => HasChanges ? "" : "hidden"
        };

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            string caption = Text ?? L["Save"];

            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "type", "button");
            builder.AddAttribute(2, "class", "btn btn-primary tx-save-button " + StateClass + " " + CssClass);
            builder.AddAttribute(3, "disabled", IsDisabled);
            builder.AddAttribute(4, "title", caption);
            builder.AddAttribute(5, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, HandleClick));
            builder.AddAttribute(6, ScopeId);
            // All four icons are always emitted; only the state class on the button differs
            // between states.
            builder.AddMarkupContent(7,
                "<span class=\"tx-save-spinner\" " + ScopeId + "></span>\r\n    " +
                "<i class=\"mdi mdi-check icon-success\" " + ScopeId + "></i>\r\n    " +
                "<i class=\"mdi mdi-alert-circle-outline icon-error\" " + ScopeId + "></i>\r\n    " +
                "<i class=\"mdi mdi-content-save-outline icon-idle\" " + ScopeId + "></i>\r\n    ");

            builder.OpenElement(8, "span");
            builder.AddAttribute(9, "class", "tx-save-text");
            builder.AddAttribute(10, ScopeId);
            builder.AddContent(11, caption);
            builder.CloseElement();

            builder.CloseElement();
        }

        private async Task HandleClick()
        {
            // Checked again here because a click can arrive before the disabled attribute reaches
            // the browser.
            if (IsDisabled) return;

            _state = SaveState.Saving;
            int version = ++_saveVersion;
            // Renders the saving state before the save is awaited, so it is visible while OnSave
            // runs.
            StateHasChanged();
            
            try
            {
                await OnSave.InvokeAsync();
                _state = SaveState.Success;
            }
            catch
            {
                // Any exception from OnSave ends here and is shown as the error state; it is not
                // rethrown.
                _state = SaveState.Error;
            }

            StateHasChanged();

            // Reset to idle after delay
            await Task.Delay(FeedbackDuration);
            // Example: a first save finishes and starts its 1500 ms wait. A second click during
            // that wait raises the version to 2. When the first wait ends it returns without
            // resetting, so the second save's feedback is not cut short.
            if (version != _saveVersion) return;
            _state = SaveState.Idle;
            StateHasChanged();
        }
    }
}
