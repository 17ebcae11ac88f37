/*
 * Adds whole-operation helpers to the command set: all sensor temperatures as pairs of strings,
 * and a device file read or written as one text string.
 */
using System;
using System.Collections.Generic;
using FX972_DeviceCommunication.CodeDefinitions;

namespace FX972_DeviceCommunication.Interface
{
    public interface IFxCommunicatorAdapter : IFxCommunicator
    {
        List<Tuple<string, string>> GetAllSensorTemperature();
        string GetFileAllText(FileTypeCode code);
        void PutFileAllText(string fileData, FileTypeCode code);
    }
}
