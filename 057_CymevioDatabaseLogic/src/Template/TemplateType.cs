using System;

namespace Cymevio.Database.Logic.Template
{
	/// <summary>
	/// Template type.
	/// </summary>
	public enum TemplateType
	{
		/// <summary>
		/// Tigger template.
		/// </summary>
		Trigger,
		/// <summary>
		/// Table template,
		/// </summary>
		Table,
		/// <summary>
		/// View template.
		/// </summary>
		View,
		/// <summary>
		/// Procedure template.
		/// </summary>
		Procedure,
		/// <summary>
		/// Database template.
		/// </summary>
		Database,
		/// <summary>
		/// Index template.
		/// </summary>
		Index,
		/// <summary>
		/// Update script template.
		/// </summary>
		Update,
		/// <summary>
		/// No template.
		/// </summary>
		None
	}
}
