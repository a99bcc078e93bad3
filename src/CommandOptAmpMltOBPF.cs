/*
 * Sets the MLT level calibration and OBPF band width from args[0] and args[1]. Both values are
 * checked first, then stored as numeric parameters under nManualMLTPM, and hardware settings are
 * applied last.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandOptAmpMltOBPFTest : OsaBaseCommand
    {
        public CommandOptAmpMltOBPFTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.MEASURECONDITION_EVENT;
        }

        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus rsl = ReturnStatus.NOERROR;

            try
            {
                ArrayList alTmp = (ArrayList)msg.Obj;

                // Param Check
                CheckParam(ParamDef.PARAM_LEVEL_CAL, (long)alTmp[(int)OptAmpMltArgList.LvlCal]);
                CheckParam(ParamDef.PARAM_OBPF_BAND_WIDTH, (long)alTmp[(int)OptAmpMltArgList.BandWidth]);

                // Set Param
                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamNum(ParamDef.PARAM_LEVEL_CAL, (long)alTmp[(int)OptAmpMltArgList.LvlCal]);
                SetParamNum(ParamDef.PARAM_OBPF_BAND_WIDTH, (long)alTmp[(int)OptAmpMltArgList.BandWidth]);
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

        /// <summary>
        /// Order of values in msg.Obj. Both entries must be present and must be boxed longs.
        /// </summary>
        private enum OptAmpMltArgList : int
        {
            LvlCal = 0,
            BandWidth
        }
    }
}
