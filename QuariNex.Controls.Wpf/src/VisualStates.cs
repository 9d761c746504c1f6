/*
 * Names of the visual state groups and states the controls' templates use.
 */
namespace QuariNex.Controls.Wpf
{
    internal static class VisualStates
    {
        public const string GroupCommon = "CommonStates";
        public const string StateNormal = "Normal";
        public const string StateMouseOver = "MouseOver";
        public const string StatePressed = "Pressed";
        public const string StateDisabled = "Disabled";
    }
}
