namespace Cymevio.Dashboard.Core.Data
{
	/// <summary>
	/// Bit values that can be combined, e.g. Right with Center gives 3. Note that Left is 8 here.
	/// </summary>
	public enum HorizontalAlignmentValue
	{
		/// <summary>No value is defined.</summary>
		None = 0x0000,

		/// <summary>Align right.</summary>
		Right = 0x0001,
		
		/// <summary>Center horizontal.</summary>
		Center = 0x0002,
		
		/// <summary>Stretch to fill horizontal space.</summary>
		Stretch = 0x0004,
		
		/// <summary>Align left.</summary>
		Left = 0x0008
	}
}
