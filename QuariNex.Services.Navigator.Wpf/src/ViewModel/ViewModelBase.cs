/*
 * Base for the navigator's view models: it raises property-change notifications for bindings,
 * holds the column repository a subclass works against, and turns service URLs into display paths.
 * GetDisplayPathFromUrl first has the repository load its columns, then asks for the item behind
 * the URL and prefers that item's object path. Only when there is no such path does it build a
 * backslash path from the URL's segments. Dispose only forwards to OnDispose, which subclasses
 * override to release what they hold.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Text;

using QuariNex.Services.Navigator.Wpf.Model;
using QuariNex.Services.Navigator.Wpf.Commands;
using System.Linq;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
	public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
	{
        private bool _isProcessRunning;

        protected ViewModelBase() {}

		/// <summary>
		/// Constructor which accepts a column repository.
		/// </summary>
		/// <param name="columnRepository"></param>
		public ViewModelBase(ColumnRepository columnRepository)
		{
			// This guard ensures ColumnRepository is set for GetDisplayPathFromUrl; the
			// parameterless constructor leaves it null.
			if (columnRepository == null)
			{
				throw new ArgumentNullException("columnRepository");
			}

			ColumnRepository = columnRepository;
		}

		public virtual string DisplayName { get; protected set; }

        public bool IsProcessRunning
        {
            get { return _isProcessRunning; }
            // The change is raised on every set, even when the value stays the same.
            set
            {
                _isProcessRunning = value;
                OnPropertyChanged("IsProcessRunning");
            }
        }

		public ColumnRepository ColumnRepository { get; set; }

        /// <summary>
        /// Returns the url without http://address:port
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
		public static string GetPathFromUrl(string url) {
			if (!string.IsNullOrEmpty(url)) {
				int pathStart = url.IndexOf('/', url.IndexOf("://") + 3);
				url = pathStart < 0 ? string.Empty : url.Substring(pathStart);
			}
			return url;
		}

		/// <summary>
		/// Empty entries are dropped, so "/a//b/" gives ["a", "b"].
		/// </summary>
		public static string[] GetSplittedPathFromUrl(string url) {
			return GetPathFromUrl(url).Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
		}

		public string GetDisplayPathFromUrl(string url)
		{
			StringBuilder sb = new StringBuilder();
			string[] paths = GetSplittedPathFromUrl(url);

			// The return value of GetColumns is discarded; the call is made before the item
			// lookup.
			ColumnRepository.GetColumns();

			var item = Commands.Commands.GetItem(ColumnRepository.ServiceGateway, url);

			if (item != null) {
				if ((!string.IsNullOrEmpty(item.ObjPath)))
					return item.ObjPath;
			}

			// Each segment gets a leading backslash, so "/a/b" becomes "\a\b", and a URL without a
			// path yields an empty string.
			foreach (string path in paths)
			{
				sb.Append(@"\");
				sb.Append(path);			
			}
			return sb.ToString();
		}

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                var vChangedEventArgs = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, vChangedEventArgs);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            OnDispose();
        }

        protected virtual void OnDispose()
        {
        }

        #endregion

        #region Debugging Aides
        /// <summary>
        /// Warns the developer if this object does not have
        /// a public property with the specified name. This 
        /// method does not exist in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // ThrowOnInvalidPropertyName has a private setter and is never assigned here, so it
            // stays false unless a subclass overrides it, and an unknown name goes to Debug.Fail
            // instead of throwing.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
              string msg = "Invalid property name: " + propertyName;

              if (this.ThrowOnInvalidPropertyName)
                  throw new Exception(msg);
              else
                  Debug.Fail(msg);
            }
        }
        protected virtual bool ThrowOnInvalidPropertyName { get; private set; }
        #endregion
    }
}
