using ObjCRuntime;
using UIKit;

namespace ValreFen;

public class Program
{
    // This is the main entry point of the application.
    static void Main(string[] args)
    {
        // A null principal class keeps the default UIApplication; AppDelegate is the delegate.
        UIApplication.Main(args, null, typeof(AppDelegate));
    }
}
