// Tests of the logic under QuariNex.Controls.Wpf that runs without WPF: the date/time mask
// analyzers behind the date and time pickers, the property grid's filter, the sorted list of the
// list controls and the link models of the spreadsheet link box.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using QuariNex.Controls.Wpf;
using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.DataBinding;
using QuariNex.Controls.Wpf.EventArguments;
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
            var types = analyzer.StringDescriptors.Select(d => d.StringType).ToArray();
            Assert.Equal(new[] { EDateTimeStringType.Hour12, EDateTimeStringType.Separator, EDateTimeStringType.Minute,
                EDateTimeStringType.Separator, EDateTimeStringType.Second, EDateTimeStringType.Separator, EDateTimeStringType.AM }, types);
            Assert.Equal(9, analyzer.StringDescriptors[6].StartPosition);
        }

        [Fact]
        public void DateFormat_SplitsAtSeparators_AndAmPmDesignatorIsUnknown()
        {
            var analyzer = new DateTimeFormatAnalyzer("dd.MM.yyyy hh:mm tt");
            Assert.Equal(new[] { "dd", ".", "MM", ".", "yyyy", " ", "hh", ":", "mm", " ", "tt" }, analyzer.Split());
            Assert.Equal(EDateTimeStringType.Year, analyzer.StringDescriptors[4].StringType);
            Assert.Equal(EDateTimeStringType.Unknown, analyzer.StringDescriptors[10].StringType);
        }

        [Fact]
        public void FormatWithoutSeparator_IsRejected()
        {
            Assert.ThrowsAny<System.Exception>(() => new DateTimeFormatAnalyzer("ddMMyyyy"));
        }

        [Fact]
        public void MaskedText_CompletesPartsAndSwitchesAmPm()
        {
            var analyzer = new MaskedDateTimeAnalyzer("dd.MM.yyyy", '_');
            Assert.False(analyzer.IsAllCompleted("1_.0_.2024"));
            string completed = analyzer.AutoCompleteAll("1_.0_.2024");
            Assert.True(analyzer.IsAllCompleted(completed));

            var time = new MaskedDateTimeAnalyzer("hh:mm AM", '_');
            Assert.Equal("PM", time.GetDateTimeAMPMExpression("07:30 PM"));
            Assert.Equal("07:30 PM", time.SwitchAMPMPartValue("07:30 AM"));
            Assert.Equal("", time.GetDateTimeAMPMExpression("07:30"));
        }

        [Fact]
        public void UpKey_IncreasesThePartUnderTheCaret()
        {
            var analyzer = new MaskedDateTimeAnalyzer("dd.MM.yyyy", '_');
            Assert.Equal("16.05.2024", analyzer.IncreaseDateTimePartValue("15.05.2024", 0));
            Assert.Equal("15.04.2024", analyzer.DecreaseDateTimePartValue("15.05.2024", 3));
        }
    }

    public class PropertyFilterTests
    {
        private class Target : IPropertyFilterTarget
        {
            public string Name;
            public event System.EventHandler<PropertyFilterAppliedEventArgs> FilterApplied;
            public void ApplyFilter(PropertyFilter filter) { }
            public bool MatchesPredicate(PropertyFilterPredicate predicate) { return predicate.Match(Name); }
            public bool MatchesFilter { get { return true; } }
        }

        [Fact]
        public void FilterText_MatchesAnyWordOfItsText()
        {
            var filter = new PropertyFilter("back color");
            Assert.True(filter.Match(new Target { Name = "BackgroundColor" }));
            Assert.True(filter.Match(new Target { Name = "ForeColor" }));
            Assert.False(filter.Match(new Target { Name = "Width" }));
        }

        [Fact]
        public void EmptyFilter_IsEmpty()
        {
            Assert.True(new PropertyFilter(string.Empty).IsEmpty);
            Assert.False(new PropertyFilter("x").IsEmpty);
        }
    }

    public class ListLogicTests
    {
        private class Row { public string Name { get; set; } }

        [Fact]
        public void ObservableList_KeepsSortedOrderThroughBinarySearchInsert()
        {
            var list = new ObservableList<int> { 1, 5, 9 };
            int index = list.BinarySearch(6);
            list.Insert(index < 0 ? ~index : index, 6);
            Assert.Equal(new[] { 1, 5, 6, 9 }, list.ToArray());
            list.Sort((a, b) => b.CompareTo(a));
            Assert.Equal(new[] { 9, 6, 5, 1 }, list.ToArray());
        }

        [Fact]
        public void ListItemComparer_SortsByDisplayMemberNumbersAware()
        {
            var rows = new List<object> { new Row { Name = "Item 10" }, new Row { Name = " Item 2" }, new Row { Name = "Item 1" } };
            rows.Sort(new ListItemComparer("Name"));
            Assert.Equal(new[] { "Item 1", " Item 2", "Item 10" }, rows.Select(r => ((Row)r).Name).ToArray());
            rows.Sort(new ListItemComparer("Name", ERIBSortDirection.Descending));
            Assert.Equal("Item 10", ((Row)rows[0]).Name);
        }
    }

    public class LinkModelTests
    {
        [Fact]
        public void ExcelLink_RoundTripsThroughXml()
        {
            var model = new ExcelLinkModel { FullFilePath = "/data/Book1.XLSX", Sheet = "Sheet1", Cell = "B2", LinkValue = "12.50", State = ELinkState.eConnected };
            var serializer = new XmlSerializer(typeof(ExcelLinkModel));
            var writer = new StringWriter();
            serializer.Serialize(writer, model);

            var copy = (ExcelLinkModel)serializer.Deserialize(new StringReader(writer.ToString()));
            Assert.Equal("Book1.XLSX", copy.FileName);
            Assert.Equal("/data", copy.FilePath);
            Assert.Equal(".xlsx", copy.FileType);
            Assert.Equal("Sheet1", copy.Sheet);
            Assert.Equal("B2", copy.Cell);
            Assert.Equal("12.50", copy.LinkValue);
            Assert.Equal(ELinkState.eConnected, copy.State);
        }

        [Fact]
        public void Reset_ClearsTheLink_AndDirtyCheckCanBeSuspended()
        {
            var model = new ExcelLinkModel { FullFilePath = "/data/Book1.xlsx", Sheet = "S", Cell = "A1" };
            Assert.True(model.IsDirty);
            model.EnableDirtyCheck(false);
            model.IsDirty = false;
            Assert.True(model.IsDirty);
            model.EnableDirtyCheck(true);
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
            model.FullFilePath = "";
            Assert.Equal("b.csv", model.FileName);
        }
    }
}

namespace QuariNex.Tests.Controls.Wpf
{
    public class SpreadsheetLicenceTests
    {
        [Fact]
        public void Workbook_StopsAtTheLicenceCheck()
        {
            // The spreadsheet component's licence is never accepted, so every workbook and grid refuses to start.
            var error = Assert.ThrowsAny<System.Exception>(() => new QuariNex.iTWO.Office.Client.Common.CALBETOCellWorkbook());
            Assert.Equal("LicenseNotFoundException", error.GetType().Name);
            Assert.False(CALBETOAsposeCellsLicenseManager.IsLicensed);
        }
    }
}
