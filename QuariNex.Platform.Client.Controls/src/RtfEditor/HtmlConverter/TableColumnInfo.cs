/*
 * Holds the width of one table column for the HTML converter; the constructor stores the value as
 * given, without checking its range.
 */
namespace QuariNex.Platform.Client.Controls.RtfEditor.HtmlConverter
{
    #region Types

    internal class TableColumnInfo
    {
        #region Properties

        public double Width { get; set; }

        #endregion

        #region Constructors

        public TableColumnInfo(double dWidth)
        {
            this.Width = dWidth;
        }

        #endregion
    }

    #endregion
}
