// Stand-in for the maker's BFLogFactory (not served by any registry): writes each log line to
// standard error.
using System;

namespace BFLogFactory
{
    public class LogWriter
    {
        private readonly string name;

        public LogWriter(string name)
        {
            this.name = name;
        }

        public void Error(string message, Exception ex)
        {
            Console.Error.WriteLine(DateTime.Now.ToString("s") + " ERROR [" + name + "] " + message + ": " + ex);
        }
    }
}
