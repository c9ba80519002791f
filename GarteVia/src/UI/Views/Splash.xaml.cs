using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarteVia.UI.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Splash : ContentPage
    {
        /// <summary>
        /// Content comes only from Splash.xaml; this page holds no logic.
        /// </summary>
        public Splash()
        {
            // Builds the XAML layout; x:Class in Splash.xaml must match GarteVia.UI.Views.Splash.
            InitializeComponent();
        }
    }
}
