namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The style configuration of the <see cref="CALBETOAdvancedEditControl"/>, edited in the <see cref="ConfigurationView"/>.
    /// </summary>
    public interface IConfigurationModel
    {
        List<TokenTypeSettingEntry> TokenTypeSettings { get; }

        SyntaxErrorSettingEntry SyntaxErrorSetting { get; }

        event EventHandler DataChanged;

        void Save();

        void Reset();
    }
}
