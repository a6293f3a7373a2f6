using System.IO;

namespace Cymevio.Database.Engine.Helper
{
    public class StreamHelper
    {
        /// <summary>
        /// Copies the rest of the source stream into the target.
        /// </summary>
        public void CopyTo(Stream source, Stream target)
        {
            var buffer = new byte[81920];
            int read;
            while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                target.Write(buffer, 0, read);
        }
    }
}
