/*
 * Exercises the box's popup menu: its items and their order, measuring and painting through
 * CDrawMenu, the clipboard commands, enabling on popup, renaming, undo and select all. Each test
 * sets the invariant culture and works on a new TestBox. The clipboard is shared process state, so
 * the tests rely on running one after another.
 */
namespace CustomTextBox.Tests{
    using System;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Xunit;

    public class MenuTests
    {
        public MenuTests()
        {
            TestBox.SetCulture("");
        }

        private static void Raise(MenuItem item, string method, EventArgs e)
        {
            // OnMeasureItem and OnDrawItem are not public on MenuItem, so reflection calls them
            // with the given event args.
            typeof(MenuItem).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(item, new object[] { e });
        }

        [Fact]
        public void MenuHoldsItsItemsInOrder()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            string[] texts = new string[box.ContextMenu.MenuItems.Count];
            for (int i = 0; i < texts.Length; i++)
            {
                texts[i] = box.ContextMenu.MenuItems[i].Text;
            }
            // "-" items are separators, and this menu has two of them, at positions 1 and 6.
            Assert.Equal(new string[] { "&Undo", "-", "Cu&t", "&Copy", "&Paste", "&Delete", "-", "Select &All" }, texts);
        }

        [Fact]
        public void ItemsAreMeasuredAndPaintedByCDrawMenu()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            using (Bitmap bitmap = new Bitmap(200, 40))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                MeasureItemEventArgs measure = new MeasureItemEventArgs(graphics, 0);
                Raise(box.mnuCut, "OnMeasureItem", measure);
                Assert.True(measure.ItemHeight > 10 && measure.ItemWidth > 20);
                MeasureItemEventArgs measureSeperator = new MeasureItemEventArgs(graphics, 6);
                Raise(box.mnuSep2, "OnMeasureItem", measureSeperator);
                // A separator is measured far lower than a text item: between 1 and half the Cut
                // item's height.
                Assert.InRange(measureSeperator.ItemHeight, 1, measure.ItemHeight / 2);
                Rectangle bounds = new Rectangle(0, 0, measure.ItemWidth, measure.ItemHeight);
                // Drawn as selected, the item's background is filled with Highlight, checked at
                // pixel (1,1). At least one pixel along the middle row must differ from that
                // colour, which shows text was painted over the fill.
                Raise(box.mnuCut, "OnDrawItem", new DrawItemEventArgs(graphics, SystemFonts.MenuFont, bounds, 0, DrawItemState.Selected));
                Color highlight = SystemColors.Highlight;
                Assert.Equal(highlight.ToArgb(), bitmap.GetPixel(1, 1).ToArgb());
                bool textPainted = false;
                for (int x = 0; x < bounds.Width; x++)
                {
                    textPainted |= bitmap.GetPixel(x, bounds.Height / 2).ToArgb() != highlight.ToArgb();
                }
                Assert.True(textPainted);
            }
        }

        [Fact]
        public void CutCopyPasteAndDeleteWork()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.Type("34");
            box.Select(0, 2);
            // Colouring the text red before the paste lets the later check show that after
            // pasting, the whole text is back in ForeColor.
            box.SelectionColor = Color.Red;
            Clipboard.SetText("12");
            box.Select(2, 0);
            box.mnuPasteClick(null, EventArgs.Empty);
            Assert.Equal("3412", box.Text);
            box.Select(0, 4);
            Assert.Equal(box.ForeColor, box.SelectionColor);
            box.Select(0, 1);
            // Copy takes only the selected character, "3", and leaves the text as it was.
            box.mnuCopyClick(null, EventArgs.Empty);
            Assert.Equal("3", Clipboard.GetText());
            box.SelectAll();
            // Cut empties the box and puts "3412" on the clipboard, which the next paste brings
            // back.
            box.mnuCutClick(null, EventArgs.Empty);
            Assert.Equal("", box.Text);
            box.mnuPasteClick(null, EventArgs.Empty);
            box.Select(1, 0);
            // With an empty selection at index 1, Delete removes the character after the caret, so
            // "3412" becomes "312". The Delete key then removes the "1" now there, giving "32",
            // and DeleteText removes the selected "3".
            box.mnuDeleteClick(null, EventArgs.Empty);
            Assert.Equal("312", box.Text);
            Assert.True(box.PressCmdKey(Keys.Delete));
            Assert.Equal("32", box.Text);
            box.Select(0, 1);
            box.DeleteText();
            Assert.Equal("2", box.Text);
        }

        [Fact]
        public void PopupEnablesItemsByStateAndClipboard()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.Type("12");
            Clipboard.SetText("3");
            box.Select(0, 1);
            // ContextMenuPopup works out from the selection, the clipboard and ReadOnly which
            // items are enabled; it is called by hand before each check.
            box.ContextMenuPopup(null, EventArgs.Empty);
            Assert.True(box.mnuCut.Enabled && box.mnuCopy.Enabled && box.mnuPaste.Enabled && box.mnuDelete.Enabled);
            box.Select(0, 0);
            box.ContextMenuPopup(null, EventArgs.Empty);
            Assert.False(box.mnuCut.Enabled || box.mnuCopy.Enabled || box.mnuDelete.Enabled);
            Clipboard.Clear();
            box.ContextMenuPopup(null, EventArgs.Empty);
            Assert.False(box.mnuPaste.Enabled);
            // Read-only keeps only the items that leave the text alone: Copy and Select All stay
            // on, while Cut, Paste and Delete go off.
            box.ReadOnly = true;
            box.Select(0, 1);
            box.ContextMenuPopup(null, EventArgs.Empty);
            Assert.True(box.mnuCopy.Enabled && box.mnuSelectAll.Enabled);
            Assert.False(box.mnuCut.Enabled || box.mnuPaste.Enabled || box.mnuDelete.Enabled);
        }

        [Fact]
        public void LoadMenuTextRenamesGivenItems()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            // The arguments go to Cut, Copy, Paste, Delete and Undo in that order. Null and the
            // empty string leave Copy and Paste with their own text.
            box.LoadMenuText("Aus&schneiden", null, "", "&Löschen", "&Rückgängig");
            Assert.Equal("Aus&schneiden", box.mnuCut.Text);
            Assert.Equal("&Copy", box.mnuCopy.Text);
            Assert.Equal("&Paste", box.mnuPaste.Text);
            Assert.Equal("&Löschen", box.mnuDelete.Text);
            Assert.Equal("&Rückgängig", box.mnuUndo.Text);
        }

        [Fact]
        public void UndoRevertsTypingUntilTheBoxIsLeft()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.Type("12");
            Assert.True(box.CanUndoText());
            // Undo from the menu takes the box back to its empty start and also clears
            // TextModified and the undo flag.
            box.mnuUndo.PerformClick();
            Assert.Equal("", box.Text);
            Assert.False(box.TextModified || box.CanUndoText());
            box.Type("3");
            // Leaving the box ends the undo history, so UndoText afterwards changes nothing;
            // SetCanUndo(true) turns the flag back on by hand.
            box.LeaveBox();
            Assert.False(box.CanUndoText());
            box.UndoText();
            Assert.Equal("3", box.Text);
            box.SetCanUndo(true);
            Assert.True(box.CanUndoText());
        }

        [Fact]
        public void SelectAllWorksFromMenuAndShortcut()
        {
            TestBox box = new TestBox(CCustomTextBox.valueTypes.IntegerDec);
            box.Type("34");
            box.mnuSelectAll.PerformClick();
            Assert.Equal("34", box.SelectedText);
            box.Select(0, 0);
            // Ctrl+A is handled as a command key and selects the whole text, as the menu item
            // does.
            Assert.True(box.PressCmdKey(Keys.Control | Keys.A));
            Assert.Equal("34", box.SelectedText);
        }
    }
}
