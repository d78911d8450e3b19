// Stand-in for the Unity player: the start command. It loads the first scene, then reads one
// command a line from standard input until `quit` or the end of input.
using System;
using System.Text;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.OutputEncoding = new UTF8Encoding(false);
            Console.InputEncoding = new UTF8Encoding(false);
            var player = new GamePlayer();
            player.Start();
            player.Frame();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.Out.Write(player.Run(line));
                Console.Out.Flush();
                if (UnityEngine.Engine.quitRequested) break;
            }
            player.Quit();
            return 0;
        }
    }
}
