/*
 * Hosts one panel that switches among typed child editors for a single BSON value. Init must run
 * first: it creates every child editor once, makes this control their callback target, stacks them
 * in the panel and leaves the empty editor on top. EditData then brings forward the editor that
 * matches the value's BsonType and loads the value into it. Child editors report edits through
 * ValueChanged, which caches the raw value and passes it on to the outer IMongoDataEdit. GetValue
 * turns that cached value back into a BsonValue, using the type and provider stored by EditData.
 */
using System.Windows.Forms;
using MongoDB.Bson;
using Cymevio.Database.Provider;
using Cymevio.Database.Shared.Win.DataEdit.MongoDB;

namespace Cymevio.Database.Shared.Win.DataEdit
{
    public partial class MongoValueEditorControl : UserControl, IMongoDataEdit
    {
        /// <summary>
        /// All child editors fill panelEdit, so only the one at the front of the z-order can be
        /// seen.
        /// </summary>
        private BinaryEditControl binaryControl;
        private BoolEditControl boolControl;
        /// <summary>
        /// BSON type of the value last passed to EditData; GetValue uses it to pick the conversion.
        /// </summary>
        private BsonType btype;
        private DateTimeEditControl dtControl;
        private TextEditControl editControl;
        private EmptyEditControl emptyControl;
        /// <summary>
        /// Outer listener that receives forwarded SaveChanges and ValueChanged calls; when it is
        /// null, those forwards are skipped.
        /// </summary>
        private IMongoDataEdit idataEdit;

        private string Key;

        private NumericEditControl numberControl;
        private MongoProvider DbProvider;
        /// <summary>
        /// Last raw value reported by a child editor; it stays null until one reports.
        /// </summary>
        private object value;

        public MongoValueEditorControl()
        {
            InitializeComponent();
        }
        public void SaveChanges()
        {
            if (idataEdit != null)
            {
                idataEdit.SaveChanges();
            }
        }
        public void Init(IMongoDataEdit idataEdit)
        {
            this.idataEdit = idataEdit;
            // Child editors receive this control rather than the outer listener, so every edit
            // passes through ValueChanged here and is cached before it is forwarded.
            IMongoDataEdit editor = this;
            this.editControl = new TextEditControl();
            this.editControl.Dock = DockStyle.Fill;
            this.editControl.Init(editor);

            this.dtControl = new DateTimeEditControl();
            this.dtControl.Dock = DockStyle.Fill;
            this.dtControl.Init(editor);

            this.numberControl = new NumericEditControl();
            this.numberControl.Dock = DockStyle.Fill;
            this.numberControl.Init(editor);

            this.boolControl = new BoolEditControl();
            this.boolControl.Dock = DockStyle.Fill;
            this.boolControl.Init(editor);

            this.binaryControl = new BinaryEditControl();
            this.binaryControl.Dock = DockStyle.Fill;
            this.binaryControl.Init(editor);

            // The empty editor gets no Init call because it never shows or reports a value.
            this.emptyControl = new EmptyEditControl();
            this.emptyControl.Dock = DockStyle.Fill;

            this.panelEdit.Controls.Add(this.editControl);
            this.panelEdit.Controls.Add(this.dtControl);
            this.panelEdit.Controls.Add(this.numberControl);
            this.panelEdit.Controls.Add(this.boolControl);
            this.panelEdit.Controls.Add(this.binaryControl);
            this.panelEdit.Controls.Add(this.emptyControl);

            // Starts with the empty editor visible until EditData chooses a typed editor.
            this.emptyControl.BringToFront();

        }

        public void ClearDataEditor()
        {
            this.emptyControl.BringToFront();
        }

        /// <summary>
        /// For example, an Int64 value brings numberControl forward, while an ObjectId or a
        /// Document falls to the default branch and shows the empty editor.
        /// </summary>
        public void EditData(MongoProvider provider, BsonDocument bdoc, string Key, BsonValue bVal)
        {
            this.Key = Key;
            this.DbProvider = provider;
            btype = bVal.BsonType;

            switch (btype)
            {
                // These types are edited as text.
                case BsonType.String:
                case BsonType.Null:
                case BsonType.RegularExpression:
                case BsonType.JavaScriptWithScope:
                case BsonType.MaxKey:
                case BsonType.MinKey:
                {
                    editControl.BringToFront();
                    editControl.InitValue(bVal);
                    break;
                }
                case BsonType.DateTime:
                {
                    dtControl.BringToFront();
                    dtControl.InitValue(bVal);
                    break;
                }
                case BsonType.Double:
                case BsonType.Int32:
                // Timestamp is handled by the numeric editor together with the number types.
                case BsonType.Timestamp:
                case BsonType.Int64:
                {
                    numberControl.BringToFront();
                    numberControl.InitValue(bVal);
                    break;
                }
                case BsonType.Binary:
                {
                    binaryControl.BringToFront();
                    binaryControl.InitValue(bVal);
                    break;
                }
                case BsonType.Boolean:
                {
                    boolControl.BringToFront();
                    boolControl.InitValue(bVal);
                    break;
                }
                default:
                {
                    emptyControl.BringToFront();
                    break;
                }
            }
        }
        /// <summary>
        /// Null gives BsonNull and byte[] becomes BsonBinaryData directly. Any other value is
        /// formatted with the invariant culture and converted by the provider for btype, so a
        /// double 1.5 is passed as "1.5" even under a decimal-comma locale.
        /// </summary>
        public BsonValue GetValue()
        {
            if (value == null)
                return BsonNull.Value;
            if (value is byte[] bytes)
                return new BsonBinaryData(bytes);
            return DbProvider.ConvertToBsonValue(btype, System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The value is cached first so that GetValue can read it, then passed on to the outer
        /// listener.
        /// </summary>
        public void ValueChanged(object val)
        {
            value = val;
            if (idataEdit!= null)
            {
                idataEdit.ValueChanged(val);
            }
        }
    }
}
