/*
 * Dashboard item that stores image settings: a size mode, a source kind, a path and a URL. It does
 * not load any image itself.
 */
using System;
using System.Windows.Forms;
namespace Cymevio.Analytics.Dashboard.Core.Data
{
    [Serializable]
    public class ImageDComponent : BaseDComponent
    {
        /// <summary>
        /// Both enums start at their first value, Normal and Path, until set.
        /// </summary>
        PictureBoxSizeMode sizeMode;
        ImageSource imgSource;

        string htmlContent = string.Empty;

        string    url = string.Empty;

        public ImageDComponent()
        {
            
        }

        public PictureBoxSizeMode    SizeMode
        {
            get { return sizeMode; }
            set { sizeMode = value; }
        }

        public ImageSource Source
        {
            get { return imgSource; }
            set { imgSource = value; }
        }

        /// <summary>
        /// Path is kept in the field named htmlContent.
        /// </summary>
        public string Path
        {
            get { return htmlContent; }
            set { htmlContent = value; }
        }
        
        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public enum ImageSource
        {
            Path,
            Url,
            Embedded
        }
    }
}
