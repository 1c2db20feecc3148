// Starts part 1, the bottle-toss game, at its Startup scene and runs the commands read from
// standard input (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        CommandLoop.Run("bottle-toss", Part1Scenes.Add, "Startup", Console.In, Console.Out);
    }
}
