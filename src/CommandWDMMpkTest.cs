/*
 * Checks MEAS_SCALE against 6 and then switches to the WDM application with WDD_POWER_MODE fixed
 * at 0. It restores SetUpID and returns HardwareSetting's status.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     get power test
    /// </summary>
    public class CommandWDMMpkTest : OsaBaseCommand
    {
        public CommandWDMMpkTest(long paramID) : base(paramID)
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

                var id = OSADoc.SetUpID;

                SetApplicationType(AppTypeList.WDM);
                // The power mode is the constant 0, not a message value, and it is not passed
                // through CheckParam.
                SetParamList(ParamDef.WDD_POWER_MODE, 0);

                OSADoc.SetUpID = id;

                ret = HardwareSetting();
            }
            catch
            {
                ret = ReturnStatus.NG;
            }
            return ret;
        }
    }
}
