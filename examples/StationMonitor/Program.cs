using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace StationMonitor
{
    /// <summary>
    /// The libraries' example: watches a station on a serial port and prints each changed model
    /// property as Name=Value until Enter is pressed.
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
        /// Prints a model property as Name=Value (a list as its items joined by commas) when its value
        /// differs from the one last printed for that object and name; the models notify every set.
        /// </summary>
        public static void Print(params INotifyPropertyChanged[] models)
        {
            var printed = new Dictionary<(object, string), string>();
            foreach (var model in models)
            {
                model.PropertyChanged += (sender, e) =>
                {
                    var value = sender.GetType().GetProperty(e.PropertyName)?.GetValue(sender);
                    var text = value is IEnumerable items && !(value is string) ? string.Join(",", items.Cast<object>()) : $"{value}";
                    if (!printed.TryGetValue((sender, e.PropertyName), out var last) || last != text)
                    {
                        printed[(sender, e.PropertyName)] = text;
                        Console.WriteLine($"{e.PropertyName}={text}");
                    }
                };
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
