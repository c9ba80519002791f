/*
 * An Editor subclass with no members of its own, giving Editor a separate type.
 */
using Xamarin.Forms;

namespace GarteVia.Controls
{
    public class ExtendedEditorControl : Editor
    {
    }
}
