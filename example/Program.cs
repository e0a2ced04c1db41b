using System;

namespace SiegeSong.Example
{
    /// <summary>
    /// The start: builds the scene, then runs each command line from standard input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            Commands commands = new Commands(new Scene(Console.Out), Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
                commands.Run(line);
        }
    }
}
