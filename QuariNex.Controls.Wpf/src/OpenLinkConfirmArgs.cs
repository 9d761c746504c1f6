/*
 * Routed event data for confirming the opening of a link. It carries the project directory, the
 * selected path and the full path, plus a Cancel flag that starts false and that handlers can set.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    public class OpenLinkConfirmArgs : RoutedEventArgs
    {
        /// <summary>
        /// Calls the parameterless RoutedEventArgs base, so RoutedEvent must be assigned before
        /// these args are raised.
        /// </summary>
        public OpenLinkConfirmArgs(string projectDir)
        {
            _strProjectDir = projectDir;
        }

        #region Private Variables
        private string _fullPath;
        private string _strProjectDir;
        private string _strSelectedPath;
        private bool _bCancle; 
        #endregion

        #region Public Properties
        public bool Cancel
        {
            get { return _bCancle; }
            set { _bCancle = value; }
        }

        public string FullPath
        {
            get { return _fullPath; }
            set { _fullPath = value; }
        }

        public string ProjectDirectory
        {
            get { return _strProjectDir; }
            set { _strProjectDir = value; }
        }

        public string SelectedPath
        {
            get { return _strSelectedPath; }
            set { _strSelectedPath = value; }
        } 
        #endregion
    }
}
