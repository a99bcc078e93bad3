using System;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Values and parameter bases of the per-trace SCPI settings
    /// </summary>
    public class AppDocCommon
    {
        /// <summary>
        /// Storage mode used as average (OFF, MAX, MIN, AVS, OVL)
        /// </summary>
        public enum AverageMode
        {
            Off = 0,
            /// <summary>
            /// 3 is the fourth entry of the list above, AVS; only OFF and this value are named.
            /// </summary>
            LogAvg = 3,
        }

        /// <summary>
        /// Storage mode used as peak hold (OFF, MAX, MIN, AVS, OVL)
        /// </summary>
        public enum PeakMode
        {
            Off = 0,
            /// <summary>
            /// 1 is the second entry of the list above, MAX.
            /// </summary>
            Peak = 1,
        }

        /// <summary>
        /// Trace type used as math state (WRITE, FIX, CALC, BLANK)
        /// </summary>
        public enum QOutState
        {
            ClearWrite = 0,
            /// <summary>
            /// 2 is the third entry of the list above, CALC.
            /// </summary>
            CalcValid = 2,
        }

        /// <summary>
        /// First parameter of the per-trace blocks (trace A; trace n is base + n)
        /// </summary>
        public class ParamIDBase
        {
            /// <summary>Storage mode of trace A</summary>
            public const long DB_MEMORY_IDBase = (long)ParamDef.TRACE1_STRAGE_MODE;
            /// <summary>Trace type of trace A</summary>
            public const long DB_TRACE_Q_OUT = (long)ParamDef.PRM_TRC_PAR_1_2;
        }
    }
}
