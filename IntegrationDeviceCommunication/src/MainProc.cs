using System;
using System.IO;
using System.Threading;
using IntegrationDeviceCommunication.CodeDefinitions;
using IntegrationDeviceCommunication.Exceptions;
using IntegrationDeviceCommunication.Interface;
using IntegrationDeviceCommunication.Results;

namespace IntegrationDeviceCommunication
{
    /// <summary>
    /// Asks the station on the port for its status and id once, and tells which station answered.
    /// </summary>
    public class MainProc : IMainProc
    {
        readonly IFxCommunicator _com;
        readonly IDeviceCommunicationLogger _logger;

        public static MainProc Create(IFxCommunicator com, IDeviceCommunicationLogger logger)
        {
            return new MainProc(logger, com);
        }

        MainProc(IDeviceCommunicationLogger logger, IFxCommunicator com)
        {
            _logger = logger;
            _com = com;
        }

        public IdResult Run(CancellationTokenSource tokenSource, CancellationToken cancelToken)
        {
            //ポートサーチ中止によるキャンセル
            if (cancelToken.IsCancellationRequested)
            {
                return null;
            }

            try
            {
                CheckMainStatus(_com.GetOperationStatus());
                if (cancelToken.IsCancellationRequested)
                {
                    return null;
                }

                var result = _com.GetId();
                CheckMainStatus(result);
                CheckDeviceId(result);
                return result;
            }
            catch (Exception e) when (e is DeviceIdCheckErrorException || e is CommunicationErrorException || e is TimeoutException || e is IOException || e is InvalidOperationException)
            {
                // No station, or none that is known, answered on this port: the search goes on
                // with the next port.
                _logger.Error(e);
                return null;
            }
            catch (Exception e)
            {
                _logger.Fatal(e);
                tokenSource.Cancel();
                throw;
            }
        }

        /// <summary>
        /// Without an adapter the main status of each reply is checked here.
        /// </summary>
        void CheckMainStatus(Response response)
        {
            if (response.MainStatus != StatusCode.OK)
            {
                throw new MainStatusErrorException($"MainStatus:{response.MainStatus}");
            }
        }

        void CheckDeviceId(IdResult result)
        {
            _logger.Info($"EquipmentId:{result.EquipmentId}");
            // Enum.IsDefined with a string matches member names only, so "FX305" passes and "1"
            // does not.
            if (!Enum.IsDefined(typeof(SolderingStationApp), result.EquipmentId))
            {
                throw new DeviceIdCheckErrorException($"EquipmentId:{result.EquipmentId}");
            }
        }
    }
}
