using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace StationMonitor
{
    /// <summary>
    /// The libraries' example: watches a station on a serial port and prints every model property
    /// change as Name=Value until Enter is pressed.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: StationMonitor <FX305|FX805|FX972|Identify> <port>");
                return 2;
            }
            switch (args[0])
            {
                case "FX305": Fx305Monitor.Run(args[1]); return 0;
                case "FX805": Fx805Monitor.Run(args[1]); return 0;
                case "FX972": Fx972Monitor.Run(args[1]); return 0;
                case "Identify": return StationIdentifier.Run(args[1]);
                default:
                    Console.Error.WriteLine($"unknown model {args[0]}");
                    return 2;
            }
        }

        /// <summary>
        /// Prints each property change of the model objects as Name=Value.
        /// </summary>
        public static void Print(params INotifyPropertyChanged[] models)
        {
            foreach (var model in models)
            {
                model.PropertyChanged += (sender, e) =>
                    Console.WriteLine($"{e.PropertyName}={sender.GetType().GetProperty(e.PropertyName)?.GetValue(sender)}");
            }
        }

        /// <summary>
        /// Runs a station's MainProc on a worker thread until Enter is pressed, then cancels it and
        /// waits for it to end.
        /// </summary>
        public static void RunUntilEnter(Action<CancellationTokenSource> run)
        {
            using (var tokenSource = new CancellationTokenSource())
            {
                var worker = Task.Run(() => run(tokenSource));
                Console.ReadLine();
                tokenSource.Cancel();
                try
                {
                    worker.Wait();
                }
                catch (AggregateException e)
                {
                    Console.WriteLine($"Stopped: {e.InnerException?.Message}");
                }
            }
        }
    }
}
