/*
 * Reads commands from standard input, one per line, and hands each to Host until quit or the end
 * of input. The invariant culture is set first, so numbers are parsed and printed with a dot.
 * frames advances the engine, and the input commands queue a click, touch, move, release or key
 * for the next frame. screen prints what was recorded, and load switches scene. A bad number or a
 * missing argument prints the help, and the loop goes on.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The start: loads the title (or the scene named) and plays it frame by frame from typed commands.
/// </summary>
public static class Program
{
    const string Help = "commands: frames [N], click X Y, click NAME, touch X Y, move X Y, release, key NAME, screen, load NAME, quit";

    public static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        Host.Load(args.Length > 0 ? args[0] : "title");
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            try
            {
                if (!Run(w)) return;
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Help);
            }
        }
    }

    static bool Run(string[] w)
    {
        float X() { return float.Parse(w[1], CultureInfo.InvariantCulture); }
        float Y() { return float.Parse(w[2], CultureInfo.InvariantCulture); }
        switch (w[0])
        {
            case "frames":
                // A count of zero or less runs no frame; a count that is not an integer throws
                // FormatException, which Main answers by printing the help.
                for (int n = w.Length > 1 ? int.Parse(w[1]) : 1; n > 0; n--) Host.Frame();
                break;
            case "click":
                // Two numbers click that point; one word clicks the centre of the control of that
                // name drawn in the last frame; a bare click gets the not-found message.
                if (w.Length > 2) Host.Click(X(), Y());
                else if (w.Length < 2 || !Host.Click(w[1])) Console.WriteLine("no button or toggle of that name on the screen");
                break;
            case "touch": Host.Touch(X(), Y()); break;
            case "move": Host.Move(X(), Y()); break;
            case "release": Host.Release(); break;
            case "key": if (w.Length > 1) Host.Key(w[1]); break;
            case "screen": Console.Write(Host.Printout()); break;
            case "load": if (w.Length > 1) Host.Load(w[1]); break;
            case "quit": return false;
            default: Console.WriteLine(Help); break;
        }
        return true;
    }
}
