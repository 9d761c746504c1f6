/*
 * Declares a dialog contract with a single member that saves.
 */
namespace QuariNex.Controls.Common
{
    public interface IConfigDialog
    {
        void Save();
    }
}
