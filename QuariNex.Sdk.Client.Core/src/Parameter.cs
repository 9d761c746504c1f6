using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Serialization;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Base class for replacement of object as widget parameters
    /// </summary>
    public class Parameter : DependencyObject, IParameter, INotifyPropertyChanged
    {
        /// <summary>
        /// Rule which has to be meat on the provided values to validate them
        /// </summary>
        [XmlIgnore]
        public Predicate<object> ValidationRule;

        public Parameter()
        { }

        [XmlIgnore]
        private string _errorMsg;

        [XmlIgnore]
        private bool _isValid = true;

        private Visibility _visibility;

        #region Properties

        public string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [XmlIgnore]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlIgnore]
        public Type Type { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Dependency Property for the values
        /// </summary>
        public static readonly DependencyProperty ValuesProperty =
            DependencyProperty.Register("Values", typeof(KeyValuePair[]), typeof(Parameter), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the values of a list type
        /// </summary>
        /// <value>The values.</value>
        [XmlArray]
        public KeyValuePair[] Values
        {
            get { return (KeyValuePair[])GetValue(ValuesProperty); }
            set { SetValue(ValuesProperty, value); }

        }

        /// <summary>
        /// Gets or sets a value indicating whether [is input].
        /// </summary>
        /// <value><c>true</c> if [is input]; otherwise, <c>false</c>.</value>
        public bool IsInput { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is output].
        /// </summary>
        /// <value><c>true</c> if [is output]; otherwise, <c>false</c>.</value>
        public bool IsOutput { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [read only].
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [XmlIgnore]
        public string Description { get; set; }

        /// <summary>
        /// Selectable Parameter Options as object which forwarded as for example Parameter.Data to a Calbeto Combo Box e.g
        /// </summary>
        [XmlIgnore]
        public static readonly DependencyProperty ParameterOptionsProperty =
            DependencyProperty.Register("ParameterOptions", typeof(IEnumerable), typeof(Parameter), new PropertyMetadata(null));

        /// <summary>
        /// Selectable Parameter Options as object which forwarded as for example Parameter.Data to a Calbeto Combo Box e.g
        /// </summary>
        [XmlIgnore]
        public IEnumerable ParameterOptions
        {
            get { return (IEnumerable)GetValue(ParameterOptionsProperty); }
            set { SetValue(ParameterOptionsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the error MSG.
        /// </summary>
        /// <value>The error MSG.</value>
        [XmlIgnore]
        public string ErrorMsg
        {
            get { return _errorMsg; }
            set
            {
                if (_errorMsg != value)
                {
                    _errorMsg = value;
                    NotifyPropertyChanged("ErrorMsg");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        [XmlIgnore]
        public bool IsValid
        {
            get { return _isValid; }
            set
            {
                if (value != _isValid)
                {
                    _isValid = value;

                }

                NotifyPropertyChanged("IsValid");
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the parameter
        /// Use this for conditioned visibility depending on your other parameters via Trigger
        /// </summary>
        /// <value>
        /// The visibility.
        /// </value>
        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
            }
        }

        #endregion Properties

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
