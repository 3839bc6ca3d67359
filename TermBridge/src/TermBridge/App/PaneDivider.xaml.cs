/*
 * A user control whose only behaviour is showing the west-east resize cursor under the pointer.
 */
using Microsoft.UI.Input;
using Microsoft.UI.Xaml.Controls;

namespace TermBridge.App;

public sealed class PaneDivider : UserControl
{
    public PaneDivider()
    {
        ProtectedCursor = InputSystemCursor.Create(InputSystemCursorShape.SizeWestEast);
    }
}
