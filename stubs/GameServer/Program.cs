// ゲームサーバーの代役 (stand-in for the game's server): コマンドラインの入口
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// 引数: [ポート (既定 18080)] [データファイル]。Ctrl-C か終了シグナルまで動き続ける
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18080;
            Server server = new Server(port, args.Length > 1 ? args[1] : null);
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            server.Start();
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port);
            stop.WaitOne();
            server.Stop();
        }
    }
}
