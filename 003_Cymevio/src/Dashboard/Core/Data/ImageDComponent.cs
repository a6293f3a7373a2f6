/*
 * Image item on a dashboard that records how the image is sized, which kind of source it uses, and
 * a path or URL for it. The constructor presets the title and enables transforming. Unlike the
 * inherited Content and border properties, these setters store the value without raising a
 * property-changed notification.
 */
using System;
using System.ComponentModel;


namespace Cymevio.Dashboard.Core.Data
{
	[Serializable]
	public class ImageDComponent : BaseDComponent
	{
		public ImageDComponent()
		{
			Title = "MyTitle";
			CanTransform = true;
		}
		#region Fields (4)

		private PictureBoxSizeMode sizeMode;

		/// <summary>
		/// Lists the kinds of image source that Source records; Path is 0, so it is the default.
		/// </summary>
		public enum ImageSource
		{
			Path, Url, Embedded
		}
		private ImageSource imgSource;

		private string _Path = string.Empty;

		private string url = string.Empty;
		#endregion Fields

		#region Properties (4)

		// Gets or sets the sizeMode.
		[Browsable(false)]
		public PictureBoxSizeMode SizeMode
		{
			get { return this.sizeMode; }
			set { this.sizeMode = value; }
		}
		/// <summary>
		/// Gets or sets the source.
		/// </summary>
		public ImageSource Source
		{
			get { return this.imgSource; }
			set { this.imgSource = value; }
		}


		[Category("Base")]
		public string Path
		{
			get { return this._Path; }
			set { this._Path = value; }
		}

		[Category("Base")]
		[Browsable(false)]
		public string Url
		{
			get { return this.url; }
			set { this.url = value; }
		}
		#endregion Properties
	}
}
