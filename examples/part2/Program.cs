// Starts part 2 at its Main scene, where the mission menu and the bottle-shooting menu live, and
// runs the commands read from standard input (see README.md).
using System;

public static class Program
{
    public static void Main()
    {
        CommandLoop.Run("mission-menu", Part2Scenes.Add, "Main", Console.In, Console.Out);
    }
}
