using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Interface of a Desktopsite of the Desktop
    /// A Desktopsite will be rendered in a tab if there are more than one sites
    /// </summary>
    public interface IDesktopPage
    {
        /// <summary>
        /// Occurs when [on parameter updated].
        /// </summary>
        event EventHandler<ParameterEventArgs> OnParameterUpdated;

        /// <summary>
        /// Gets or sets the context.
        /// The context the Desktop site belongs to e.g /D440/proj_kt81g7/
        /// </summary>
        /// <value>The context.</value>
        string Context { get; set; }

        /// <summary>
        /// Gets or sets the context dir.
        /// Single context without parents and remaining '/' e.g D440
        /// </summary>
        /// <value>The context dir.</value>
        string ContextDir { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// The name of the Desktopsite to be displayed in the tab
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the names.
        /// The names of the Desktopsite in different languages e.g en or de
        /// </summary>
        /// <value>The names.</value>
        KeyValuePair[] Names { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets the desktop template id.
        /// </summary>
        /// <value>The desktop template id.</value>
        string DesktopTemplateId { get; set; }

        /// <summary>
        /// Gets or sets the desktop template ids.
        /// </summary>
        /// <value>The desktop template ids.</value>
        ObservableCollection<KeyValuePair> DesktopTemplateIds { get; set; }
        
        /// <summary>
        /// Gets or sets the widgets.
        /// </summary>
        /// <value>The widgets.</value>
        List<Widget> Widgets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="IDesktopPage"/> is dirty.
        /// </summary>
        /// <value><c>true</c> if dirty; otherwise, <c>false</c>.</value>
        bool IsDirty { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to save the page after edit.
        /// </summary>
        /// <value><c>true</c> if [save]; otherwise, <c>false</c>.</value>
        bool Save { get; set; }

        /// <summary>
        /// Gets or sets the type of the template.
        /// </summary>
        /// <value>The type of the template.</value>
        ETemplateType Type { get; set; }

        /// <summary>
        /// Gets or sets the templates.
        /// </summary>
        /// <value>The templates.</value>
        List<IDesktopTemplate> Templates { get; set; }

        /// <summary>
        /// Gets or sets the exposed parameters.
        /// </summary>
        /// <value>The exposed parameters.</value>
        Dictionary<string, string> ExposedParameters { get; set; }
        
        /// <summary>
        /// Notifies the parameter updated.
        /// </summary>
        /// <param name="parameterName">Name of the parameter.</param>
        /// <param name="parameterValue">The parameter value.</param>
        void NotifyParameterUpdated(string parameterName, string parameterValue);

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        bool IsValid { get; set; }

        /// <summary>
        /// Sets the is valid property for the widget in the page.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        /// <param name="widget">The widget.</param>
        void SetIsValidProperty(bool value, IWidget widget);

        /// <summary>
        /// Gets or sets a value indicating whether this instance is closeable.
        /// </summary>
        /// <value><c>true</c> if this instance is closeable; otherwise, <c>false</c>.</value>
        bool IsCloseable { get; set; }
    }
}
