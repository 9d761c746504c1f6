// Tests of the logic under QuariNex.Controls.Wpf that runs without WPF: the date/time mask
// analyzers behind the date and time pickers, the property grid's items (filter, refused values),
// the sorted list of the list controls, the observable list of the property grid and the link
// models of the spreadsheet link box.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using QuariNex.Controls.Localization.Properties;
using QuariNex.Controls.Wpf;
using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.DataBinding;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;
using Xunit;

namespace QuariNex.Tests.Controls.Wpf
{
    public class DateTimeMaskTests
    {
        [Fact]
        public void TimePickerTwelveHourWatermark_IsSplitIntoParts()
        {
            // The 12-hour time picker masks with "hh:mm:ss AM"; its parts drive caret moves and completion.
            var analyzer = new DateTimeFormatAnalyzer("hh:mm:ss AM");
            // Each descriptor is one part of the mask in order; its type decides how that part
            // behaves.
            var types = analyzer.StringDescriptors.Select(d => d.StringType).ToArray();
            // The space before AM is expected to be a Separator, just like the colons.
            Assert.Equal(new[] { EDateTimeStringType.Hour12, EDateTimeStringType.Separator, EDateTimeStringType.Minute,
                EDateTimeStringType.Separator, EDateTimeStringType.Second, EDateTimeStringType.Separator, EDateTimeStringType.AM }, types);
            // Index 6 is the AM part; it follows "hh:mm:ss " (nine characters at positions 0 to
            // 8), so it starts at 9.
            Assert.Equal(9, analyzer.StringDescriptors[6].StartPosition);
        }

        [Fact]
        public void DateFormat_SplitsAtSeparators_AndAmPmDesignatorIsUnknown()
        {
            var analyzer = new DateTimeFormatAnalyzer("dd.MM.yyyy hh:mm tt");
            // Split keeps every separator as its own element, so index 4 below is "yyyy" and index
            // 10 is "tt".
            Assert.Equal(new[] { "dd", ".", "MM", ".", "yyyy", " ", "hh", ":", "mm", " ", "tt" }, analyzer.Split());
            Assert.Equal(EDateTimeStringType.Year, analyzer.StringDescriptors[4].StringType);
            // "tt" is expected to be Unknown, whereas the literal "AM" in the previous test has
            // the AM type.
            Assert.Equal(EDateTimeStringType.Unknown, analyzer.StringDescriptors[10].StringType);
        }

        [Fact]
        public void FormatWithoutSeparator_IsRejected()
        {
            // The constructor is expected to throw for a format with no separator between its
            // parts.
            Assert.Throws<System.Exception>(() => new DateTimeFormatAnalyzer("ddMMyyyy"));
        }

        [Fact]
        public void MaskedText_CompletesPartsAndSwitchesAmPm()
        {
            var analyzer = new MaskedDateTimeAnalyzer("dd.MM.yyyy", '_');
            // "1_" and "0_" still hold the placeholder, so the text is not complete.
            Assert.False(analyzer.IsAllCompleted("1_.0_.2024"));
            // Only the result's completeness is checked, not the digits that AutoCompleteAll fills
            // in.
            string completed = analyzer.AutoCompleteAll("1_.0_.2024");
            Assert.True(analyzer.IsAllCompleted(completed));

            var time = new MaskedDateTimeAnalyzer("hh:mm AM", '_');
            Assert.Equal("PM", time.GetDateTimeAMPMExpression("07:30 PM"));
            Assert.Equal("07:30 PM", time.SwitchAMPMPartValue("07:30 AM"));
            // With no AM/PM part in the text the expression is empty, not null.
            Assert.Equal("", time.GetDateTimeAMPMExpression("07:30"));
        }

        [Fact]
        public void UpKey_IncreasesThePartUnderTheCaret()
        {
            var analyzer = new MaskedDateTimeAnalyzer("dd.MM.yyyy", '_');
            // Caret 0 is inside the day, so 15 becomes 16; caret 3 is inside the month after
            // "15.", so 05 becomes 04.
            Assert.Equal("16.05.2024", analyzer.IncreaseDateTimePartValue("15.05.2024", 0));
            Assert.Equal("15.04.2024", analyzer.DecreaseDateTimePartValue("15.05.2024", 3));
        }
    }

    public class PropertyItemTests
    {
        public class Settings
        {
            public string BackgroundColor { get; set; }
            public string ForeColor { get; set; }
            public int Width { get; set; }
        }

        /// <summary>
        /// Wraps one property of the object, found by name through TypeDescriptor, as a grid item.
        /// </summary>
        private static PropertyItem Item(Settings settings, string name)
        {
            return new PropertyItem(settings, TypeDescriptor.GetProperties(settings)[name], null, null);
        }

        [Fact]
        public void FilterText_MatchesAnyWordOfItsText()
        {
            var settings = new Settings();
            // The text holds the words "back" and "color"; a name holding any of them matches, so
            // BackgroundColor and ForeColor pass and Width holds neither.
            var filter = new PropertyFilter("back color");
            Assert.True(filter.Match(Item(settings, "BackgroundColor")));
            Assert.True(filter.Match(Item(settings, "ForeColor")));
            Assert.False(filter.Match(Item(settings, "Width")));
        }

        [Fact]
        public void WrongText_IsRefusedWithTheGridsMessage_AndTheValueKept()
        {
            var settings = new Settings { Width = 40 };
            var width = Item(settings, "Width");
            // "wide" cannot become an int, so the set is expected to throw ArgumentException
            // carrying the grid's localized message with the text filled in.
            var error = Assert.Throws<System.ArgumentException>(() => width.PropertyValue.StringValue = "wide");
            Assert.Equal(string.Format(Resources.ControlsWpf_CALBETOPropertyGrid_ERR_CannotCreateValueFromString, "wide"), error.Message);
            // The refused text leaves the property at its old value of 40.
            Assert.Equal(40, settings.Width);
            // Valid text is converted and written through to the object.
            width.PropertyValue.StringValue = "120";
            Assert.Equal(120, settings.Width);
        }
    }

    public class ListLogicTests
    {
        private class Row { public string Name { get; set; } }

        [Fact]
        public void ListItemComparer_SortsByDisplayMemberNumbersAware()
        {
            var rows = new List<object> { new Row { Name = "Item 10" }, new Row { Name = " Item 2" }, new Row { Name = "Item 1" } };
            rows.Sort(new ListItemComparer("Name"));
            // Numbers are compared by value, so "Item 10" comes after "Item 2", and the leading
            // space of " Item 2" does not move it first as a plain ordinal sort would.
            Assert.Equal(new[] { "Item 1", " Item 2", "Item 10" }, rows.Select(r => ((Row)r).Name).ToArray());
            rows.Sort(new ListItemComparer("Name", ERIBSortDirection.Descending));
            // Descending puts the largest number first.
            Assert.Equal("Item 10", ((Row)rows[0]).Name);
        }

        [Fact]
        public void ObservableListClear_AnnouncesEachItemRemovedSingly()
        {
            var list = new ObservableList<string> { "a", "b" };
            var removed = new List<string>();
            list.CollectionChanged += (s, e) =>
            {
                if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove)
                {
                    // Each Remove event must carry exactly one item, never the whole batch.
                    Assert.Equal(1, e.OldItems.Count);
                    removed.Add((string)e.OldItems[0]);
                }
            };
            list.Clear();
            // Items are expected to be removed from the end, so "b" is announced before "a".
            Assert.Equal(new[] { "b", "a" }, removed);
        }
    }

    public class LinkModelTests
    {
        [Fact]
        public void Reset_ClearsTheLink_AndDirtyCheckCanBeSuspended()
        {
            var model = new ExcelLinkModel { FullFilePath = "/data/Book1.xlsx", Sheet = "S", Cell = "A1" };
            // Setting the link's properties marks the model dirty.
            Assert.True(model.IsDirty);
            model.EnableDirtyCheck(false);
            // With the dirty check off, clearing IsDirty is expected not to take effect, so the
            // flag stays true.
            model.IsDirty = false;
            Assert.True(model.IsDirty);
            model.EnableDirtyCheck(true);
            // Reset is expected to return the model to its initial link values once the dirty
            // check is back on.
            model.Reset();
            Assert.Equal(string.Empty, model.FileName);
            Assert.Equal(".*", model.FileType);
            Assert.Equal("0.00", model.LinkValue);
            Assert.Equal(ELinkState.eInitial, model.State);
        }

        [Fact]
        public void EmptyPath_KeepsTheFileParts()
        {
            var model = new LinkDataModel { FullFilePath = "/a/b.csv" };
            // An empty path is expected to keep the FileName taken from the previous path.
            model.FullFilePath = "";
            Assert.Equal("b.csv", model.FileName);
        }
    }
}
