using System;

namespace OsaDocument
{
    /// <summary>
    /// Setting requests of the LD test application (msg.ID of the AP LD commands)
    /// </summary>
    public enum OSA_DOC_SET_LDMEAS_REQ : long
    {
        // the LD mode request carries the application type and parameter event: the application type command
        LD_SET_LD_MODE_REQ = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_APPLY_TYPE,
        /// <summary>
        /// Later members count up by one from here, so LD_SET_NOISE_LEVEL_REQ is 0x700F. Insert new
        /// requests only at the end, or every following ID shifts.
        /// </summary>
        LD_SET_THRESHOLD_REQ = 0x7001,
        LD_SET_NT_REQ,
        LD_SET_NP_REQ,
        LD_SET_K_REQ,
        LD_SET_SMSR_RBW_REQ,
        LD_SET_SMSR_SEARCH_REQ,
        LD_SET_SIGNAL_WLMODE_REQ,
        LD_SET_SIGNAL_LVMODE_REQ,
        LD_SET_SIGNAL_NDB_REQ,
        LD_SET_SIGNAL_ALIGN,
        LD_SET_NOISE_POINT_REQ,
        LD_SET_NOISE_A_CH_REQ,
        LD_SET_NOISE_A_USER_REQ,
        LD_SET_NOISE_A_FUNC_REQ,
        LD_SET_NOISE_LEVEL_REQ,
    }
}
