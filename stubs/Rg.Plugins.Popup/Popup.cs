// Stand-in for Rg.Plugins.Popup (not served): popup pages, the scale animation the XAML sets,
// and a popup navigation that keeps a real stack. Nothing is drawn.
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// Does nothing here, while the real Popup.Init sets the plugin up with the Android
        /// activity.
        /// </summary>
        public static void Init(object context, object bundle)
        {
        }
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public bool CloseWhenBackgroundIsClicked { get; set; } = true;
        public Animations.ScaleAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { Center, Left, Right, Top, Bottom }
}

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation
    {
        public Enums.MoveAnimationOptions PositionIn { get; set; }
        public Enums.MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; }
        public double ScaleOut { get; set; }
        public uint DurationIn { get; set; }
        public uint DurationOut { get; set; }
        public Easing EasingIn { get; set; }
        public Easing EasingOut { get; set; }
        public bool HasBackgroundAnimation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Pages;

    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();

        class PopupStackNavigation : IPopupNavigation
        {
            readonly List<PopupPage> stack = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => stack.ToArray();

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                lock (stack)
                    stack.Add(page);
                // Nothing is shown and both the animate flag and the page's Animation are ignored;
                // Appearing is raised at once, where the real plugin runs the page's animation.
                page.IsPlatformEnabled = true;
                page.SendAppearing();
                return Task.CompletedTask;
            }

            public Task PopAsync(bool animate = true)
            {
                PopupPage page;
                lock (stack)
                {
                    if (stack.Count == 0)
                        throw new System.IndexOutOfRangeException("No Page in PopupStack");
                    page = stack[stack.Count - 1];
                    stack.RemoveAt(stack.Count - 1);
                }
                page.SendDisappearing();
                return Task.CompletedTask;
            }
        }
    }
}
