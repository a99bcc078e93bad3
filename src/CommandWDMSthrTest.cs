/*
 * Sets the WDM search threshold from the single message argument and stores it as
 * WDD_WDM_PEAK_THRESHOLD. MEAS_SCALE is checked against 6 and the threshold is checked before the
 * application becomes WDM and the value is written. SetUpID is then restored and HardwareSetting's
 * status is returned.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     Search threshold
    /// </summary>
    public class CommandWDMSthrTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            SearchThresHoldCutLevel = 0, // WDD_WDM_PEAK_THRESHOLD
        }

        #endregion

        #region [public]

        public CommandWDMSthrTest(long paramID) : base(paramID)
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
                CheckParam(ParamDef.WDD_WDM_PEAK_THRESHOLD, (long)arrayList[(int)WDMArgList.SearchThresHoldCutLevel]);

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                // Only this one parameter is written, and no selector is forced alongside it.
                SetParamNum(ParamDef.WDD_WDM_PEAK_THRESHOLD, (long)arrayList[(int)WDMArgList.SearchThresHoldCutLevel]);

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
