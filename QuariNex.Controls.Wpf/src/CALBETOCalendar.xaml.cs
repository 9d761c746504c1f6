/*
 * Routed event data for a calendar date change, carrying the date that was replaced and the one
 * that took its place; either may be null.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using QuariNex.Controls.Localization;

namespace QuariNex.Controls.Wpf
{
    public class CalendarDateChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Internal, so only this assembly creates these arguments.
        /// </summary>
        internal CalendarDateChangedEventArgs(DateTime? removedDate, DateTime? addedDate)
        {
            this.RemovedDate = removedDate;
            this.AddedDate = addedDate;
        }

        public DateTime? AddedDate { get; private set; }
        public DateTime? RemovedDate { get; private set; }
    }
}
