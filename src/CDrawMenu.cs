namespace CustomTextBox{
    using System;
    using System.Drawing;
    using System.Drawing.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Paints one owner-drawn item of the CustomTextBox popup menu and gives its size.
    /// </summary>
    public class CDrawMenu
    {
        #region Constant declarations
        private const string SEPERATOR = "-";
        /// <summary>
        /// room left of the text, where an image of the item may go
        /// </summary>
        private const int IMAGEWIDTH = 20;
        private const int TEXTMARGIN = 4;
        private const int SEPERATORHEIGHT = 7;
        #endregion

        #region variable & Constructor
        private MenuItem menuItem;
        private Graphics graphics;
        private Font menuFont;

        public CDrawMenu(MenuItem item, Graphics graphics)
        {
            this.menuItem = item;
            this.graphics = graphics;
            this.menuFont = SystemInformation.MenuFont;
        }
        #endregion

        #region public methods
        public void DrawBackground(Rectangle bounds, bool selected)
        {
            if (selected)
            {
                this.graphics.FillRectangle(SystemBrushes.Highlight, bounds);
            }
            else
            {
                this.graphics.FillRectangle(SystemBrushes.Menu, bounds);
            }
        }

        public bool IsSeperator()
        {
            return this.menuItem.Text == SEPERATOR;
        }

        public void DrawSeperator(Rectangle bounds)
        {
            int y = bounds.Top + bounds.Height / 2;
            this.graphics.DrawLine(SystemPens.ControlDark, bounds.Left + TEXTMARGIN, y, bounds.Right - TEXTMARGIN, y);
        }

        /// <summary>
        /// Draws the item's text, with its mnemonic underlined, and the item's image when one is wanted.
        /// </summary>
        /// <param name="bounds">the item's rectangle</param>
        /// <param name="selected">true when the item is highlighted</param>
        /// <param name="drawImage">true to draw the image of the item's index from imageList</param>
        /// <param name="imageList">the images of the menu, or null</param>
        public void DrawMenu(Rectangle bounds, bool selected, bool drawImage, ImageList imageList)
        {
            if (drawImage && imageList != null && this.menuItem.Index < imageList.Images.Count)
            {
                imageList.Draw(this.graphics, bounds.Left + 2, bounds.Top + (bounds.Height - imageList.ImageSize.Height) / 2, this.menuItem.Index);
            }
            Color textColor = SystemColors.MenuText;
            if (!this.menuItem.Enabled)
            {
                textColor = SystemColors.GrayText;
            }
            else if (selected)
            {
                textColor = SystemColors.HighlightText;
            }
            using (StringFormat format = this.GetStringFormat())
            using (Brush textBrush = new SolidBrush(textColor))
            {
                RectangleF textBounds = new RectangleF(bounds.Left + IMAGEWIDTH, bounds.Top, bounds.Width - IMAGEWIDTH, bounds.Height);
                this.graphics.DrawString(this.menuItem.Text, this.menuFont, textBrush, textBounds, format);
            }
        }

        public int CalcHeight()
        {
            if (this.IsSeperator())
            {
                return SEPERATORHEIGHT;
            }
            return this.menuFont.Height + 2 * TEXTMARGIN;
        }

        public int CalcWidth()
        {
            using (StringFormat format = this.GetStringFormat())
            {
                SizeF textSize = this.graphics.MeasureString(this.menuItem.Text, this.menuFont, PointF.Empty, format);
                return IMAGEWIDTH + (int)Math.Ceiling(textSize.Width) + 2 * TEXTMARGIN;
            }
        }
        #endregion

        #region private method(s)
        private StringFormat GetStringFormat()
        {
            // The "&" before a letter is not drawn; the letter is underlined instead.
            StringFormat format = new StringFormat();
            format.HotkeyPrefix = HotkeyPrefix.Show;
            format.LineAlignment = StringAlignment.Center;
            return format;
        }
        #endregion
    }
}
