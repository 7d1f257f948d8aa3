// Starts the game on the engine stand-in: commands come from the file named as the argument, or
// from standard input, one a line.
using System;
using System.IO;

class Program
{
    static void Main(string[] args)
    {
        Host.Start();
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Host.Execute(line);
        }
    }
}
