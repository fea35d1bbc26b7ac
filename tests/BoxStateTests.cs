/*
 * Checks how the box acts when it is read-only, disabled or given a password character, each test
 * driving a fresh TestBox through its properties and command keys.
 */
namespace CustomTextBox.Tests{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Xunit;

    public class BoxStateTests
    {
        [Fact]
        public void ReadOnlyBoxSwallowsDeleteAndIsNotFiltered()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.ReadOnly = true;
            box.Text = "ab1";
            box.Select(0, 0);
            // Delete is reported as handled, yet it removes nothing. The IntegerDec filter also
            // left "ab1" as it was set, so read-only text is not filtered.
            Assert.True(box.PressCmdKey(Keys.Delete));
            Assert.Equal("ab1", box.Text);
            Assert.False(box.TextModified);
        }

        [Fact]
        public void DisabledBoxIsGreyed()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.Text = "12";
            box.Enabled = false;
            box.Select(0, 2);
            // A disabled box shows its text in GrayText; enabling it again returns the text to
            // ForeColor.
            Assert.Equal(SystemColors.GrayText, box.SelectionColor);
            box.Enabled = true;
            box.Select(0, 2);
            Assert.Equal(box.ForeColor, box.SelectionColor);
        }

        [Fact]
        public void PasswordCharIsNoOpUnderMono()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.Alphanumeric);
            box.PasswordChar = '*';
            Assert.Equal('\0', box.PasswordChar);
        }
    }
}
