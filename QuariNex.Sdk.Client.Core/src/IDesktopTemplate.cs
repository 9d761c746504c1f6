using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Possible Template Types
    /// </summary>
    public enum ETemplateType
    {
        /// <summary>
        /// The user ervice
        /// </summary>
        User,
        /// <summary>
        /// The system service
        /// </summary>
        System
    }
    
    /// <summary>
    /// Interface for desktop templates
    /// </summary>
    public interface IDesktopTemplate
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        string Id {get; set;} 

        /// <summary>
        /// Gets or sets the names.
        /// </summary>
        /// <value>The names.</value>
        ObservableCollection<KeyValuePair> Names { get; set; }     

        /// <summary>
        /// Gets or sets the type of the template.
        /// </summary>
        /// <value>The type of the template.</value>
        ETemplateType Type { get; set; }

        /// <summary>
        /// Gets or sets the widgets.
        /// </summary>
        /// <value>The widgets.</value>
        List<Widget> Widgets { get; set; }


    }
}
