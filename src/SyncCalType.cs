using System;

namespace OsaDocument
{
    /// <summary>
    /// Calibration that an ABORT command has to wait for
    /// </summary>
    public enum SyncCalType
    {
        /// <summary>No calibration running</summary>
        CAL_NULL = 0,
        /// <summary>Auto calibration</summary>
        CAL_AUTOCAL,
        /// <summary>Wavelength calibration (internal reference)</summary>
        CAL_WAVE,
        /// <summary>Wavelength calibration (external light)</summary>
        CAL_EXT_WAVE,
        /// <summary>Resolution calibration</summary>
        CAL_RESOLUTION,
        /// <summary>Auto alignment</summary>
        CAL_AUTOALIGN,
        /// <summary>Zero calibration</summary>
        CAL_ZERO,
    }
}
