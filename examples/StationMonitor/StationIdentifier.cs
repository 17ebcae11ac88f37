/*
 * Opens the port, asks the station for its identity through MainProc, and prints its equipment id,
 * individual id and version. It returns 0 when a station answers and 1 when none does or the port
 * cannot be opened. Other exceptions are passed to the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using IntegrationDeviceCommunication;

namespace StationMonitor
{
    /// <summary>
    /// Asks the station on a port which one it is, with the integration library, as the program's
    /// port search does.
    /// </summary>
    public static class StationIdentifier
    {
        public static int Run(string port)
        {
            var logger = new DeviceCommunicationLogger(Path.Combine(Path.GetTempPath(), "StationIdentifier.log"), SourceLevels.Information);
            try
            {
                using (var communicator = DeviceCommunicator.Create(logger, port, 1000))
                using (var tokenSource = new CancellationTokenSource())
                {
                    // A null result means no station identified itself; nothing here cancels the
                    // token, so Run must end on its own.
                    var id = MainProc.Create(new FxCommunicator(communicator), logger).Run(tokenSource, tokenSource.Token);
                    if (id == null)
                    {
                        Console.WriteLine($"No station answered on {port}");
                        return 1;
                    }
                    Console.WriteLine($"EquipmentId={id.EquipmentId}");
                    Console.WriteLine($"IndividualId={id.IndividualId}");
                    Console.WriteLine($"Version={id.VersionInformation}");
                    return 0;
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                // Only IOException and UnauthorizedAccessException are caught and turned into exit
                // code 1, with the port named in the message.
                Console.WriteLine($"Cannot open {port}: {e.Message}");
                return 1;
            }
        }
    }
}
