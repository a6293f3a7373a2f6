using System;
using System.IO;

namespace Cymevio.Common.IO
{
    /// <summary>
    /// A unique path in the temp folder; the file is not created here. Dispose deletes the file
    /// if it was written; an undisposed TempFile leaves it in place.
    /// </summary>
    public class TempFile : IDisposable
    {
        public TempFile()
        {
            Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        }

        public string Path { get; private set; }

        public void Dispose()
        {
            if (File.Exists(Path))
                File.Delete(Path);
        }
    }
}
