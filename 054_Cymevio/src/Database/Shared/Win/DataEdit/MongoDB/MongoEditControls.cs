/*
 * Editors for single BSON values. Each typed control fills its input in InitValue while loading is
 * set, so that filling is not reported as an edit. After that, each user edit is turned into a
 * .NET value and passed through Report to the IMongoDataEdit owner given to Init. Editors whose
 * input cannot be parsed yet (numbers, hex bytes) report nothing until it can.
 */
using System;
using System.Windows.Forms;
using MongoDB.Bson;

namespace Cymevio.Database.Shared.Win.DataEdit.MongoDB
{
    /// <summary>
    /// What a value editor reports to: every edit of the value, and the request to save.
    /// </summary>
    public interface IMongoDataEdit
    {
        void ValueChanged(object val);

        void SaveChanges();
    }

    /// <summary>
    /// Base of the editors for one BSON value type; each reports the edited value to its owner.
    /// </summary>
    public class BaseValueEditControl : UserControl
    {
        protected IMongoDataEdit editor;
        /// <summary>
        /// True while InitValue fills the input, so the change events that filling raises are not
        /// reported as edits.
        /// </summary>
        protected bool loading;

        public void Init(IMongoDataEdit editor)
        {
            this.editor = editor;
        }

        /// <summary>
        /// The value is dropped while loading, or when Init was never called.
        /// </summary>
        protected void Report(object value)
        {
            if (!loading && editor != null)
                editor.ValueChanged(value);
        }
    }

    public class TextEditControl : BaseValueEditControl
    {
        private readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };

        public TextEditControl()
        {
            text.TextChanged += (s, e) => Report(text.Text);
            Controls.Add(text);
        }

        public void InitValue(BsonValue bVal)
        {
            loading = true;
            // A BSON null is shown as empty text; every other value uses BsonValue.ToString.
            text.Text = bVal.IsBsonNull ? string.Empty : bVal.ToString();
            loading = false;
        }
    }

    public class DateTimeEditControl : BaseValueEditControl
    {
        private readonly DateTimePicker picker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy-MM-dd HH:mm:ss", Dock = DockStyle.Top };

        public DateTimeEditControl()
        {
            picker.ValueChanged += (s, e) => Report(picker.Value);
            Controls.Add(picker);
        }

        public void InitValue(BsonValue bVal)
        {
            loading = true;
            // The BSON date is converted to UTC and then to local time, so the picker shows local
            // time and reports it as picked.
            picker.Value = bVal.ToUniversalTime().ToLocalTime();
            loading = false;
        }
    }

    public class NumericEditControl : BaseValueEditControl
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Top };

        public NumericEditControl()
        {
            text.TextChanged += (s, e) =>
            {
                // Parsing uses the invariant culture with NumberStyles.Any: "1.5e3" reports 1500,
                // while "abc" or an empty box reports nothing.
                if (double.TryParse(text.Text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out double d))
                    Report(d);
            };
            Controls.Add(text);
        }

        public void InitValue(BsonValue bVal)
        {
            loading = true;
            text.Text = bVal.IsBsonTimestamp ? bVal.AsBsonTimestamp.Value.ToString() : Convert.ToString(bVal.ToDouble(), System.Globalization.CultureInfo.InvariantCulture);
            loading = false;
        }
    }

    public class BoolEditControl : BaseValueEditControl
    {
        private readonly CheckBox check = new CheckBox { Text = "True", Dock = DockStyle.Top };

        public BoolEditControl()
        {
            check.CheckedChanged += (s, e) => Report(check.Checked);
            Controls.Add(check);
        }

        public void InitValue(BsonValue bVal)
        {
            loading = true;
            // AsBoolean does not convert, so the value must already be a BSON boolean.
            check.Checked = bVal.AsBoolean;
            loading = false;
        }
    }

    /// <summary>
    /// Binary values are shown as hex; an edit is reported as the new bytes.
    /// </summary>
    public class BinaryEditControl : BaseValueEditControl
    {
        private readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };

        public BinaryEditControl()
        {
            text.TextChanged += (s, e) =>
            {
                // Spaces and dashes are stripped, so "0A 1B" and "0A-1B" both become "0A1B",
                // giving the bytes 0x0A and 0x1B; an odd length or any non-hex pair reports
                // nothing.
                string hex = text.Text.Replace(" ", string.Empty).Replace("-", string.Empty);
                if (hex.Length % 2 != 0)
                    return;
                var bytes = new byte[hex.Length / 2];
                for (int i = 0; i < bytes.Length; i++)
                    if (!byte.TryParse(hex.Substring(i * 2, 2), System.Globalization.NumberStyles.HexNumber, null, out bytes[i]))
                        return;
                Report(bytes);
            };
            Controls.Add(text);
        }

        public void InitValue(BsonValue bVal)
        {
            loading = true;
            // BitConverter gives "0A-1B"; the dashes become spaces, which the TextChanged handler
            // strips again.
            text.Text = BitConverter.ToString(bVal.AsBsonBinaryData.Bytes).Replace("-", " ");
            loading = false;
        }
    }

    /// <summary>
    /// Shown for values that have no editor (documents, arrays, ...).
    /// </summary>
    public class EmptyEditControl : UserControl
    {
        public EmptyEditControl()
        {
            Controls.Add(new Label { Text = "This value cannot be edited here.", Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleCenter });
        }
    }
}
