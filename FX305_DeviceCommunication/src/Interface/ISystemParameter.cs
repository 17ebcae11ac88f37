/*
 * Groups settable system settings (solder type, pot size, life timer, alarm, lock options,
 * password, temperature unit) with delegate properties that callers assign to perform set, mode,
 * read-file and write-file operations.
 */
using FX305_DeviceCommunication.CodeDefinitions;
using System;
using System.Collections.Generic;

namespace FX305_DeviceCommunication.Interface
{
    public interface ISystemParameter
    {
        SolderType SolderTypeParam { get; set; }
        string SolderPotSizeParam { get; set; }
        bool IsLifeTimerEnabled { get; set; }
        int LifeTimerTime { get; set; }
        bool IsReadyAlarmEnabled { get; set; }
        LockStatus PasswordLock { get; set; }
        bool OffsetLockOnPartialLock { get; set; }
        bool PresetSelectLockOnPartialLock { get; set; }
        bool TempSetLockOnPartialLock { get; set; }
        string Password { get; set; }
        bool IsPasswordSet { get; set; }
        TempUnit TempUnit { get; set; }
        /// <summary>
        /// Each delegate takes the parameter object as its first argument, so one handler can serve
        /// any instance passed to it.
        /// </summary>
        Action<ISystemParameter> SetSystemParameter { get; set; }
        Action<ISystemParameter, string> ReadParameterFile { get; set; }
        Action<ISystemParameter> SetTempMode { get; set; }
        Func<ISystemParameter, string, string> WriteParameterFile { get; set; }
        Func<ISystemParameter, string, string> WriteParameterSaveFile { get; set; }
        /// <summary>
        /// Only a getter is declared, so callers cannot replace this dictionary through the
        /// interface.
        /// </summary>
        Dictionary<string, string> OutPutParameter { get; }
    }
}
