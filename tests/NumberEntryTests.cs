/*
 * Checks which keys each numeric value type takes and what leaving the box makes of the text:
 * clamping to Minimum and Maximum, zero padding to MaxLength for octal and hex, and fixed places
 * for Decimal. Keys go in one at a time through TestBox.Type, so a refused key simply doesn't
 * appear in the expected text. The constructor sets the invariant culture, where the decimal
 * separator is a period; one test switches to German.
 */
namespace CustomTextBox.Tests{
    using System;
    using Xunit;

    public class NumberEntryTests
    {
        public NumberEntryTests()
        {
            TestBox.SetCulture("");
        }

        /// <summary>
        /// A decimal box with range -1000 to 1000 that accepts a negative sign, shared by the sign
        /// and clamp tests.
        /// </summary>
        private static TestBox NewDecBox()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.IsNegativeNeeded = true;
            box.Minimum = -1000;
            box.Maximum = 1000;
            return box;
        }

        [Fact]
        public void IntegerDecTakesDigitsAndClampsOnLeave()
        {
            TestBox box = NewDecBox();
            // Letters and the period are refused in IntegerDec, so "50a0.0" leaves "5000", which
            // leave then clamps to Maximum 1000.
            box.Type("50a0.0");
            Assert.Equal("5000", box.Text);
            box.LeaveBox();
            Assert.Equal("1000", box.Text);
        }

        [Fact]
        public void IntegerDecFiltersSetText()
        {
            TestBox box = NewDecBox();
            // Text set by code passes through the same filter as typed keys.
            box.Text = "4x5";
            Assert.Equal("45", box.Text);
        }

        [Theory]
        [InlineData("-5000", "-1000")]
        [InlineData("- 5", "-5")]
        [InlineData("-", "-1000")]
        public void IntegerDecLeaveGivesValueInRange(string keys, string shown)
        {
            TestBox box = NewDecBox();
            box.Type(keys);
            box.LeaveBox();
            Assert.Equal(shown, box.Text);
        }

        [Fact]
        public void IntegerDecEqualBoundsSkipClamping()
        {
            TestBox box = NewDecBox();
            // With Minimum and Maximum both 0, no range applies, so 123456 stays as typed.
            box.Minimum = 0;
            box.Maximum = 0;
            box.Type("123456");
            box.LeaveBox();
            Assert.Equal("123456", box.Text);
        }

        [Fact]
        public void EnterRunsTheLeaveRules()
        {
            TestBox box = NewDecBox();
            // A carriage return among the keys does what leaving does, so 5000 is clamped at once.
            box.Type("5000\r");
            Assert.Equal("1000", box.Text);
        }

        /// <summary>
        /// A minus may lead or trail the digits, but only once. "(" goes only at the start, and ")"
        /// only closes a number opened with "(". Nothing may follow ")". Only a single space goes
        /// between digits.
        /// </summary>
        [Theory]
        [InlineData("1-", "1-")]
        [InlineData("-1-", "-1")]
        [InlineData("1(", "1")]
        [InlineData("(1)2", "(1)")]
        [InlineData(")1", "1")]
        [InlineData("-1)", "-1")]
        [InlineData("1  2", "1 2")]
        [InlineData("(1) ", "(1)")]
        public void SignsParenthesesAndSpaceGoOnlyWhereAllowed(string keys, string text)
        {
            TestBox box = NewDecBox();
            box.Type(keys);
            Assert.Equal(text, box.Text);
        }

        [Fact]
        public void SignBetweenDigitsIsRefused()
        {
            TestBox box = NewDecBox();
            box.Type("12");
            box.Select(1, 0);
            // A minus between two digits is refused, even though it is allowed before or after
            // them.
            box.Type("-");
            Assert.Equal("12", box.Text);
        }

        [Fact]
        public void KeyOverASelectionIsJudgedWhereTheSelectionIs()
        {
            TestBox box = NewDecBox();
            box.Type("55");
            box.Select(1, 1);
            // The key replaces the selected second 5, so it is judged at index 1, between digits,
            // where "(" is refused.
            box.Type("(");
            Assert.Equal("55", box.Text);
        }

        [Fact]
        public void NegativeSignNeedsIsNegativeNeeded()
        {
            TestBox box = NewDecBox();
            // Without IsNegativeNeeded, the minus, both parentheses and the space are all refused,
            // leaving only the digit.
            box.IsNegativeNeeded = false;
            box.Type("-(1) ");
            Assert.Equal("1", box.Text);
        }

        [Fact]
        public void IntegerOctalTakesOctalDigitsAndPadsOnLeave()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerOctal);
            box.MaxLength = 4;
            // 8 and 9 are not octal digits; leave then pads "12" with zeros to MaxLength 4.
            box.Type("1829");
            Assert.Equal("12", box.Text);
            box.LeaveBox();
            Assert.Equal("0012", box.Text);
            box = new TestBox(CCustomTextBox.valueTypes.IntegerOctal);
            // With MaxLength left at its default, no zeros are added.
            box.Type("17");
            box.LeaveBox();
            Assert.Equal("17", box.Text);
        }

        [Theory]
        [InlineData("17", 15)]
        [InlineData("-17", -15)]
        public void IntegerOctalValue(string text, int value)
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerOctal);
            box.IsNegativeNeeded = true;
            box.Text = text;
            object textValue = null;
            // Octal 17 is 1×8+7 = 15, and a leading minus gives -15; the value comes back as a
            // boxed int.
            Assert.True(box.GetValidTextValue(ref textValue));
            Assert.Equal(value, textValue);
        }

        [Fact]
        public void IntegerOctalEmptyIsPaddedMinimum()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerOctal);
            box.MaxLength = 3;
            box.Minimum = 8;
            // TextModified is set by hand so leave treats the empty box as edited. Minimum 8 is
            // octal 10, padded to three digits as "010".
            box.TextModified = true;
            box.LeaveBox();
            Assert.Equal("010", box.Text);
        }

        private static TestBox NewHexBox()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerHex);
            box.Minimum = 0x10;
            box.Maximum = 0xFF;
            box.MaxLength = 4;
            return box;
        }

        [Fact]
        public void IntegerHexTakesHexDigitsUpToMaximum()
        {
            TestBox box = NewHexBox();
            box.IsFNeeded = false;
            // Letters show in upper case. "f" is refused here with IsFNeeded false, "g" is not a
            // hex digit, and "c" would make 0xABC = 2748, over Maximum 0xFF. Leave pads AB to four
            // digits, and its value is 0xAB = 171.
            box.Type("fagbc");
            Assert.Equal("AB", box.Text);
            box.LeaveBox();
            Assert.Equal("00AB", box.Text);
            object textValue = null;
            Assert.True(box.GetValidTextValue(ref textValue));
            Assert.Equal(0xAB, textValue);
        }

        [Fact]
        public void IntegerHexRefusesTextThatMakesNoNumber()
        {
            TestBox box = NewHexBox();
            box.IsNegativeNeeded = true;
            box.Maximum = 0xFFFF;
            // A trailing minus is refused in hex. A leading one set by code gives no number on
            // leave, so the box shows Minimum 0x10 as "0010".
            box.Type("ab-");
            Assert.Equal("AB", box.Text);
            box.Text = "-AB";
            box.LeaveBox();
            Assert.Equal("0010", box.Text);
            box = NewHexBox();
            box.Maximum = Int64.MaxValue;
            box.MaxLength = Int32.MaxValue;
            // Even with huge Maximum and MaxLength the ninth digit is refused, so eight hex digits
            // go in, and leave keeps them unchanged.
            box.Type("123456789");
            Assert.Equal("12345678", box.Text);
            box.LeaveBox();
            Assert.Equal("12345678", box.Text);
        }

        /// <summary>
        /// 5 is under Minimum 0x10 and becomes "0010"; 1FF = 511 is over Maximum 0xFF and becomes
        /// "00FF"; empty text takes the Minimum.
        /// </summary>
        [Theory]
        [InlineData("5", "0010")]
        [InlineData("1FF", "00FF")]
        [InlineData("", "0010")]
        public void IntegerHexLeaveClampsAndPads(string text, string shown)
        {
            TestBox box = NewHexBox();
            box.Text = text;
            box.TextModified = true;
            box.LeaveBox();
            Assert.Equal(shown, box.Text);
        }

        private static TestBox NewDecimalBox()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Decimal);
            box.DecimalPlaces = 2;
            box.Maximum = 100;
            return box;
        }

        [Fact]
        public void DecimalTakesOneSeparatorAndItsPlaces()
        {
            TestBox box = NewDecimalBox();
            // The second period is refused, and after two decimal places the digit 5 is refused
            // too.
            box.Type("12.3.45");
            Assert.Equal("12.34", box.Text);
            box.LeaveBox();
            Assert.Equal("12.34", box.Text);
        }

        /// <summary>
        /// 150.5 clamps to Maximum 100 and is shown with two places; a lone separator becomes 0.00.
        /// </summary>
        [Theory]
        [InlineData("150.5", "100.00")]
        [InlineData(".", "0.00")]
        public void DecimalLeaveClampsAndShowsPlaces(string keys, string shown)
        {
            TestBox box = NewDecimalBox();
            box.Type(keys);
            box.LeaveBox();
            Assert.Equal(shown, box.Text);
        }

        [Fact]
        public void DecimalWithNoPlacesRefusesSeparator()
        {
            TestBox box = NewDecimalBox();
            // With no decimal places the separator is refused, so "1.5" reads as 15.
            box.DecimalPlaces = 0;
            box.Type("1.5");
            Assert.Equal("15", box.Text);
        }

        [Fact]
        public void DecimalFollowsTheCulture()
        {
            // In German culture the comma is the decimal separator and the period is refused;
            // leave shows 100,00.
            TestBox.SetCulture("de-DE");
            TestBox box = NewDecimalBox();
            box.Type("150.,5");
            Assert.Equal("150,5", box.Text);
            box.LeaveBox();
            Assert.Equal("100,00", box.Text);
        }
    }
}
