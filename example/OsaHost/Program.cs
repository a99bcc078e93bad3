// OsaHost: the host's part of starting the OsaDocument plug-in.
// Booting the document and feeding it remote-control lines is the issue "Start";
// until then this program only builds and reads its input.
using System;

namespace OsaHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                Console.Error.WriteLine("not started yet: " + line);
            }
            return 0;
        }
    }
}
