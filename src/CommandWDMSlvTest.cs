/*
 * Sets the WDM peak slice level from the single message argument as WDD_PSM_PEAK_CUT_LEVEL. After
 * MEAS_SCALE is checked against 6 and the level is checked, the application becomes WDM and the
 * level is stored with SetParamNum. SetUpID is restored and HardwareSetting gives the status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandWDMSlvTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            PeakSliceLevel = 0 , // WDD_PSM_PEAK_CUT_LEVEL
        }

        #endregion

        #region [public]

        public CommandWDMSlvTest(long paramID) : base(paramID)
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
                // An empty list throws when slot 0 is read, so the command returns NG before any
                // write.
                CheckParam(ParamDef.WDD_PSM_PEAK_CUT_LEVEL, (long)arrayList[(int)WDMArgList.PeakSliceLevel]);

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                SetParamNum(ParamDef.WDD_PSM_PEAK_CUT_LEVEL, (long)arrayList[(int)WDMArgList.PeakSliceLevel]);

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
