using System;

namespace OsaDocument
{
    /// <summary>
    /// Measurement phase of the document (value of ParamDef.OSA_MDL_MEASUREMENT_PHASE)
    /// </summary>
    public enum MeasPhase : long
    {
        /// <summary>Stopped</summary>
        STOP = 0,
        /// <summary>Stopping the measurement for the end process of the application</summary>
        Stop_Measure_ForEndProc = 1,
        /// <summary>Sweeping (single or repeat)</summary>
        Measuring = 2,
        /// <summary>Waiting for the next sweep of an interval measurement</summary>
        INTERVAL = 3,
        /// <summary>Waiting for the stop of an external-trigger sweep</summary>
        WAIT_FOR_STOP_TRIG = 4,
        /// <summary>Auto measure</summary>
        Auto_Measure = 5,
        /// <summary>Auto calibration</summary>
        Auto_Calibration = 6,
        /// <summary>Single auto calibration</summary>
        Single_Autocalibration = 7,
    }
}
