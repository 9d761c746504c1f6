/*
 * Selection-changed event data that can also call handlers typed as
 * EventHandler<SelectionChangedEventArgs>. Such a delegate is invoked directly with the target and
 * these args, while any other delegate type goes to the base class invocation.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    internal class CalendarSelectionChangedEventArgs : SelectionChangedEventArgs
    {
        public CalendarSelectionChangedEventArgs(RoutedEvent eventId, IList removedItems, IList addedItems)
            : base(eventId, removedItems, addedItems)
        {
        }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            var handler = genericHandler as EventHandler<SelectionChangedEventArgs>;
            if (handler != null)
            {
                handler(genericTarget, this);
            }
            else
            {
                base.InvokeEventHandler(genericHandler, genericTarget);
            }
        }
    }
}
