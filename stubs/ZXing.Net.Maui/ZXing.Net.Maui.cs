// Stand-in for ZXing.Net.Maui, the camera barcode reader. Only what the app's QrScannerService
// names is here. There is no camera on this platform: the view shows nothing and never reports a
// barcode, so a scan ends only when the user cancels it.
using Microsoft.Maui.Controls;

namespace ZXing.Net.Maui
{
    public enum BarcodeFormat
    {
        QrCode
    }

    public enum CameraLocation
    {
        Rear,
        Front
    }

    public class BarcodeReaderOptions
    {
        public BarcodeFormat Formats { get; set; }
        public bool AutoRotate { get; set; }
        public bool TryHarder { get; set; }
        public bool Multiple { get; set; }
    }

    public class BarcodeResult
    {
        public string Value { get; set; } = "";
    }

    public class BarcodeDetectionEventArgs : EventArgs
    {
        public BarcodeDetectionEventArgs(BarcodeResult[] results) => Results = results;

        public BarcodeResult[] Results { get; }
    }
}

namespace ZXing.Net.Maui.Controls
{
    public class CameraBarcodeReaderView : View
    {
        public CameraLocation CameraLocation { get; set; }
        public bool IsDetecting { get; set; }
        public BarcodeReaderOptions Options { get; set; } = new();

        public event EventHandler<BarcodeDetectionEventArgs>? BarcodesDetected;
    }
}
