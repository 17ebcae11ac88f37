/*
 * Run takes a cancellation source and token, plus a port-search flag passed by reference so the
 * caller sees any change Run makes to it.
 */
using System.Threading;

namespace FX972_DeviceCommunication.Interface
{
    public interface IMainProc
    {
        void Run(CancellationTokenSource tokenSource, CancellationToken cancelToken, ref bool isPortSearch);
    }
}
