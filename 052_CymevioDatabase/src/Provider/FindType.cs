#region Includes
#endregion

namespace Cymevio.Database.Provider
{
	/// <summary>
	/// Describes the different kinds of Mongo Find Command.
	/// </summary>
	public enum FindType
	{
		/// <summary>
		/// Find
		/// </summary>
		Find = 0,

		/// <summary>
		/// FindAll
		/// </summary>
		FindAll,

		/// <summary>
		/// FindOne
		/// </summary>
		FindOne,

		/// <summary>
		/// FindAndRemove
		/// </summary>
		FindAndRemove,

		/// <summary>
		/// FindAndModify
		/// </summary>
		FindAndModify
	}
}
