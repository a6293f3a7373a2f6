/*
 * Attribute holding a name and a title, both set by the constructor and readable or replaceable
 * through properties.
 */
using System;

namespace Cymevio.Database.Main.Controls
{
	public class EditorAttribute : Attribute
	{
		string m_name;
		string m_title;

		public EditorAttribute(Type type, string name, string title, bool canAddMultiple)
		{
			m_name = name;
			m_title = title;
		}

		public string Name
		{
			get { return m_name; }
			set { m_name = value; }
		}

		public string Title
		{
			get { return m_title; }
			set { m_title = value; }
		}
	}
}
