// Console host standing in for the engine's scene and loop: reads the host's commands from standard input.
using System;
using System.IO;
using System.Linq;

public static class Program
{
    public static void Main(string[] args)
    {
        string folder = args.FirstOrDefault(a => a != "--offline");
        GameHost host = new GameHost(folder ?? Path.Combine(Path.GetTempPath(), "arcade-save"), !args.Contains("--offline"));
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
