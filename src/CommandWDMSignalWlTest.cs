/*
 * Sets the WDM peak target from slot 0 and, when there are exactly two entries, the peak threshold
 * cut level from slot 1. Both are checked after MEAS_SCALE is checked against 6, then written
 * under the WDM application. SetUpID is restored and HardwareSetting's status is returned, or NG
 * on any exception.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     Signal wavelength
    /// </summary>
    public class CommandWDMSignalWlTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            PeakType = 0,           // WDD_WDM_PEAK_TARGET_SELECT
            PeakThresholdCutLevel,  // WDD_WDM_PEAK_THRESHOLD_CUT_LEVEL
        }

        #endregion

        #region [public]

        public CommandWDMSignalWlTest(long paramID) : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.WDD_NOISE_UNIT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            var ret = ReturnStatus.OK;

            try
            {
                var arrayList = (ArrayList)msg.Obj;

                CheckParam(ParamDef.MEAS_SCALE, 6);
                CheckParam(ParamDef.WDD_WDM_PEAK_TARGET_SELECT, (long)arrayList[(int)WDMArgList.PeakType]);

                // A count other than 2 leaves the threshold cut level untouched, even when a third
                // entry is present.
                if (arrayList.Count == 2)
                {
                    CheckParam(ParamDef.WDD_WDM_PEAK_THRESHOLD_CUT_LEVEL, (long)arrayList[(int)WDMArgList.PeakThresholdCutLevel]);
                }

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                SetParamList(ParamDef.WDD_WDM_PEAK_TARGET_SELECT, (long)arrayList[(int)WDMArgList.PeakType]);

                if (arrayList.Count == 2)
                {
                    // The threshold goes through SetParamNum and the target through SetParamList.
                    SetParamNum(ParamDef.WDD_WDM_PEAK_THRESHOLD_CUT_LEVEL, (long)arrayList[(int)WDMArgList.PeakThresholdCutLevel]);
                }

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
