/*
 * Builds a closable tab that shows one property's extended value editor. The property constructor
 * checks its argument and uses the property name as the header. It then fills the content through
 * CreateContent, which applies the editor's extended template to the property's current value
 * inside a stretched ContentControl.
 */
using QuariNex.Controls.Localization.Properties;
using QuariNex.Controls.Wpf.Design;
using System;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf {
    /// <summary>
    /// Implements a <see cref="TabItem"/> for a property with an extended property value editor template.
    /// </summary>
    internal class ExtendedPropertyEditorTab : PropertyTabItem {

        #region Properties

        /// <summary>
        /// Gets or sets the property.
        /// </summary>
        /// <value>The property.</value>
        public PropertyItem Property { get; private set; }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Every instance can be closed and stretches its content vertically; the property
        /// constructor chains here first.
        /// </summary>
        public ExtendedPropertyEditorTab() {
            CanClose = true;
            VerticalContentAlignment = VerticalAlignment.Stretch;
        }

        public ExtendedPropertyEditorTab(PropertyItem property) : this() {
            if (property == null) throw new ArgumentNullException("property");
            Property = property;
            Header = property.PropertyName;
            // CreateContent is virtual and runs during construction, so an override executes
            // before any constructor body of a subclass has set that subclass's fields.
            Content = CreateContent(property);
        }

        protected virtual object CreateContent(PropertyItem property) {
            var propertyEditor = property.PropertyValueEditor;
            if (propertyEditor == null) throw new ArgumentException(QuariNex.Controls.Localization.Properties.Resources.ControlsWpf_CALBETOPropertyGrid_ERR_PropertyEditorDoesNotSupportExtendedTemplates);

            // A missing template gives null content, which leaves the tab empty instead of raising
            // an error.
            if (propertyEditor.ExtendedEditorTemplate == null) return null;

            return new ContentControl { VerticalContentAlignment = VerticalAlignment.Stretch, ContentTemplate = propertyEditor.ExtendedEditorTemplate, Content = property.PropertyValue };
        }

        #endregion Constructors
    }
}
