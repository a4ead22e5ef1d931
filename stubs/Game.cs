// Stand-in for the game itself: a console program that only records, in game.log beside it,
// that it was started and from which working directory.
using System;
using System.IO;

class Game
{
    static void Main()
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game.log"),
                           "started in " + Environment.CurrentDirectory + Environment.NewLine);
    }
}
