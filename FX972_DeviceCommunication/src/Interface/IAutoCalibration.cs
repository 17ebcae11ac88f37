/*
 * Holds what an automatic calibration step reports: its state, time text, result, measured
 * temperature, offset, leak voltage and tip-earth resistance, with CheckAutoCalState to check the
 * state.
 */
using FX972_DeviceCommunication.CodeDefinitions;

namespace FX972_DeviceCommunication.Interface
{
    public interface IAutoCalibration
    {
        AutoCalibrationProgressState DisplayState { get; set; }
        string DisplayTime { get; set; }
        string Result { get; set; }
        int? MeasurementTemp { get; set; }
        int? Offset { get; set; }
        string LeakVolt { get; set; }
        string TipEarthRes { get; set; }

        void CheckAutoCalState();
    }
}
