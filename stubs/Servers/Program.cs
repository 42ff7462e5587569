// Starts the three stand-in servers on 127.0.0.1 and runs until it is ended:
//   Servers.exe [--videos FOLDER] [--updates FOLDER] [--version VERSION]
// the licence server on 8641, the update server on 8642 (offering VERSION, 0.0.0.0 unless given,
// with the files of the updates folder) and the video site on 8643 (the videos folder).
using System;
using System.Threading;

namespace Servers
{
    class Program
    {
        static void Main(string[] args)
        {
            string videos = "videos", updates = "updates", version = "0.0.0.0";
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--videos") videos = args[i + 1];
                else if (args[i] == "--updates") updates = args[i + 1];
                else if (args[i] == "--version") version = args[i + 1];
            }
            LicenceServer.Create(LicenceServer.DefaultPort).Start();
            UpdateServer.Create(UpdateServer.DefaultPort, version, updates).Start();
            VideoSite.Create(VideoSite.DefaultPort, videos).Start();
            Console.WriteLine("Licence server on 127.0.0.1:" + LicenceServer.DefaultPort + ", update server on 127.0.0.1:"
                + UpdateServer.DefaultPort + " (offering " + version + "), video site on 127.0.0.1:" + VideoSite.DefaultPort);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
