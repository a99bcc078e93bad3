/*
 * Sets WDM relative power mode against a reference number. The reference number in slot 0 is
 * checked, the application becomes WDM, WDD_POWER_MODE is fixed at 2 and the reference number is
 * stored. SetUpID is then restored and HardwareSetting gives the status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     delta power on/off
    /// </summary>
    public class CommandWDMRelTest : OsaBaseCommand
    {
        #region [private]

        private enum WDMArgList
        {
            RefNo = 0,
        }

        #endregion

        #region [public]

        public CommandWDMRelTest(long paramID) : base(paramID)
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
                CheckParam(ParamDef.WDD_REL_REF_NO, (long)arrayList[(int)WDMArgList.RefNo]);

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                // Power mode 2 is a constant and is not checked; only the reference number is.
                SetParamList(ParamDef.WDD_POWER_MODE, 2);
                SetParamNum(ParamDef.WDD_REL_REF_NO, (long)arrayList[(int)WDMArgList.RefNo]);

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
