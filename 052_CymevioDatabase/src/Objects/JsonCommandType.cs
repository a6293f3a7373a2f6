#region Includes
#endregion

namespace Cymevio.Database.Objects
{
	/// <summary>
	/// The different JsonCommand Types.
	/// </summary>
	public enum JsonCommandType
	{
		/// <summary>
		/// Command implements a Json Select
		/// </summary>
		SELECT = 1,
		/// <summary>
		/// Command implements a Json Insert
		/// </summary>
		INSERT,
		/// <summary>
		/// Command implements a Json Update
		/// </summary>
		UPDATE,

		/// <summary>
		/// Command implements a Json Delete
		/// </summary>
		DELETE,

		/// <summary>
		/// Command implements a MongoDB Admin Command
		/// </summary>
		COMMAND,

		/// <summary>
		/// Command implements a Json Error
		/// </summary>
		ERROR,

		/// <summary>
		/// Command implements a Json Eval
		/// </summary>
		EVAL,

		/// <summary>
		/// No command
		/// </summary>
		NONE,
		/// <summary>
		/// Command implements a Json Aggregate
		/// </summary>
		AGGREGATE,

		/// <summary>
		/// Command implements a suggested Save
		/// </summary>
		SAVE,
		/// <summary>
		/// Command implements a Json Distinct
		/// </summary>
		DISTINCT
	}
}
