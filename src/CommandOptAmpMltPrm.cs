/*
 * Sets up to seven MLT parameters at once, sending argument i to paramdef[i]. Every value is
 * checked in a first pass, then stored with SetParamNumorList in a second pass under nManualMLTPM.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandOptAmpMltPrmTest : OsaBaseCommand
    {

        /// <summary>
        /// Position i in msg.Obj is paired with entry i here, so this order must match the order in
        /// which callers fill the argument list.
        /// </summary>
        private ParamDef[] paramdef = {
                                          ParamDef.PARAM_NIR2KOUBAN,
                                          ParamDef.PARAM_NIR2LED,
                                          ParamDef.PARAM_NIR2PMD,
                                          ParamDef.PARAM_NIR2PHOTO_UR_SETTYOKUGOUKEI,
                                          ParamDef.PARAM_NIR2DARK_LVL,
                                          ParamDef.PARAM_NIR2THRESH,
                                          ParamDef.PARAM_NIR2LEVEL
                                      };

        public CommandOptAmpMltPrmTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.MEASURECONDITION_EVENT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus rsl = ReturnStatus.NOERROR;

            try
            {
                ArrayList args = (ArrayList)msg.Obj;

                // Both loops are bounded by args.Count, not by the array length. Three arguments
                // touch only KOUBAN, LED and PMD. More than seven make paramdef[7] throw
                // IndexOutOfRangeException in this first loop, which ends in ERROR before anything
                // is stored.
                for (int i = 0; i < args.Count; i++)
                {
                    CheckParam(paramdef[i], (long)args[i]);
                }

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);

                for (int i = 0; i < args.Count; i++)
                {
                    SetParamNumorList(paramdef[i], (long)args[i]);
                }

                OSADoc.SetUpID = iSetUpID;

                rsl = HardwareSetting();
            }
            catch
            {
                rsl = ReturnStatus.ERROR;
                goto cmd_return;
            }
        cmd_return:
            return rsl;
        }
    }
}
