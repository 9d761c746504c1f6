/*
 * Lists the token kinds an HTML scanner can report, from tag starts and ends through names, atoms,
 * text and comments, with EOF ending the input.
 */
namespace QuariNex.Platform.Client.Controls.RtfEditor.HtmlConverter
{
    #region TYPES ############################################################

    internal enum HtmlTokenType
    {
        OpeningTagStart,
        ClosingTagStart,
        TagEnd,
        EmptyTagEnd,
        EqualSign,
        Name,
        Atom,
        Text,
        Comment,
        EOF
    }

    #endregion TYPES
}
