/*
 * Static wrappers around the Win32 file dialogs that return the chosen path or paths, giving an
 * empty string or an empty array when the user cancels, so callers test length instead of null.
 * The OpenFile overloads all delegate to the four-argument version, passing a null owner or an
 * empty default extension where the caller gives none.
 */
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

using Cymevio.Common;

namespace Cymevio.Common.Wpf
{
	/// <summary>
	/// GuiUtil - provides general utilities. 
	/// </summary>
	public static class GuiUtil
	{
		/// <summary>
		/// SaveFile
		/// </summary>
		/// <returns></returns>
		public static string SaveFile(Window parent, string ext, string filter)
		{
			string fName = string.Empty;
			SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

			dlg.AddExtension = true;
			dlg.DefaultExt = ext;
			dlg.Filter = filter;
			// FilterIndex is 1-based, so the first description/pattern pair in the filter string
			// is preselected.
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			// ShowDialog returns a nullable bool that is true only when the user confirms a file;
			// otherwise the empty string is returned.
			if ((bool)dlg.ShowDialog(parent))
			{
				fName = dlg.FileName;
			}
			return fName;
		}

		/// <summary>
		/// SaveFile
		/// </summary>
		/// <returns></returns>
		public static string SaveFile(string ext, string filter)
		{
			string fName = string.Empty;
			SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

			dlg.AddExtension = true;
			dlg.DefaultExt = ext;
			dlg.Filter = filter;
			dlg.FilterIndex = 1;
			dlg.RestoreDirectory = true;
			if ((bool)dlg.ShowDialog())
			{
				fName = dlg.FileName;
			}
			return fName;
		}

		/// <summary>
		/// BrowseFolder
		/// </summary>
		/// <param name="lastPath"></param>
		/// <returns></returns>
		public static string BrowseFolder(Window parent, string lastPath)
		{
			return "";
		}

		/// <summary>
		/// OpenFile
		/// </summary>
		/// <returns></returns>
		public static string[] OpenFile(Window parent, string filter, bool multiSelect)
		{
			return OpenFile(parent, filter, string.Empty, multiSelect);
		}

		public static string[] OpenFile(string filter, bool multiSelect)
		{
			return OpenFile(null, filter, string.Empty, multiSelect);
		}

		/// <summary>
		/// OpenFile
		/// </summary>
		public static string[] OpenFile(Window parent, string filter, string DefaultExt, bool multiSelect)
		{
			string[] fileNames = new string[0];
			OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

			dlg.Filter = filter;
			dlg.CheckFileExists = true;
			dlg.CheckPathExists = true;
			dlg.Multiselect = multiSelect;
			dlg.DefaultExt = DefaultExt;
			dlg.RestoreDirectory = true;
			// Both checks must pass; with multiselect FileNames holds every chosen file, and a
			// single choice still gives a one-element array.
			if ((bool)dlg.ShowDialog(parent) && dlg.FileName != string.Empty)
			{
				if (dlg.FileNames.Length > 0)
				{
					fileNames = dlg.FileNames;
				}
			}
			return fileNames;
		}
	}
}
