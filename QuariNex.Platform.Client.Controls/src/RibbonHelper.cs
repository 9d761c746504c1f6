/*
 * Static helpers that locate a frame's ribbon items, groups and tabs, and then read, set, bind,
 * fill, show or hide them. Most item helpers first resolve a BarManager through GetBarManager and
 * then look an item up by its Name. Some of these lookups ignore case by upper-casing both sides,
 * and others match exactly. Tabs and groups are found by walking the RibbonControl's
 * ActualCategories and their pages. Most helpers simply return, or return null, when a lookup step
 * finds nothing.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using QuariNex.Platform.Client.Core;
using DevExpress.Xpf.Ribbon;
using DevExpress.Xpf.Office.UI;
using DevExpress.Xpf.Editors.Settings;

namespace QuariNex.Platform.Client.Controls
{
	public static class RibbonHelper
	{
		/// <summary>
		/// Returns null for a null frame or for a frame that is not a DependencyObject. If the
		/// frame's runtime type has a public property named RibbonManager, that property decides
		/// the result: a value that is not a BarManager yields null, and the ribbon is not tried.
		/// Only when no such property exists does the method fall back to the RibbonControl's
		/// Manager.
		/// </summary>
		internal static BarManager GetBarManager(IFrame frame)
		{
			if (frame == null)
				return null;

			DependencyObject dependencyObject = frame as DependencyObject;
			if (dependencyObject == null)
				return null;

			PropertyInfo property = dependencyObject.GetType().GetProperty("RibbonManager");
			if (property != null)
				return property.GetValue(dependencyObject, null) as BarManager;

			RibbonControl ribbon = frame.Ribbon as RibbonControl;
			if (ribbon == null)
				return null;

			return ribbon.Manager;
		}

		/// <summary>
		/// Applies the value according to the type of the item that was found. An edit item gets
		/// EditValue, a check item gets IsChecked, and a split color item gets EditValue. A value
		/// that is not a bool sets IsChecked to null. An unknown key or an unsupported item type
		/// leaves everything unchanged.
		/// </summary>
		public static void SetRibbonControlValue(IFrame iframe, string controlKey, object value)
		{
			BarManager barManager = RibbonHelper.GetBarManager(iframe);
			if (barManager == null)
				return;

			BarItem barItem = barManager.Items.FirstOrDefault(item => item.Name.ToUpper() == controlKey.ToUpper());
			BarEditItem barEditItem = barItem as BarEditItem;
			if (barEditItem != null)
				barEditItem.EditValue = value;

			BarCheckItem barCheckItem = barItem as BarCheckItem;
			if (barCheckItem != null)
				barCheckItem.IsChecked = value as bool?;

			var barSplitColorItem = barItem as BarSplitButtonColorEditItem;
			if (barSplitColorItem != null)
				barSplitColorItem.EditValue = value;

		}

		/// <summary>
		/// Checks the item in the same order that SetRibbonControlValue uses: edit item, then check
		/// item, then split color item. IsChecked comes back boxed as a nullable bool. A null
		/// result can mean that no manager or item was found, or that the stored value is itself
		/// null.
		/// </summary>
		public static object GetRibbonControlValue(IFrame iframe, string controlKey)
		{
			BarManager barManager = RibbonHelper.GetBarManager(iframe);
			if (barManager == null)
				return null;

			BarItem barItem = barManager.Items.FirstOrDefault(item => item.Name.ToUpper() == controlKey.ToUpper());
			BarEditItem barEditItem = barItem as BarEditItem;
			if (barEditItem != null)
				return barEditItem.EditValue;

			BarCheckItem barCheckItem = barItem as BarCheckItem;
			if (barCheckItem != null)
				return barCheckItem.IsChecked;

			var barSplitColorItem = barItem as BarSplitButtonColorEditItem;
			if (barSplitColorItem != null)
				return barSplitColorItem.EditValue;

			return null;
		}

		/// <summary>
		/// Each combo setting is replaced only when its argument is non-empty or non-null, so
		/// passing null keeps the current display member, value member or items source. Items whose
		/// editor is not a ComboBoxEditSettings are left untouched.
		/// </summary>
		public static void SetupRibbonComboValue(IFrame iframe, string controlKey, IEnumerable comboboxCollection, string displayMember, string valueMember)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return;
			BarEditItem barEditItem = barManager.Items.FirstOrDefault(baritem => baritem.Name.ToUpper() == controlKey.ToUpper()) as BarEditItem;
			if (barEditItem != null)
			{
				ComboBoxEditSettings comboBoxEditSettings = barEditItem.EditSettings as ComboBoxEditSettings;
				if (comboBoxEditSettings != null)
				{
					if (!string.IsNullOrEmpty(displayMember))
						comboBoxEditSettings.DisplayMember = displayMember;
					if (!string.IsNullOrEmpty(valueMember))
						comboBoxEditSettings.ValueMember = valueMember;
					if (comboboxCollection != null)
						comboBoxEditSettings.ItemsSource = comboboxCollection;
				}
			}
		}

		/// <summary>
		/// Adds one menu item per dictionary entry to the popup of a split-button item. Each new
		/// item keeps the entry's key as its DataContext and shows the entry's value as its
		/// content. When isChecked is true, check items are created instead of plain ones, and the
		/// item whose text equals selectedItem starts out checked.
		/// </summary>
		public static void SetupRibbonPopup(IFrame iframe, string controlKey, IDictionary<object, string> popupCollection, string empty, bool isChecked, string selectedItem)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return;
			BarSplitButtonItem barItem = barManager.Items.FirstOrDefault(baritem => baritem.Name.ToUpper() == controlKey.ToUpper()) as BarSplitButtonItem;
			if (barItem == null)
				return;
			RibbonPopup popup = barItem.PopupControl as RibbonPopup;
			if (popup == null)
				return;

			// The insertion position defaults to 0. If a link's content text equals the empty
			// argument, new items are inserted just after the first such link. For example, with
			// links [Header, Recent, X] and empty "Recent", the match is at i = 1, so the position
			// becomes 2.
			int position = 0;
			if(!string.IsNullOrEmpty(empty))
				for (int i = 0; i < popup.ItemLinks.Count; i++)
				{
					// Links that have no content are skipped, and the remaining content is
					// compared through ToString.
					if (((BarItemLink)popup.ItemLinks[i]).ActualContent != null && ((BarItemLink)popup.ItemLinks[i]).ActualContent.ToString() == empty)
					{
						position = i + 1; break;
					}
				}

			// New item names follow the pattern key_label_n. The label is the empty argument, or
			// "SUB" when it is empty, and n counts from 1. For example, key "Font" with empty
			// "Recent" gives the third entry the name "Font_Recent_3". The counter restarts at 1
			// on every call.
			int index = 1;
			foreach (KeyValuePair<object, string> menu in popupCollection)
			{
				BarItem aItem;
				if (isChecked)
				{
					aItem = new RibbonCheckMenuItem();
					aItem.DataContext = menu.Key;
					aItem.Content = menu.Value;
					aItem.Name = string.Format("{0}_{1}_{2}", controlKey, string.IsNullOrEmpty(empty) ? "SUB" : empty, index++);

					if (!string.IsNullOrEmpty(selectedItem) && selectedItem == menu.Value)
						((RibbonCheckMenuItem)aItem).IsChecked = true;
				}
				else
				{
					aItem = new RibbonMenuItem();
					aItem.DataContext = menu.Key;
					aItem.Content = menu.Value;
					aItem.Name = string.Format("{0}_{1}_{2}", controlKey, string.IsNullOrEmpty(empty) ? "SUB" : empty, index++);
				}
				popup.AddPopupItem(aItem, position);
			}
		}

		// Параметр clearLabels=true удаляет из Popup также заголовки меню
		public static void ClearRibbonPopup(IFrame iframe, string controlKey, bool clearLabels)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return;

			BarSplitButtonItem barItem = barManager.Items.FirstOrDefault(baritem => baritem.Name.ToUpper() == controlKey.ToUpper()) as BarSplitButtonItem;
			if (barItem == null)
				return;

			var popup = barItem.PopupControl as RibbonPopup;
			if (popup == null)
				return;

			// Walks backwards from the last link so that RemoveAt never shifts an index still
			// waiting to be visited; walking forwards would skip the link that follows each
			// removal.
			int cnt = popup.ItemLinks.Count;
			for (int index = cnt - 1; index >=0 ; index--)
			{
				if (clearLabels || !(popup.ItemLinks[index] is BarItemLinkMenuHeader))
				{
					popup.ItemLinks.RemoveAt(index);
				}
			}
		}

		/// <summary>
		/// Behaves like the other SetupRibbonPopup overload but also attaches the handler. Check
		/// items all get GroupIndex 1 and report through CheckedChanged, while plain items report
		/// through ItemClick.
		/// </summary>
		public static void SetupRibbonPopup(IFrame iframe, string controlKey, IDictionary<object, string> popupCollection, string empty, bool isChecked, string selectedItem, ItemClickEventHandler ItemClickEvent)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return;
			BarSplitButtonItem barItem = barManager.Items.FirstOrDefault(baritem => baritem.Name.ToUpper() == controlKey.ToUpper()) as BarSplitButtonItem;
			if (barItem == null)
				return;
			RibbonPopup popup = barItem.PopupControl as RibbonPopup;
			if (popup == null)
				return;

			int position = 0;
			if (!string.IsNullOrEmpty(empty))
				for (int i = 0; i < popup.ItemLinks.Count; i++)
				{
					if (((BarItemLink)popup.ItemLinks[i]).ActualContent != null && ((BarItemLink)popup.ItemLinks[i]).ActualContent.ToString() == empty)
					{
						position = i + 1; break;
					}
				}

			int index = 1;
			foreach (KeyValuePair<object, string> menu in popupCollection)
			{
				BarItem aItem;
				if (isChecked)
				{
					aItem = new RibbonCheckMenuItem();
					aItem.DataContext = menu.Key;
					aItem.Content = menu.Value;
					aItem.Name = string.Format("{0}_{1}_{2}", controlKey, string.IsNullOrEmpty(empty) ? "SUB" : empty, index++);

					((RibbonCheckMenuItem)aItem).GroupIndex = 1;

					// The initial check state is set before the handler is attached, so
					// preselecting selectedItem does not raise the handler.
					if (!string.IsNullOrEmpty(selectedItem) && selectedItem == menu.Value)
						((RibbonCheckMenuItem)aItem).IsChecked = true;
					((RibbonCheckMenuItem)aItem).CheckedChanged += ItemClickEvent;
				}
				else
				{
					aItem = new RibbonMenuItem();
					aItem.DataContext = menu.Key;
					aItem.Content = menu.Value;
					aItem.Name = string.Format("{0}_{1}_{2}", controlKey, string.IsNullOrEmpty(empty) ? "SUB" : empty, index++);
					aItem.ItemClick += ItemClickEvent;
				}
				popup.AddPopupItem(aItem, position);
			}
		}

		/// <summary>
		/// Binds the check item's IsChecked to propertyName on source, with an optional converter
		/// and converter parameter. The name lookup ignores case. Returns the binding, or null when
		/// no manager or no check item matches the key.
		/// </summary>
		public static Binding SetRibbonCheckItemBinding(IFrame iframe, string controlKey, object source, string propertyName, IValueConverter converter, object converterParam)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return null;
			BarCheckItem barItem = barManager.Items.FirstOrDefault(baritem => baritem.Name.ToUpper() == controlKey.ToUpper()) as BarCheckItem;
			if (barItem != null)
			{
				Binding binding = new Binding(propertyName);
				if (converter != null)
					binding.Converter = converter;
				if (converterParam != null)
					binding.ConverterParameter = converterParam;
				binding.Source = source;
				barItem.SetBinding(BarCheckItem.IsCheckedProperty, binding);
				return binding;
			}
			return null;
		}

		/// <summary>
		/// Finds the group by its XML key and toggles its caption button, which serves as the
		/// dialog launcher. An unknown key changes nothing.
		/// </summary>
		public static void SetRibbonGroupDialogLauncher(IFrame iframe, string groupKey, bool isDialogLauncherShown)
		{
			var group = GetRibbonGroupByKey(iframe.Ribbon, groupKey);
			if (group != null)
				group.ShowCaptionButton = isDialogLauncherShown;
		}

		/// <summary>
		/// Changes a tab's visibility and keeps its parent context in step with it. Showing a tab
		/// also shows the context, while hiding a tab hides the context only when none of its pages
		/// are still visible. The ribbon is re-measured at the end whether or not the tab was
		/// found.
		/// </summary>
		public static void SetRibbonTabVisibility(IFrame iframe, string tabKey, bool isVisible)
		{
			if (iframe == null)
				return;
			RibbonControl ribbonControl = (RibbonControl)iframe.Ribbon;
			RibbonTab tab = GetRibbonTabByKey(ribbonControl, tabKey);
			if (tab != null)
			{
				RibbonEditingContext parentPageCategory = tab.Parent as RibbonEditingContext;
				// The selected page is captured before the visibility change so that the earlier
				// selection can be put back afterwards.
				RibbonPage selectedPage = ribbonControl.SelectedPage;
				tab.IsVisible = isVisible;
				if (parentPageCategory != null)
				{
					if (isVisible)
					{
						parentPageCategory.IsVisible = true;
						if (isVisible)
						{
							// Deselects the newly shown tab and restores the earlier page, so that
							// showing a tab does not move the current selection.
							tab.IsSelected = false;
                            if (selectedPage != null)
            					ribbonControl.SelectedPage = selectedPage;
						}
					}
					else
					{
                        // This search runs after tab.IsVisible was set to false above, so the tab
                        // being hidden no longer counts as a visible sibling.
                        var anotherTab = parentPageCategory.Pages.FirstOrDefault(aTab => aTab.IsVisible);
                        if (anotherTab != null)
                        {
                            parentPageCategory.IsVisible = true;
                        }
                        else
                        {
                            parentPageCategory.IsVisible = false;
                        }
					}
				}
			}
            ribbonControl.ForceUpdateMeasure();
		}

		public static void SetRibbonGroupVisibility(IFrame iframe, string groupKey, bool isVisible)
		{
			if (iframe == null)
				return;
			RibbonGroup group = GetRibbonGroupByKey(iframe.Ribbon, groupKey);
			if (group != null)
				group.IsVisible = isVisible;
		}

		/// <summary>
		/// Unlike the value helpers, this matches the item name exactly, including case.
		/// </summary>
		public static void SetRibbonControlVisibility(IFrame iframe, string elementKey, bool isVisible)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return;
			var barItem = barManager.Items.FirstOrDefault(baritem => baritem.Name == elementKey);
			if (barItem != null)
				barItem.IsVisible = isVisible;
		}

		public static void SetRibbonSplitButtonVisibility(IFrame iframe, string elementKey, bool isVisible)
		{
			BarManager barManager = GetBarManager(iframe);
			if (barManager == null)
				return;
			// Targets the companion item named elementKey plus "_Split"; for example, "Paste"
			// becomes "Paste_Split". The lookup is case-sensitive.
			var key = elementKey + "_Split";
			var barItem = barManager.Items.FirstOrDefault(baritem => baritem.Name == key);
			if (barItem != null)
				barItem.IsVisible = isVisible;
		}

		/// <summary>
		/// A tab inside a RibbonEditingContext has both its context and itself made visible before
		/// it is selected. A tab found elsewhere is selected without its visibility being touched.
		/// </summary>
		public static void SetSelectedRibbonTab(IFrame iframe, string tabKey)
		{
			if (iframe == null)
				return;
			RibbonTab tab = GetRibbonTabByKey(iframe.Ribbon, tabKey);
			if (tab != null)
			{
				RibbonEditingContext parentPageCategory = tab.Parent as RibbonEditingContext;
				if (parentPageCategory != null)
				{
					parentPageCategory.IsVisible = true;
					tab.IsVisible = true;
				}
				(iframe.Ribbon as RibbonControl).SelectedPage = tab;
			}
		}

		/// <summary>
		/// Moves the selection back to the ribbon's LastSelectedTab only when the given tab is the
		/// one currently selected; otherwise the selection is left alone.
		/// </summary>
		public static void UnselectRibbonTab(IFrame frame, string tabKey)
		{
			if (frame != null)
			{
				RibbonControl ribbon = frame.Ribbon as RibbonControl;
				if (ribbon != null)
				{
					RibbonTab tab = RibbonHelper.GetRibbonTabByKey(ribbon, tabKey);
					if (tab != null && tab.IsSelected)
						(ribbon).SelectedTab = ribbon.LastSelectedTab;
				}
			}
		}

		/// <summary>
		/// Scans ActualCategories in order and returns the first RibbonTab whose Key equals key,
		/// using ordinal and case-sensitive comparison. Pages of other types are skipped, and a
		/// ribbon that is not a RibbonControl gives null.
		/// </summary>
		public static RibbonTab GetRibbonTabByKey(IRibbon ribbonControl, string key)
		{
			var ribbon = ribbonControl as RibbonControl;
			if (ribbon != null)
				foreach (RibbonPageCategoryBase category in ribbon.ActualCategories)
				{
					RibbonTab tab = category.Pages.OfType<RibbonTab>().FirstOrDefault(aTab => aTab.Key == key);
					if (tab != null)
						return tab;
				}

			return null;
		}

		/// <summary>
		/// Matches groups by XMLItem.XKey rather than by name. It searches categories, then tab
		/// pages, then groups, and returns the first hit.
		/// </summary>
		public static RibbonGroup GetRibbonGroupByKey(IRibbon iribbon, string key)
		{
			var ribbon = iribbon as RibbonControl;
			if (ribbon != null)
				foreach (RibbonPageCategoryBase category in ribbon.ActualCategories)
					foreach (RibbonTab page in category.Pages.OfType<RibbonTab>())
						foreach (RibbonGroup group in page.Groups)
							if (group.XMLItem.XKey == key)
								return group;

			return null;
		}

		public static BarItem GetRibbonElementByKey(IFrame frame, string commandId)
		{
			var barManager = GetBarManager(frame);
			if (barManager == null)
				return null;
			// An exact, case-sensitive name lookup that returns the first matching item, or null
			// when none matches.
			return barManager.Items.FirstOrDefault(t => t.Name == commandId);
		}

		/// <summary>
		/// Collects every bar item link in the ribbon's logical tree whose BarItemName equals
		/// commandId. A null ribbon gives an empty list.
		/// </summary>
		public static List<FrameworkContentElement> GetRibbonFrameworkElementsByKey(RibbonControl ribbon, string commandId)
		{
			var list = new List<FrameworkContentElement>();
			if (ribbon != null)
				FindElements(ribbon, list, commandId);
			return list;
		}

		/// <summary>
		/// A recursive, depth-first walk of the logical tree in which each child is tested before
		/// its own children, so a parent appears in the list before its descendants. Children that
		/// are not DependencyObjects pass null, which ends the recursion at that point.
		/// </summary>
		private static void FindElements(DependencyObject element, List<FrameworkContentElement> list, string commandId)
		{
            if (element != null)
                foreach (var obj in LogicalTreeHelper.GetChildren(element))
                {
                    AddElementToList(list, obj as FrameworkContentElement, commandId);
                    FindElements(obj as DependencyObject, list, commandId);
                }
		}

		/// <summary>
		/// Adds only BarItemLink elements whose BarItemName matches exactly; nulls and other
		/// content elements are ignored.
		/// </summary>
		private static void AddElementToList(List<FrameworkContentElement> list, FrameworkContentElement element, string id)
		{
			if (element != null)
			{
				var linkBase = element as BarItemLink;
				if (linkBase != null)
					if (linkBase.BarItemName == id)
						list.Add(element);
			}
		}
	}
}
