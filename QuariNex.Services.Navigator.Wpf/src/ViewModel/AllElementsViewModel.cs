/*
 * Keeps a bindable list of open desktop windows, rebuilt from the repository's ColumnChanged
 * event. A WindowOpening event replaces the list with a fresh query of open windows, marking as
 * current the one whose handle matches the repository's. A WindowClosed event drops the matching
 * element. Each change swaps in a new collection rather than editing the old one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using QuariNex.Services.Navigator.ServiceDomain;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.Events;
using QuariNex.Services.Navigator.Wpf.Model;

namespace QuariNex.Services.Navigator.Wpf.ViewModel
{
    public class AllElementsViewModel : ViewModelBase
    {
        ObservableCollection<ElementViewModel> _allElements;
        
        public AllElementsViewModel(ColumnRepository columnRepository)
            : base(columnRepository)
        {
            columnRepository.ColumnChanged += new EventHandler<ColumnChangedEventArgs>(columnRepository_ColumnChanged);
           
            _allElements = new ObservableCollection<ElementViewModel>();
        }

        void columnRepository_ColumnChanged(object sender, ColumnChangedEventArgs e)
        {
            if (e.EventType == NavigatorEventArgs.EventType.WindowOpening)
            {
                var openedWindows = Commands.Commands.GetDesktopOpenWindows(ColumnRepository.ServiceGateway);

                // A null result from the query leaves the previous list untouched.
                if (openedWindows != null)
                {
                    // IsCurrent compares each window's Hwnd, cast to IntPtr, with the repository's
                    // own handle.
                    IEnumerable<ElementViewModel> _openedWindows = openedWindows.Select(window => new ElementViewModel(window, ColumnRepository) { IsCurrent = ((IntPtr)window.Hwnd == ColumnRepository.Handle) });
                    AllElements = new ObservableCollection<ElementViewModel>(_openedWindows);
                }
            }
            else if (e.EventType == NavigatorEventArgs.EventType.WindowClosed)
            {
                var remainingElements = new List<ElementViewModel>(AllElements);
              
                // The event's ParentURL is matched against the decimal string of the element's
                // handle, so both URL and handle must agree; if nothing matches, the list is left
                // as it is.
                var elementToBeRemoved = AllElements.FirstOrDefault(element => element.Url == e.Url && element.Handle.ToString() == e.ParentURL);
                if (null != elementToBeRemoved)
                {
                    remainingElements.Remove(elementToBeRemoved);
                    AllElements = new ObservableCollection<ElementViewModel>(remainingElements);
                }
            }
        }

        public ObservableCollection<ElementViewModel> AllElements
        {
            get { return _allElements; }
            // The private setter raises PropertyChanged so bindings pick up each replacement
            // collection.
            private set { _allElements = value; OnPropertyChanged("AllElements"); }
        }
    }
}
