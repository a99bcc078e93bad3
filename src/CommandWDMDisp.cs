/*
 * Sets the WDM power display mode from the single message argument. The value is checked as
 * WDD_POWER_MODE, the application becomes WDM and the value is stored. SetUpID is then restored
 * and HardwareSetting's status is returned, or NG on any exception.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    ///     power display mode
    /// </summary>
    public class CommandWDMDisp : OsaBaseCommand
    {

        #region [public]

        public CommandWDMDisp(long paramID) : base(paramID)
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
                CheckParam(ParamDef.WDD_POWER_MODE, (long)arrayList[0]);

                var id = OSADoc.SetUpID;

                //Set Measure Params to Param Lib
                SetApplicationType(AppTypeList.WDM);
                // This reads the same slot 0 that was checked above.
                SetParamList(ParamDef.WDD_POWER_MODE, (long)arrayList[0]);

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
