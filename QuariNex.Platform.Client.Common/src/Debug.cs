/*
 * Message has an empty body, so calling it has no effect.
 */
namespace QuariNex.Platform.Client.Common
{
    public static class Debug
    {
        public static void Message(string s)
        {
        }
    }
}
