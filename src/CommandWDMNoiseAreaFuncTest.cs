/*
 * Sets the WDM noise fitting type and fitting display from slots 0 and 1, and both are required.
 * MEAS_SCALE is checked against 6 and both values are checked. Then the application becomes WDM,
 * WDD_WDM_NOISE_SELECT is forced to 1, the two values are stored, SetUpID is restored and
 * HardwareSetting gives the status.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     noise area test (Func)
    /// </summary>
    public class CommandWDMNoiseAreaFuncTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            FittingType = 0,    // Type Of Fitting
            FittingDisp,
        }

        #endregion

        #region [public]

        public CommandWDMNoiseAreaFuncTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.WDD_NOISE_UNIT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                //Check Measure Params
                CheckParam(ParamDef.MEAS_SCALE, 6);
                CheckParam(ParamDef.WDD_NOISE_FITTING_SELECT, (long)arrayList[(int)WDMArgList.FittingType]);
                // A list shorter than two entries throws here, before any write, and the command
                // returns NG.
                CheckParam(ParamDef.WDD_NOISE_FITTING_DISPLAY, (long)arrayList[(int)WDMArgList.FittingDisp]);
                var id = OSADoc.SetUpID;

                //Set Measure Params to Param Lib
                SetApplicationType(AppTypeList.WDM);
                // Noise select is fixed at 1 and is not checked.
                SetParamList(ParamDef.WDD_WDM_NOISE_SELECT, 1);
                SetParamList(ParamDef.WDD_NOISE_FITTING_SELECT, (long)arrayList[(int)WDMArgList.FittingType]);
                SetParamList(ParamDef.WDD_NOISE_FITTING_DISPLAY, (long)arrayList[(int)WDMArgList.FittingDisp]);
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
