/*
 * Android renderer for CustomViewCell that paints the cell's native view with the cell's
 * SelectedItemBackgroundColor while it is selected, then restores the view's original background.
 * GetCellCore records the native view and its starting background. OnCellPropertyChanged then
 * switches between the two whenever an IsSelected change is reported.
 */
using Android.Views;
using GarteVia.Controls;
using Xamarin.Forms.Platform.Android;
using Android.Graphics.Drawables;

[assembly: Xamarin.Forms.ExportRenderer(typeof(CustomViewCell), typeof(GarteVia.Droid.CustomRenderer.CustomViewCellRenderer))]

namespace GarteVia.Droid.CustomRenderer
{
    public class CustomViewCellRenderer : ViewCellRenderer
    {
        View _cellCore;
        Drawable _unselectedBackground;
        bool _selected;

        protected override global::Android.Views.View GetCellCore(global::Xamarin.Forms.Cell item, global::Android.Views.View convertView, ViewGroup parent, global::Android.Content.Context context)
        {
            _cellCore = base.GetCellCore(item, convertView, parent, context);
            // A fresh or recycled view starts out unselected, and its current background is kept
            // so that deselecting can put it back as it was.
            _selected = false;
            _unselectedBackground = _cellCore.Background;
            return _cellCore;
        }

        protected override void OnCellPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnCellPropertyChanged(sender, args);

            if (args.PropertyName == "IsSelected")
            {
                // Flipped on each IsSelected notification rather than read from the cell, so each
                // notification alternates between the selected colour and the saved background.
                _selected = !_selected;

                if (_selected)
                {
                    var viewCell = sender as CustomViewCell;
                    _cellCore.SetBackgroundColor(viewCell.SelectedItemBackgroundColor.ToAndroid());
                }
                else
                    _cellCore.SetBackground(_unselectedBackground);
            }
        }
    }
}
