using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using ValreFen.Services;
using ZXing.Net.Maui;
using ZXing.Net.Maui.Controls;

namespace ValreFen.Components.Services
{
    public class QrScannerService : IQrScannerService
    {
        /// <summary>
        /// Always true; whether the camera can be used is decided only when a scan starts, through
        /// the permission check.
        /// </summary>
        public bool IsAvailable => true;

        public Task<string?> ScanAsync()
        {
            // Delegates to ScanQrCodeAsync, so both entry points behave identically.
            return ScanQrCodeAsync();
        }

        /// <summary>
        /// Öffnet den QR-Scanner und wartet auf einen Scan
        /// </summary>
        public async Task<string?> ScanQrCodeAsync()
        {
            try
            {
                // Kamera-Berechtigung prüfen
                var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
                // The permission is requested only when it is not already granted, so a user who
                // granted it earlier is not prompted again.
                if (status != PermissionStatus.Granted)
                {
                    status = await Permissions.RequestAsync<Permissions.Camera>();
                    if (status != PermissionStatus.Granted)
                    {
                        // A refused permission returns the same null as a cancel, so callers
                        // cannot tell the two apart.
                        return null;
                    }
                }

                // TaskCompletionSource für das asynchrone Warten auf Scan-Ergebnis
                var tcs = new TaskCompletionSource<string?>();
                
                // Flag zum Verhindern mehrerer Scans für denselben Code
                bool isProcessing = false;

                // Scanner-Seite erstellen
                var page = new ContentPage
                {
                    BackgroundColor = Colors.Black
                };

                // Detection is enabled at construction, so scanning begins as soon as the page
                // appears, and Multiple = false limits each frame to one decoded code.
                var camera = new CameraBarcodeReaderView
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    CameraLocation = CameraLocation.Rear,
                    IsDetecting = true,
                    Options = new BarcodeReaderOptions
                    {
                        Formats = BarcodeFormat.QrCode,
                        AutoRotate = true,
                        TryHarder = true,
                        Multiple = false  // Nur einen Code erkennen, nicht mehrere
                    }
                };

                // Schließen-Button
                var closeButton = new Button
                {
                    Text = "Abbrechen",
                    BackgroundColor = Colors.Red,
                    TextColor = Colors.White,
                    VerticalOptions = LayoutOptions.End,
                    HorizontalOptions = LayoutOptions.Center,
                    Margin = new Thickness(20),
                    HeightRequest = 50
                };

                // Event-Handler für QR-Code-Erkennung
                camera.BarcodesDetected += async (s, e) =>
                {
                    // Nur auf den ersten Scan reagieren, nachfolgende ignorieren
                    if (isProcessing) return;
                    
                    // Only the first result of a detection event is examined, and any other
                    // results are ignored.
                    var result = e.Results;
                    if (result != null && result.Length > 0)
                    {
                        var code = result[0].Value;
                        
                        // Nur QR-Codes mit dem Scheme "selretor://basismodul" akzeptieren
                        if (!code.StartsWith("selretor://basismodul"))
                        {
                            // Ungültiger QR-Code - ignorieren und Scanner bleibt aktiv
                            return;
                        }
                        
                        // Nur den ersten gültigen Code mit unserem Scheme akzeptieren!
                        isProcessing = true;
                        
                        // Kamera stoppen
                        camera.IsDetecting = false;
                        
                        // Scanner SOFORT schließen
                        await MainThread.InvokeOnMainThreadAsync(async () =>
                        {
                            // Zuerst Ergebnis setzen (blockiert weitere Events)
                            tcs.TrySetResult(code);
                            
                            // Dann Modal schließen
                            if (Application.Current?.Windows.Count > 0)
                            {
                                // Pops the top modal of the first window, which is expected to be
                                // the scanner page. Popping also fires the ModalPopped handler,
                                // but its TrySetResult(null) has no effect because the source is
                                // already completed with the code.
                                await Application.Current.Windows[0].Page!.Navigation.PopModalAsync();
                            }
                        });
                    }
                };
                
                // Event-Handler für Abbrechen
                closeButton.Clicked += async (s, e) =>
                {
                    // Setting the flag here stops a detection that arrives later from completing
                    // the scan after a cancel.
                    if (isProcessing) return;
                    isProcessing = true;
                    
                    camera.IsDetecting = false;
                    // TrySetResult rather than SetResult, because the detection handler or the
                    // popped handler may already have completed the source.
                    tcs.TrySetResult(null);
                    
                    if (Application.Current?.Windows.Count > 0)
                    {
                        // As with a scan, this pop also fires the ModalPopped handler, whose null
                        // result is then ignored.
                        await Application.Current.Windows[0].Page!.Navigation.PopModalAsync();
                    }
                };

                // Layout
                var grid = new Grid();
                grid.Children.Add(camera);
                grid.Children.Add(closeButton);

                page.Content = grid;

                // Scanner-Seite modal anzeigen
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    if (Application.Current?.Windows.Count > 0)
                    {
                        // Closing the page any other way (e.g. system back) ends the wait with null.
                        EventHandler<ModalPoppedEventArgs>? onPopped = null;
                        onPopped = (s, e) =>
                        {
                            // Other modal pages pop through the same application event, so only
                            // the scanner page's own pop is handled.
                            if (e.Modal != page) return;
                            // The handler unsubscribes itself so it does not stay attached after
                            // this scan ends.
                            if (Application.Current != null) Application.Current.ModalPopped -= onPopped;
                            isProcessing = true;
                            camera.IsDetecting = false;
                            tcs.TrySetResult(null);
                        };
                        // Subscribing before the push ensures the pop of this page cannot be
                        // missed.
                        Application.Current.ModalPopped += onPopped;
                        await Application.Current.Windows[0].Page!.Navigation.PushModalAsync(page);
                    }
                });

                // Warten auf Scan-Ergebnis
                var scanResult = await tcs.Task;

                return scanResult;
            }
            catch (Exception ex)
            {
                // Any failure, including one raised by the permission API or navigation, is
                // written to debug output and reported as null, like a cancel.
                System.Diagnostics.Debug.WriteLine($"QR scan error: {ex.Message}");
                return null;
            }
        }
    }
}
