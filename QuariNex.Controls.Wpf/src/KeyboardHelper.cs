/*
 * Reports whether Control and Shift are held right now, each tested on its own so other pressed
 * modifiers don't change either answer.
 */
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
    internal static class KeyboardHelper
    {
        public static void GetMetaKeyState(out bool ctrl, out bool shift)
        {
            ctrl = (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control;
            shift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
        }
    }
}
