using System;
using System.Threading;

namespace ClientService
{
    static class Program
    {
        /// <summary>
        /// ClientService.exe [port] [upgrade-folder]: the port defaults to the one App.config names.
        /// </summary>
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8066;
            ClientServer server = new ClientServer(port, args.Length > 1 ? args[1] : null);
            server.Start();
            Console.WriteLine("ClientService stand-in listening on 127.0.0.1:{0}; stop it with Ctrl+C.", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
