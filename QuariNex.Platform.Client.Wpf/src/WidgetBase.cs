/*
 * Base for desktop-page widgets whose layout properties pass straight through to a stored Widget
 * record. The record's parameter lists are matched against the live Parameters and
 * OutputParameters collections as items are added to them. Assigning DesktopPage publishes output
 * parameters to the page and subscribes to its update event. Page updates then copy live input
 * values back into the record, and the getters resolve parameter text through page values or
 * language variants. OnUnload detaches the handlers, so it must run before the widget is dropped,
 * as RemoveWidget does.
 */
namespace QuariNex.Platform.Client.Wpf
{
    #region Dependencies
    using QuariNex.Platform.Client.Core;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using QuariNex.Sdk.Client.Core;
    using IWidget = QuariNex.Sdk.Client.Core.IWidget;
    using System.Windows.Input;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Globalization;
    #endregion

    /// <summary>
    /// Base class for widget
    /// </summary>
    public class WidgetBase : ViewBaseMvp, IWidget, INotifyPropertyChanged
    {
        /// <summary>
        /// Stored record backing Id, size, position, context, mesh size and type, and holding the
        /// saved parameter lists that the live collections sync with.
        /// </summary>
        private Widget _widgetData;
        private string _widgetName = string.Empty;

        #region Constructor
  
        /// <summary>
        /// Creates an empty record only: the parameter collections stay unset and no change
        /// handlers are attached.
        /// </summary>
        public WidgetBase()
        {
            this.AllowMultiple = true;
            this._widgetData = new Widget();
        }

        public WidgetBase(Widget widget)
        {
            // The handlers are attached before any item is added, so every parameter later added
            // to either collection is matched against the stored record passed in.
            BorderThickness = new Thickness(0);
            this.Parameters = new ObservableCollection<Parameter>();
            this.OutputParameters = new ObservableCollection<Parameter>();
            this.AllowMultiple = true;

            this.Parameters.CollectionChanged += Parameters_CollectionChanged;
            this.OutputParameters.CollectionChanged += OutputParameters_CollectionChanged;

            this._widgetData = widget;
        }

        /// <summary>
        /// Runs only for additions; removals from the live collection leave the stored record
        /// unchanged.
        /// </summary>
        void OutputParameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null && e.NewItems.Count > 0)
            {
                foreach (var newParameter in e.NewItems)
                {
                    var param = newParameter as Parameter;
                    // Matching on Id or Name lets a record saved without Ids still pair up by
                    // name.
                    var widgetParameter = _widgetData.OutputParameters.Find(p => p.Id == param.Id || p.Name == param.Name);
                    if (widgetParameter != null)
                    {
                        // The stored value wins over the new parameter's value. For example,
                        // adding a parameter named "Filter" with value "x" when the record holds
                        // "Filter" = "y" leaves the live parameter at "y".
                        param.Value = widgetParameter.Value;
                        param.Values = widgetParameter.Values;
                        if (widgetParameter.Id == null)
                        {
                            // Back-fills the Id so later Id-only lookups, as in UpdateParameters,
                            // find this stored entry.
                            widgetParameter.Id = param.Id;
                        }
                    }
                    else
                    {
                        // With no match, the live object itself is added to the stored list, so
                        // both lists then refer to the same instance.
                        _widgetData.OutputParameters.Add(param);
                    }
                }
            }
        }

        /// <summary>
        /// Same matching and copy rules as the output handler, applied to the input list.
        /// </summary>
        void Parameters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                if (e.NewItems.Count > 0)
                {
                    foreach (var newParameter in e.NewItems)
                    {
                        var param = newParameter as Parameter;
                        var widgetParameter = _widgetData.Parameters.Find(p => p.Id == param.Id || p.Name == param.Name);
                        if (widgetParameter != null)
                        {
                            param.Value = widgetParameter.Value;
                            param.Values = widgetParameter.Values;
                            if (widgetParameter.Id == null)
                            {
                                widgetParameter.Id = param.Id;
                            }
                        }
                        else
                        {
                            _widgetData.Parameters.Add(param);
                        }
                    }
                }
            }
        }
        #endregion

        #region Properties

        public System.Guid Id
        {
            get { return this._widgetData.Id; }
            set { this._widgetData.Id = value; }
        }

        /// <summary>
        /// Held in this class rather than in the stored record, so it is raised for binding but not
        /// kept with the widget data.
        /// </summary>
        public string WidgetName
        {
            get { return this._widgetName; }
            set
            {
                this._widgetName = value;
                NotifyPropertyChanged("WidgetName");
            }
        }

        public Size WidgetSize
        {
            get { return this._widgetData.WidgetSize; }
            set { this._widgetData.WidgetSize = value; }
        }

        public Point Position
        {
            get { return this._widgetData.Position; }
            set { this._widgetData.Position = value; }
        }

        public string Context
        {
            get { return this._widgetData.Context; }
            set { this._widgetData.Context = value; }
        }

        public string ContextDir
        {
            get { return this._widgetData.ContextDir; }
            set { this._widgetData.ContextDir = value; }
        }

        public string Description
        {
            get;
            set;
        }

        private bool _isiTWOLoaded;
        public bool IsiTWOLoaded
        {
            get { return this._isiTWOLoaded; }
            set
            {
                this._isiTWOLoaded = value;
                NotifyPropertyChanged("IsiTWOLoaded");
            }
        }

        public ObservableCollection<Parameter> Parameters
        {
            get;
            set;
        }

        public ObservableCollection<Parameter> OutputParameters
        {
            get;
            set;
        }

        private IDesktopPage _desktopPage;
        [XmlIgnore]
        public IDesktopPage DesktopPage
        {
            get
            {
                return _desktopPage;
            }
            // Each output parameter's Value is used as the key of a page-wide exposed parameter,
            // starting with an empty string until something sets it.
            set
            {
                _desktopPage = value;

                foreach (var outputParameter in OutputParameters)
                {
                    // Skips keys already on the page, since two widgets may expose the same output
                    // key.
                    if (!_desktopPage.ExposedParameters.ContainsKey(outputParameter.Value))
                    {
                        _desktopPage.ExposedParameters.Add(outputParameter.Value, string.Empty);
                    }
                }

                // OnUnload removes this subscription.
                _desktopPage.OnParameterUpdated += OnParameterUpdated;
            }
        }

        public virtual void OnParameterUpdated(object sender, ParameterEventArgs e)
        {
            // Ignores events raised by any other page.
            if (DesktopPage == sender as IDesktopPage)
            {
                foreach (var parameter in Parameters)
                {
                    if (parameter.Value != null)
                    {
                        // A substring test: an input whose value merely contains the updated
                        // parameter's name counts as dependent.
                        if (parameter.Value.Contains(e.ParameterName))
                        {
                            UpdateParameters();
                            // One dependent input is enough, because UpdateParameters refreshes
                            // every input at once.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies from the live inputs into the stored record, the reverse direction of the
        /// collection-changed handlers, and matches by Id only, so a live parameter whose Id is
        /// absent from the record is skipped.
        /// </summary>
        public virtual void UpdateParameters()
        {
            foreach (Parameter parameter in Parameters)
            {
                var parm = this._widgetData.Parameters.Find(p => p.Id == parameter.Id);
                if (parm != null)
                {
                    parm.Value = parameter.Value;
                    parm.Values = parameter.Values;
                    parm.IsValid = parameter.IsValid;
                }
            }
        }

        public virtual void OnShowDialog()
        {
        }

        public virtual void OnDialogClosed()
        {
        }

        public virtual void OnUnload()
        {
            if (this._desktopPage != null)
            {
                _desktopPage.OnParameterUpdated -= OnParameterUpdated;
            }
            this.Parameters.CollectionChanged -= Parameters_CollectionChanged;
            this.OutputParameters.CollectionChanged -= OutputParameters_CollectionChanged;
        }

        public MeshSize MeshSize
        {
            get
            {
                return this._widgetData.MeshSize;
            }
            set
            {
                this._widgetData.MeshSize = value;
            }
        }

        #endregion

        public string ParentName
        {
            get;
            set;
        }

        public string WidgetType
        {
            get
            {
                return this._widgetData.WidgetType;
            }

            set
            {
                this._widgetData.WidgetType = value;
            }
        }

        public string Assembly
        {
            get;
            set;
        }

        public string Company
        {
            get;
            set;
        }

        public bool AllowMultiple
        {
            get;
            set;
        }

        #region Methods

        /// <summary>
        /// Unloads first so the page event no longer reaches this widget, then removes the stored
        /// record and marks the page as needing a save.
        /// </summary>
        public void RemoveWidget()
        {
            OnUnload();
            DesktopPage.Widgets.Remove(this._widgetData);
            DesktopPage.IsDirty = true;
        }

        /// <summary>
        /// Marks every input valid again; UpdateParameters carries this flag into the stored
        /// record.
        /// </summary>
        public void ResetValidation()
        {
            foreach (var parameter in Parameters)
            {
                parameter.IsValid = true;
            }
        }

        /// <summary>
        /// Returns the input's text with the first page key found inside it replaced by that key's
        /// page value, or an empty string when the input is missing or has no value.
        /// </summary>
        public string GetParameterValue(string key)
        {
            var Parameter = Parameters.FirstOrDefault(p => p.Name == key);
            if (Parameter != null && Parameter.Value != null)
            {
                if (DesktopPage != null)
                {
                    // Only the first matching key is replaced, though every occurrence of it is.
                    // For example, a value "Filter=@Project" with a page entry "@Project" → "P1"
                    // gives "Filter=P1".
                    var dstPair = DesktopPage.ExposedParameters.FirstOrDefault(p => !string.IsNullOrEmpty(p.Key) && Parameter.Value.Contains(p.Key));
                    // A default pair has a null key, which signals that no exposed key matched.
                    if (dstPair.Key != null && dstPair.Key != string.Empty)
                    {
                        return Parameter.Value.Replace(dstPair.Key, dstPair.Value);
                    }
                    return Parameter.Value;
                }
                return Parameter.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Picks the input's variant for a language, falling back to the plain Value when no
        /// variant matches or the variant is empty, and to an empty string when the input is
        /// missing.
        /// </summary>
        public string GetParameterMultiLangValue(string key, string desiredLanguage)
        {
            string parameterValue = string.Empty;
            var Parameter = this.Parameters.Where(par => par.Name == key).FirstOrDefault();
            if (Parameter != null)
            {
                if (Parameter.Values != null && Parameter.Values.GetLength(0) > 0)
                {
                    if (String.IsNullOrEmpty(desiredLanguage))
                    {
                        // An unspecified language falls back first to an environment variable,
                        // then to the current UI culture name, such as "de-DE".
                        desiredLanguage = System.Environment.GetEnvironmentVariable("CALBETO_LANGUAGE");
                    }
                    if (String.IsNullOrEmpty(desiredLanguage))
                    {
                        desiredLanguage = CultureInfo.CurrentUICulture.Name;
                    }
                    // Requires an exact key match, so a variant stored under "de" is not found for
                    // "de-DE".
                    parameterValue = Parameter.Values.Where(val => val.Key == desiredLanguage).Select(val => val.Value).FirstOrDefault();
                    if (string.IsNullOrEmpty(parameterValue))
                    {
                        parameterValue = Parameter.Value;
                    }
                }
                else
                {
                    parameterValue = Parameter.Value;
                }
            }
            return parameterValue;
        }

        /// <summary>
        /// Unlike GetParameterValue, returns only the page value of the first exposed key found in
        /// the input's text, not the substituted text, and an empty string when nothing matches.
        /// </summary>
        public string GetDesktopParameterValue(string key)
        {
            var Parameter = this.Parameters.FirstOrDefault(p => p.Name == key);
            if (Parameter != null && Parameter.Value != null && DesktopPage != null)
            {
                var dstPair = DesktopPage.ExposedParameters.FirstOrDefault(p => !string.IsNullOrEmpty(p.Key) && Parameter.Value.Contains(p.Key));
                if (dstPair.Key != null && dstPair.Key != string.Empty)
                {
                    return dstPair.Value;
                }
            }
            return string.Empty;
        }

        #endregion
    }
}
