namespace Cymevio.Dashboard.Core.Data
{
	/// <summary>
	/// Bit values that can be combined; Top is 8 and Bottom is 1.
	/// </summary>
	public enum VerticalAlignmentValue
	{
		/// <summary>No value is defined.</summary>
		None = 0x0000,

		/// <summary>Align at bottom.</summary>
		Bottom = 0x0001,
		
		/// <summary>Center vertical.</summary>
		Center = 0x0002,
		
		/// <summary>Stretch to fill vertical space.</summary>
		Stretch = 0x0004,

		/// <summary>Align at top.</summary>
		Top = 0x0008
	}
}
