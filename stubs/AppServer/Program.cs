// Stand-in for the application server (the real one is not part of this project): a console program that hosts
// the login and platform contracts over WCF BasicHttpBinding on 127.0.0.1 and keeps its data in memory.
using System;
using System.Configuration;
using System.IO;
using System.Threading;

namespace QuariNex.AppServer
{
    public static class Program
    {
        public static void Main()
        {
            int port = int.Parse(ConfigurationManager.AppSettings["Port"]);
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]);
            using (AppServerHost.Start(port, dataFile))
            {
                Console.WriteLine("Application server stand-in listening on http://127.0.0.1:{0}/", port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
