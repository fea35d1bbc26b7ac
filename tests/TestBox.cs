// WinForms controls: no test runs beside another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace CustomTextBox.Tests{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// The box as a host's form drives it: keys through OnKeyPress, leaving through OnLeave,
    /// command keys through ProcessCmdKey.
    /// </summary>
    internal class TestBox : CCustomTextBox
    {
        private const int WM_KEYDOWN = 0x0100;

        public TestBox(valueTypes valueType)
        {
            this.ValueType = valueType;
        }

        /// <summary>
        /// Presses each key; a key that the box did not handle goes in at the caret, as the base
        /// control puts it in.
        /// </summary>
        public void Type(string keys)
        {
            foreach (char key in keys)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(key);
                this.OnKeyPress(e);
                if (!e.Handled && !char.IsControl(key))
                {
                    this.SelectedText = key.ToString();
                }
            }
        }

        public void LeaveBox()
        {
            this.OnLeave(EventArgs.Empty);
        }

        public bool PressCmdKey(Keys key)
        {
            Message msg = Message.Create(IntPtr.Zero, WM_KEYDOWN, (IntPtr)key, IntPtr.Zero);
            return this.ProcessCmdKey(ref msg, key);
        }

        public static void SetCulture(string name)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
        }
    }
}
