/*
 * Carries parsing input as three settable properties with no logic or validation; unset strings
 * stay null and the flag stays false.
 */
using System;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl
{
    public class ParsingArgs
    {
        #region Constructor

        public ParsingArgs()
        {
        }

        #endregion

        #region Public Propertys
        public String Content { get; set; }
        public String TextBeforeCaretpostion { get; set; }
        public Boolean IsHandleIntelliSense { get; set; } 
        #endregion
    }
}
