using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Base class for Widgets
    /// </summary>
    public class WidgetBase : UserControl, IWidget, INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetBase"/> class.
        /// </summary>
        public WidgetBase()
            : this(new Widget())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WidgetBase"/> class.
        /// </summary>
        /// <param name="widget">The widget.</param>
        public WidgetBase(Widget widget)
        {
            Parameters = new ObservableCollection<Parameter>();
            OutputParameters = new ObservableCollection<Parameter>();

            Parameters.CollectionChanged += Parameters_CollectionChanged;
            OutputParameters.CollectionChanged += OutputParameters_CollectionChanged;

            _widgetData = widget;

            AllowMultiple = true;

        }

        /// <summary>
        /// Helper method to transfer the Output Parameters to the widgetdata class
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OutputParameters_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (Parameter item in e.NewItems)
                {
                    Parameter param = _widgetData.OutputParameters.Find(p => p.Id == item.Id || p.Name == item.Name);
                    if (param != null)
                    {
                        item.Value = param.Value;
                        item.Values = param.Values;

                        if (param.Id == null)
                            param.Id = item.Id;
                    }
                    else
                        _widgetData.OutputParameters.Add(item);
                }
            }
        }

        /// <summary>
        /// Helper method to transfer the Output Parameters to the widgetdata class
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void Parameters_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (Parameter item in e.NewItems)
                {
                    Parameter param = _widgetData.Parameters.Find(p => p.Id == item.Id || p.Name == item.Name);
                    if (param != null)
                    {
                        item.Value = param.Value;
                        item.Values = param.Values;

                        if (param.Id == null)
                            param.Id = item.Id;
                    }
                    else
                        _widgetData.Parameters.Add(item);
                }
            }
        }

        private Widget _widgetData;

        #region IWidget Members

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id
        {
            get { return _widgetData.Id; }
            set { _widgetData.Id = value; }
        }

        private string _widgetName = string.Empty;

        /// <summary>
        /// Gets or sets the name of the widget.
        /// </summary>
        /// <value>The name of the widget.</value>
        public string WidgetName
        {
            get { return _widgetName; }
            set
            {
                _widgetName = value;
                NotifyPropertyChanged("WidgetName");
            }
        }

        /// <summary>
        /// Gets or sets the size of the widget.
        /// </summary>
        /// <value>The size of the widget.</value>
        public Size WidgetSize
        {
            get { return _widgetData.WidgetSize; }
            set { _widgetData.WidgetSize = value; }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public Point Position
        {
            get { return _widgetData.Position; }
            set { _widgetData.Position = value; }
        }

        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>The context.</value>
        public string Context
        {
            get { return _widgetData.Context; }
            set { _widgetData.Context = value; }
        }

        /// <summary>
        /// Gets or sets the context dir.
        /// </summary>
        /// <value>The context dir.</value>
        public string ContextDir
        {
            get { return _widgetData.ContextDir; }
            set { _widgetData.ContextDir = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        private bool _isiTWOLoaded = false;
        /// <summary>
        /// Gets or sets a value indicating whether the widget is connected with a iTwo context
        /// </summary>
        /// <value><c>true</c> if [is iTWO loaded]; otherwise, <c>false</c>.</value>
        public bool IsiTWOLoaded
        {
            get { return _isiTWOLoaded; }
            set
            {
                _isiTWOLoaded = value;
                NotifyPropertyChanged("IsiTWOLoaded");
            }
        }

        /// <summary>
        /// Gets the parameters of the widget.
        /// </summary>
        /// <value>The parameters.</value>
        public ObservableCollection<Parameter> Parameters { get; set; }

        /// <summary>
        /// Gets the output parameters of the widget.
        /// </summary>
        /// <value>The output parameters.</value>
        public ObservableCollection<Parameter> OutputParameters { get; set; }

        private IDesktopPage _desktopPage;

        [XmlIgnore]
        public IDesktopPage DesktopPage
        {
            get
            {
                return _desktopPage;
            }
            set
            {
                if (_desktopPage != null)
                    _desktopPage.OnParameterUpdated -= new EventHandler<ParameterEventArgs>(OnParameterUpdated);

                _desktopPage = value;

                if (_desktopPage == null)
                    return;

                foreach (var param in OutputParameters)
                {
                    if (param.Value != null && !_desktopPage.ExposedParameters.ContainsKey(param.Value))
                        _desktopPage.ExposedParameters.Add(param.Value, string.Empty);
                }

                _desktopPage.OnParameterUpdated += new EventHandler<ParameterEventArgs>(OnParameterUpdated);
            }
        }

        /// <summary>
        /// Event which is fired when a parameter gets changed in the iTwo context
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public virtual void OnParameterUpdated(object sender, ParameterEventArgs e)
        {
            if (DesktopPage == (sender as IDesktopPage))
            {
                foreach (var param in Parameters)
                {
                    if (param.Value != null && param.Value.Contains(e.ParameterName))
                    {
                        UpdateParameters();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// update parameters of the widget
        /// </summary>
        public virtual void UpdateParameters()
        {
            foreach (var param in Parameters)
            {
                Parameter widgetParam = _widgetData.Parameters.Find(p => p.Id == param.Id);
                if (widgetParam != null)
                {
                    widgetParam.Value = param.Value;
                    widgetParam.Values = param.Values;
                }
            }
        }

        /// <summary>
        /// Widget Method which is called when show dialog is called in BackOffice so that things can load in background thread before user sees the widget e.g.
        /// </summary>
        public virtual void OnShowDialog()
        { }

        /// <summary>
        /// Run logic here after user saved and closed the widget dialog in BackOffice, e.g. to evaluate for validation errors, etc..
        /// </summary>
        public virtual void OnDialogClosed()
        { }

        /// <summary>
        ///  But if you need it you can unsubscribe from events, etc. if widget get unloaded e.g.
        /// </summary>
        public virtual void OnUnload()
        {
            if (_desktopPage != null)
                _desktopPage.OnParameterUpdated -= new EventHandler<ParameterEventArgs>(OnParameterUpdated);

            Parameters.CollectionChanged -= Parameters_CollectionChanged;
            OutputParameters.CollectionChanged -= OutputParameters_CollectionChanged;
        }

        /// <summary>
        /// Gets the mesh size.
        /// </summary>
        /// <value>The mesh.</value>
        public MeshSize MeshSize
        {
            get { return _widgetData.MeshSize; }
            set { _widgetData.MeshSize = value; }
        }

        /// <summary>
        /// Gets or sets the name of the parent widget.
        /// </summary>
        /// <value>The name of the parent widget.</value>
        public string ParentName { get; set; }

        /// <summary>
        /// Gets or sets the type of the widget.
        /// </summary>
        /// <value>The type of the widget.</value>
        public string WidgetType
        {
            get { return _widgetData.WidgetType; }
            set { _widgetData.WidgetType = value; }
        }

        /// <summary>
        /// Gets or sets the assembly which could be used for example as package name
        /// </summary>
        /// <value>The assembly.</value>
        public string Assembly { get; set; }

        /// <summary>
        /// Gets or sets the company which could be used for example as group name
        /// </summary>
        /// <value>The company.</value>
        public string Company { get; set; }

        /// <summary>
        /// Indicates if a widget could be added multiple times
        /// </summary>
        /// <value><c>true</c> if [allow multiple]; otherwise, <c>false</c>.</value>
        public bool AllowMultiple { get; set; }


        /// <summary>
        /// Removes the widget from the desktop.
        /// </summary>
        public void RemoveWidget()
        {
            OnUnload();

            DesktopPage.Widgets.Remove(_widgetData);
            DesktopPage.IsDirty = true;
        }

        /// <summary>
        /// Gets the value of a parameter by name.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetParameterValue(string key)
        {
            var parameter = Parameters.FirstOrDefault(p => p.Name == key);

            if (parameter != null)
            {
                if (DesktopPage != null)
                {
                    var keyvaluepair = DesktopPage.ExposedParameters.FirstOrDefault(p => parameter.Value != null && !string.IsNullOrEmpty(p.Key) && parameter.Value.Contains(p.Key));
                    if (keyvaluepair.Key != null && keyvaluepair.Key != string.Empty)
                    {
                        return parameter.Value.Replace(keyvaluepair.Key, keyvaluepair.Value);
                    }
                    else
                        return parameter.Value;
                }
                else
                    return parameter.Value;

            }

            return string.Empty;
        }

        /// <summary>
        /// Gets the desktop parameter value.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        public string GetDesktopParameterValue(string key)
        {
            var parameter = Parameters.FirstOrDefault(p => p.Name == key);
            if (parameter != null)
            {
                if (DesktopPage != null)
                {
                    var keyvaluepair = DesktopPage.ExposedParameters.FirstOrDefault(p => parameter.Value != null && !string.IsNullOrEmpty(p.Key) && parameter.Value.Contains(p.Key));
                    if (keyvaluepair.Key != null && keyvaluepair.Key != string.Empty)
                        return keyvaluepair.Value;
                    
                }
            }
            return string.Empty;
        }

        #endregion IWidget Members

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(info));
        }

        #endregion INotifyPropertyChanged Members
    }
}
