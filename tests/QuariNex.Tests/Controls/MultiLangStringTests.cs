/*
 * Tests a multilingual text built from a default culture name and a list of LangString entries.
 * German() gives a text with German as the default culture and both a German and an English entry.
 * DefaultString is expected to follow the default culture, and LangStringsBinding to hold only the
 * entries of the other cultures, recomputed after LangStrings or DefaultCultureName change.
 */
using System.Linq;
using QuariNex.Controls;
using Xunit;

namespace QuariNex.Tests.Controls
{
    // MultiLangEdit edits the text of the default culture and lists the other cultures' texts.
    public class MultiLangStringTests
    {
        private static MultiLangString German()
        {
            // The constructor argument sets the default culture; the texts are added afterwards
            // through LangStrings.
            var text = new MultiLangString("de-DE");
            text.LangStrings.Add(new LangString("Haus", "de-DE"));
            text.LangStrings.Add(new LangString("House", "en-US"));
            return text;
        }

        [Fact]
        public void DefaultCultureTextIsEditedOthersAreListed()
        {
            var text = German();
            Assert.Equal("Haus", text.DefaultString.Text);
            Assert.Equal(new[] { "en-US" }, text.LangStringsBinding.Select(s => s.CultureName));
        }

        [Fact]
        public void RemovingTheDefaultTextLeavesAnEmptyOneOfThatCulture()
        {
            var text = German();
            // Removes the German entry; DefaultString is still expected to exist, as an empty text
            // of that culture.
            text.LangStrings.Remove(text.LangStrings.First(s => s.CultureName == "de-DE"));
            Assert.Equal("", text.DefaultString.Text);
            Assert.Equal("de-DE", text.DefaultString.CultureName);
            Assert.Equal(new[] { "en-US" }, text.LangStringsBinding.Select(s => s.CultureName));
        }

        [Fact]
        public void ChangingTheDefaultCultureSwapsTheLists()
        {
            var text = German();
            // Switching to en-US makes the English text the default and moves de-DE into the
            // listed ones.
            text.DefaultCultureName = "en-US";
            Assert.Equal("House", text.DefaultString.Text);
            Assert.Equal(new[] { "de-DE" }, text.LangStringsBinding.Select(s => s.CultureName));
        }
    }
}
