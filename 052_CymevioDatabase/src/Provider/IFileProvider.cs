/*
 * Contract for file-backed providers that open, save, refresh and close files and view or extract
 * named items.
 */
using System.Data.Common;


namespace Cymevio.Database.Provider
{
	public interface IFileProvider
	{
		void OpenFile( string filePath );

		void SaveFile();

		void RefreshFile();

		void CloseFile( string filePath );

		void ViewItem( string itemName );

		void ExtractItem( string itemName );
	}
}
