/*
 * Keeps one process-wide current theme in a static field, which starts at None. The CurrentTheme
 * setter raises ThemeChanged with the old and new themes only when the value differs.
 */
namespace QuariNex.Controls.Common
{
    public delegate void ThemesChangedEventHandler(ThemesChangedEventArgs e);

    public class ThemesChangedEventArgs
    {
        public ThemesChangedEventArgs(EnumThemes oldTheme, EnumThemes newTheme)
        {
            this.OldTheme = oldTheme;
            this.NewTheme = newTheme;
        }

        public EnumThemes OldTheme { get; private set; }

        public EnumThemes NewTheme { get; private set; }
    }

    /// <summary>
    /// Holds the theme the controls use and tells when it changes.
    /// </summary>
    public static class ThemeHelper
    {
        private static EnumThemes _currentTheme = EnumThemes.None;

        public static event ThemesChangedEventHandler ThemeChanged;

        public static EnumThemes CurrentTheme
        {
            get { return _currentTheme; }
            set
            {
                var old = _currentTheme;
                _currentTheme = value;
                // The field is stored before handlers run, so a handler that reads CurrentTheme
                // sees the new theme. Setting None again at start raises nothing.
                if (old != value && ThemeChanged != null)
                    ThemeChanged(new ThemesChangedEventArgs(old, value));
            }
        }
    }
}
