/*
 * Prints an HTML string by loading it into an offscreen WKWebView and handing that view's print
 * formatter to the shared print controller. The UIKit work runs on the main thread. The caller
 * awaits a TaskCompletionSource that is completed when the print dialog closes or an exception is
 * caught.
 */
using System.Threading.Tasks;
using Foundation;
using ValreFen.Services;
using UIKit;
using WebKit;

namespace ValreFen.Platforms.MacCatalyst;

public class PrintService : IPrintService
{
    public bool IsSupported => UIPrintInteractionController.PrintingAvailable;

    public async Task PrintHtmlAsync(string html, string jobName)
    {
        var tcs = new TaskCompletionSource<bool>();

        MainThread.BeginInvokeOnMainThread(async () =>
        {
            try
            {
                // Create a WKWebView to render HTML for printing
                var config = new WKWebViewConfiguration();
                // 612 by 792 points is a US Letter page at 72 points per inch (8.5 × 72 and 11 ×
                // 72).
                var webView = new WKWebView(new CoreGraphics.CGRect(0, 0, 612, 792), config);

                // Load the HTML content
                webView.LoadHtmlString(html, null);

                // Wait for content to load
                await Task.Delay(500);

                // Configure print
                var printInfo = UIPrintInfo.PrintInfo;
                printInfo.JobName = jobName;
                printInfo.OutputType = UIPrintInfoOutputType.General;
                printInfo.Orientation = UIPrintInfoOrientation.Landscape;

                var printController = UIPrintInteractionController.SharedPrintController;
                printController.PrintInfo = printInfo;
                printController.PrintFormatter = webView.ViewPrintFormatter;

                // Present print dialog
                printController.Present(true, (controller, completed, error) =>
                {
                    webView.Dispose();
                    // Passes the dialog's completed flag to the awaiting caller.
                    tcs.TrySetResult(completed);
                });
            }
            catch (Exception ex)
            {
                System.Console.WriteLine($"Print error: {ex.Message}");
                // Errors are logged and reported as false rather than rethrown, so the awaiting
                // task still finishes.
                tcs.TrySetResult(false);
            }
        });

        await tcs.Task;
    }
}
