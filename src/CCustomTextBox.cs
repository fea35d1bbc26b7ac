/*
 * Extends RichTextBox so that typed and pasted text is limited to what the chosen ValueType
 * allows, and reformats or clamps the text when the control loses focus. Before each key press,
 * text change and leave check, SetRestrictedChars fills the shared restrictedChars/isValidChars
 * pair. OnKeyPress uses that pair to reject keys and CustomTextBoxTextChanged uses it to strip
 * characters, and numeric types add position rules for signs, parentheses, spaces and the decimal
 * separator. On leave, CheckTextStringOnLeave sets isFoundError, and OnLeave then formats through
 * GetValidTextValue or the CheckValid methods, or falls back to Minimum. Most methods first
 * refresh the format objects from the thread culture.
 */
namespace CustomTextBox{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
	using System.Windows.Forms;
    using System.Drawing;
    using System.Threading;

	/// <summary>
	/// RichTextBox with the ability to limit the input to be numeric only or octal only or hex only or decimal value etc.
	/// Utilize the property ValueType to control the text entered.
    /// Utilize the properties Minimum and Maximum to control the limit when ranging between the specified Minimum value 
    /// and the specified Maximum value. Utilize the Restricted Characters to control the input of the restricted characters.
    /// Utilize the property RestrictedChars to control the restricted characters appear in the CustomTextBox when entered.
    /// The EditBox has its own menu popup.
	/// </summary>
	public class CCustomTextBox : RichTextBox
	{
		#region Constant declarations
		/// <summary>
		/// Parentheses are a second way to mark a negative number besides the culture's negative
		/// sign, and GetNumberFlags lets decimal.Parse read "(12)" as -12. PARENTHESIS is the pair
		/// that SetRestrictedChars adds to the allow-list when IsNegativeNeeded is set.
		/// </summary>
		private const string FRONTPARENTHESIS = "(";
		private const string LASTPARENTHESIS = ")";
		private const string PARENTHESIS = "()";
		/// <summary>
		/// Used as the replacement whenever signs, parentheses or the group separator are removed
		/// from text.
		/// </summary>
		private const string NULLSPACE = "";
        /// <summary>
        /// Internal separator: date and time parts are rewritten to use it before splitting,
        /// whatever separators the culture uses.
        /// </summary>
        private const string SEPARATORDATETIME = "/";
        /// <summary>
        /// char 0-9 
        /// </summary>
        private const string NUMBERDEC = "0123456789";
		/// <summary>
		/// Hex allow-list used when IsFNeeded is true; it holds both letter cases, so text that
		/// TextChanged has upper-cased still passes.
		/// </summary>
		private const string NUMBERHEX = "0123456789abcdefABCDEF";
        /// <summary>
        /// Hex allow-list used when IsFNeeded is false; it lacks only the letter F, in both cases.
        /// </summary>
        private const string NUMBERHEXNOF = "0123456789abcdeABCDE";
        /// <summary>
        /// char 0-7
        /// </summary>
		private const string NUMBEROCT = "01234567";
		private const string DECIMALZERO = "0.000000";
		// Const values for pop up menu
		private const string UNDO = "&Undo";
		private const string CUT = "Cu&t";
		private const string COPY = "&Copy";
		private const string PASTE = "&Paste";
		private const string DELETE = "&Delete";
		private const string SELECTALL = "Select &All";
		
		/// <summary>
		/// Character code of the Enter key as it arrives in KeyPressEventArgs.KeyChar.
		/// </summary>
		private const int ENTERKEY = 13;
        /// <summary>
        /// Win32 edit-control messages EM_SETPASSWORDCHAR and EM_GETPASSWORDCHAR, sent straight to
        /// the window handle by the PasswordChar property.
        /// </summary>
        private const int EMSETPASSWORDCHAR = 0x00CC;
        private const int EMGETPASSWORDCHAR = 0x00D2;
		private const char EOS = (char)0;
		/// <summary>
		/// Win32 key-down message; ProcessCmdKey compares msg.Msg with it to block Delete in
		/// read-only mode.
		/// </summary>
		private const int WM_KEYDOWN = 0x0100;
		#endregion

		#region Enumeration
		/// <summary>
		/// Selects the input rules. Each numeric, date and time value makes SetRestrictedChars
		/// replace the character set with a fixed allow-list, and only Alphanumeric uses the set
		/// given through RestrictedChars.
		/// </summary>
		public enum valueTypes
		{
			IntegerDec,
			IntegerOctal,
			IntegerHex,
			Decimal,
            Alphanumeric,
            Date,
            Time,
            DateTime			
		}
		#endregion

        #region variable(s)
        /// <summary>
        /// Chooses between NUMBERHEX and NUMBERHEXNOF in SetRestrictedChars; the constructor sets
        /// it to true to match the DefaultValue attribute.
        /// </summary>
        private Boolean isFNeeded;
        #endregion
		#region user32.dll functions
		
		//imports the SendMessage from user32.dll. for all Message calls
		//to given HANDLE
		[DllImport("user32", CharSet=CharSet.Auto)] 
		private static extern int SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam); 
		#endregion

		#region Properties
		private valueTypes valueType;
		
        /// <summary>
        /// Indicates whether the letter F is allowed in hex input.
        /// </summary>
        [DefaultValue(true),
        Bindable(true),
        Category("Customization"),
        Description("Specifies if the letter F is needed in restricted chars.")]
        public Boolean IsFNeeded
        {
            get
            {
                return this.isFNeeded;
            }
            set
            {
                this.isFNeeded = value;
            }
        }

        // poll windows for selected Password Character
        public Char PasswordChar
        {
            get
            {
                // Reads the mask character from the native control; using Handle creates the
                // window if it does not exist yet. A result of 0 means no mask, which
                // ContextMenuPopup compares against.
                return (char)SendMessage(this.Handle, EMGETPASSWORDCHAR, 0, 0);
            }
            set
            {
                // The char is passed as the message's wParam.
                SendMessage(this.Handle, EMSETPASSWORDCHAR, value, 0);
            }
        }

        /// <summary>
        /// In DateTime mode, text with exactly five slash-separated numeric parts, in the order
        /// year, month, day, hour, minute, is rebuilt as the culture's short date plus short time.
        /// Any other text, and every other ValueType, is stored unchanged.
        /// </summary>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                if (this.ValueType == valueTypes.DateTime)
                {
                    this.dateTimeFormatInfo = (DateTimeFormatInfo) Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone();
                    // Splits on "/" only, so text already in a culture format with a space and
                    // another time separator does not give five parts and passes through as it is.
                    string[] dateTimeArray = value.Split(SEPARATORDATETIME.ToCharArray());
                    if (dateTimeArray.Length == 5)
                    {
                        System.DateTime currentDateTime = System.DateTime.Now;
                        string yearCompare = currentDateTime.Year.ToString("0000");
                        if (dateTimeArray[0].Length < yearCompare.Length)
                        {
                            // A short year borrows its missing leading digits from the current
                            // year: with a current year of 2025, "7" becomes "2027" and "31"
                            // becomes "2031".
                            dateTimeArray[0] = yearCompare.Substring(0, yearCompare.Length - dateTimeArray[0].Length) + dateTimeArray[0];
                        }
                        // Zero in the year, month or day takes today's value. A part that is not a
                        // number, or a month, day, hour or minute out of range, makes
                        // Convert.ToInt32 or the DateTime constructor throw out of this setter.
                        int year = Convert.ToInt32(dateTimeArray[0]);
                        if (year == 0)
                        {
                            year = currentDateTime.Year;
                        }
                        int month = Convert.ToInt32(dateTimeArray[1]);
                        if (month == 0)
                        {
                            month = currentDateTime.Month;
                        }
                        int day = Convert.ToInt32(dateTimeArray[2]);
                        if (day == 0)
                        {
                            day = currentDateTime.Day;
                        }
                        int hour = Convert.ToInt32(dateTimeArray[3]);
                        int minute = Convert.ToInt32(dateTimeArray[4]);
                        System.DateTime dateToFormat = new System.DateTime(year, month, day, hour, minute, 0, 0);
                        value = dateToFormat.ToShortDateString() + " " + dateToFormat.ToShortTimeString();
                    }
                }
                // Setting base.Text raises TextChanged, so the stored value still passes through
                // CustomTextBoxTextChanged filtering unless ValuefromLoad or ReadOnly is set.
                base.Text = value;
            }
        }

		/// <summary>
		///		Valid input type of the control
		///		Default to IntegerOnly
		/// </summary>
        [Category("Customization"),
		Description("Specifies the type of the input value."),
		DefaultValue(valueTypes.IntegerDec),
        Bindable(true)]
		public valueTypes ValueType
		{
			get
			{
				return this.valueType;
			}
			set
			{
                // Only a real change invalidates. The new type takes effect at the next
                // SetRestrictedChars call, which is made on each key press, text change and leave
                // check.
                if (this.valueType != value)
                {
                    this.valueType = value;
                    this.Invalidate();
                }
			}
		}

        public NumberFormatInfo InvariantNumberFormat
        {
            get
            {
                // The format is rebuilt on every read, so it always reflects the current ValueType
                // and DecimalPlaces.
                this.SetNumberFormatInfo();
                return this.invariantNumberFormat;
            }
        }

		/// <summary>
		/// Active character set read by every filter. SetRestrictedChars overwrites it before each
		/// use, so for types other than Alphanumeric a set given through RestrictedChars is
		/// replaced by the type's own list.
		/// </summary>
		private string restrictedChars;
		/// <summary>
		/// True means restrictedChars lists the only allowed characters; false means it lists the
		/// forbidden ones.
		/// </summary>
		private bool isValidChars;
		// The user's own set and mode, which Alphanumeric goes back to after another type has
		// replaced restrictedChars and isValidChars.
		private string userRestrictedChars;
		private bool userIsValidChars;
		/// <summary>
		/// Digits allowed after the decimal separator in Decimal mode; the DecimalPlaces setter
		/// never stores a value below 0.
		/// </summary>
		private int decimalPlaces;
		
        /// <summary>
        ///     Restricted Chars 
        ///     String value is keyed in the properties window and get saved into t
        /// </summary>
        [Category("Customization"),
		Description("Give the restricted characters."),
        DefaultValue(null),
        Bindable(true)]
		public string RestrictedChars
		{
			get
			{
				return this.restrictedChars;
			}
			set
			{
                // The user's copy is recorded on every set, even when the value is unchanged, so
                // Alphanumeric can restore it after another type has overwritten restrictedChars.
                this.userRestrictedChars = value;
                if (this.restrictedChars != value)
                {
                    this.restrictedChars = value;
                    this.Invalidate();
                }
			}
		}

        /// <summary>
        ///    indicates the restrictedChars is for valid chars or invalid chars
        /// </summary>
        [Category("Customization"),
		Description("Indicates the restrictedChars is for valid chars or invalid chars."),
        DefaultValue(false),
        Bindable(true)]
		public bool IsValidChars
		{
			get
			{
				return this.isValidChars;
			}
			set
			{
                // As with RestrictedChars, the user's mode is kept separately so Alphanumeric can
                // restore it.
                this.userIsValidChars = value;
                if (this.isValidChars != value)
                {
				this.isValidChars = value;
                    this.Invalidate();
                }
			}
		}

        /// <summary>
        ///     Decimal Places
        /// </summary>
        [Category("Customization"),
		Description("Specifies the number of digits after the decimal point."),
		DefaultValue(0),
        Bindable(true)]
		public int DecimalPlaces
		{
			get
			{
				return this.decimalPlaces;
			}
			set
			{
                if (this.decimalPlaces != value)
                {
				this.decimalPlaces = value;
				// Negative values are stored as 0, so -3 becomes 0, which
				// CheckErrorForDecimalSeparator then treats as no decimal separator allowed.
				if (this.decimalPlaces < 0)
					this.decimalPlaces = 0;
                    this.Invalidate();
				}
			}
		}

		/// <summary>
		/// Result of the last CheckTextStringOnLeave run. While true, GetValidTextValue returns
		/// false without reading the text, and OnLeave takes its fallback branch. Only
		/// CheckTextStringOnLeave changes it.
		/// </summary>
		private bool isFoundError;
        
        /// <summary>
        /// used to indicate the text is modified or not.
        /// </summary>
        [Category("Customization"),
		Description("used to indicate the text is modified or not."),
        DefaultValue(false),
        Bindable(true)]
		public bool TextModified
		{
			get
			{
				return this.textModified;
			}
			set
			{
                // Set true by every filtered text change and read by OnLeave: while it is false,
                // leave validation and reformatting are skipped entirely.
                if (this.textModified != value)
                {
				this.textModified = value;
                    this.Invalidate();
                }
			}
		}

		private bool textModified;
        /// <summary>
        /// When true, numeric types also accept a space, the culture's negative sign and
        /// parentheses.
        /// </summary>
        private bool isNegativeNeeded;

		/// <summary>
		///     NegativeSignNeeded
		/// </summary>
        [Category("Customization"),
		Description("used to indicate the nagative sign is needed or not."),
        DefaultValue(false),
        Bindable(true)]
		public bool IsNegativeNeeded
		{
			get
			{
                return this.isNegativeNeeded;
			}
			set
			{
                this.isNegativeNeeded = value;
			}
		}

        /// <summary>
        /// Upper bound for IntegerDec and Decimal values on leave, used only when it differs from
        /// Minimum, and for IntegerHex values both while typing and on leave.
        /// </summary>
        private Int64 maximum;

		/// <summary>
		///     Maximum Value
		/// </summary>
        [Category("Customization"),
		Description("Specifies the max value."),
		DefaultValue(100),
        Bindable(true)]
		public Int64 Maximum
		{
			get
			{
				return this.maximum;
			}
			set
			{
				maximum = value;
			}
		}

		/// <summary>
		/// Lower bound and fallback value: numeric text that does not parse, empty numeric text,
		/// and empty hex or octal text found in error all become Minimum.
		/// </summary>
		private Int64 minimum;

		/// <summary>
		///     Minimum Value
		/// </summary>
        [Category("Customization"),
		Description("Specifies the min value."),
		DefaultValue(0),
        Bindable(true)]
		public Int64 Minimum
		{
			get
			{
				return this.minimum;
			}
			set
			{
				minimum = value;
			}
		}

        /// <summary>
        /// When true, typed keys are matched against restrictedChars in upper case and TextChanged
        /// upper-cases the whole text.
        /// </summary>
        private bool convertToUpperCase;

        /// <summary>
        /// Set only inside SetFontStyle; while it is true, TextChanged does no filtering and no
        /// bookkeeping.
        /// </summary>
        private Boolean isSettingFontStyle;

        /// <summary>
        /// Convert to upper case property.
        /// </summary>
        [Category("Customization"),
		Description("used to indicate the value load from cp."),
        DefaultValue(false),
        Bindable(true)]
        public Boolean ConvertToUpperCase
        {
            get
            {
                return convertToUpperCase;
            }
            set
            {
                convertToUpperCase = value;
            }
        }

        /// <summary>
        /// Check the value is load from cp or not.
        /// </summary>
        [Description("used to indicate the value load from cp."),
        Bindable(true),
        Category("Customization"),
        DefaultValue(false)]
        public Boolean ValuefromLoad
        {
            // While true, text changes are not filtered and leave textModified false, so OnLeave
            // does not reformat values set this way.
            get { return this.valuefromLoad; }
            set { this.valuefromLoad = value; }
        }

		#endregion

		#region variable & Constructor
		/// <summary>
		/// Context menu items, all owner-drawn through mnuDrawItem and mnuMeasureItem;
		/// ContextMenuPopup recomputes their Enabled state each time the menu opens.
		/// </summary>
		public MenuItem mnuUndo;
		public MenuItem mnuSep1;
		public MenuItem mnuCut;
		public MenuItem mnuCopy;
		public MenuItem mnuPaste;
		public MenuItem mnuDelete;
		public MenuItem mnuSep2;
		public MenuItem mnuSelectAll;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Replaced by culture clones in SetNumberFormatInfo, which the constructor calls.
		/// </summary>
		private NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
        private DateTimeFormatInfo dateTimeFormatInfo = new DateTimeFormatInfo();

		/// <summary>
		/// Hooks TextChanged and EnabledChanged, builds the menu and initializes the format
		/// objects. canUndo, convertToUpperCase and valuefromLoad start false.
		/// </summary>
		public CCustomTextBox()
		{
			this.isFoundError = false;
            this.isFNeeded = true;
            this.isSettingFontStyle = false;
			InitializeComponent();
			
			this.TextChanged += new EventHandler(this.CustomTextBoxTextChanged);
            // Removing before adding leaves exactly one EnabledChanged subscription.
            this.EnabledChanged -= new EventHandler(this.CustomTextBoxEnabledChanged);
            this.EnabledChanged += new EventHandler(this.CustomTextBoxEnabledChanged);
            
			// Undo
			this.mnuUndo = new MenuItem();
			this.mnuUndo.Index = 1;
			// OwnerDraw makes WinForms raise DrawItem and MeasureItem, which this control handles.
			// ShowShortcut false keeps the shortcut text off the item.
			this.mnuUndo.OwnerDraw = true;
			this.mnuUndo.Shortcut = Shortcut.CtrlZ;
			this.mnuUndo.ShowShortcut = false;		
			this.mnuUndo.Click += new System.EventHandler( this.mnuUndoClick);
			this.mnuUndo.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuUndo.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuUndo.Text = UNDO;
			// Seperater
			this.mnuSep1 = new MenuItem();
			this.mnuSep1.Index = 2;
			this.mnuSep1.OwnerDraw = true;
			this.mnuSep1.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuSep1.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			// A MenuItem whose text is "-" is a separator in WinForms; it still goes through the
			// owner-draw handlers.
			this.mnuSep1.Text = "-";
			// Cut
			this.mnuCut = new MenuItem();
			this.mnuCut.Index = 3;
			this.mnuCut.OwnerDraw = true;
			this.mnuCut.Shortcut = Shortcut.CtrlX;
			this.mnuCut.ShowShortcut = false;		
			this.mnuCut.Click += new System.EventHandler( this.mnuCutClick);
			this.mnuCut.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuCut.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuCut.Text = CUT;
			// Copy
			this.mnuCopy = new MenuItem();
			this.mnuCopy.Index = 4;
			this.mnuCopy.OwnerDraw = true;
			this.mnuCopy.Shortcut = Shortcut.CtrlC;
			this.mnuCopy.ShowShortcut = false;		
			this.mnuCopy.Click += new System.EventHandler( this.mnuCopyClick);
			this.mnuCopy.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuCopy.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuCopy.Text = COPY;
			// Paste
			this.mnuPaste = new MenuItem();
			this.mnuPaste.Index = 5;
			this.mnuPaste.OwnerDraw = true;
			this.mnuPaste.Shortcut = Shortcut.CtrlV;
			this.mnuPaste.ShowShortcut = false;		
			this.mnuPaste.Click += new System.EventHandler( this.mnuPasteClick);
			this.mnuPaste.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuPaste.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuPaste.Text = PASTE;
			// Delete
			this.mnuDelete = new MenuItem();
			this.mnuDelete.Index = 6;
			this.mnuDelete.OwnerDraw = true;
			this.mnuDelete.Shortcut = Shortcut.Del;
			this.mnuDelete.ShowShortcut = false;		
			this.mnuDelete.Click += new System.EventHandler( this.mnuDeleteClick);
			this.mnuDelete.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuDelete.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuDelete.Text = DELETE;
			// Seperater
			this.mnuSep2 = new MenuItem();
			this.mnuSep2.Index = 7;
			this.mnuSep2.OwnerDraw = true;
			this.mnuSep2.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuSep2.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuSep2.Text = "-";			
			// Select all
			this.mnuSelectAll = new MenuItem();
			this.mnuSelectAll.Index = 8;
			this.mnuSelectAll.OwnerDraw = true;
			this.mnuSelectAll.Shortcut = Shortcut.CtrlA;
			this.mnuSelectAll.ShowShortcut = false;		
			this.mnuSelectAll.Click += new System.EventHandler( this.mnuSelectAllClick);
			this.mnuSelectAll.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mnuDrawItem);
			this.mnuSelectAll.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.mnuMeasureItem);
			this.mnuSelectAll.Text = SELECTALL;
			// context
			this.DetectUrls = false;
			this.ContextMenu = new ContextMenu();
			this.ContextMenu.MenuItems.Add(this.mnuUndo);
			this.ContextMenu.MenuItems.Add(this.mnuSep1);
			this.ContextMenu.MenuItems.Add(this.mnuCut);
			this.ContextMenu.MenuItems.Add(this.mnuCopy);
			this.ContextMenu.MenuItems.Add(this.mnuPaste);
			this.ContextMenu.MenuItems.Add(this.mnuDelete);
			this.ContextMenu.MenuItems.Add(this.mnuSep2);
			this.ContextMenu.MenuItems.Add(this.mnuSelectAll);
			// The popup handler recomputes which items are enabled from ReadOnly, the selection,
			// the password mask and the clipboard.
			this.ContextMenu.Popup+=new EventHandler(this.ContextMenuPopup);
			this.SetNumberFormatInfo();

            this.canUndo = false;
            this.convertToUpperCase = false;
            this.valuefromLoad = false;
		}

        /// <summary>
        /// Replaces item captions. A null or empty argument keeps the current caption, and Select
        /// All has no parameter, so it keeps SELECTALL.
        /// </summary>
        public void LoadMenuText(string cut, string copy, string paste, string delete, string undo)
        {
            if (cut != null && String.Empty != cut)
            {
                this.mnuCut.Text = cut;
            }
            if (copy != null && String.Empty != copy)
            {
                this.mnuCopy.Text = copy;
            }
            if (paste != null && String.Empty != paste)
            {
                this.mnuPaste.Text = paste;
            }
            if (delete != null && String.Empty != delete)
            {
                this.mnuDelete.Text = delete;
            }
            if (undo != null && String.Empty != undo)
            {
                this.mnuUndo.Text = undo;
            }
        }
		#endregion
		#region Dispose

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion
        
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

        #region public methods
        /// <summary>
        /// Get the valid text value according to its value type
        /// </summary>
        /// <param name="textValue">text value return</param>
        /// <returns>true if success, false otherwise</returns>
        public bool GetValidTextValue(ref Object textValue)
        {
            // The text is taken before any edits are made to it. Later branches read this.Text
            // again when they need the original.
            string currentText = this.Text;
            // Refreshes the format objects so the "N" strings below use the current culture and
            // DecimalPlaces.
            this.SetNumberFormatInfo();

            // A failed leave check blocks conversion; textValue is then left as the caller passed
            // it.
            if (this.isFoundError == true)
            {
                return false;
            }

            try
            {
                switch (this.ValueType)
                {
                    case valueTypes.IntegerDec:
                        // Sign, parentheses and spaces are removed only to test whether any digits
                        // remain. Text that is empty, "-" or "()" becomes Minimum formatted with
                        // "N". Otherwise the original text minus spaces is reloaded, so "(12)"
                        // keeps its parentheses and later parses as -12.
                        currentText = currentText.Replace(FRONTPARENTHESIS, NULLSPACE);
                        currentText = currentText.Replace(LASTPARENTHESIS, NULLSPACE);
                        currentText = currentText.Replace(this.numberFormatInfo.NegativeSign, NULLSPACE);
                        currentText = currentText.Replace(" ", "");
                        if (currentText.Trim() == String.Empty)
                        {
                            currentText = Minimum.ToString("N", this.numberFormatInfo);
                        }
                        else
                        {
                            currentText = this.Text;
                            currentText = currentText.Replace(" ", "");
                        }
                        // The range applies only when Minimum and Maximum differ; equal bounds
                        // turn clamping off. With Minimum 0 and Maximum 100, "150" becomes "100"
                        // and "-5" becomes "0".
                        if (Minimum != Maximum)
                        {
                            // ConvertFromFormatTextToDec returns Minimum for text it cannot parse,
                            // so bad text ends up as Minimum here instead of failing.
                            decimal number = ConvertFromFormatTextToDec(currentText);
                            if (number < Minimum)
                            {
                                currentText = this.Minimum.ToString("N", this.numberFormatInfo);
                            }
                            else if (number > Maximum)
                            {
                                currentText = Maximum.ToString("N", this.numberFormatInfo);
                            }
                        }
                        try
                        {
                            // The value is returned boxed as a decimal, which OnLeave casts back
                            // before formatting.
                            decimal value = ConvertFromFormatTextToDec(currentText);
                            textValue = value;
                        }
                        catch (FormatException)
                        {
                            return false;
                        }
                        break;
                    case valueTypes.IntegerOctal:
                        // Octal text is converted digit by digit from the right, each digit
                        // multiplied by 8 to the power of its position: "17" gives 7*1 + 1*8 = 15.
                        // Any parenthesis or negative sign in the text makes the result negative
                        // after those characters are removed, so "(17)" gives -15.
                        int octalValue = 0;
                        if (this.Text.IndexOf(FRONTPARENTHESIS) != -1 || this.Text.IndexOf(LASTPARENTHESIS) != -1 || this.Text.IndexOf(this.numberFormatInfo.NegativeSign) != -1)
                        {
                            currentText = currentText.Replace(FRONTPARENTHESIS, NULLSPACE);
                            currentText = currentText.Replace(LASTPARENTHESIS, NULLSPACE);
                            currentText = currentText.Replace(this.numberFormatInfo.NegativeSign, NULLSPACE);
                            for (int i = 0; i < currentText.Length; i++)
                            {
                                // int.Parse throws on a character that is not a digit, and the
                                // outer catch turns that into a false result.
                                octalValue = octalValue + int.Parse(currentText.Substring(currentText.Length - i - 1, 1)) * (int)Math.Pow(8, i);
                            }
                            octalValue = -octalValue;
                        }
                        else
                        {
                            for (int i = 0; i < currentText.Length; i++)
                            {
                                octalValue = octalValue + int.Parse(currentText.Substring(currentText.Length - i - 1, 1)) * (int)Math.Pow(8, i);
                            }
                        }
                        textValue = octalValue;
                        break;
                    case valueTypes.IntegerHex:
                        // Parsed as an Int32 hex number; text with a sign or too many digits
                        // throws and yields false. The result is an int, not a decimal.
                        textValue = int.Parse(currentText, NumberStyles.HexNumber);
                        break;
                    // Same steps as IntegerDec; the "N" strings carry DecimalPlaces digits because
                    // SetNumberFormatInfo sets them in Decimal mode.
                    case valueTypes.Decimal:
                        currentText = currentText.Replace(FRONTPARENTHESIS, NULLSPACE);
                        currentText = currentText.Replace(LASTPARENTHESIS, NULLSPACE);
                        currentText = currentText.Replace(this.numberFormatInfo.NegativeSign, NULLSPACE);
                        currentText = currentText.Replace(" ", "");
                        if (currentText.Trim() == String.Empty)
                        {
                            currentText = Minimum.ToString("N", this.numberFormatInfo);
                        }
                        else
                        {
                            currentText = this.Text;
                            currentText = currentText.Replace(" ", "");
                        }
                        if (Minimum != Maximum)
                        {
                            decimal number = ConvertFromFormatTextToDec(currentText);
                            if (number < Minimum)
                            {
                                currentText = this.Minimum.ToString("N", this.numberFormatInfo);
                            }
                            else if (number > Maximum)
                            {
                                currentText = Maximum.ToString("N", this.numberFormatInfo);
                            }
                        }
                        try
                        {
                            decimal value = ConvertFromFormatTextToDec(currentText);
                            textValue = value;
                        }
                        catch (FormatException)
                        {
                            return false;
                        }
                        break;
                    case valueTypes.Date:
                        // Date and time types return the text as displayed. Alphanumeric matches
                        // no case, so textValue is left unchanged and the result is true.
                        textValue = this.Text;
                        break;
                    case valueTypes.Time:
                        textValue = this.Text;
                        break;
                    case valueTypes.DateTime:
                        textValue = this.Text;
                        break;
                }
            }
            catch (Exception)
            {
                // Any exception during conversion is reported as failure and does not propagate.
                return false;
            }
            return true;
        }

        /// <summary>
        /// used to load value into the textbox
        /// </summary>
        /// <param name="textToFormat">value type to Format</param>
        public void SetStandardTextToFormat(string textToFormat)
        {
            // Converts an invariant-culture number such as "1234.5" into the control's display
            // form. With two decimal places and a comma decimal separator it shows "1234,50",
            // without group separators. Text that does not parse is shown as given, and other
            // types pass through unchanged.
            if (ValueType == valueTypes.IntegerDec || ValueType == valueTypes.Decimal)
            {
                try
                {
                    this.SetNumberFormatInfo();
                    textToFormat = decimal.Parse(textToFormat, this.invariantNumberFormat).ToString("N", this.numberFormatInfo);
                }
                catch (Exception)
                {
                }
            }
            // Goes through the Text override, so DateTime values in year/month/day/hour/minute
            // form are reformatted here as well.
            this.Text = textToFormat;
        }

        /// <summary>
        /// used to save value into the value type source
        /// </summary>
        /// <param name="textToStandard">value type to standard</param>
        public void FormatTextToStandard(ref string textToStandard)
        {
            if (this.ValueType == valueTypes.IntegerDec || this.ValueType == valueTypes.Decimal)
            {
                // textModified is saved first and restored afterwards, so reading the value out
                // does not count as an edit. The exception is a parse failure, where the Minimum
                // fallback is reported as a change.
                bool currentTextModified = this.textModified;
                try
                {
                    this.SetNumberFormatInfo();
                    textToStandard = this.Text;
                    decimal value = ConvertFromFormatTextToDec(textToStandard);
                    // The inverse of SetStandardTextToFormat: display text such as "(1234,50)" is
                    // parsed with the culture format and written as "-1234.50" in invariant form
                    // with DecimalPlaces digits.
                    textToStandard = value.ToString("N", this.invariantNumberFormat);
                }
                catch (Exception)
                {
                    // Minimum is written with the current culture's integer formatting, where only
                    // the negative sign could differ from the invariant form.
                    textToStandard = minimum.ToString();
                    currentTextModified = true;
                }
                this.textModified = currentTextModified;
            }
            else
            {
                textToStandard = this.Text;
            }
        }

        #endregion
        #region override methods
        /// <summary>
        /// Override the OnKeyPress method for class CustomTextBox
        /// </summary>
        /// <param name="e">KeyPress events</param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Enter in IntegerDec or Decimal mode runs the leave validation in place, so the value
            // is clamped and reformatted while the control keeps focus. Enter is a control
            // character, so nothing below filters it.
            if (e.KeyChar == ENTERKEY)
            {
                if (ValueType == valueTypes.IntegerDec || ValueType == valueTypes.Decimal)
                {
                    this.OnLeave(e);
                }
            }
            // Control characters such as Backspace and Ctrl+key combinations skip all filtering.
            if (!char.IsControl(e.KeyChar))
            {
                char upperCaseKeyChar = e.KeyChar;
                // The upper-cased copy is used only for matching; the character inserted is still
                // e.KeyChar until TextChanged upper-cases the text.
                if (this.convertToUpperCase == true)
                {
                    upperCaseKeyChar = char.ToUpper(e.KeyChar);
                }
                // The set is rebuilt on every key, so changes to ValueType, IsNegativeNeeded,
                // IsFNeeded or the thread culture apply at once.
                this.SetRestrictedChars();
                if (this.restrictedChars != null)
                {
                    char[] charTextbox = this.restrictedChars.ToCharArray();
                    bool foundChars = false;
                    // Deny-list mode rejects the key on the first match. Allow-list mode records a
                    // match and rejects the key afterwards if none was found; for example
                    // IntegerOctal rejects "8" because NUMBEROCT lacks it.
                    foreach (char c in charTextbox)
                    {
                        if (this.isValidChars == false)
                        {
                            if (upperCaseKeyChar == c)
                            {
                                e.Handled = true;
                                break;
                            }
                        }
                        else
                        {
                            if (upperCaseKeyChar == c)
                            {
                                foundChars = true;
                                break;
                            }
                        }
                    }
                    if (this.isValidChars == true && foundChars == false)
                    {
                        e.Handled = true;
                    }
                }

                // Position and count checks run only for keys that passed the set, and each helper
                // returns true to reject. Alphanumeric, Date, Time and DateTime have no such
                // checks.
                if (!e.Handled)
                {
                    switch (this.ValueType)
                    {
                        case valueTypes.IntegerDec:
                            e.Handled = this.CheckInputCharForDecAndOctInt(upperCaseKeyChar);
                            break;
                        case valueTypes.IntegerOctal:
                            e.Handled = this.CheckInputCharForDecAndOctInt(upperCaseKeyChar);
                            break;
                        case valueTypes.Decimal:
                            e.Handled = this.CheckInputCharForDecimal(upperCaseKeyChar);
                            break;
                        case valueTypes.IntegerHex:
                            e.Handled = this.CheckInputCharForHex(upperCaseKeyChar);
                            break;
                    }
                }
            }
            base.OnKeyPress(e);
        }
        #endregion

        #region OnLeave
        /// <summary>
        /// Override the OnLeave method for class CustomTextBox
        /// </summary>
        /// <param name="e">Lost Focus Event</param>
        protected override void OnLeave(EventArgs e)
        {
            // Every leave ends the one-step undo, so UndoText does nothing until the next edit.
            this.canUndo = false;
            // Unmodified text skips every check. textModified is cleared by text changes while
            // ValuefromLoad or ReadOnly is set, by UndoText and through the TextModified property.
            if (this.textModified == false)
            {
                base.OnLeave(e);
                return;
            }
            if (!this.ReadOnly)
            {
                object textValue = null;
                this.SetNumberFormatInfo();
                // Text longer than MaxLength is cut to it first; a MaxLength of 0 skips the cut.
                if (this.Text.Length > this.MaxLength && this.MaxLength > 0)
                    this.Text = this.Text.Substring(0, this.MaxLength);
                // Sets isFoundError, which chooses between the formatting branch and the fallback
                // branch below.
                this.CheckTextStringOnLeave(this.Text);
                if (this.isFoundError == false)
                {
                    switch (this.ValueType)
                    {
                        case valueTypes.IntegerDec:
                            // On success the value, clamped as in GetValidTextValue, is shown with
                            // "N", without decimals or group separators, so "007" becomes "7". On
                            // failure OnLeave returns at once, so base.OnLeave is not called and
                            // the text stays as typed.
                            if (this.GetValidTextValue(ref textValue))
                            {
                                this.Text = ((decimal)textValue).ToString("N", this.numberFormatInfo);
                            }
                            else
                            {
                                return;
                            }
                            break;
                        case valueTypes.IntegerOctal:
                            string preZero = null;
                            // Octal and hex values are padded with leading zeros up to MaxLength.
                            // For example, MaxLength 4 turns "17" into "0017". A box left at the
                            // default MaxLength, Int32.MaxValue, is not padded.
                            for (int i = 0; this.MaxLength < Int32.MaxValue && i < this.MaxLength - this.Text.Length; i++)
                                preZero = preZero + "0";
                            if (preZero != null)
                                this.Text = this.Text.Insert(0, preZero);
                            break;
                        case valueTypes.IntegerHex:
                            string textstringHex = this.Text.ToUpper();
                            // Hex text is clamped to [Minimum, Maximum] and written back in
                            // uppercase. Convert.ToString with base 16 writes a negative bound in
                            // two's complement. Set or pasted text that makes no hex number in
                            // Int32, such as one with a sign, falls back to Minimum.
                            int textValHex;
                            bool isHexNumber = int.TryParse(textstringHex, NumberStyles.HexNumber, null, out textValHex);
                            if (isHexNumber && textValHex > this.Maximum)
                            {
                                textstringHex = Convert.ToString(this.Maximum, 16);
                                textstringHex = textstringHex.ToUpper();
                            }
                            else if (!isHexNumber || textValHex < this.Minimum || this.Text == string.Empty)
                            {
                                textstringHex = Convert.ToString(this.Minimum, 16);
                                textstringHex = textstringHex.ToUpper();
                            }
                            // Text is written only when it differs, so an unchanged value raises
                            // no extra TextChanged.
                            if (textstringHex != this.Text)
                            {
                                this.Text = textstringHex;
                            }
                            // Padding is counted from textstringHex; with MaxLength 4, "1F"
                            // becomes "001F".
                            string preZeroHex = null;
                            for (int i = 0; this.MaxLength < Int32.MaxValue && i < this.MaxLength - textstringHex.Length; i++)
                                preZeroHex = preZeroHex + "0";
                            if (preZeroHex != null)
                                this.Text = this.Text.Insert(0, preZeroHex);
                            break;
                        // Decimal output carries DecimalPlaces digits: with 2 places, "3.1"
                        // becomes "3.10" in the culture's format.
                        case valueTypes.Decimal:
                            if (this.GetValidTextValue(ref textValue))
                            {
                                this.Text = ((decimal)textValue).ToString("N", this.numberFormatInfo);
                            }
                            else
                            {
                                return;
                            }
                            break;
                        // Input that does not split into the expected parts becomes the current
                        // date or time, and out-of-range parts are clamped.
                        case valueTypes.Date:
                            this.Text = this.CheckValidDate(this.Text);
                            break;
                        case valueTypes.Time:
                            this.Text = this.CheckValidTime(this.Text);
                            break;
                        case valueTypes.DateTime:
                            this.Text = this.CheckValidDateTime(this.Text);
                            break;
                        default:
                            break;
                    }
                }
        // this is for empty text error
                else
                {
                    // Fallback when the text failed CheckTextStringOnLeave: it was empty, held
                    // only signs or separators, held a forbidden character, or repeated a sign or
                    // parenthesis.
                    switch (this.ValueType)
                    {
                        // Hex replaces only empty text with Minimum in upper-case hex; non-empty
                        // text is kept and only padded.
                        case valueTypes.IntegerHex:
                            if (this.Text == string.Empty)
                            {
                                this.Text = Convert.ToString(this.Minimum, 16);
                                this.Text = this.Text.ToUpper();
                            }
                            string preZeroHex = null;
                            for (int i = 0; this.MaxLength < Int32.MaxValue && i < this.MaxLength - this.Text.Length; i++)
                                preZeroHex = preZeroHex + "0";
                            if (preZeroHex != null)
                                this.Text = this.Text.Insert(0, preZeroHex);
                            break;
                        case valueTypes.IntegerDec:
                            // IntegerDec always discards the text and shows Minimum: with Minimum
                            // -5 the box shows "-5".
                            this.Text = this.Minimum.ToString();
                            this.numberFormatInfo.NumberDecimalDigits = 0;
                            this.Text = int.Parse(this.Text).ToString("N", this.numberFormatInfo);
                            break;
                        case valueTypes.IntegerOctal:
                            if (this.Text == string.Empty)
                            {
                                // Empty octal text becomes Minimum in base 8 with a leading sign,
                                // so Minimum -9 gives "-11". Non-empty text is kept and padded
                                // with zeros up to MaxLength.
                                this.Text = (this.Minimum < 0 ? this.numberFormatInfo.NegativeSign : NULLSPACE) + Convert.ToString(Math.Abs(this.Minimum), 8);
                            }
                            string preZero = null;
                            for (int i = 0; this.MaxLength < Int32.MaxValue && i < this.MaxLength - this.Text.Length; i++)
                                preZero = preZero + "0";
                            if (preZero != null)
                                this.Text = this.Text.Insert(0, preZero);
                            break;
                        case valueTypes.Decimal:
                            // Decimal shows Minimum with DecimalPlaces digits: Minimum 3 with two
                            // places gives "3.00", using the culture's separator.
                            this.Text = this.Minimum.ToString();
                            this.numberFormatInfo.NumberDecimalDigits = this.DecimalPlaces;
                            this.Text = decimal.Parse(this.Text, this.invariantNumberFormat).ToString("N", this.numberFormatInfo);
                            break;
                        default:
                            break;
                    }
                }
            }
            base.OnLeave(e);
        }
        #endregion

        #region private method(s)
        /// <summary>
        /// Checks the key against the text as it will be once the selection is replaced: the
        /// selected characters are removed first, and selectionStart is where the key lands.
        /// Returns true to reject. Only the first character of the culture's negative sign is
        /// compared.
        /// </summary>
        private bool CheckInputCharForDecAndOctInt(char inputChar)
        {
            this.SetNumberFormatInfo();
            int selectionStart = this.SelectionStart;
            string text = this.Text.Remove(selectionStart, this.SelectedText.Length);
            string negativeSign = this.numberFormatInfo.NegativeSign;
            if (inputChar == negativeSign[0])
            {
                if (this.CheckErrorNegativeSign(selectionStart, text, inputChar) == true)
                {
                    return true;
                }
            }
            else
            {
                switch (inputChar)
                {
                    case '(':
                    case ')':
                        if (this.CheckErrorNegativeSign(selectionStart, text, inputChar) == true)
                        {
                            return true;
                        }
                        break;
                    case ' ':
                        if (this.CheckErrorNegativeSpace(selectionStart, text) == true)
                        {
                            return true;
                        }
                        break;
                    default:
                        if (this.CheckErrorForInputNumber(selectionStart, text) == true)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        private bool CheckInputCharForHex(char inputChar)
        {
            this.SetNumberFormatInfo();
            int selectionStart = this.SelectionStart;
            // The candidate text is built with the key inserted at the caret, replacing any
            // selection. Keys that push the value above Maximum are refused: with Maximum 255 and
            // text "FF", typing "0" gives 4080 and is rejected. Minimum is checked only on leave.
            string stringHex = this.Text.Remove(selectionStart, this.SelectedText.Length);
            stringHex = stringHex.Insert(selectionStart, inputChar.ToString());
            // A key that leaves no hex number in Int32, such as a minus sign, is rejected as well.
            int textValHex;
            if (!int.TryParse(stringHex, NumberStyles.HexNumber, null, out textValHex) || textValHex > this.Maximum)
            {
                return true;
            }
            return false;
        }

        private bool CheckInputCharForDecimal(char inputChar)
        {
            this.SetNumberFormatInfo();
            // Same flow as CheckInputCharForDecAndOctInt, with two more rules: the decimal
            // separator has its own checks, and digits typed after it are limited to
            // DecimalPlaces.
            string decimalSeparator = this.numberFormatInfo.NumberDecimalSeparator;
            int selectionStart = this.SelectionStart;
            string text = this.Text.Remove(selectionStart, this.SelectedText.Length);
            string negativeSign = this.numberFormatInfo.NegativeSign;
            if (inputChar == negativeSign[0])
            {
                if (this.CheckErrorNegativeSign(selectionStart, text, inputChar) == true)
                {
                    return true;
                }
            }
            else
            {
                switch (inputChar)
                {
                    case '(':
                    case ')':
                        if (this.CheckErrorNegativeSign(selectionStart, text, inputChar) == true)
                        {
                            return true;
                        }
                        break;
                    case ' ':
                        if (this.CheckErrorNegativeSpace(selectionStart, text) == true)
                        {
                            return true;
                        }
                        break;
                    default:
                        if (inputChar == char.Parse(decimalSeparator))
                        {
                            if (this.CheckErrorForDecimalSeparator(selectionStart, text) == true)
                            {
                                return true;
                            }
                        }
                        else
                        {
                            if (this.CheckErrorForInputNumber(selectionStart, text) == true)
                            {
                                return true;
                            }
                            if (text.IndexOf(decimalSeparator) != -1 && selectionStart > text.IndexOf(decimalSeparator))
                            {
                                string textCheckPlaceHolder = text;
                                textCheckPlaceHolder = textCheckPlaceHolder.Replace(FRONTPARENTHESIS, NULLSPACE);
                                textCheckPlaceHolder = textCheckPlaceHolder.Replace(LASTPARENTHESIS, NULLSPACE);
                                textCheckPlaceHolder = textCheckPlaceHolder.Replace(this.numberFormatInfo.NegativeSign, NULLSPACE);
                                textCheckPlaceHolder = textCheckPlaceHolder.Replace(" ", "");
                                // Counts digits after the separator with signs, parentheses and
                                // spaces removed. With DecimalPlaces 2 and "3.14", 4 - 1 - 1 = 2,
                                // so a third digit is rejected. Digits typed before the separator
                                // are not limited.
                                if (textCheckPlaceHolder.Length - textCheckPlaceHolder.IndexOf(decimalSeparator) - 1 >= this.decimalPlaces)
                                {
                                    return true;
                                }
                            }
                        }
                        break;
                }
            }
            return false;
        }

        // Validates the Checked Textbox String
        // of the textbox before setting the textbox to the formatted string
        private void CheckTextStringOnLeave(string textString)
        {
            // Decides on leave whether the text can be formatted. It only sets isFoundError and
            // never changes the text.
            this.SetNumberFormatInfo();
            string decimalSeparator = this.numberFormatInfo.NumberDecimalSeparator;
            // Reset first, so the flag reflects this run only.
            this.isFoundError = false;
            this.SetRestrictedChars();
            string textCheckPlaceHolder;
            // Empty Alphanumeric text is valid. Empty Date, Time or DateTime text also raises no
            // error, and OnLeave then replaces it with the current date or time.
            if (this.ValueType == valueTypes.Alphanumeric && textString == String.Empty)
            {
                return;
            }
            if (textString != null)
            {
                char[] charTextbox = textString.ToCharArray();
                // Stops at the first character that is outside an allow-list or inside a
                // deny-list.
                foreach (char c in charTextbox)
                {
                    if (this.isValidChars == true)
                    {
                        // SetRestrictedChars has just filled restrictedChars for every type
                        // except Alphanumeric, which filters nothing when it has no set.
                        if (this.restrictedChars != null && this.restrictedChars.IndexOf((char.ToString(c))) == -1)
                        {
                            this.isFoundError = true;
                            return;
                        }
                    }
                    else
                    {
                        if (this.restrictedChars != null && this.restrictedChars.IndexOf((char.ToString(c))) != -1)
                        {
                            this.isFoundError = true;
                            return;
                        }
                    }
                }
            }
            // For numeric types, text made only of parentheses, negative signs and decimal
            // separators, such as "-" or "()", counts as empty and is an error.
            if (this.ValueType != valueTypes.Alphanumeric && this.ValueType != valueTypes.Date && this.ValueType != valueTypes.Time && this.ValueType != valueTypes.DateTime)
            {
                textCheckPlaceHolder = textString.Replace(FRONTPARENTHESIS, String.Empty);
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(LASTPARENTHESIS, String.Empty);
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(this.numberFormatInfo.NegativeSign, String.Empty);
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(decimalSeparator, String.Empty);
                if (textCheckPlaceHolder == String.Empty)
                {
                    this.isFoundError = true;
                    return;
                }
            }

            switch (this.ValueType)
            {
                case valueTypes.IntegerDec:
                    // IntegerDec, IntegerOctal and Decimal reject a repeated "(", ")" or negative
                    // sign.
                    if (this.CheckNegativeSignAndParenthesis(textString))
                    {
                        if (textString == String.Empty)
                        {
                            this.isFoundError = true;
                            return;
                        }
                    }
                    else
                    {
                        this.isFoundError = true;
                        return;
                    }
                    break;
                case valueTypes.IntegerOctal:
                    if (this.CheckNegativeSignAndParenthesis(textString))
                    {
                        if (textString == String.Empty)
                        {
                            this.isFoundError = true;
                            return;
                        }
                    }
                    else
                    {
                        this.isFoundError = true;
                        return;
                    }
                    break;
                case valueTypes.Decimal:
                    if (this.CheckNegativeSignAndParenthesis(textString))
                    {
                        if (textString == String.Empty)
                        {
                            this.isFoundError = true;
                            return;
                        }
                    }
                    else
                    {
                        this.isFoundError = true;
                        return;
                    }

                    // Decimal also rejects a second decimal separator, as in "1.2.3".
                    if (textString.IndexOf(decimalSeparator) != -1 && textString.IndexOf(decimalSeparator) != textString.LastIndexOf(decimalSeparator))
                    {
                        this.isFoundError = true;
                        return;
                    }
                    break;
                case valueTypes.IntegerHex:
                    break;
                // Hex needs no further check here, and date, time and Alphanumeric text is
                // accepted.
                default:
                    return;
            }
        }

        /// <summary>
        /// Fills restrictedChars and isValidChars for the current ValueType, and for date and time
        /// types also sets MaxLength. It is called before every filter, so the result follows the
        /// current type, culture and flags.
        /// </summary>
        private void SetRestrictedChars()
        {
            this.SetNumberFormatInfo();
            string decimalSeparator = this.numberFormatInfo.NumberDecimalSeparator;
            switch (this.ValueType)
            {
                case valueTypes.IntegerDec:
                    // Every numeric, date and time type switches the control into allow-list mode
                    // and replaces any RestrictedChars set by the user. Only Alphanumeric uses
                    // the user's own set and mode.
                    this.isValidChars = true;
                    this.restrictedChars = NUMBERDEC;
                    break;
                case valueTypes.IntegerOctal:
                    this.isValidChars = true;
                    this.restrictedChars = NUMBEROCT;
                    break;
                case valueTypes.IntegerHex:
                    this.isValidChars = true;
                    if (isFNeeded)
                    {
                        this.restrictedChars = NUMBERHEX;
                    }
                    else
                    {
                        this.restrictedChars = NUMBERHEXNOF;
                    }
                    break;
                case valueTypes.Decimal:
                    this.isValidChars = true;
                    this.restrictedChars = NUMBERDEC;
                    // The culture decimal separator goes in front of the digits, giving
                    // ".0123456789" in a culture that uses a period.
                    this.restrictedChars = this.restrictedChars.Insert(0, this.numberFormatInfo.NumberDecimalSeparator);
                    break;
                case valueTypes.Alphanumeric:
                    // Alphanumeric goes back to the user's own set and mode. If it has no
                    // restricted set, nothing is filtered. The early return also skips the
                    // negative-sign block below.
                    this.restrictedChars = this.userRestrictedChars;
                    this.isValidChars = this.userIsValidChars;
                    if (this.restrictedChars == null)
                        return;
                    break;
                case valueTypes.Date:
                    this.isValidChars = true;
                    this.restrictedChars = NUMBERDEC + this.dateTimeFormatInfo.DateSeparator;
                    // Eight digits plus two date separators, which is 10 characters with "/".
                    // MaxLength is rewritten here on every call for date and time types, so a
                    // value set from outside does not last.
                    this.MaxLength = 8 + 2 * this.dateTimeFormatInfo.DateSeparator.Length;// dd/mm/yyyy
                    break;
                case valueTypes.Time:
                    this.isValidChars = true;
                    this.restrictedChars = NUMBERDEC + this.dateTimeFormatInfo.TimeSeparator;
                    // Four digits and one time separator, which is 5 characters with ":".
                    this.MaxLength = 4 + this.dateTimeFormatInfo.TimeSeparator.Length; //hh:mm
                    // A lower-case "h" in the short time pattern means a 12-hour clock, so a space
                    // and the AM and PM designators are allowed too. With "AM", "PM" and ":" the
                    // limit becomes 5 + 2 + 2 + 1 = 10.
                    if (this.dateTimeFormatInfo.ShortTimePattern.IndexOf("h") != -1)
                    {
                        this.restrictedChars = this.restrictedChars + " " + this.dateTimeFormatInfo.AMDesignator + this.dateTimeFormatInfo.PMDesignator;
                        this.MaxLength = this.MaxLength + this.dateTimeFormatInfo.AMDesignator.Length + this.dateTimeFormatInfo.PMDesignator.Length + 1; //am / pm
                    }
                    break;
                case valueTypes.DateTime:
                    this.isValidChars = true;
                    this.restrictedChars = NUMBERDEC + this.dateTimeFormatInfo.DateSeparator + this.dateTimeFormatInfo.TimeSeparator + " ";
                    // Twelve digits, one space, two date separators and one time separator: 16
                    // characters with "/" and ":".
                    this.MaxLength = 13 + 2 * (this.dateTimeFormatInfo.DateSeparator.Length) + this.dateTimeFormatInfo.TimeSeparator.Length;// dd/mm/yyyy hh:mm
                    if (this.dateTimeFormatInfo.ShortTimePattern.IndexOf("h") != -1)
                    {
                        this.restrictedChars = this.restrictedChars + this.dateTimeFormatInfo.AMDesignator + this.dateTimeFormatInfo.PMDesignator;
                        this.MaxLength = this.MaxLength + this.dateTimeFormatInfo.AMDesignator.Length + this.dateTimeFormatInfo.PMDesignator.Length + 1; //am / pm
                    }
                    break;
            }
            // Numeric types that accept negatives gain a space, the negative sign and parentheses
            // in front, giving " -()0123456789" for IntegerDec in a culture whose sign is "-".
            if (this.IsNegativeNeeded && (this.ValueType != valueTypes.Alphanumeric) && (this.ValueType != valueTypes.Date) && (this.ValueType != valueTypes.Time ) && (this.ValueType != valueTypes.DateTime ))
            {
                this.restrictedChars = this.restrictedChars.Insert(0, PARENTHESIS);
                this.restrictedChars = this.restrictedChars.Insert(0, this.numberFormatInfo.NegativeSign);
                this.restrictedChars = this.restrictedChars.Insert(0, " ");
            }
        }

        /// <summary>
        /// Returns true when "(", ")" and the negative sign each appear at most once. It does not
        /// check that the parentheses pair up or where they stand; CheckErrorNegativeSign enforces
        /// position while typing.
        /// </summary>
        private bool CheckNegativeSignAndParenthesis(string textString)
        {
            this.SetNumberFormatInfo();
            if (textString.IndexOf(FRONTPARENTHESIS) != -1 && textString.IndexOf(FRONTPARENTHESIS) != textString.LastIndexOf(FRONTPARENTHESIS))
            {
                return false;
            }
            if (textString.IndexOf(LASTPARENTHESIS) != -1 && textString.IndexOf(LASTPARENTHESIS) != textString.LastIndexOf(LASTPARENTHESIS))
            {
                return false;
            }
            if (textString.IndexOf(this.numberFormatInfo.NegativeSign) != -1 && textString.IndexOf(this.numberFormatInfo.NegativeSign) != textString.LastIndexOf(this.numberFormatInfo.NegativeSign))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the control's own refreshed object, so any change a caller makes to it lasts
        /// only until the next SetNumberFormatInfo call.
        /// </summary>
        public NumberFormatInfo NumberFormatInfo
        {
            get
            {
                this.SetNumberFormatInfo();
                return this.numberFormatInfo;
            }
        }

        /// <summary>
        /// Rebuilds all three format objects from the current thread culture on every call. The
        /// culture's objects are cloned, so emptying the group separator does not alter them; with
        /// no separator, "N" prints 1234567 as "1234567". Decimal digits are DecimalPlaces for
        /// Decimal and 0 for every other type.
        /// </summary>
        private void SetNumberFormatInfo()
        {
            this.dateTimeFormatInfo = (System.Globalization.DateTimeFormatInfo)Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone();
            this.numberFormatInfo = (System.Globalization.NumberFormatInfo)Thread.CurrentThread.CurrentCulture.NumberFormat.Clone();
            this.numberFormatInfo.NumberGroupSeparator = NULLSPACE;
            this.invariantNumberFormat = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.InvariantInfo.Clone();
            this.invariantNumberFormat.NumberGroupSeparator = NULLSPACE;
            if (this.valueType == valueTypes.Decimal)
            {
                this.numberFormatInfo.NumberDecimalDigits = this.decimalPlaces;
                this.invariantNumberFormat.NumberDecimalDigits = this.decimalPlaces;
            }
            else
            {
                this.numberFormatInfo.NumberDecimalDigits = 0;
                this.invariantNumberFormat.NumberDecimalDigits = 0;
            }
        }

        /// <summary>
        /// control the text change even in control
        /// </summary>
        /// <param name="sender">null</param>
        /// <param name="e">textbox textchange event</param>
        private void CustomTextBoxTextChanged(object sender, EventArgs e)
        {
            // Runs after every text change, including pastes and Text assignments, and removes the
            // characters that the current set forbids.
            if (this.isSettingFontStyle == false)
            {
                // Loaded or read-only text is left as it is and marked unmodified.
                if (this.valuefromLoad == true ||
                    this.ReadOnly == true)
                {
                    this.textModified = false;
                    return;
                }
                this.SetRestrictedChars();
                // The caret is saved because reassigning Text moves it.
                int selectionStart = this.SelectionStart;
                if (this.convertToUpperCase == true ||
                    this.ValueType == valueTypes.IntegerHex)
                {
                    // Hex text is always upper-cased, whatever ConvertToUpperCase says.
                    this.Text = this.Text.ToUpper();
                }
                string textCheckPlaceHolder = this.Text;
                if (textCheckPlaceHolder != null)
                {
                    // Each forbidden character is removed at all its occurrences, so in IntegerDec
                    // mode a pasted "12a3b" becomes "123".
                    char[] charTextbox = textCheckPlaceHolder.ToCharArray();
                    foreach (char c in charTextbox)
                    {
                        if (this.isValidChars == true)
                        {
                            if (this.restrictedChars != null && this.restrictedChars.IndexOf((char.ToString(c))) == -1)
                            {
                                textCheckPlaceHolder = textCheckPlaceHolder.Replace(c.ToString(), String.Empty);
                            }
                        }
                        else
                        {
                            if (this.restrictedChars != null && this.restrictedChars.IndexOf((char.ToString(c))) != -1)
                            {
                                textCheckPlaceHolder = textCheckPlaceHolder.Replace(c.ToString(), String.Empty);
                            }
                        }
                    }
                }
                this.Text = textCheckPlaceHolder;
                this.SelectionStart = selectionStart;
                // Any filtered change marks the text modified for OnLeave and enables one undo
                // step.
                this.textModified = true;
                this.canUndo = true;
            }
        }

        /// <summary>
        /// Position rules for sign keys, checked on the text without the selection. "(" goes only
        /// at the start, and only if neither a sign nor "(" is present. ")" goes only at the end,
        /// never at the start, and only when no ")" or negative sign is present. The negative sign
        /// needs no sign or parenthesis present and goes at the start or the end: with "12", "-" at
        /// position 2 gives "12-", which parses as -12.
        /// </summary>
        private bool CheckErrorNegativeSign(int selectionStart, string currentText, char inputChar)
        {
            switch (inputChar)
            {
                case '(':
                    if (selectionStart != 0 || currentText.IndexOf(this.numberFormatInfo.NegativeSign) != -1 || currentText.IndexOf(FRONTPARENTHESIS) != -1)
                    {
                        return true;
                    }
                    break;
                case ')':
                    if (selectionStart == 0 || currentText.IndexOf(LASTPARENTHESIS) != -1 || currentText.IndexOf(this.numberFormatInfo.NegativeSign) != -1)
                    {
                        return true;
                    }
                    if (selectionStart != currentText.Length)
                    {
                        return true;
                    }
                    break;
                default:
                    if (currentText.IndexOf(this.numberFormatInfo.NegativeSign) != -1 || currentText.IndexOf(FRONTPARENTHESIS) != -1 || currentText.IndexOf(LASTPARENTHESIS) != -1)
                    {
                        return true;
                    }
                    if (selectionStart != 0 && selectionStart != currentText.Length)
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Allows a single space, and none after a closing parenthesis; spaces are removed before
        /// any parsing.
        /// </summary>
        private bool CheckErrorNegativeSpace(int selectionStart, string currentText)
        {
            if (currentText.IndexOf(" ") != -1)
            {
                return true;
            }
            if (currentText.IndexOf(LASTPARENTHESIS) != -1 && selectionStart >= currentText.IndexOf(LASTPARENTHESIS) + 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rejects the separator when one is already present or DecimalPlaces is 0, when it would
        /// go in front of a leading "(", or when it would go after ")".
        /// </summary>
        private bool CheckErrorForDecimalSeparator(int selectionStart, string currentText)
        {
            if (currentText.IndexOf(this.numberFormatInfo.NumberDecimalSeparator) != -1 || this.DecimalPlaces == 0)
            {
                return true;
            }
            if (currentText.IndexOf(FRONTPARENTHESIS) != -1 && selectionStart == 0)
            {
                return true;
            }
            if (currentText.IndexOf(LASTPARENTHESIS) != -1 && selectionStart > currentText.IndexOf(LASTPARENTHESIS))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// For digit keys: none directly after ")", none in front of a leading "(", and after the
        /// separator no more than DecimalPlaces digits. In integer modes the allow-list keeps the
        /// separator out of the text, so only the first two rules apply there.
        /// </summary>
        private bool CheckErrorForInputNumber(int selectionStart, string currentText)
        {
            if (currentText.IndexOf(LASTPARENTHESIS) != -1 && currentText.IndexOf(LASTPARENTHESIS) + 1 == selectionStart)
            {
                return true;
            }
            if (currentText.IndexOf(FRONTPARENTHESIS) != -1 && selectionStart == 0)
            {
                return true;
            }
            if (currentText.IndexOf(this.numberFormatInfo.NumberDecimalSeparator) != -1 && selectionStart > currentText.IndexOf(this.numberFormatInfo.NumberDecimalSeparator))
            {
                string textCheckPlaceHolder = currentText;
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(FRONTPARENTHESIS, NULLSPACE);
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(LASTPARENTHESIS, NULLSPACE);
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(this.numberFormatInfo.NegativeSign, NULLSPACE);
                textCheckPlaceHolder = textCheckPlaceHolder.Replace(" ", "");
                if (textCheckPlaceHolder.Length - textCheckPlaceHolder.IndexOf(this.numberFormatInfo.NumberDecimalSeparator) - 1 >= this.decimalPlaces)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds a valid date from the text and returns it as the culture short date. Today's
        /// year, month and day are the defaults.
        /// </summary>
        private string CheckValidDate(string date)
        {
            this.dateTimeFormatInfo = (DateTimeFormatInfo)Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone();
            System.DateTime currentDateTime = System.DateTime.Now;

            string year = currentDateTime.Year.ToString("0000");
            string month = currentDateTime.Month.ToString("00");
            string day = currentDateTime.Day.ToString("00");

            char[] separator = this.dateTimeFormatInfo.DateSeparator.ToCharArray();
            // The text is used only when it has exactly three parts of 1 to 4 characters each;
            // otherwise today's date is returned.
            string[] dateArray = date.Split(separator);
            //check invalid string
            bool validDate = true;
            if (dateArray.Length == 3)
            {
                for (int i = 0; i < 3; i++)
                {
                    if (dateArray[i].Length == 0 || dateArray[i].Length > 4)
                    {
                        validDate = false;
                        break;
                    }
                }
            }
            else
            {
                validDate = false;
            }
            //reset date string
            if (validDate)
            {
                // Parts are matched to year, month and day by their order in the culture short
                // date pattern: "dd/MM/yyyy" becomes "dd", "mm", "yyyy", so the first part is the
                // day.
                string shortDatePattern = this.dateTimeFormatInfo.ShortDatePattern;
                shortDatePattern = shortDatePattern.Replace(this.dateTimeFormatInfo.DateSeparator, SEPARATORDATETIME);
                shortDatePattern = shortDatePattern.ToLower();
                char[] patternSeparator = SEPARATORDATETIME.ToCharArray();
                string[] formatDate = shortDatePattern.Split(patternSeparator);
                for (int indexDate = 0; indexDate < 3; indexDate++)
                {
                    if (formatDate[indexDate].IndexOf("y") != -1)
                    {
                        year = dateArray[indexDate];
                    }
                    if (formatDate[indexDate].IndexOf("m") != -1)
                    {
                        month = dateArray[indexDate];
                    }
                    if (formatDate[indexDate].IndexOf("d") != -1)
                    {
                        day = dateArray[indexDate];
                    }
                }
            }
            string yearCompare = currentDateTime.Year.ToString("0000");
            //covert year to 4 digits
            if (year.Length < yearCompare.Length)
            {
                // A short year takes its missing leading digits from the current year, so "5"
                // becomes "2025" when the current year is 2025.
                year = yearCompare.Substring(0, yearCompare.Length - year.Length) + year;
            }

            int valueYear = Convert.ToInt32(year);
            if (valueYear == 0)
            {
                valueYear = currentDateTime.Year;
            }

            int valueMonth = Convert.ToInt32(month);
            if (valueMonth == 0)
            {
                valueMonth = currentDateTime.Month;
            }
            int maxMonth = 12;
            // Month is clamped to 12, and zero parts take today's values.
            if (valueMonth > maxMonth)
            {
                valueMonth = maxMonth;
            }

            int valueDay = Convert.ToInt32(day);
            if (valueDay == 0)
            {
                valueDay = currentDateTime.Day;
            }
            // Day is clamped to the length of the month, so day 31 in month 4 becomes 30.
            if (valueDay > System.DateTime.DaysInMonth(valueYear, valueMonth))
            {
                valueDay = System.DateTime.DaysInMonth(valueYear, valueMonth);
            }
            System.DateTime dateToFormat = new System.DateTime(valueYear, valueMonth, valueDay, 0, 0, 0, 0);
            return dateToFormat.ToShortDateString();
        }

        private string CheckValidTime(string time)
        {
            this.dateTimeFormatInfo = (DateTimeFormatInfo)Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone();
            System.DateTime currentDateTime = System.DateTime.Now;

            // The current hour and minute are the defaults, used when the text does not split into
            // exactly two parts of 1 or 2 characters.
            string hour = currentDateTime.Hour.ToString("00");
            string minute = currentDateTime.Minute.ToString("00");
            //check is AM/PM
            string amPmDesignator = string.Empty;
            // If both designators occur, PM wins because it is checked second. A designator that
            // is found is removed, along with all spaces, before splitting.
            if (time.IndexOf(this.dateTimeFormatInfo.AMDesignator) != -1)
            {
                amPmDesignator = this.dateTimeFormatInfo.AMDesignator;
            }
            if (time.IndexOf(this.dateTimeFormatInfo.PMDesignator) != -1)
            {
                amPmDesignator = this.dateTimeFormatInfo.PMDesignator;
            }
            //remove empty & AM/PM if needed
            if (amPmDesignator != string.Empty)
            {
                time = time.Replace(amPmDesignator, "");
                time = time.Replace(" ", "");
            }

            char[] separator = this.dateTimeFormatInfo.TimeSeparator.ToCharArray();
            string[] timeArray = time.Split(separator);

            //check invalid string
            bool validTime = true;
            if (timeArray.Length == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    if (timeArray[i].Length == 0 || timeArray[i].Length > 2)
                    {
                        validTime = false;
                        break;
                    }
                }
            }
            else
            {
                validTime = false;
            }

            // Parts are matched to hour and minute by their order in the short time pattern.
            string timeFormatPattern = this.dateTimeFormatInfo.ShortTimePattern;
            //reset date string
            if (validTime)
            {
                timeFormatPattern = timeFormatPattern.Replace(this.dateTimeFormatInfo.TimeSeparator, SEPARATORDATETIME);
                timeFormatPattern = timeFormatPattern.ToLower();
                char[] patternSeparator = SEPARATORDATETIME.ToCharArray();
                string[] formatTime = timeFormatPattern.Split(patternSeparator);
                for (int indexTime = 0; indexTime < formatTime.Length; indexTime++)
                {
                    if (formatTime[indexTime].IndexOf("h") != -1)
                    {
                        hour = timeArray[indexTime];
                    }
                    if (formatTime[indexTime].IndexOf("m") != -1)
                    {
                        minute = timeArray[indexTime];
                    }
                }
            }
            
            int valueHour = Convert.ToInt32(hour);
            int valueMinute = Convert.ToInt32(minute);
            timeFormatPattern = this.dateTimeFormatInfo.ShortTimePattern;
            // For 12-hour patterns, hours over 12 become 12, PM adds 12 except for 12 PM, and 12
            // without PM becomes 0. So "7:05 PM" gives 19:05 and "12:30 AM" gives 0:30. For
            // 24-hour patterns the hour is clamped at 23.
            if (timeFormatPattern.IndexOf("h")!=-1)
            {
                int maxHour = 12;
                if (valueHour > maxHour)
                {
                    valueHour = maxHour;
                }
                if (amPmDesignator.Equals(this.dateTimeFormatInfo.PMDesignator))
                {
                    valueHour = valueHour + maxHour;
                    if (valueHour == 24)
                    {
                        valueHour = maxHour;
                    }
                }
                else if( valueHour == maxHour )
                {
                    valueHour = 0;
                }
            }
            else
            {
                int maxHour = 23;
                if (valueHour > maxHour)
                {
                    valueHour = maxHour;
                }    
            }
            
            // Minutes are clamped at 59. The result is built on today's date only so the time can
            // be formatted.
            int maxMinute = 59;
            if (valueMinute > maxMinute)
            {
                valueMinute = maxMinute;
            }
            System.DateTime dateToFormat = new System.DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, valueHour, valueMinute, 0, 0);
            return dateToFormat.ToShortTimeString();
        }

		/// <summary>
		/// Splits combined text into a date and a time and validates each with the two methods
		/// above.
		/// </summary>
		private string CheckValidDateTime(string dateAndTime)
		{
			this.dateTimeFormatInfo = (DateTimeFormatInfo)Thread.CurrentThread.CurrentCulture.DateTimeFormat.Clone();
			System.DateTime currentDateTime = System.DateTime.Now;

			string date = currentDateTime.ToShortDateString();
			string time = currentDateTime.ToShortTimeString();
            // The date separator, the time separator and spaces all become "/", so a date, a time
            // and a designator split into six parts with the designator last.
            dateAndTime = dateAndTime.Replace(this.dateTimeFormatInfo.DateSeparator, SEPARATORDATETIME);
            dateAndTime = dateAndTime.Replace(this.dateTimeFormatInfo.TimeSeparator, SEPARATORDATETIME);
			dateAndTime = dateAndTime.Replace(" ", SEPARATORDATETIME);
            string amPmDesignator = string.Empty;
			char[] separator = SEPARATORDATETIME.ToCharArray();
            string[] dateTimeArray = dateAndTime.Split(separator);
            //check is AM/PM
            if (dateAndTime.IndexOf(this.dateTimeFormatInfo.AMDesignator) != -1)
            {
                amPmDesignator = this.dateTimeFormatInfo.AMDesignator;
            }
            if (dateAndTime.IndexOf(this.dateTimeFormatInfo.PMDesignator) != -1)
            {
                amPmDesignator = this.dateTimeFormatInfo.PMDesignator;
            }

            // With at least five parts, the first three rebuild the date and the next two, plus
            // any designator, rebuild the time. Otherwise the current date and time, as text, are
            // used and then validated.
            if (dateTimeArray.Length >= 5)
			{
                date = dateTimeArray[0] + this.dateTimeFormatInfo.DateSeparator + dateTimeArray[1] + this.dateTimeFormatInfo.DateSeparator + dateTimeArray[2];//dd/mm/yyyy
                // Trim drops the trailing space when no designator was found.
                time = (dateTimeArray[3] + this.dateTimeFormatInfo.TimeSeparator + dateTimeArray[4] + " " + amPmDesignator).Trim();// hh:mm am/pm
            }
			
			// Each half is clamped by the same rules as Date and Time mode.
			date = CheckValidDate(date);
			time = CheckValidTime(time);
			return date + " " + time;
        }

        #endregion
        #region Menu
        public void mnuUndoClick(object sender, System.EventArgs e)
        {
            // UndoText honours canUndo, so this item acts only after an edit made since the last
            // leave or undo.
            this.UndoText();
        }

        public void mnuCopyClick(object sender, System.EventArgs e)
        {
            base.Copy();
        }

        public void mnuPasteClick(object sender, System.EventArgs e)
        {
            this.Paste();
        }

        /// <summary>
        /// Pastes, then restyles the whole text with the control's Font and ForeColor so pasted
        /// formatting is overwritten, leaving the caret at the end. Calls made through a
        /// RichTextBox or TextBoxBase reference run the inherited Paste and skip the restyling.
        /// </summary>
        public void Paste()
        {
            base.Paste();
            this.SetFontStyle(this.ForeColor);
        }

        public void mnuCutClick(object sender, System.EventArgs e)
        {
            base.Cut();
        }

        public void mnuDeleteClick(object sender, System.EventArgs e)
        {
            this.DeleteText();
        }

        /// <summary>
        /// Clears the selection if there is one; otherwise removes the one character after the
        /// caret and puts the caret back. At the end of the text it does nothing, and exceptions
        /// are ignored.
        /// </summary>
        public void DeleteText()
        {
            try
            {
                if (!this.SelectedText.Equals(string.Empty))
                {
                    this.SelectedText = string.Empty;
                }
                else if (!this.Text.Equals(string.Empty) && this.SelectionStart < this.Text.Length)
                {
                    int intSelectionStart = this.SelectionStart;
                    this.Text = this.Text.Remove(this.SelectionStart, 1);
                    this.SelectionStart = intSelectionStart;
                }
            }
            catch (Exception)
            {
            }
        }

        public void mnuSelectAllClick(object sender, System.EventArgs e)
        {
            base.SelectAll();
        }

        public void ContextMenuPopup(object sender, System.EventArgs e)
        {
            // In read-only mode only Copy, when something is selected, and Select All are enabled.
            if (this.ReadOnly == true)
            {
                this.mnuCut.Enabled = false;
                this.mnuPaste.Enabled = false;
                this.mnuDelete.Enabled = false;
                if (this.SelectedText == string.Empty)
                {
                    this.mnuCopy.Enabled = false;
                }
                else
                {
                    this.mnuCopy.Enabled = true;
                }
            }
            else
            {
                if (this.SelectedText == string.Empty)
                {
                    this.mnuCut.Enabled = false;
                    this.mnuCopy.Enabled = false;
                    this.mnuDelete.Enabled = false;
                }
                else
                {
                    // A non-zero mask character disables Cut and Copy for a selection, while
                    // Delete stays enabled.
                    if (this.PasswordChar != 0)
                    {
                        this.mnuCut.Enabled = false;
                        this.mnuCopy.Enabled = false;
                    }
                    else
                    {
                        this.mnuCut.Enabled = true;
                        this.mnuCopy.Enabled = true;
                    }
                    this.mnuDelete.Enabled = true;
                }

                // Paste is enabled only when the clipboard holds Unicode text. The Undo item is
                // never disabled here.
                string strCBText = Clipboard.GetText(TextDataFormat.UnicodeText);
                if (strCBText == null || strCBText == string.Empty)
                {
                    this.mnuPaste.Enabled = false;
                }
                else
                {
                    this.mnuPaste.Enabled = true;
                }
            }
            this.mnuSelectAll.Enabled = true;
        }

        /// <summary>
        /// A single step: base.Undo runs only while canUndo is set. Afterwards both canUndo and
        /// textModified are cleared, so the next leave does no validation.
        /// </summary>
        public void UndoText()
        {
            if (this.canUndo == true)
            {
                base.Undo();
                this.canUndo = false;
                this.textModified = false;
            }
        }

        public Boolean CanUndoText()
        {
            return this.canUndo;
        }

        public void SetCanUndo(Boolean undoValue)
        {
            // Lets a caller turn the one-step undo on or off directly.
            this.canUndo = undoValue;
        }

        #endregion
        #region EventHandlers for Context Menus

        void mnuDrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            try
            {
                // Draws each item through CDrawMenu: the background first, with the selected
                // state, then either the separator or the item. Any exception is swallowed, which
                // ends the draw for that item.
                MenuItem myItem = (MenuItem)sender;
                CDrawMenu myDraw = new CDrawMenu(myItem, e.Graphics);
                bool bSelected = (e.State & DrawItemState.Selected) > 0;
                myDraw.DrawBackground(e.Bounds, bSelected);
                //if seperater
                if (myDraw.IsSeperator())
                {
                    myDraw.DrawSeperator(e.Bounds);
                    return;
                }
                //if menuitem
                myDraw.DrawMenu(e.Bounds, bSelected, false, null);
            }
            catch (Exception)
            {
            }
        }
		
        void mnuMeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e)
        {
            try
            {
                // Item size comes from CDrawMenu; on an exception the event keeps its default
                // size.
                MenuItem myItem = (MenuItem)sender;
                CDrawMenu myDraw = new CDrawMenu(myItem, e.Graphics);
                e.ItemHeight = myDraw.CalcHeight();
                e.ItemWidth = myDraw.CalcWidth();
            }
            catch (Exception)
            {
            }
        }

        #endregion

        public System.Globalization.NumberStyles GetNumberFlags()
        {
            // Signs may lead or trail, and parentheses mark a negative. Group separators and white
            // space are not allowed, so callers strip spaces first. "(12.5)" and "12.5-" both
            // parse as -12.5.
            return NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowParentheses | NumberStyles.AllowDecimalPoint;
        }

        #region Helper(s)
        //this is for decimal text box
        public decimal ConvertFromStandardTextToDec(string textValue)
        {
            // Parses invariant text such as "3.5". Text that fails, including "3,5", returns
            // Minimum.
            decimal value = new decimal(0);
            textValue = textValue.Replace(" ", "");
            try
            {
                value = decimal.Parse(textValue, this.GetNumberFlags(), this.InvariantNumberFormat);
            }
            catch (Exception)
            {
                value = this.Minimum;
            }
            return value;
        }
        public decimal ConvertFromFormatTextToDec(string textValue)
        {
            // Same as above but with the culture format, so "3,5" gives 3.5 in a comma-decimal
            // culture. Unlike the invariant version, it uses numberFormatInfo as last refreshed
            // and does not refresh it.
            decimal value = new decimal(0);
            textValue = textValue.Replace(" ", "");
            try
            {
                value = decimal.Parse(textValue, this.GetNumberFlags(), this.numberFormatInfo);
            }
            catch (Exception)
            {
                value = this.Minimum;
            }
            return value;
        }

        /// <summary>
        /// this call is used to block the delete key when the textbox is set to readonly
        /// and it is no effect if the textbox is editable.
        /// </summary>
        /// <param name="msg">Windows message</param>
        /// <param name="keyData">del key event</param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // In read-only mode a Delete key-down is reported as handled so it never reaches the
            // control. Other keys, and every key in editable mode, get normal processing.
            if (this.ReadOnly == true)
            {
                try
                {
                    if (msg.Msg == WM_KEYDOWN)
                    {
                        if (keyData == Keys.Delete)
                        {
                            return true;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void CustomTextBoxEnabledChanged(object sender, System.EventArgs e)
        {
            // Recolours the whole text when Enabled changes: grey text when disabled, ForeColor
            // when enabled.
            if (this.Enabled)
            {
                this.SetFontStyle(this.ForeColor);
            }
            else
            {
                this.SetFontStyle(SystemColors.GrayText);
            }
        }

        private void SetFontStyle(Color fontColor)
        {
            this.isSettingFontStyle = true;
            // The whole text is selected to apply the font and colour, then the caret goes to the
            // end. The isSettingFontStyle flag keeps TextChanged from filtering during this step.
            this.Select(0, this.Text.Length);
            this.SelectionFont = this.Font;
            this.SelectionColor = fontColor;
            this.Select(this.Text.Length, 0);
            this.isSettingFontStyle = false;
        }

        private Boolean valuefromLoad;

        #endregion

        /// <summary>
        /// Invariant clone with no group separator and the same decimal digits as numberFormatInfo,
        /// used to read and write values in a culture-independent form.
        /// </summary>
        private NumberFormatInfo invariantNumberFormat;

        /// <summary>
        /// Set by every filtered text change and cleared on leave, after UndoText, or through
        /// SetCanUndo.
        /// </summary>
        private bool canUndo;
    }
}
