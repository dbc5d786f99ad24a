/*
 * A generic Blazor modal that draws an overlay and a dialog only while visible and lets a caller
 * await the dialog's result. Show creates a TaskCompletionSource, takes a fresh z-index, registers
 * with ModalStackService and awaits the task. SetResult, or a Close that OnBeforeCancel permits,
 * completes that task, after which Show hides the modal and unregisters it. A click on the overlay
 * closes the dialog only if the mouse press also began on the overlay, because the dialog stops
 * its own mouse events from propagating.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Routing;
using ValreFen.Components.Services;


namespace ValreFen.Components.Modals
{
    public class ModalBase<ResultType> : ComponentBase, IModalInstance
    {
        /// <summary>
        /// Holds the pending result while a Show call is awaiting. Null means nothing is waiting.
        /// </summary>
        private TaskCompletionSource<ResultType>? Result;
        /// <summary>
        /// Set by mousedown on the overlay and cleared by the matching mouseup. A drag that starts
        /// inside the dialog and ends on the overlay leaves it false, so it does not close the
        /// modal.
        /// </summary>
        private bool IsMouseDownOnOverlay = false;

        [Inject] private NavigationManager? NavigationManager { get; set; }
        [Inject] private ModalStackService? ModalStack { get; set; }
        [Inject] private AppUtils? AppUtils { get; set; }

        #region BindableProperties
        [Parameter] public string Style { get; set; } = "";
        [Parameter] public string BodyStyle { get; set; } = "";
        [Parameter] public string Class { get; set; } = "";
        [Parameter] public string id { get; set; } = "";
        [Parameter] public RenderFragment? Header { get; set; }
        [Parameter] public RenderFragment? Body { get; set; }
        [Parameter] public RenderFragment? Footer { get; set; }
        /// <summary>
        /// The default always allows cancellation. Close awaits this before completing the result,
        /// so returning false keeps the modal open.
        /// </summary>
        [Parameter] public Func<Task<bool>> OnBeforeCancel { get; set; } = TaskTrue();
        [Parameter] public bool BodyOverflow { get; set; } = true;
        [Parameter] public bool IsVisible { get; set; } = false;

        /// <summary>
        /// Replaced on every Show by AppUtils.NextZIndex. The overlay uses this value and the
        /// dialog uses this value plus one.
        /// </summary>
        int ZIndex = 3000;
        #endregion

        /// <summary>
        /// These build already-completed predicates that can be passed as OnBeforeCancel values.
        /// </summary>
        public static Func<Task<bool>> TaskTrue() => async () => { await Task.CompletedTask; return true; };
        public static Func<Task<bool>> TaskFalse() => async () => { await Task.CompletedTask; return false; };

        /// <summary>
        ///  Shows the modal 
        /// </summary>
        /// <returns>Result of the modal if one is provided in SetResult</returns>
        public async Task<ResultType?> Show()
        {
            // If we are calling it again while one already exists just dismiss the current one
            if (Result != null)
            {
                // Completes the earlier pending Show with default, so its caller receives a result
                // before Result is replaced below.
                SetResult(default);
                IsVisible = false;
                ModalStack!.Unregister(this);
            }

            // Runs on every Show and is passed the NavigationManager before the modal registers
            // itself.
            ModalStack!.Initialize(NavigationManager!);

            // Create a task completion source for the result
            Result = new TaskCompletionSource<ResultType>();

            ZIndex = AppUtils!.NextZIndex();
            IsVisible = true;

            // Register with the ModalStack service
            ModalStack!.Register(this);

            // Renders the now-visible modal before awaiting, because the await below does not
            // return until a result is set.
            StateHasChanged(); // Trigger UI update
            ResultType? result = default;
            // Suspends here until SetResult completes the source, either directly or through
            // Close.
            if (Result != null) { result = await Result.Task; }
            // Cleanup after completion: the pending source is dropped, the modal is hidden and
            // removed from the stack.
            Result = null;
            IsVisible = false;
            ModalStack!.Unregister(this);
            return result; // Return the final result
        }

        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder builder)
        {
            // While hidden, nothing is emitted, so the component adds no markup at all.
            if (IsVisible == true)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "id", id);
                builder.AddAttribute(2, "class", "modal-overlay active");
                // The overlay handles mousedown and mouseup separately, so a click counts only
                // when both happen on the overlay itself.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(3, "onmousedown", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, this.StartOverlayClick));
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(4, "onmouseup", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<Task>(this.EndOverlayClick)));
                builder.AddAttribute(5, "style", "z-index:" + ZIndex);
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "modal " + Class);
                // Stops mouse presses inside the dialog from reaching the overlay handlers, so
                // clicking the content never closes the modal.
                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 8, "onmousedown", true);
                Microsoft.AspNetCore.Components.Web.WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 9, "onmouseup", true);
                // For example, a ZIndex of 3005 gives the overlay z-index 3005 and the dialog
                // z-index 3006, which keeps the dialog above its own overlay.
                builder.AddAttribute(10, "style", (string)($"{Style}; z-index:{ZIndex + 1}"));

                // Header
                builder.OpenElement(11, "div");
                builder.AddAttribute(12, "class", "modal-header");
                builder.OpenElement(13, "div");
                builder.AddAttribute(14, "class", "hFlex");
                builder.OpenElement(15, "h2");
                builder.AddAttribute(16, "style", "color:white;");
                builder.AddContent(17, Header);
                builder.CloseElement();
                builder.CloseElement();

                builder.AddMarkupContent(18, "\r\n\r\n                ");
                builder.OpenElement(19, "button");
                builder.AddAttribute(20, "class", "btn btn-primary");
                builder.AddAttribute(21, "style", "background:transparent;");
                // The close button goes through Close, so OnBeforeCancel can veto it.
                builder.AddAttribute<Microsoft.AspNetCore.Components.Web.MouseEventArgs>(22, "onclick", Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Microsoft.AspNetCore.Components.Web.MouseEventArgs>((object)this, new Func<Task>(this.Close)));
                builder.AddMarkupContent(23, "<i class=\"fa-solid fa-xmark\"></i>");
                builder.CloseElement();
                builder.CloseElement();

                
                builder.AddMarkupContent(24, "\r\n\r\n            \r\n            ");


                // Body
                builder.OpenElement(25, "div");
                // When BodyOverflow is true the class is "modal-body " with nothing appended; when
                // it is false, no-overflow is added.
                builder.AddAttribute(26, "class", "modal-body "+(BodyOverflow ? null : "no-overflow"));
                builder.AddAttribute(27, "style", BodyStyle);
                builder.AddContent(28, Body);
                builder.CloseElement();

                builder.AddMarkupContent(29, "\r\n\r\n            \r\n            ");

                // Footer
                builder.OpenElement(30, "div");
                builder.AddAttribute(31, "class", "modal-footer");
                builder.AddContent(32, Footer);
                builder.CloseElement();

                builder.CloseElement();
                builder.CloseElement();
            }
        }

        public void SetResult(ResultType? result)
        {
            // Does nothing to a task when no Show is pending but still hides the modal. A
            // TaskCompletionSource can complete only once, so setting a result twice on the same
            // source throws.
            Result?.SetResult(result!);
            IsVisible = false;
            StateHasChanged();
        }

        public async Task Close()
        {
            // If cancelation is allowed
            if (await OnBeforeCancel())
            {
                // The default result tells the awaiting Show that the modal was cancelled.
                SetResult(default);
                IsVisible = false;
                StateHasChanged();
            }
        }

        public async Task CloseAsync(bool viaBackButton = false)
        {
            // Goes through the same veto path as the close button and the overlay.
            await Close();
        }

        private void StartOverlayClick()
        {
            IsMouseDownOnOverlay = true;
        }

        private async Task EndOverlayClick()
        {
            // Closes only if the press began on the overlay. The flag is reset first, so one press
            // triggers at most one Close.
            if (IsMouseDownOnOverlay)
            {
                IsMouseDownOnOverlay = false;
                await Close();
            }
        }

    }
}
