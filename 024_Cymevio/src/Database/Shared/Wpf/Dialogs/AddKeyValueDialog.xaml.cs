/*
 * Dialog for adding one key and typed value to a BSON document. Init must run first: it stores the
 * target document and the provider and fills the type list. Choosing a type decides which value
 * editor is visible, and Apply turns the key, type and editor text into a BsonValue through the
 * provider and adds it to the stored document. The dialog stays open after Apply, so several pairs
 * can be added, and any error is shown in a message box.
 */
namespace Cymevio.Database.Shared.Wpf.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Cymevio.Database.Provider;
    using MongoDB.Bson;

    public partial class AddKeyValueDialog : Window
    {
        /// <summary>
        /// Supplied by Init; does the text-to-BsonValue conversion on Apply.
        /// </summary>
        private MongoProvider provider;

        /// <summary>
        /// Document that Apply adds to in place; supplied by Init.
        /// </summary>
        private BsonDocument bdoc;
        public AddKeyValueDialog()
        {
            InitializeComponent();
        }
        public void Init(BsonDocument bdoc, MongoProvider provider)
        {
            this.bdoc = bdoc;
            this.provider = provider;
            // Every BsonType is offered except the ones skipped in the switch, for which this
            // dialog has no way to enter a value.
            var list = Enum.GetValues(typeof(BsonType));
            List<BsonType> applyList = new List<BsonType>();
            foreach  (BsonType val in list)
            {
                switch (val)
                {
                    case BsonType.EndOfDocument:
                    case BsonType.MinKey:
                    case BsonType.MaxKey:
                    case BsonType.Undefined:
                    case BsonType.ObjectId:
                    case BsonType.Null:
                    case BsonType.Symbol:
                        break;
                    default:
                        applyList.Add(val);
                        break;
                }
            }
            cbtypes.ItemsSource = applyList;
            // String is preselected, so the common case needs no type choice.
            cbtypes.SelectedItem = BsonType.String;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnApply_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Conversion reads the text of the editor shown for the selected type.
                BsonType t = (BsonType)cbtypes.SelectedItem;
                // An indeterminate checkbox counts as unchecked, so the provider receives "False";
                // a checked box sends "True".
                BsonValue value = provider.ConvertToBsonValue(t, t == BsonType.Boolean ? (cbValue.IsChecked == true).ToString() : tbValue.Text);
                // A key the document already holds makes Add throw, which the catch below reports.
                bdoc.Add(tbKey.Text, value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            
        }

        /// <summary>
        /// Hides every value editor, then shows only the one that fits the newly selected type; the
        /// date picker and lbValue stay hidden for every type.
        /// </summary>
        private void cbtypes_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.dpickerValue.Visibility = Visibility.Collapsed;
            this.cbValue.Visibility = Visibility.Collapsed;
            this.tbValue.Visibility = Visibility.Collapsed;
            this.lbValue.Visibility = Visibility.Collapsed;
            foreach (var item in e.AddedItems)
            {
                BsonType t = (BsonType)item;
                switch (t)
                {
                    // Document and Array get no value editor at all.
                    case BsonType.Document:
                    case BsonType.Array:
                        break;
                    case BsonType.Boolean:
                        this.cbValue.Visibility = Visibility.Visible;
                        break;
                    default:
                        this.tbValue.Visibility = Visibility.Visible;
                        break;
                }
                // Only the first added item is used, since a single selection is expected.
                break;
            }
        }
    }
}
