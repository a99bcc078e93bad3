/*
 * Sets the MLT reference-level detection type and, optionally, the slice threshold; args hold set
 * mode, detection type and cut level at indices 0 to 2. The detection type is always checked and
 * stored as a list value. The cut level is used only in one set mode.
 */
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class CommandOptAmpMltWlTest : OsaBaseCommand
    {
        public CommandOptAmpMltWlTest(long paramID)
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
                long iSetMode = (long)args[(int)OptAmpMltArgList.SetMode];

                CheckParam(ParamDef.PARAM_NIR2REF_LEVEL_LOG, (long)args[(int)OptAmpMltArgList.DetectType]);
                // Only a set mode of exactly 1 checks and stores the cut level. With 0, or any
                // other value, PARAM_NIR2SLICE_THRESHOLD is left unchanged and args[2] is never
                // read, so two entries are enough in that case.
                if (iSetMode == 1)
                {
                    CheckParam(ParamDef.PARAM_NIR2SLICE_THRESHOLD, (long)args[(int)OptAmpMltArgList.CutLevel]);
                }

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamList(ParamDef.PARAM_NIR2REF_LEVEL_LOG, (long)args[(int)OptAmpMltArgList.DetectType]);
                if (iSetMode == 1)
                {
                    SetParamNum(ParamDef.PARAM_NIR2SLICE_THRESHOLD, (long)args[(int)OptAmpMltArgList.CutLevel]);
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

        /// <summary>
        /// SetMode has no explicit value, and C# numbers enum members from 0, so the three indices
        /// are 0, 1 and 2.
        /// </summary>
        private enum OptAmpMltArgList : int
        {
            SetMode,
            DetectType,
            CutLevel
        }
    }
}
