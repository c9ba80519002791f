/*
 * A ViewCell subclass that adds one bindable color for the selected-item background and only
 * stores that value.
 */
using Xamarin.Forms;

namespace GarteVia.Controls
{
    public class CustomViewCell : ViewCell
    {
        /// <summary>
        /// OneWayToSource means a binding writes this cell's value into its source and never reads
        /// from it.
        /// </summary>
        public static readonly BindableProperty SelectedItemBackgroundColorProperty =
        BindableProperty.Create("SelectedItemBackgroundColor", typeof(Color), typeof(CustomViewCell), null, BindingMode.OneWayToSource);
        public Color SelectedItemBackgroundColor
        {
            get { return (Color)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }
    }
}
