using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Cymevio.Database.Logic.Win
{
    public partial class EntityDesigner
    {
        /// <summary>
        /// Raised by Save with the serialized diagram; with a listener the listener stores it
        /// (in the project) instead of the file dialog.
        /// </summary>
        public event Action<object, Stream, ItemSaveEventType> OnSave;

        /// <summary>
        /// Shows the diagram of the data: the saved layout, or one built from the schema.
        /// </summary>
        public void InitDiagram(DiagramData data)
        {
            diaInfo = data;
            if (diaInfo.DiagramAsStream.Length > 0)
                designerControl1.Open(diaInfo.DiagramAsStream);
            else
                AddEntities();
        }

        /// <summary>
        /// The diagram as a PNG of the given size.
        /// </summary>
        public Stream GetThumbnailImage(int width, int height)
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
            try
            {
                designerControl1.ExportToImage(file);
                var result = new MemoryStream();
                using (var image = Image.FromFile(file))
                using (var thumbnail = new Bitmap(image, width, height))
                    thumbnail.Save(result, ImageFormat.Png);
                result.Position = 0;
                return result;
            }
            finally
            {
                if (System.IO.File.Exists(file))
                    System.IO.File.Delete(file);
            }
        }

        private bool RaiseOnSave()
        {
            if (OnSave == null)
                return false;
            diaInfo.DiagramAsStream = designerControl1.SaveToStream();
            OnSave(this, diaInfo.GetAsStream(), ItemSaveEventType.Save);
            IsDirty = false;
            return true;
        }
    }
}
