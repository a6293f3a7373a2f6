using System.IO;
using System.Windows;
using System.Xml.Serialization;

namespace Cymevio.CmdRunner.Core.SubModules
{
	/// <summary>
	/// Copies an object to the clipboard as XML under its type's name, so a paste makes a new
	/// object; null when the clipboard holds none.
	/// </summary>
	public static class ClipBoardManager<T> where T : class
	{
		public static void CopyToClipboard(T item)
		{
			StringWriter writer = new StringWriter();
			new XmlSerializer(typeof(T)).Serialize(writer, item);
			Clipboard.SetData(typeof(T).FullName, writer.ToString());
		}

		public static T GetFromClipboard()
		{
			string xml = Clipboard.GetData(typeof(T).FullName) as string;
			if (xml == null)
				return null;
			return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
		}
	}
}
