/*
 * Pairs a token entry with a free-text description, both freely settable.
 */
using QuariNex.Controls.Core;

namespace QuariNex.Controls.Common
{
    public class TokenAdditionalInfo : ITokenAdditionalInfo
    {
        public IToken Entry { get; set; }
        public string Description { get; set; }
    }
}
