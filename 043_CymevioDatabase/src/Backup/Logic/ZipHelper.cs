/*
 * Reads one named entry from a zip archive into memory and returns it rewound to position 0. When
 * the entry is absent or its name differs, an empty stream is returned.
 */
using System.IO;
using Ionic.Zip;


namespace Cymevio.Database.Backup.Logic
{
    public class ZipHelper
    {
        public static Stream ExtractFile(string filePath, string schemaFile)
        {
            MemoryStream stream = new MemoryStream();
            using (ZipFile zip = (ZipFile.Read(filePath)))
            {
               

                ZipEntry zipEntry = zip[schemaFile];
                if (zipEntry != null && zipEntry.FileName == schemaFile)
                {
                    zipEntry.Extract(stream);

                }
            }
                stream.Position = 0;
                return stream;
            
        }
    }
}
