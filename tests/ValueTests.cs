/*
 * Checks how values move between the culture's display form and the invariant standard form.
 * Values are loaded with SetStandardTextToFormat, saved with FormatTextToStandard and read with
 * GetValidTextValue and the two decimal converters. The constructor sets German culture, so shown
 * decimals use a comma while standard text uses a period.
 */
namespace CustomTextBox.Tests{
    using System;
    using Xunit;

    public class ValueTests
    {
        public ValueTests()
        {
            TestBox.SetCulture("de-DE");
        }

        private static TestBox NewDecimalBox()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Decimal);
            box.DecimalPlaces = 2;
            box.Minimum = 5;
            box.Maximum = 10000;
            return box;
        }

        [Fact]
        public void LoadedValueIsShownInCultureAndSavedInvariant()
        {
            TestBox box = NewDecimalBox();
            box.ValuefromLoad = true;
            // While ValuefromLoad is true, loading marks nothing modified; 1234.5 is shown with a
            // comma and two places.
            box.SetStandardTextToFormat("1234.5");
            box.ValuefromLoad = false;
            Assert.Equal("1234,50", box.Text);
            Assert.False(box.TextModified);
            string saved = null;
            box.FormatTextToStandard(ref saved);
            // Saving writes two places with a period and doesn't mark the text modified either.
            Assert.Equal("1234.50", saved);
            Assert.False(box.TextModified);
            object textValue = null;
            Assert.True(box.GetValidTextValue(ref textValue));
            Assert.Equal(1234.5m, textValue);
        }

        [Fact]
        public void UnreadableValueLoadsAsItIsAndSavesAsMinimum()
        {
            TestBox box = NewDecimalBox();
            box.ValuefromLoad = true;
            // Text that can't be read as a number is shown unchanged but saved as the Minimum, 5,
            // with two places.
            box.SetStandardTextToFormat("1,2x");
            Assert.Equal("1,2x", box.Text);
            string saved = null;
            box.FormatTextToStandard(ref saved);
            Assert.Equal("5.00", saved);
        }

        [Fact]
        public void TypedTextIsModifiedAndNonNumericTypesSaveTheirText()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Alphanumeric);
            box.Type("1,5");
            Assert.True(box.TextModified);
            string saved = null;
            box.FormatTextToStandard(ref saved);
            Assert.Equal("1,5", saved);
        }

        [Fact]
        public void ConvertersReadStandardAndFormatText()
        {
            TestBox box = NewDecimalBox();
            // Parentheses mean negative in standard text, and a trailing minus after a space means
            // negative in shown text. "1.000,5" is not read as 1000.5; the result is 5, equal to
            // the box's Minimum.
            Assert.Equal(-12.5m, box.ConvertFromStandardTextToDec("(12.5)"));
            Assert.Equal(-12.5m, box.ConvertFromFormatTextToDec("12,5 -"));
            Assert.Equal(5m, box.ConvertFromFormatTextToDec("1.000,5"));
        }
    }
}
