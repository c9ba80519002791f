/*
 * A ViewCell subclass that adds one bindable color for the selected background and only stores
 * that value.
 */
using Xamarin.Forms;


namespace GarteVia.Controls
{
    public class ExtendedViewCell : ViewCell
    {
        /// <summary>
        /// Starts as Color.Default; with OneWayToSource, a binding pushes this value into its
        /// source instead of reading it.
        /// </summary>
        public static readonly BindableProperty SelectedBackgroundColorProperty =
        BindableProperty.Create("SelectedBackgroundColor", typeof(Color), typeof(ExtendedViewCell), Color.Default, BindingMode.OneWayToSource);
        public Color SelectedBackgroundColor
        {
            get { return (Color)GetValue(SelectedBackgroundColorProperty); }
            set { SetValue(SelectedBackgroundColorProperty, value); }
        }
    }
}
