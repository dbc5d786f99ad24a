/*
 * Main page code-behind; the constructor builds the page from its XAML markup.
 */
using Microsoft.Maui.Controls;

namespace ValreFen;

public partial class MainPage : ContentPage
{
    public MainPage()
    {
        // Named XAML elements stay null until this call assigns them.
        InitializeComponent();
    }
}
