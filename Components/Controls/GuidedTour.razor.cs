/*
 * Drives a step-by-step overlay tour: a spotlight box placed over a target element plus a tooltip
 * with step counter, title, HTML description and navigation buttons. A tour starts from the Steps
 * parameter via Start or from a list handed to StartWithSteps; the component registers itself with
 * TourService on initialization. A step change through StartWithSteps, Next or Previous runs that
 * step's optional BeforeShow action and delay, then has JavaScript scroll to the target and
 * measure it, then re-renders. Closing, completing or going back to help resets the index and
 * active flag and reports to TourService.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using ValreFen.Components.Services;

namespace ValreFen.Components.Controls
{
    public class GuidedTour : ComponentBase, IDisposable
    {

        /// <summary>
        /// While false nothing at all is rendered.
        /// </summary>
        private bool isActive = false;
        /// <summary>
        /// Zero-based index into steps; the counter shows it plus one, so index 2 of 5 steps reads
        /// "3 / 5".
        /// </summary>
        private int currentStepIndex = 0;
        /// <summary>
        /// Holds the list passed in by reference, not a copy, so later changes to the caller's list
        /// affect the running tour.
        /// </summary>
        private List<TourStep> steps = new();
        /// <summary>
        /// Last measured target rectangle in pixels; it keeps its earlier value when a measurement
        /// returns zero width or height.
        /// </summary>
        private ElementRect spotlightRect = new();
        /// <summary>
        /// Set while UpdateSpotlight awaits JavaScript and the scroll pause, so overlapping calls
        /// return at once.
        /// </summary>
        private bool isUpdating = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // currentStep is null when the index is past the end of the list, which also covers an
            // empty list, so the overlay is skipped.
            if (isActive && currentStep != null)
            {
                builder.OpenElement(0, "div");
                builder.AddAttribute(1, "class", "tour-container");
                builder.OpenElement(2, "div");
                builder.AddAttribute(3, "class", "tour-spotlight");
                builder.AddAttribute(4, "style", SpotlightStyle);
                builder.CloseElement();
                builder.AddMarkupContent(5, "\r\n\r\n        \r\n        ");
                builder.OpenElement(6, "div");
                builder.AddAttribute(7, "class", "tour-tooltip tour-fixed");
                // Stopping click propagation here keeps clicks inside the tooltip from reaching
                // handlers on surrounding elements.
                WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 8, "onclick", true);
                builder.OpenElement(9, "div");
                builder.AddAttribute(10, "class", "tour-tooltip-header");
                builder.OpenElement(11, "span");
                builder.AddAttribute(12, "class", "tour-step-counter");
                builder.AddContent(13, currentStepIndex + 1);
                builder.AddContent(14, " / ");
                builder.AddContent(15, steps.Count);
                builder.CloseElement();
                builder.AddMarkupContent(16, "\r\n                ");
                builder.OpenElement(17, "button");
                builder.AddAttribute(18, "type", "button");
                builder.AddAttribute(19, "class", "tour-close-btn");
                builder.AddAttribute<MouseEventArgs>(20, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Close));
                WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 21, "onclick", true);
                builder.AddAttribute(22, "title", L["Tour_End"]);
                builder.AddMarkupContent(23, "<i class=\"mdi mdi-close\"></i>");
                builder.CloseElement();
                builder.CloseElement();
                builder.AddMarkupContent(24, "\r\n\r\n            ");
                builder.OpenElement(25, "h3");
                builder.AddAttribute(26, "class", "tour-tooltip-title");
                builder.AddContent(27, currentStep.Title);
                builder.CloseElement();
                builder.AddMarkupContent(28, "\r\n\r\n            ");
                builder.OpenElement(29, "div");
                builder.AddAttribute(30, "class", "tour-tooltip-content");
                // The description is inserted as raw HTML, so steps can carry markup such as links
                // or emphasis.
                builder.AddContent(31, (MarkupString)currentStep.Description);
                builder.CloseElement();
                builder.AddMarkupContent(32, "\r\n\r\n            ");
                builder.OpenElement(33, "div");
                builder.AddAttribute(34, "class", "tour-tooltip-footer");
                // On the first step an empty div stands in the Back button's place in the footer.
                if (currentStepIndex > 0)
                {
                    builder.OpenElement(35, "button");
                    builder.AddAttribute(36, "type", "button");
                    builder.AddAttribute(37, "class", "btn btn-secondary");
                    builder.AddAttribute<MouseEventArgs>(38, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Previous));
                    WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 39, "onclick", true);
                    builder.AddMarkupContent(40, "<i class=\"mdi mdi-arrow-left\"></i> ");
                    builder.AddContent(41, L["Back"]);
                    builder.CloseElement();
                }
                else
                {
                    builder.AddMarkupContent(42, "<div></div>");
                }
                // The last step swaps Next for two buttons: one that returns to the support page
                // and one that completes the tour.
                if (currentStepIndex < steps.Count - 1)
                {
                    builder.OpenElement(43, "button");
                    builder.AddAttribute(44, "type", "button");
                    builder.AddAttribute(45, "class", "btn btn-primary");
                    builder.AddAttribute<MouseEventArgs>(46, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Next));
                    WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 47, "onclick", true);
                    builder.AddContent(48, L["Next"]);
                    builder.AddMarkupContent(49, " <i class=\"mdi mdi-arrow-right\"></i>");
                    builder.CloseElement();
                }
                else
                {
                    builder.OpenElement(50, "div");
                    builder.AddAttribute(51, "class", "tour-finish-buttons");
                    builder.OpenElement(52, "button");
                    builder.AddAttribute(53, "type", "button");
                    builder.AddAttribute(54, "class", "btn btn-secondary");
                    builder.AddAttribute<MouseEventArgs>(55, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, BackToHelp));
                    WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 56, "onclick", true);
                    builder.AddMarkupContent(57, "<i class=\"mdi mdi-help-circle-outline\"></i> ");
                    builder.AddContent(58, L["Tour_BackToHelp"]);
                    builder.CloseElement();
                    builder.AddMarkupContent(59, "\r\n                        ");
                    builder.OpenElement(60, "button");
                    builder.AddAttribute(61, "type", "button");
                    builder.AddAttribute(62, "class", "btn btn-primary");
                    builder.AddAttribute<MouseEventArgs>(63, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Complete));
                    WebRenderTreeBuilderExtensions.AddEventStopPropagationAttribute(builder, 64, "onclick", true);
                    builder.AddContent(65, L["Finish"]);
                    builder.AddMarkupContent(66, " <i class=\"mdi mdi-check\"></i>");
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
        }

    // Steps werden von außen übergeben
    [Parameter] public List<TourStep> Steps { get; set; }

    [Parameter] public EventCallback OnTourCompleted { get; set; }
    [Parameter] public EventCallback OnTourClosed { get; set; }

    [Inject] private NavigationManager NavigationManager { get; set; }
    [Inject] private LocalizationService L { get; set; }
    [Inject] private TourService TourService { get; set; }
    [Inject] private IJSRuntime JS { get; set; }

    /// <summary>
    /// Yields null instead of throwing when currentStepIndex is not below the step count.
    /// </summary>
    private TourStep currentStep => steps.Count > currentStepIndex ? steps[currentStepIndex] : null;

    /// <summary>
    /// Pads the target by 8 px on each side: a rect at X 100, Y 50, 200 wide and 40 high gives left
    /// 92, top 42, width 216, height 56. InvariantCulture keeps the output free of locale
    /// separators and F0 rounds to whole pixels.
    /// </summary>
    private string SpotlightStyle => string.Format(
        System.Globalization.CultureInfo.InvariantCulture,
        "left: {0:F0}px; top: {1:F0}px; width: {2:F0}px; height: {3:F0}px;",
        spotlightRect.X - 8,
        spotlightRect.Y - 8,
        spotlightRect.Width + 16,
        spotlightRect.Height + 16);

    /// <summary>
    /// Registering here gives TourService a reference to this instance for the component's
    /// lifetime.
    /// </summary>
    protected override void OnInitialized()
    {
        // GuidedTour beim TourService registrieren
        TourService.RegisterTourComponent(this);
    }

    // Tour mit externen Steps starten
    public async Task StartWithSteps(List<TourStep> tourSteps)
    {
        // An empty list returns without touching a tour that is already running.
        if (tourSteps.Count == 0) return;

        steps = tourSteps;
        currentStepIndex = 0;
        isActive = true;
        
        // BeforeShow für ersten Schritt aufrufen
        var firstStep = steps[0];
        // BeforeShow and its delay run before measuring, so the action can first bring the target
        // element into view; the delay only applies when BeforeShow exists.
        if (firstStep.BeforeShow != null)
        {
            await firstStep.BeforeShow();
            if (firstStep.DelayAfterAction > 0)
            {
                await Task.Delay(firstStep.DelayAfterAction);
            }
        }
        
        await UpdateSpotlight();
        StateHasChanged();
    }

    /// <summary>
    /// Unlike StartWithSteps this does not run the first step's BeforeShow before measuring.
    /// </summary>
    public async Task Start()
    {
        if (Steps == null || Steps.Count == 0) return;

        steps = Steps;
        currentStepIndex = 0;
        isActive = true;
        await UpdateSpotlight();
        StateHasChanged();
    }

    public void Close()
    {
        // Returns early when no tour is running, so a repeated close notifies only once.
        if (!isActive) return;

        isActive = false;
        currentStepIndex = 0;
        StateHasChanged();
        // Neither notification is awaited, so Close returns before the parent callback and
        // TourService have finished.
        OnTourClosed.InvokeAsync();
        TourService.OnTourClosedAsync();
    }

    /// <summary>
    /// Unlike Close there is no isActive check here, and both notifications are awaited in turn:
    /// parent callback first, then TourService.
    /// </summary>
    private async Task Complete()
    {
        isActive = false;
        currentStepIndex = 0;
        StateHasChanged();
        await OnTourCompleted.InvokeAsync();
        await TourService.OnTourCompletedAsync();
    }

    /// <summary>
    /// Reports completion to TourService only, not through OnTourCompleted, then navigates within
    /// the app to /support without a full reload and with a new history entry.
    /// </summary>
    private async Task BackToHelp()
    {
        isActive = false;
        currentStepIndex = 0;
        StateHasChanged();
        await TourService.OnTourCompletedAsync();
        NavigationManager.NavigateTo("/support", forceLoad: false, replace: false);
    }

    private async Task Next()
    {
        // Does nothing on the last step, where the Next button is not rendered.
        if (currentStepIndex < steps.Count - 1)
        {
            // The index moves before BeforeShow runs; if BeforeShow awaits, the component can
            // render in between with the new step text and the old spotlight position.
            currentStepIndex++;

            // BeforeShow für den neuen Schritt aufrufen
            var nextStep = steps[currentStepIndex];
            if (nextStep.BeforeShow != null)
            {
                await nextStep.BeforeShow();
                if (nextStep.DelayAfterAction > 0)
                {
                    await Task.Delay(nextStep.DelayAfterAction);
                }
            }

            await UpdateSpotlight();
            StateHasChanged();
        }
    }

    private async Task Previous()
    {
        // Going back also re-runs the earlier step's BeforeShow and delay, just as Next does.
        if (currentStepIndex > 0)
        {
            currentStepIndex--;

            // BeforeShow für den neuen Schritt aufrufen
            var prevStep = steps[currentStepIndex];
            if (prevStep.BeforeShow != null)
            {
                await prevStep.BeforeShow();
                if (prevStep.DelayAfterAction > 0)
                {
                    await Task.Delay(prevStep.DelayAfterAction);
                }
            }

            await UpdateSpotlight();
            StateHasChanged();
        }
    }

    private async Task UpdateSpotlight()
    {
        // A call arriving while a measurement is in progress returns at once and leaves the
        // spotlight as the running call sets it.
        if (currentStep == null || isUpdating) return;

        isUpdating = true;

        try
        {
            // 1. Element ins Blickfeld scrollen
            await JS.InvokeVoidAsync("tourScrollToElement", currentStep.TargetSelector);
            await Task.Delay(300); // Kurze Pause für die Smooth-Scroll Animation

            // 2. Element-Position nach dem Scrollen abfragen
            var rect = await JS.InvokeAsync<ElementRect>("tourGetElementRect", currentStep.TargetSelector);
            // A zero-sized result keeps the previous rectangle, so a hidden or missing target
            // leaves the spotlight where it was.
            if (rect.Width > 0 && rect.Height > 0)
            {
                spotlightRect = rect;
            }
        }
        catch
        {
            // Any failure of either JavaScript call moves the spotlight off screen: after padding
            // it sits at left -1008, top -1008 with size 16 by 16.
            spotlightRect = new ElementRect { X = -1000, Y = -1000, Width = 0, Height = 0 };
        }
        finally
        {
            // Cleared in finally so an exception cannot leave later updates blocked.
            isUpdating = false;
        }
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Filled from the object returned by tourGetElementRect; all four values are in pixels.
    /// </summary>
    private class ElementRect
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    }
}
