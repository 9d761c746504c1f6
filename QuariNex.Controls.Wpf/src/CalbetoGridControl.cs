/*
 * Data grid of the control library: columns are given as CalbetoGridColumn (a property name of
 * the row objects, its type and a title), and the shared CommandManager offers copy, paste and
 * print on any grid. GridName names the grid (for example for saved layouts).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace QuariNex.Controls.Wpf
{
    public class CalbetoGridColumn
    {
        public CalbetoGridColumn(string name, Type type, string title)
        {
            Name = name;
            Type = type;
            Title = title;
        }

        public string Name { get; private set; }
        public Type Type { get; private set; }
        public string Title { get; private set; }
        public bool ReadOnly { get; set; }
    }

    public class CalbetoGridControl : DataGrid
    {
        public CalbetoGridControl()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
        }

        public string GridName { get; set; }

        /// <summary>Path from a row to the object whose properties the columns show.</summary>
        protected virtual string RowPath { get { return string.Empty; } }

        public void SetColumns(IEnumerable<CalbetoGridColumn> columns)
        {
            foreach (DataGridColumn old in Columns.Where(c => !(c is DataGridTemplateColumn)).ToList())
                Columns.Remove(old);
            foreach (CalbetoGridColumn column in columns)
            {
                string path = string.IsNullOrEmpty(RowPath) ? column.Name : RowPath + "." + column.Name;
                Columns.Add(new DataGridTextColumn { Header = column.Title, Binding = new Binding(path), IsReadOnly = column.ReadOnly });
            }
        }

        /// <summary>Copy, paste and print commands that work on the grid given as command target.</summary>
        public static class CommandManager
        {
            public static readonly GridCommand CopyCmd = new GridCommand(g => g.SelectedItems.Count > 0, g => ApplicationCommands.Copy.Execute(null, g));
            public static readonly GridCommand PasteCmd = new GridCommand(g => !g.IsReadOnly && Clipboard.ContainsText(), g => ApplicationCommands.Paste.Execute(null, g));
            public static readonly GridCommand PrintCmd = new GridCommand(g => g.Items.Count > 0, Print);

            private static void Print(CalbetoGridControl grid)
            {
                var dialog = new PrintDialog();
                if (dialog.ShowDialog() == true)
                    dialog.PrintVisual(grid, grid.GridName ?? string.Empty);
            }
        }

        public class GridCommand
        {
            private readonly Func<CalbetoGridControl, bool> _canExecute;
            private readonly Action<CalbetoGridControl> _execute;

            internal GridCommand(Func<CalbetoGridControl, bool> canExecute, Action<CalbetoGridControl> execute)
            {
                _canExecute = canExecute;
                _execute = execute;
            }

            public bool CanExecute(object parameter, IInputElement target)
            {
                var grid = target as CalbetoGridControl;
                return grid != null && _canExecute(grid);
            }

            public void Execute(object parameter, IInputElement target)
            {
                if (CanExecute(parameter, target))
                    _execute((CalbetoGridControl)target);
            }
        }
    }
}
