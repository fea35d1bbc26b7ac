/*
 * Checks character filtering in Alphanumeric boxes, and how Date, Time and DateTime text is taken
 * key by key and normalised on leave. Each test runs under the invariant, US English or German
 * culture it sets. Two-digit years are widened with the current century, so several expected
 * strings are built from DateTime.Now.
 */
namespace CustomTextBox.Tests{
    using System;
    using Xunit;

    public class TextEntryTests
    {
        public TextEntryTests()
        {
            TestBox.SetCulture("");
        }

        [Fact]
        public void AlphanumericBlocksRestrictedChars()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Alphanumeric);
            // RestrictedChars lists characters to refuse; both typing and setting Text drop them.
            box.RestrictedChars = "xyz";
            box.Type("axbyc");
            Assert.Equal("abc", box.Text);
            box.Text = "zaz";
            Assert.Equal("a", box.Text);
            // The restriction survives switching ValueType away and back.
            box.ValueType = CCustomTextBox.valueTypes.IntegerDec;
            box.Text = "1";
            box.ValueType = CCustomTextBox.valueTypes.Alphanumeric;
            box.Text = "xay";
            Assert.Equal("a", box.Text);
        }

        [Fact]
        public void AlphanumericAllowsOnlyValidCharsInUpperCase()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Alphanumeric);
            box.RestrictedChars = "ABC";
            // With IsValidChars, the list becomes the only characters allowed. Letters are
            // upper-cased first, so a and b match while d is refused.
            box.IsValidChars = true;
            box.ConvertToUpperCase = true;
            box.Type("abd");
            Assert.Equal("AB", box.Text);
        }

        [Fact]
        public void DateTakesDigitsAndSeparatorAndNormalisesOnLeave()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Date);
            // The dash is refused, and a Date box gets MaxLength 10.
            box.Type("02-/30/24");
            Assert.Equal("02/30/24", box.Text);
            Assert.Equal(10, box.MaxLength);
            box.LeaveBox();
            // February 2024 has 29 days, so day 30 becomes 29. Year 24 gains the current century,
            // for example 2024 / 100 = 20, giving 2024.
            Assert.Equal("02/29/" + (DateTime.Now.Year / 100) + "24", box.Text);
        }

        [Fact]
        public void DateFallsBackToToday()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Date);
            // Month 13 is capped at 12, and day 00 is replaced by today's day of the month. Text
            // that makes no date, as after typing "/1", falls back to today.
            box.Type("13/00/2024");
            box.LeaveBox();
            Assert.Equal(new DateTime(2024, 12, DateTime.Now.Day).ToShortDateString(), box.Text);
            box.Type("/1");
            box.LeaveBox();
            Assert.Equal(DateTime.Now.ToShortDateString(), box.Text);
        }

        [Fact]
        public void DateFollowsTheCulture()
        {
            TestBox.SetCulture("de-DE");
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Date);
            // The slash is refused in German culture. On leave, April's 31st becomes the 30th, and
            // day and month get two digits.
            box.Type("31/.4.2024");
            box.LeaveBox();
            Assert.Equal("30.04.2024", box.Text);
        }

        [Theory]
        [InlineData("12:30AM", "12:30 AM")]
        [InlineData("3:15PM", "3:15 PM")]
        [InlineData("13:75PM", "12:59 PM")]
        public void TimeOnTwelveHourClock(string keys, string shown)
        {
            TestBox.SetCulture("en-US");
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Time);
            // The trailing x is refused, so the text before leave equals the keys. Leave puts a
            // space before the designator and caps 13:75 at 12:59.
            box.Type(keys + "x");
            Assert.Equal(keys, box.Text);
            box.LeaveBox();
            Assert.Equal(shown, box.Text);
        }

        [Fact]
        public void TimeOnTwentyFourHourClockIsCapped()
        {
            // In the invariant culture hours run to 23 and minutes to 59.
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Time);
            box.Type("25:61");
            box.LeaveBox();
            Assert.Equal("23:59", box.Text);
        }

        [Fact]
        public void DateTimeIsNormalisedOnLeave()
        {
            TestBox.SetCulture("en-US");
            TestBox box = new TestBox(CCustomTextBox.valueTypes.DateTime);
            // Month 13 becomes 12 and the year gains the current century, while the time and PM
            // are kept.
            box.Type("13/31/24 11:15 PM");
            box.LeaveBox();
            Assert.Equal("12/31/" + (DateTime.Now.Year / 100) + "24 11:15 PM", box.Text);
        }

        [Fact]
        public void DateTimeKeepsTheTypedTimeWithNoDesignator()
        {
            TestBox.SetCulture("de-DE");
            TestBox box = new TestBox(CCustomTextBox.valueTypes.DateTime);
            box.Type("31.12.2024 23:15");
            box.LeaveBox();
            Assert.Equal("31.12.2024 23:15", box.Text);
        }

        [Fact]
        public void DateTimeTextInStandardFormIsShownInCulture()
        {
            TestBox.SetCulture("de-DE");
            TestBox box = new TestBox(CCustomTextBox.valueTypes.DateTime);
            // Text set in year/month/day/hour/minute form is shown in the culture's date and time
            // pattern.
            box.Text = "2024/12/31/23/15";
            Assert.Equal("31.12.2024 23:15", box.Text);
        }
    }
}
