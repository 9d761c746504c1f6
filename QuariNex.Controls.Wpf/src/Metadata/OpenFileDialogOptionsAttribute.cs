/*
 * Options of the open-file dialog the file browser editor shows for a property: the file filter
 * and, optionally, a title and whether the file must exist.
 */
using System;
using Microsoft.Win32;

namespace QuariNex.Controls.Wpf.Metadata
{
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class OpenFileDialogOptionsAttribute : Attribute
    {
        public OpenFileDialogOptionsAttribute(string filter)
        {
            Filter = filter;
            CheckFileExists = true;
        }

        public string Filter { get; private set; }
        public string Title { get; set; }
        public bool CheckFileExists { get; set; }

        public void ConfigureDialog(OpenFileDialog dialog)
        {
            dialog.Filter = Filter;
            dialog.CheckFileExists = CheckFileExists;
            if (Title != null)
                dialog.Title = Title;
        }
    }
}
