/*
 * Declares what a ribbon builder offers: loading a ribbon or tab from an XML path, looking up
 * commands by ribbon ID, and events raised around loading, popups, command execution and editor
 * changes.
 */
using System;
using System.Collections.Generic;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Builds a ribbon from its XML definition and reports the commands of its items.
    /// </summary>
    public interface IRibbonGenerator
    {
        string XMLFile { get; }
        /// <summary>
        /// Commands are keyed by string, and GetRibbonCommand takes a ribbon ID.
        /// </summary>
        IDictionary<string, IRibbonCommand> RibbonCommands { get; }
        event EventHandler<RibbonBeforeLoadEventArgs> OnBeforRibbonLoad;
        event EventHandler<RibbonAfterLoadEventArgs> OnAfterRibbonLoad;
        event EventHandler<RibbonCommandExecuteArgs> OnExecute;
        event EventHandler<RibbonCommandCanExecuteArgs> OnCanExecute;
        event EventHandler<RibbonBeforePopupOpenEventArgs> OnBeforPopupOpen;
        event EventHandler<RibbonComboBoxSelectionChangedEventArgs> OnComboBoxSelectionChanged;
        event EventHandler<RibbonComboBoxTextChangedEventArgs> OnComboBoxTextChanged;
        event EventHandler<RibbonCalendarDateChangedEventArgs> OnCalendarDateChanged;
        /// <summary>
        /// ReadRibbonFromXML returns the built control, while ReadRibbonTabFromXML returns nothing.
        /// </summary>
        RibbonControl ReadRibbonFromXML(string xmlPath);
        void ReadRibbonTabFromXML(string xmlPath);
        IRibbonCommand GetRibbonCommand(string ribbonID);
    }
}
