// Stand-in for the soldering station device: the device itself is not rebuilt.
// Start: dotnet run --project stubs/StationStandIn -- <port> <FX305|FX805|FX972>
using System;

namespace StationStandIn
{
    static class Program
    {
        /// <summary>
        /// Answers on the port until standard input ends or "stop" is typed; every other line goes
        /// to Station.Execute (notice, measure, leak, resistance, error, state).
        /// </summary>
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: StationStandIn <port> <FX305|FX805|FX972>");
                return 2;
            }
            using (var station = new Station(args[0], args[1]))
            {
                station.Start();
                Console.WriteLine($"{args[1]} stand-in on {args[0]}");
                string line;
                while ((line = Console.ReadLine()) != null && line.Trim() != "stop")
                {
                    try
                    {
                        station.Execute(line);
                    }
                    catch (Exception e) when (e is ArgumentException || e is FormatException || e is OverflowException)
                    {
                        Console.Error.WriteLine(e.Message);
                    }
                }
            }
            return 0;
        }
    }
}
