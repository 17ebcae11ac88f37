using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using StationStandIn;
using Xunit;

namespace SolderingStation.Tests
{
    /// <summary>
    /// A serial line for end-to-end tests: a socat pty pair with unique links under /tmp and,
    /// unless model is null, the stand-in station on one end. The library opens HostPort.
    /// </summary>
    public sealed class StationLine : IDisposable
    {
        readonly Process _socat;
        readonly Station _station;
        bool _disposed;

        public StationLine(string model)
        {
            var name = "/tmp/ttySS" + Guid.NewGuid().ToString("N").Substring(0, 12);
            HostPort = name + "h";
            var stationPort = name + "s";
            _socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={HostPort} pty,raw,echo=0,link={stationPort}")
            {
                UseShellExecute = false,
            });
            // A line a test leaves undisposed still ends with the test run.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Dispose();
            for (var i = 0; i < 100 && !(File.Exists(HostPort) && File.Exists(stationPort)); i++)
                Thread.Sleep(50);
            if (!File.Exists(HostPort) || !File.Exists(stationPort))
            {
                Dispose();
                throw new InvalidOperationException("socat made no pty pair");
            }
            if (model != null)
            {
                _station = new Station(stationPort, model);
                _station.Start();
            }
        }

        /// <summary>The end the library opens with its DeviceCommunicator.</summary>
        public string HostPort { get; }

        /// <summary>A line as typed on the stand-in's input, e.g. "notice 0401 Sys".</summary>
        public void Type(string line) => _station.Execute(line);

        /// <summary>Polls until the condition holds; the test fails when it does not within the seconds given.</summary>
        public static void WaitFor(Func<bool> condition, int seconds = 10)
        {
            var watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed.TotalSeconds < seconds)
                Thread.Sleep(50);
            Assert.True(condition(), $"condition not met in {seconds} s");
        }

        /// <summary>Cancels a MainProc run on this line, waits for it to end, then closes the host's port and the line.</summary>
        public void Stop(CancellationTokenSource tokenSource, Task run, IDisposable communicator)
        {
            tokenSource.Cancel();
            try
            {
                run.Wait(5000);
            }
            catch (AggregateException)
            {
            }
            communicator.Dispose();
            Dispose();
        }

        public void Dispose()
        {
            lock (_socat)
            {
                if (_disposed)
                    return;
                _disposed = true;
                _station?.Dispose();
                if (!_socat.HasExited)
                {
                    _socat.Kill();
                    _socat.WaitForExit();
                }
                _socat.Dispose();
            }
        }
    }
}
