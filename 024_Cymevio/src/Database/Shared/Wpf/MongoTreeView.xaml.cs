using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Cymevio.Common.Data.Editor;
using Cymevio.Common.Gui;

using Microsoft.Win32;

using MongoDB.Bson;
using System.IO;

namespace Cymevio.Database.Shared.Wpf
{
	/// <summary>
	/// Interaction logic for MongoTreeView.xaml
	/// </summary>
	public partial class MongoTreeView : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// composites
		/// </summary>
		private Cymevio.Common.Framework.Services.IMessageService ims = null;
		private Cymevio.Database.Provider.MongoProvider mongoProvider = null;
		private Cymevio.Common.Framework.Services.IFrameworkServiceProvider isp  = null;

		private string colName = string.Empty;

		/// <summary>
		/// ctor
		/// </summary>
		public MongoTreeView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitControl
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="serviceProvider"></param>
		public void InitControl(Cymevio.Database.Provider.DatabaseProvider provider, Cymevio.Common.Framework.Services.IFrameworkServiceProvider serviceProvider)
		{
			isp = serviceProvider;
			// The provider must be a MongoProvider; any other DatabaseProvider makes this cast
			// throw InvalidCastException.
			mongoProvider = (Cymevio.Database.Provider.MongoProvider)provider;
			// Every click handler reports failures through ims, so InitControl must run before the
			// tree can be clicked.
			ims = isp.GetService<Cymevio.Common.Framework.Services.IMessageService>();
		}

		/// <summary>
		/// BindData - Binds the data to the control for rendering
		/// </summary>
		/// <param name="colName"></param>
		/// <param name="dataList"></param>
		public void BindData(string colName, List<BsonDocument> dataList)
		{
			// Kept for btnSave_Click, which saves into this collection.
			this.colName = colName;
			// The converters keep their depth in static fields shared by every tree, so each
			// rebind starts again at the top level.
			WidthConverter.CurrentDepth = 1;
			TreeItemWidthConverter.CurrentDepth = 1;
			BsonDocument root = new BsonDocument();
			for (int i = 0; i < dataList.Count; i++)
			{
#if MONGOTREEVIEW_SAMPLE_FIELDS
				if (i == 0)
				{
					byte[] bnData = new byte[10];

					BsonDocument doc = dataList[i];
					doc.Add("DateTime", DateTime.Now);
					doc.Add("BsonSymbol", BsonSymbolTable.Lookup("BsonSymbol"));
					doc.Add("Souble", new BsonDouble(797.7978));
					doc.Add("BsonArray", new BsonArray("XXX AAA BBB DDD EE".Split(' ')));
					doc.Add("BsonBinaryData", new BsonBinaryData(bnData));
					doc.Add("BsonJavaScript", new BsonJavaScript(" function start() {}"));
				}
#endif

				// Each record is keyed by its 1-based position as text, so the first record
				// appears as "1".
				root.Add((i + 1).ToString(), dataList[i]);
			}
			// The TreeView enumerates root's elements; each is a BsonElement, whose Name and Value
			// the item template binds.
			this.DataContext = root;
		}

		#region INotifyPropertyChanged

		/// <summary>
		/// NotifyPropertyChanged
		/// </summary>
		/// <param name="property"></param>
		private void NotifyPropertyChanged(string property)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		/// <summary>
		/// PropertyChanged - Used for NotifyPropertyChanged
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

        #endregion

		/// <summary>
		/// UserControl - returns this control
		/// </summary>
		public UserControl UserControl
		{
			get { return this; }
		}

        #region event handlers

        private void tbValue_PreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {

        }

        private void tbValue_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
			{
				Button btn = (Button)sender;
				// Save always sends the whole top-level record, never only the clicked
				// sub-document.
				TreeViewItem top = this.GetTopItem(btn);
				BsonElement elem = (BsonElement)top.Header;
				// Top-level values are the BsonDocuments from dataList, so this cast holds for
				// every top-level item.
				BsonDocument bd = (BsonDocument)elem.Value;
				this.mongoProvider.SaveDocument(this.colName, bd);
			}
			catch (Exception ex)
			{
				ims.ShowErrorDialog(ex);
			}
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
			{
				Button btn = (Button)sender;
				TreeViewItem top = this.GetTopItem(btn);
				BsonElement elem = (BsonElement)top.Header;
				BsonDocument bd = (BsonDocument)elem.Value;
                if (btn.Name == "btnAdd")
                {
                    Dialogs.AddKeyValueDialog dlg = new Dialogs.AddKeyValueDialog();
                    dlg.Init(bd, this.mongoProvider);
					dlg.ShowDialog();
                }
			}
			catch (Exception ex)
			{
				ims.ShowErrorDialog(ex);
			}
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            try
			{
				Button btn = (Button)sender;
				TreeViewItem item = this.GetTopItem(btn);
                if (btn.Name == "btnRemove")
                {
                }
			}
			catch (Exception ex)
			{
				ims.ShowErrorDialog(ex);
			}
        }

        private void btnBinLoad_Click(object sender, RoutedEventArgs e)
        {
            try
			{
				Button btn = (Button)sender;
				// The template binds Tag to the item's own BsonElement.
				BsonElement elem = (BsonElement)btn.Tag;

				if (elem.Value.BsonType == BsonType.Binary)
				{
					string FilterFileName = "All files (*.*)|*.*";
					string[] files = GuiUtil.OpenFile(FilterFileName, false);

					// OpenFile returns an empty array when the dialog is cancelled, so cancelling
					// leaves the value unchanged.
					if (files.Length > 0)
					{
						string path = files[0];
						Byte[] bnData = File.ReadAllBytes(path);
						// This replaces the value in memory only; the record reaches the database
						// when Save on its top-level item runs.
						// BsonElement is a read-only struct in the 2.x driver, so the value is replaced in the document that holds it.
						((BsonDocument)ItemsControl.ItemsControlFromItemContainer(ItemsControl.ContainerFromElement(null, btn)).ItemsSource)[elem.Name] = new BsonBinaryData(bnData);
					}
				}
			}
			catch (Exception ex)
			{
				ims.ShowErrorDialog(ex);
			}
        }

        private void btnBinSave_Click(object sender, RoutedEventArgs e)
        {

        }

		#region mouse events

        private void dataTree_Expanded(object sender, RoutedEventArgs e)
       {
		   // OriginalSource is the TreeViewItem that expanded; its children sit one level deeper.
		   // Expanding a top-level item gives 1 + 1 = 2.
		   int depth = this.GetDepth((TreeViewItem)e.OriginalSource) + 1;
           WidthConverter.CurrentDepth = depth;
           TreeItemWidthConverter.CurrentDepth = depth;
        }

        #endregion

        /// <summary>
        /// Walks up to the visual root and keeps the last TreeViewItem seen, so it returns the
        /// outermost item: the whole record, even when the button sits on a nested field. It
        /// returns null outside any TreeViewItem.
        /// </summary>
        public TreeViewItem GetTopItem(FrameworkElement item)
        {
            TreeViewItem ret = null;
            DependencyObject p = VisualTreeHelper.GetParent(item);
            while (p != null)
            {
                p = VisualTreeHelper.GetParent(p);
                if (p != null && p is TreeViewItem)
                {
                    ret = p as TreeViewItem;
                }
            }
            return ret;
        }

        /// <summary>
        /// Counts TreeViewItem ancestors, not the item itself, starting from 1: a top-level item
        /// returns 1, and its child returns 2.
        /// </summary>
        public int GetDepth(FrameworkElement item)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(item);
            int depth = 1;
            while (parent != null)
            {
                TreeViewItem ti = parent as TreeViewItem;
                if (ti != null)
                    depth++; // if we found another parent level increment
                // because we found one. 
                parent = VisualTreeHelper.GetParent(parent);
            }

            return depth;

        }

        #endregion
    }
}
