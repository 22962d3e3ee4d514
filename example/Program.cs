// Console host standing in for the engine's scene and loop: reads the host's commands from standard input.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        GameHost host = new GameHost(args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "arcade-save"));
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                host.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e);
            }
        }
        if (!host.Quit)
        {
            host.Execute("quit");
        }
    }
}
