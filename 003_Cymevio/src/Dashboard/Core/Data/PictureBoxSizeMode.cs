/*
 * Ways to size an image within its box, with explicit values 0 to 4.
 */
namespace Cymevio.Dashboard.Core.Data
{
	public enum PictureBoxSizeMode
	{
		Normal = 0,
		StretchImage = 1,
		AutoSize = 2,
		CenterImage = 3,
		Zoom = 4,
	}
}
