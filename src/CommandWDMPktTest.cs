/*
 * Selects the WDM peak target from the single message argument, with WDD_WDM_LEVEL_SELECT forced
 * to 0. MEAS_SCALE is checked against 6 and the target is checked. Both values are then written
 * under the WDM application, SetUpID is restored and HardwareSetting's status is returned.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     get power test
    /// </summary>
    public class CommandWDMPktTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            PeakType = 0,   // WDD_WDM_PEAK_TARGET_SELECT
        }

        #endregion

        #region [public]

        public CommandWDMPktTest(long paramID) : base(paramID)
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

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                // The level select is fixed at 0 and written before the peak target, without a
                // CheckParam call.
                SetParamList(ParamDef.WDD_WDM_LEVEL_SELECT, 0);
                SetParamList(ParamDef.WDD_WDM_PEAK_TARGET_SELECT, (long)arrayList[(int)WDMArgList.PeakType]);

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
