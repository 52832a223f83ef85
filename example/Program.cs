using System;

// Starts the game on its first scene, then runs one frame a typed line and prints what changed.
var game = new Game();
Print(game.Run("wait 0.25"));
for (string line; (line = Console.ReadLine()) != null;)
{
    try
    {
        Print(game.Run(line));
    }
    catch (Exception error)
    {
        Console.WriteLine($"? {error.GetBaseException().Message}");
    }
}

static void Print(System.Collections.Generic.List<string> seen) => seen.ForEach(Console.WriteLine);
