using System;
using System.Collections.Generic;
using System.Windows;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Class to store all information of a widget
    /// </summary>
    public class Widget
    {
        public Widget()
        {
            Id = Guid.NewGuid();
            Parameters = new List<Parameter>();
            OutputParameters = new List<Parameter>();
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the name of the widget.
        /// </summary>
        /// <value>The name of the widget.</value>
        public string WidgetName { get; set; }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public Point Position { get; set; }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public string Context { get; set; }

        /// <summary>
        /// Gets or sets the context dir.
        /// </summary>
        /// <value>The context dir.</value>
        public string ContextDir { get; set; }

        /// <summary>
        /// Gets or sets the mesh.
        /// </summary>
        /// <value>The mesh.</value>
        public MeshSize MeshSize { get; set; }

        /// <summary>
        /// Gets or sets the type of the widget.
        /// </summary>
        /// <value>The type of the widget.</value>
        public string WidgetType { get; set; }

        /// <summary>
        /// Gets or sets the assembly.
        /// </summary>
        /// <value>The assembly.</value>
        public string Assembly { get; set; }

        /// <summary>
        /// Gets or sets the company.
        /// </summary>
        /// <value>The company.</value>
        public string Company { get; set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public List<Parameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the output parameters.
        /// </summary>
        /// <value>The output parameters.</value>
        public List<Parameter> OutputParameters { get; set; }

        /// <summary>
        /// Gets or sets the size of the widget.
        /// </summary>
        /// <value>The size of the widget.</value>
        public Size WidgetSize { get; set; }

        /// <summary>
        /// Copies with a given snapThreshold
        /// </summary>
        /// <param name="snapThreshold">The snap threshold.</param>
        /// <returns></returns>
        public Widget Copy(Size snapThreshold)
        {
            return new Widget
            {
                Id = Id,
                MeshSize = new MeshSize(MeshSize.MeshX, MeshSize.MeshY,
                    MeshSize.MeshWidth, MeshSize.MeshHeight),
                Parameters = Parameters,
                OutputParameters = OutputParameters,
                Position = new Point(MeshSize.MeshX * snapThreshold.Width,
                    MeshSize.MeshY * snapThreshold.Height),
                WidgetName = WidgetName,
                WidgetSize = new Size(MeshSize.MeshWidth * snapThreshold.Width,
                    MeshSize.MeshHeight * snapThreshold.Height),
                WidgetType = WidgetType,
                Assembly = Assembly,
                Company = Company,
                Context = Context,
                ContextDir = ContextDir
            };
        }

        /// <summary>
        /// Copies the specified snap threshold.
        /// </summary>
        /// <param name="snapThreshold">The snap threshold.</param>
        /// <param name="desktopWidget">The desktop widget.</param>
        /// <returns></returns>
        public Widget Copy(Size snapThreshold, Widget desktopWidget)
        {
            return new Widget
            {
                Id = Id,
                MeshSize = new MeshSize(MeshSize.MeshX, MeshSize.MeshY,
                    MeshSize.MeshWidth, MeshSize.MeshHeight),
                Parameters = desktopWidget.Parameters,
                OutputParameters = desktopWidget.OutputParameters,
                Position = new Point(MeshSize.MeshX * snapThreshold.Width,
                    MeshSize.MeshY * snapThreshold.Height),
                WidgetName = WidgetName,
                WidgetSize = new Size(MeshSize.MeshWidth * snapThreshold.Width,
                    MeshSize.MeshHeight * snapThreshold.Height),
                WidgetType = WidgetType,
                Context = desktopWidget.Context,
                ContextDir = desktopWidget.ContextDir,
                Company = desktopWidget.Company,
                Assembly = desktopWidget.Assembly
            };
        }
    }
}
