// Stand-in for the outside book service (store, shelf, rights and download server) that the
// reader talks to. It answers the reader's requests on this machine from a data folder:
//
//     ContentServer.exe <port> <dataFolder>
//
// and prints "listening on http://127.0.0.1:<port>/" once it is ready. The data folder holds
// library.xml (categories, books, group products, users and what each holds, the notice), the
// book files (books/), the covers (covers/, served by GET) and the language list and string tables
// (locale/, served by GET). See BookServer.cs for the requests and replies.

using System;
using System.IO;

namespace ContentServer
{
    public class Program
    {
        public static int Main(string[] args)
        {
            int nPort = 0;
            if (args.Length != 2 || !int.TryParse(args[0], out nPort) || nPort <= 0 || nPort > 65535)
            {
                Console.Error.WriteLine("usage: ContentServer.exe <port> <dataFolder>");
                return 2;
            }

            if (!File.Exists(Path.Combine(args[1], "library.xml")))
            {
                Console.Error.WriteLine("no library.xml in " + args[1]);
                return 2;
            }

            BookServer server = new BookServer(nPort, args[1]);
            try
            {
                server.start();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot listen on port " + nPort + ": " + ex.Message);
                return 1;
            }

            Console.WriteLine("listening on " + server.getAddress());
            Console.Out.Flush();

            server.run();

            return 0;
        }
    }
}
