/*
 * A link data contract where file path, type and name are read-only, while link value, full path
 * and ELinkState can be set.
 */
namespace QuariNex.Controls.Wpf
{
    public interface ILinkDataModel
    {
        string FilePath { get; }
        string FileType { get; }
        string FileName { get; }
        string LinkValue { get; set; }
        string FullFilePath { get; set; }
        ELinkState State { get; set; }
        void Reset();
    }
}
