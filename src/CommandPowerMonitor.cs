/*
 * Handles the power monitor command. It fixes WDM_MEAS_MODE at 0 and takes the single message
 * argument as the SPECTRAL_WL_SPAN value. Both values are checked before either is written, and
 * then SetUpID is restored and HardwareSetting's status is returned.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     Power Monitor command
    /// </summary>
    public class CommandPowerMonitor : OsaBaseCommand
    {
        #region [private]

        private enum PowerMonitorArgList
        {
            Wavelength = 0,         // WvlPmWavelength
        }

        #endregion
        #region [public]

        public CommandPowerMonitor(long paramID) : base(paramID)
        {
            // Among these commands, only this one assigns both SetDocParamEvent and SetParamEvent.
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.CENTER_WL_AND_SPAN;
            SetParamEvent = OSA_SET_PARAMS_EVENT.POWER_METER_OPTION_PARAMS;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                //Check Measureparams
                CheckParam(ParamDef.WDM_MEAS_MODE, 0);
                // The argument in the slot named Wavelength is checked and stored as
                // SPECTRAL_WL_SPAN.
                CheckParam(ParamDef.SPECTRAL_WL_SPAN, (long)arrayList[(int)PowerMonitorArgList.Wavelength]);

                var id = OSADoc.SetUpID;

                //Set Measure params to parameter library
                SetParamList(ParamDef.WDM_MEAS_MODE, 0);
                SetParamList(ParamDef.SPECTRAL_WL_SPAN, (long)arrayList[(int)PowerMonitorArgList.Wavelength]);

                OSADoc.SetUpID = id;
                ret = HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.NG;
            }

            return ret;
        }

        #endregion
    }
}
