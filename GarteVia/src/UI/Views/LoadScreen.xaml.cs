/*
 * Popup page shown over other pages through Rg.Plugins.Popup; its code only loads the compiled
 * XAML layout.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadScreen : PopupPage
    {
        public LoadScreen()
        {
            InitializeComponent();
        }
    }
}
