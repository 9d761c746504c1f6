using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Button = System.Windows.Controls.Button;
using ListBox = System.Windows.Controls.ListBox;

namespace QuariNex.Controls.Wpf
{
	[TemplatePart(Type = typeof(ItemsControl))]
	public class CALBETOWorkFlowToolBar : ItemsControl
	{
		#region variables and Properties
		static CALBETOWorkFlowToolBar()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOWorkFlowToolBar), new FrameworkPropertyMetadata(typeof(CALBETOWorkFlowToolBar)));
		}
		protected CALBETOArrowButton _previousSelectedArrowButton;
		protected CALBETOArrowButton _selectedItem;
		protected int _previousSelectedIndex;

		public static readonly DependencyProperty ButtonItemsProperty = DependencyProperty.Register(
			"ButtonItems",
			typeof(ObservableCollection<CALBETOArrowButton>),
			typeof(CALBETOWorkFlowToolBar),
			new FrameworkPropertyMetadata(null, OnButtonItemsChanged));

		public static readonly DependencyProperty IsButtonSelectedProperty = DependencyProperty.Register(
			"IsButtonSelected",
			typeof(bool),
			typeof(CALBETOWorkFlowToolBar),
			new FrameworkPropertyMetadata(false));

		public static readonly DependencyProperty ShowArrowHeaderProperty = DependencyProperty.Register(
			"ShowArrowHeader",
			typeof(bool),
			typeof(CALBETOWorkFlowToolBar),
			new FrameworkPropertyMetadata(true));

		#endregion

		#region Methods
		public CALBETOWorkFlowToolBar()
		{
			// OnButtonItemsChanged shows the new collection and follows its changes.
			ButtonItems = new ObservableCollection<CALBETOArrowButton>();
		}

		private static void OnButtonItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var toolBar = (CALBETOWorkFlowToolBar)d;
			var oldItems = e.OldValue as ObservableCollection<CALBETOArrowButton>;
			var newItems = e.NewValue as ObservableCollection<CALBETOArrowButton>;
			if (oldItems != null)
			{
				oldItems.CollectionChanged -= toolBar.DataItems_CollectionChanged;
				toolBar.DataItems_CollectionChanged(oldItems, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, new List<CALBETOArrowButton>(oldItems)));
			}
			toolBar.ItemsSource = newItems;
			if (newItems != null)
			{
				newItems.CollectionChanged += toolBar.DataItems_CollectionChanged;
				toolBar.DataItems_CollectionChanged(newItems, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, new List<CALBETOArrowButton>(newItems)));
			}
		}

		private void DataItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.Action == NotifyCollectionChangedAction.Add)
			{
				foreach (CALBETOArrowButton arrowButton in e.NewItems)
				{
					if (arrowButton.IsChecked.Value)
					{
						_previousSelectedArrowButton = arrowButton;
					}
					if (Items.IndexOf(arrowButton) == 0)
					{
						arrowButton.IsRoot = true;
					}
					arrowButton.Click += arrowButton_Checked;
					arrowButton.OnPopup += arrowButton_OnPopup;
					arrowButton.IsVisibleChanged += arrowButton_IsVisibleChanged;
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Remove)
			{
				foreach (CALBETOArrowButton arrowButton in e.OldItems)
				{
					if (_previousSelectedArrowButton == arrowButton)
					{
						_previousSelectedArrowButton = null;
						_previousSelectedIndex = 0;
					}
					arrowButton.Click -= arrowButton_Checked;
					arrowButton.OnPopup -= arrowButton_OnPopup;
					arrowButton.IsVisibleChanged -= arrowButton_IsVisibleChanged;
				}
				if (_previousSelectedArrowButton != null)
				{
					_previousSelectedIndex = ButtonItems.IndexOf(_previousSelectedArrowButton);
				}
			}
			else if (e.Action == NotifyCollectionChangedAction.Reset)
			{
				_previousSelectedArrowButton = null;
				_previousSelectedIndex = 0;
			}
		}

		private void arrowButton_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var arrowButton = sender as CALBETOArrowButton;
			if (arrowButton != null)
			{
				if (arrowButton.HasWarning)
				{
					int index = Items.IndexOf(arrowButton);
					if (index > 0)
					{
						int i;
						var prevArrow = Items[index - (i = 1)] as CALBETOArrowButton;
						while(prevArrow != null && prevArrow.Visibility != Visibility.Visible && i < index)
						{
							i++;
							prevArrow = Items[index - i] as CALBETOArrowButton;
						}
						if (prevArrow != null && prevArrow.Visibility == Visibility.Visible)
						{
							prevArrow.HasWarningChild = arrowButton.IsVisible ? true : false;
							if (prevArrow.HasSelectedChild && arrowButton.IsVisible)
							{
								arrowButton.HasSelectedChild = true;
								prevArrow.HasSelectedChild = false;
							}
							else if (arrowButton.HasSelectedChild && !arrowButton.IsVisible)
							{
								arrowButton.HasSelectedChild = false;
								prevArrow.HasSelectedChild = true;
							}
						}
					}
				}
			}
		}

		private void arrowButton_OnPopup(object sender, MouseButtonEventArgs e)
		{
			var arrowButton = sender as CALBETOArrowButton;
			if (OnPopup != null && arrowButton != null)
			{
				var args = new WorkflowEventArgs();
				args.SelectedButton = arrowButton;
				args.SelectedIndex = Items.IndexOf(arrowButton);
				OnPopup(this, args);
			}
		}

		#endregion

		#region Properties
		public ObservableCollection<CALBETOArrowButton> ButtonItems
		{
			get
			{
				return (ObservableCollection<CALBETOArrowButton>)GetValue(ButtonItemsProperty);
			}
			set
			{
				SetValue(ButtonItemsProperty, value);
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public new ItemCollection Items
		{
			get { return base.Items; }
		}

		public bool IsButtonSelected
		{
			get
			{
				return (bool)GetValue(IsButtonSelectedProperty);
			}
			set
			{
				SetValue(IsButtonSelectedProperty, value);
			}
		}

		public bool ShowArrowHeader
		{
			get
			{
				return (bool)GetValue(ShowArrowHeaderProperty);
			}
			set
			{
				SetValue(ShowArrowHeaderProperty, value);
			}
		}

		public CALBETOArrowButton SelectedItem
		{
			get { return _selectedItem; }
			set {
				_selectedItem = value;
				if (_selectedItem != null)
				{
					_selectedItem.IsSelected = true;
					arrowButton_Checked(_selectedItem, new RoutedEventArgs()); 
				}
			}
		}

		#endregion
		private void arrowButton_Checked(object sender, RoutedEventArgs e)
		{
			var arrowButton = sender as CALBETOArrowButton;
			SelectButton(arrowButton);
		}

		public void SelectButton(CALBETOArrowButton arrowButton)
		{
			// jump button
			if (arrowButton is CALBETOArrowJumpButton)
			{
				if (OnJumpButtonClicked != null)
				{
					var args = new WorkflowEventArgs();
					args.SelectedButton = arrowButton;
					args.SelectedIndex = Items.IndexOf(arrowButton);
					OnJumpButtonClicked(this, args);
				}
			}
			else
			{
				arrowButton.IsChecked = true;
				bool alreadySelected = false;

				if (arrowButton != null)
				{
					if (_previousSelectedArrowButton != null)
					{
						if (_previousSelectedArrowButton != arrowButton)
						{
							_previousSelectedArrowButton.IsChecked =
								!_previousSelectedArrowButton.IsChecked;

							if (_previousSelectedIndex != 0)
							{
								int i;
								var previousParent = Items[_previousSelectedIndex - (i = 1)] as CALBETOArrowButton;
								while(previousParent != null && previousParent.Visibility != Visibility.Visible && i < _previousSelectedIndex)
								{
									i++;
									previousParent = Items[_previousSelectedIndex - i] as CALBETOArrowButton;
								}
								if (previousParent != null && previousParent.Visibility == Visibility.Visible)
								{
									previousParent.HasSelectedChild = false;
								}
							}
						}
						else
						{
							arrowButton.IsSelected = true;
							alreadySelected = true;
						}
					}
					if (!alreadySelected)
					{
						_previousSelectedArrowButton = arrowButton;
						IsButtonSelected = arrowButton.IsChecked.Value;
						if (IsButtonSelected)
						{
							_selectedItem = arrowButton;
						}
						_previousSelectedIndex = Items.IndexOf(arrowButton);
						if (_previousSelectedIndex != 0)
						{
							int i;
							var parent = Items[_previousSelectedIndex - (i = 1)] as CALBETOArrowButton;
							while(parent != null && parent.Visibility != Visibility.Visible && i < _previousSelectedIndex)
							{
								i++;
								parent = Items[_previousSelectedIndex - i] as CALBETOArrowButton;
							}
							if (parent != null && parent.Visibility == Visibility.Visible)
							{
								parent.HasSelectedChild = true;
							}
						}
						if (OnSelectionChanged != null)
						{
							var args = new WorkflowEventArgs();
							args.SelectedButton = arrowButton;
							args.SelectedIndex = _previousSelectedIndex;
							OnSelectionChanged(this, args);
						}
					}
				}
			}
		}
		public void SelectButtonAt(int nIndex)
		{
			CALBETOArrowButton arrowButton = ButtonItems[nIndex];
			arrowButton.IsChecked = true;
			SelectButton(arrowButton);
		}
		public class WorkflowEventArgs
		{
			public CALBETOArrowButton SelectedButton { get; set; }
			public int SelectedIndex { get; set; }
		}
		#region Event Definition
		public delegate void SelectedItemChangedHandler(object sender, WorkflowEventArgs e);
		public event SelectedItemChangedHandler OnSelectionChanged;
		public event SelectedItemChangedHandler OnJumpButtonClicked;
		public event SelectedItemChangedHandler OnPopup;

		#endregion

	}
}
