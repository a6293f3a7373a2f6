using System;
using System.Data;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Xml;
using System.Collections.Generic;
using Cymevio.Common.Framework.Services;
using Cymevio.Database.Shared.Win;
using Cymevio.Database.Shared.Win.Visualzer;

namespace Cymevio.Database.Logic.Win.Controls
{
    public partial class DocumentVisualizer : BaseVisualizer, IDataVisualizer
    {
        private readonly System.Windows.Controls.DocumentViewer docViewer;

        public DocumentVisualizer()
        {
            InitializeComponent();
            // The WPF viewer is created in code and hosted through the ElementHost, which bridges
            // WPF content into Windows Forms.
            docViewer = new System.Windows.Controls.DocumentViewer();
            elementHost1.Child = docViewer;

        }

        public void VisualizeData(object data, IMessageService ims)
        {
            // Null data leaves the current page unchanged.
            if (data == null) return;
            try
            {
                this.ims = ims;

                byte[] byteData = data as byte[];
                string tdata = "";
                if (byteData != null)
                {
                    tdata = System.Text.Encoding.UTF8.GetString(byteData);
                }
                else if (data.GetType().Name == "MySqlDateTime")
                {
                    tdata = Convert.ToString(data);
                }
                else
                    tdata = data.ToString();
                VisualieAsXps(tdata);
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public void VisualizeData(DataTable table)
        {
        }

        public void ClearText()
        {

        }

        private void saveToolStripButton_Click(object sender, EventArgs e)
        {

        }

        private void copyToolStripButton_Click(object sender, EventArgs e)
        {

        }

        private void btnHtmlView_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a one-page XPS file in the temp folder holding the text, points the viewer at its
        /// document sequence, then closes and deletes the file.
        /// </summary>
        public void VisualieAsXps(string text)
        {
            XpsDocument xpsdoc = null;
            string fileName = null;
            try
            {
                var tmp = System.IO.Path.GetTempPath();
                var guid = Guid.NewGuid().ToString();
                // A new GUID per call keeps concurrent views from sharing a file. GetTempPath ends
                // with a separator, giving for example C:\Temp\<guid>.xps.
                fileName = tmp + guid + ".xps";
                // Create a XPS document
                xpsdoc = new XpsDocument(fileName, FileAccess.ReadWrite);
                var xw = xpsdoc.AddFixedDocumentSequence();
                var myFixedDoc = xw.AddFixedDocument();
                // assign this with a FixedPage                
                var pw = myFixedDoc.AddFixedPage();

                XmlWriter w = null;
                w = pw.XmlWriter;
                // The three WriteEndElement calls below close TextBlock, StackPanel and FixedPage,
                // in reverse order of opening.
                w.WriteStartElement("FixedPage", "http://schemas.microsoft.com/xps/2005/06");
                w.WriteAttributeString("xmlns", "http://schemas.microsoft.com/xps/2005/06");
                w.WriteStartElement("StackPanel");
                w.WriteAttributeString("Margin", "20");
                w.WriteStartElement("TextBlock");
                // WriteString escapes markup characters such as < and &, so arbitrary text cannot
                // break the page XML.
                w.WriteString(text);
                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndElement();

                // Parts are committed from the innermost outward: page, then document, then
                // sequence.
                pw.Commit();
                myFixedDoc.Commit();
                xw.Commit();
                docViewer.Document = xpsdoc.GetFixedDocumentSequence();
                // On success the temp file is removed, so repeated calls leave nothing behind in
                // the temp folder.
                xpsdoc.Close();
                System.IO.File.Delete(fileName);
            }catch (Exception ex)
            {
                if (xpsdoc != null) xpsdoc.Close();
                if (fileName != null) System.IO.File.Delete(fileName);
            }
        }
        public void VisualizeAsWord(string fileName)
        {
            // Same folder and base name with an .xps extension, so C:\docs\report.docx becomes
            // C:\docs\report.xps.
            var tname = System.IO.Path.GetDirectoryName(fileName) + "\\" +System.IO.Path.GetFileNameWithoutExtension(fileName)+ ".xps";
            var xpsDoc = ConvertWordDocToXPSDoc(fileName, tname);
            if (xpsDoc == null) return;
            var fixedDocSeq = xpsDoc.GetFixedDocumentSequence();
            docViewer.Document = fixedDocSeq;
        }

        private XpsDocument ConvertWordDocToXPSDoc(string wordDocName, string xpsDocName)
        {
            return null;
        }

        /// <summary>
        /// The stream must hold a complete XPS package; the using block disposes the package after
        /// the viewer is assigned.
        /// </summary>
        private void LoadXpsFromStream(MemoryStream xpsStream)
        {
            try
            {
                // Firstly, you must extract xps from memory stream, and put it into a Package.  XpsDocument has a 
                // constructor that right struct as a parameter. We will first make a Package from the stream
                string filename = "tempp.xps";
                using (Package package = Package.Open(xpsStream))
                {
                    // Next, you need to register a Uri->IPackage mapping so that XpsDocument can find the data for its internal references
                    Uri packageUri = new Uri(filename);
                    PackageStore.AddPackage(packageUri, package);

                    // You should now be able to construct an XpsDocument from the Package.  If you unsure which constructor of
                    // XpsDocument to use, the (Package, CompressionOption, String) is a good starting point.
                    XpsDocument doc = new XpsDocument(package, CompressionOption.Maximum, filename);
                    FixedDocumentSequence fixedDocSeq = doc.GetFixedDocumentSequence();

                    docViewer.Document = fixedDocSeq;

                    // When you are finished with the document, you should remove the package mapping that you added above.
                    PackageStore.RemovePackage(packageUri);
                    doc.Close();
                }
            }
            catch (Exception ex)
            {
                ims.ShowErrorDialog(ex);
            }
        }

        public void Visualize(FixedDocument fixDoc)
        {

            // PackageStore is process-wide and rejects a second package under a URI already
            // registered. CloneVisualState uses the same URI, so each must remove its mapping
            // before the other registers it.
            string uriname = "memorystream://printstream";

            try
            {
                using (MemoryStream documentStream = new MemoryStream())
                {
                    // FileMode.Create starts an empty package over the stream.
                    using (Package document = Package.Open(documentStream, FileMode.Create))
                    {
                        Uri uri = new Uri(uriname);
                        // Registered before the XpsDocument is built so its parts resolve through
                        // this URI.
                        PackageStore.AddPackage(uri, document);

                        XpsDocument doc = new XpsDocument(document, CompressionOption.Fast, uriname);
                        XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);

                        writer.Write(fixDoc);
                        docViewer.Document = fixDoc;

                        PackageStore.RemovePackage(uri);
                        doc.Close();

                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// CloneVisualState
        /// 
        /// This is a little bit of a hack to hack, it is used to clone the 
        /// visual state of target element.
        /// ==================================================================
        /// Target elemnt can be any UI element (Canvas, Grid,UserControl etc..).
        /// In this method, we will create a new XPS document based on the details 
        /// from target element, remove that from content and return that back to 
        /// the calling method that can be inserted anywhere like a new window or page.
        /// ==================================================================
        /// </summary>
        /// <param name="targetElement"></param>
        /// <returns>Clone of target element's visual state</returns>
        public static Visual CloneVisualState(Visual targetElement)
        {
            Visual visualClone = null;


            string uriname = "memorystream://printstream";

            try
            {
                using (MemoryStream documentStream = new MemoryStream())
                {
                    using (Package document = Package.Open(documentStream, FileMode.Create))
                    {
                        Uri uri = new Uri(uriname);
                        PackageStore.AddPackage(uri, document);

                        XpsDocument doc = new XpsDocument(document, CompressionOption.Fast, uriname);
                        XpsDocumentWriter writer = XpsDocument.CreateXpsDocumentWriter(doc);

                        writer.Write(targetElement);

                        // Only page 0 is taken, so the clone holds just the first page of the
                        // written output.
                        visualClone = doc.GetFixedDocumentSequence().DocumentPaginator.GetPage(0).Visual;

                        // Removed before Close so a later call can register the same URI again.
                        PackageStore.RemovePackage(uri);
                        doc.Close();

                    }
                }
                return visualClone;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        public void VisualizeData(Dictionary<string, List<double>> dataList)
        {

        }

        public void ClearVisulizer()
        {

        }
    }
}
