/*
 * Editor contract: content as full HTML or as a body, plus named text items it can insert.
 */
using System.Collections.Generic;

namespace QuariNex.Platform.Client.Controls
{
    public interface IRichTextEditor
    {
        string HTML { get; set; }
        string DocumentBody { get; set; }

        Dictionary<string, string> InsertCustomTextItems { get; set; }
    }
}
