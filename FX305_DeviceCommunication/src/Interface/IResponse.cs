/*
 * Describes a device reply as a main status, a sub status and raw data bytes.
 */
using FX305_DeviceCommunication.CodeDefinitions;

namespace FX305_DeviceCommunication.Interface
{
    public interface IResponse
    {
        StatusCode MainStatus { get; }
        SubStatusCode SubStatus { get; }
        byte[] DataBytes { get; }
    }
}
