using System;
using System.IO;
using System.Text;

namespace Cymevio.Common.IO
{
    /// <summary>
    /// Log file of an import: lines go to the file at once (WriteLine) or are collected and
    /// appended together (WriteToBuffer, FlushToFile).
    /// </summary>
    public class FileLogger : IDisposable
    {
        private readonly string logFile;
        private readonly StringBuilder buffer = new StringBuilder();
        // An import writes its log from the worker and from its progress handler at once.
        private static readonly object fileLock = new object();

        public FileLogger(string logFile)
        {
            this.logFile = logFile;
        }

        public void WriteToBuffer(string text)
        {
            buffer.Append(text);
            if (!text.EndsWith("\n"))
                buffer.Append(Environment.NewLine);
        }

        public void WriteLine(string text)
        {
            lock (fileLock)
                System.IO.File.AppendAllText(logFile, text + Environment.NewLine);
        }

        public void FlushToFile()
        {
            lock (fileLock)
            {
                if (buffer.Length == 0)
                    return;
                System.IO.File.AppendAllText(logFile, buffer.ToString());
                buffer.Clear();
            }
        }

        public void CloseFile()
        {
            FlushToFile();
        }

        public void Dispose()
        {
            FlushToFile();
        }
    }
}
