/*
 * Decoded device reply holding the main status, the sub-status and the payload bytes.
 */
using FX972_DeviceCommunication.CodeDefinitions;

namespace FX972_DeviceCommunication.Interface
{
    public interface IResponse
    {
        StatusCode MainStatus { get; }
        SubStatusCode SubStatus { get; }
        byte[] DataBytes { get; }
    }
}
