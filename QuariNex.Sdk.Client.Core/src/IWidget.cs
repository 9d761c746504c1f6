using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Widget Interface class
    /// The base interface for all widgets
    /// </summary>
    public interface IWidget
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the widget.
        /// </summary>
        /// <value>The name of the widget.</value>
        string WidgetName { get; set; }

        /// <summary>
        /// Gets or sets the size of the widget.
        /// </summary>
        /// <value>The size of the widget.</value>
        Size WidgetSize { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        Point Position { get; set; }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        string Context { get; set; }

        /// <summary>
        /// Gets or sets the context dir.
        /// </summary>
        /// <value>The context dir.</value>
        string ContextDir { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; set; }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        ObservableCollection<Parameter> Parameters { get; }

        /// <summary>
        /// Gets the output parameters.
        /// </summary>
        /// <value>The output parameters.</value>
        ObservableCollection<Parameter> OutputParameters { get; }

        /// <summary>
        /// Gets or sets the desktop page.
        /// </summary>
        /// <value>The desktop page.</value>
        IDesktopPage DesktopPage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the widget is connected to an iTwo context
        /// </summary>
        /// <value><c>true</c> if [is i two loaded]; otherwise, <c>false</c>.</value>
        bool IsiTWOLoaded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [allow multiple]. So that different context can have multiple widgets
        /// </summary>
        /// <value><c>true</c> if [allow multiple]; otherwise, <c>false</c>.</value>
        bool AllowMultiple { get; set; }

        /// <summary>
        /// Gets or sets the mesh.
        /// </summary>
        /// <value>The mesh.</value>
        MeshSize MeshSize { get; set; }

        /// <summary>
        /// Gets or sets the name of the parent.
        /// </summary>
        /// <value>The name of the parent.</value>
        string ParentName { get; set; }

        /// <summary>
        /// Gets or sets the type of the widget.
        /// </summary>
        /// <value>The type of the widget.</value>
        string WidgetType { get; set; }

        /// <summary>
        /// Gets the value of a parameter by name.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        string GetParameterValue(string key);

        /// <summary>
        /// Gets or sets the assembly which could be used for example as package name
        /// </summary>
        /// <value>The assembly.</value>
        string Assembly { get; set; }

        /// <summary>
        /// Gets or sets the company which could be used for example as group name
        /// </summary>
        /// <value>The company.</value>
        string Company { get; set; }

        /// <summary>
        /// Removes the widget from the desktop.
        /// </summary>
        void RemoveWidget();

        /// <summary>
        /// update parameters of the widget
        /// </summary>
        void UpdateParameters();

        /// <summary>
        /// Widget Method which is called when show dialog is called in BackOffice so that things can load in background thread before user sees the widget e.g.
        /// </summary>
        void OnShowDialog();

        /// <summary>
        /// Run logic here after user saved and closed the widget dialog in BackOffice, e.g. to evaluate for validation errors, etc..
        /// </summary>
        void OnDialogClosed();

        /// <summary>
        /// But if you need it you can unsubscribe from events, etc. if widget get unloaded e.g.
        /// </summary>
        void OnUnload();
    }
}
