/*
 * Shows the picture named by an ImageDComponent in a WPF image element and picks one of three
 * sources by the form of its Path. A path starting with {Binding is resolved through the dashboard
 * data service, and the returned bytes or string are decoded into a frozen bitmap. A path starting
 * with ../ names a module and a file that are read through the project service. Any other path is
 * expanded with parameter values and loaded as an absolute URI. The item is set by the object
 * constructor, which also redraws on each PropertyChanged, or by LoadVisualizer from the base
 * component.
 */
using System.Windows;
using System;
using System.IO;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using Cymevio.Dashboard.Core.Data;
using Cymevio.Business.Framework;
using System.Windows.Controls;
using Cymevio.Common.Drawing;
using Cymevio.Dashboard.Controls.Components;

namespace Cymevio.Dashboard.Controls.Visualizers
{
    /// <summary>
    /// Interaction logic for ImageComponentWpf.xaml
    /// </summary>
    public partial class ImageComponentWpf : BaseComponentWpf
    {
        public ImageDComponent txtItem;
        public ImageComponentWpf()
        {
            InitializeComponent();
            this.CanTransform = true;
        }

        public ImageComponentWpf(object obj)
        {
            InitializeComponent();
            CanTransform = true;

            this.Tag = obj;
            this.txtItem = (ImageDComponent)obj;
            this.txtItem.PropertyChanged += new PropertyChangedEventHandler(txtItem_PropertyChanged);
        }
        void txtItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.VisualizeItem();
        }

        #region Component View

        public override void LoadVisualizer()
        {
            // The as cast leaves txtItem null for other component types, and _VisualizeItem then
            // returns without drawing.
            this.txtItem = comp as ImageDComponent;
        }

        protected override void _VisualizeItem(bool designMode)
        {
            if (this.txtItem == null)
                return;
            // With neither Url nor Path set there is nothing to load, and the image element keeps
            // whatever it already showed.
            if (string.IsNullOrEmpty(this.txtItem.Url) && string.IsNullOrEmpty(this.txtItem.Path))
            {
                return;
            }
            // An empty Path is filled from Url and written back into the item, so later redraws
            // read the same value.
            if (this.txtItem.Path == "") this.txtItem.Path = txtItem.Url;
            var errmsg = "";
            // Backslashes become forward slashes, so a path such as ..\Mod\pic.png passes the ../
            // prefix test and the split below just like ../Mod/pic.png.
            var url = this.txtItem.Path.Replace('\\', '/');
            if (url.StartsWith(@"{Binding", System.StringComparison.OrdinalIgnoreCase))
            {
                // Binding paths are not resolved at design time, so the designer shows no image
                // for them.
                if (this.DesignMode)
                    return;
                var reqPars = ids.GetPrameters();
                // The result may be a byte array or a string; any other non-null type leaves ms
                // null and ends in the exception further down.
                var data = ids.GetData(url, reqPars);
                if (data == null)
                {
                    throw new Exception("Could not view the image for:" + url + " Error:" + errmsg);

                }
                var imgdata = data as byte[];
                var imgstr = data as string;

                MemoryStream ms = null;
                if (imgdata != null)
                {

                    try
                    {
                        // The decoded image is discarded: this call only checks that the bytes
                        // form a plain image, and if it throws, control moves to the OLE-header
                        // decoder.
                        ImageUtility.ByteArrayToImage(imgdata);
                        ms = new MemoryStream(imgdata);
                    }
                    catch (Exception ex)
                    {
                        errmsg = ex.Message;

                        try
                        {
                            // Second attempt for bytes with an OLE header in front of the image;
                            // the image is saved again in its own format to get plain image bytes.
                            // If this decoder throws, ms stays null and errmsg keeps the first
                            // error.
                            var img = ImageUtility.ByteArrayToImageOleHeader(imgdata);
                            ms = new MemoryStream();
                            img.Save(ms, img.RawFormat);

                        }
                        catch (Exception)
                        {

                        }
                    }

                }
                else if (!string.IsNullOrEmpty(imgstr))
                {
                    try
                    {
                        ms = new MemoryStream();
                        // The string is first read as a bitmap; if that throws, it is treated as
                        // Base64 text whose decoded bytes carry an OLE header.
                        var bmp = ImageUtility.BitmapFromString(imgstr);
                        bmp.Save(ms, bmp.RawFormat);


                    }
                    catch (Exception ex)
                    {
                        errmsg = ex.Message;
                        try
                        {
                            var img = ImageUtility.ByteArrayToImageOleHeader(System.Convert.FromBase64String(imgstr));
                            ms = new MemoryStream();
                            img.Save(ms, img.RawFormat);
                        }
                        catch (Exception)
                        {

                        }
                    }

                }
                if (ms == null)
                {

                    throw new Exception("Could not view the image for:" + url + " Error:" + errmsg);
                }
                // Save leaves the stream position at the end, so it is rewound for BitmapImage to
                // read from the first byte.
                ms.Position = 0;

                var bi = new BitmapImage();
                bi.BeginInit();
                bi.StreamSource = ms;
                // OnLoad makes EndInit read the whole stream at once; Freeze then makes the bitmap
                // read-only, so WPF may use it across threads.
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.EndInit();
                bi.Freeze();

                this.img.Source = bi;
                return;

            }
            else
            {

                // Paths not starting with ../ are treated as complete URIs after parameter
                // substitution; an empty substitution result leaves the image unchanged.
                if (!url.StartsWith("../"))
                {
                    var urlpara = "";
                    if (!string.IsNullOrEmpty(this.txtItem.Path))
                    {
                        urlpara = GetParameterValues(this.txtItem.Path);
                    }
                    else if (!string.IsNullOrEmpty(url))
                    {
                        urlpara = GetParameterValues(url);
                    }
                    if (string.IsNullOrEmpty(urlpara))
                        return;
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    // UriKind.Absolute makes the Uri constructor throw on relative text, so the
                    // substituted value must be a full address.
                    bitmap.UriSource = new Uri(urlpara, UriKind.Absolute);
                    bitmap.EndInit();

                    this.img.Source = bitmap;
                    return;
                }
                // For ../Mod/img/a.png the split yields empty, Mod, img and a.png: element 1 is
                // the module, and the rest are joined back as img/a.png, expanded and fetched
                // through the project service. A bare ../ fails the length test and shows nothing.
                if (url.Length > 3)
                {
                    var uri = "";
                    var strs = url.Split(new char[] { '/' });
                    var modName = strs[1].Trim();

                    for (int i = 2; i < strs.Length; i++)
                    {
                        uri += "/" + strs[i];
                    }
                    uri = uri.TrimStart(new char[] { '/' });
                    var urlpara = GetParameterValues(uri);
                    var stream = ips.GetFile(modName, urlpara);
                    var bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = stream;
                    bitmap.CacheOption = BitmapCacheOption.OnLoad;
                    bitmap.EndInit();
                    bitmap.Freeze();
                    this.img.Source = bitmap;

                }

            }


        }
        #endregion
    }
}
