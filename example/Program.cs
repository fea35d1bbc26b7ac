/*
 * Builds a single window holding a label and a CCustomTextBox for every member of
 * CCustomTextBox.valueTypes, one row per type, and gives some types their own limits. Each box
 * reports through BoxLeave when it is left. The printed line shows the box's text and the standard
 * form that FormatTextToStandard hands back.
 */
namespace CustomTextBox.Example{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// The host: one form with one CCustomTextBox of each value type. When a box is left, its
    /// type, its text and the value FormatTextToStandard saves are written to standard output.
    /// </summary>
    public class Program
    {
        [STAThread]
        public static void Main()
        {
            Form form = new Form();
            form.Text = "CustomTextBox example";
            int top = 10;
            // Enum.GetValues yields every member, so a value type added to the enum gets a row
            // with default settings and no extra code here.
            foreach (CCustomTextBox.valueTypes valueType in Enum.GetValues(typeof(CCustomTextBox.valueTypes)))
            {
                Label label = new Label();
                label.Text = valueType.ToString();
                // The 3 pixel drop lines the label text up with the taller box on the same row.
                label.SetBounds(10, top + 3, 100, 20);
                CCustomTextBox box = new CCustomTextBox();
                box.ValueType = valueType;
                box.Multiline = false;
                box.SetBounds(120, top, 200, 24);
                switch (valueType)
                {
                    case CCustomTextBox.valueTypes.IntegerDec:
                        box.IsNegativeNeeded = true;
                        box.Minimum = -1000;
                        box.Maximum = 1000;
                        break;
                    // 511 is octal 777, so three digits always fit in MaxLength 4; as the octal
                    // tests show, leave pads shorter text with zeros up to MaxLength.
                    case CCustomTextBox.valueTypes.IntegerOctal:
                        box.Minimum = 0;
                        box.Maximum = 511;
                        box.MaxLength = 4;
                        break;
                    // 0xFFFF is the largest four-digit hex value, so MaxLength 4 matches Maximum
                    // exactly.
                    case CCustomTextBox.valueTypes.IntegerHex:
                        box.Minimum = 0;
                        box.Maximum = 0xFFFF;
                        box.MaxLength = 4;
                        break;
                    case CCustomTextBox.valueTypes.Decimal:
                        box.DecimalPlaces = 2;
                        box.Minimum = 0;
                        box.Maximum = 10000;
                        break;
                    case CCustomTextBox.valueTypes.Alphanumeric:
                        box.RestrictedChars = "<>&";
                        break;
                }
                box.Leave += new EventHandler(BoxLeave);
                form.Controls.Add(label);
                form.Controls.Add(box);
                // Rows are 30 pixels apart; after the last one top is 10 plus 30 per row, and the
                // client height adds a 10 pixel margin below.
                top = top + 30;
            }
            form.ClientSize = new Size(340, top + 10);
            Application.Run(form);
        }

        private static void BoxLeave(object sender, EventArgs e)
        {
            CCustomTextBox box = (CCustomTextBox)sender;
            string saved = null;
            // saved starts null and is filled through the ref parameter.
            box.FormatTextToStandard(ref saved);
            Console.WriteLine(box.ValueType + ": text \"" + box.Text + "\", saved \"" + saved + "\"");
        }
    }
}
