// Stand-in for Serilog.Sinks.File.Header: HeaderWriter, file lifecycle hooks that write the header
// as the first line of each new log file.
using System;
using System.IO;
using System.Text;

namespace Serilog.Sinks.File.Header
{
    public class HeaderWriter : FileLifecycleHooks
    {
        private readonly string header;

        public HeaderWriter(string header)
        {
            this.header = header;
        }

        public override Stream OnFileOpened(string path, Stream underlyingStream, Encoding encoding)
        {
            if (underlyingStream.Length == 0)
            {
                var bytes = encoding.GetBytes(this.header + Environment.NewLine);
                underlyingStream.Write(bytes, 0, bytes.Length);
                underlyingStream.Flush();
            }

            return underlyingStream;
        }
    }
}
