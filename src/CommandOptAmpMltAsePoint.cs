/*
 * Sets the MLT ASE measurement-point mode and, optionally, the point itself; args hold detection
 * type, point mode and point at indices 0 to 2. Point mode is checked and stored as a list value.
 * The point is checked and stored as a number only when it is above zero, so a zero point keeps
 * whatever point was stored before. The detection type is stored under PARAM_CHANGE_MODE without a
 * check.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandOptAmpMltAsePointTest : OsaBaseCommand
    {
        public CommandOptAmpMltAsePointTest(long paramID)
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

                // Read unconditionally, so args must hold all three entries even when the point is
                // not used. A shorter list throws, and the method returns ERROR.
                long intIndex = (long)args[(int)OptAmpMltArgList.Point];

                CheckParam(ParamDef.PARAM_NIR2MEAS_POINT, (long)args[(int)OptAmpMltArgList.PointMode]);
                if (intIndex > 0)
                {
                    CheckParam(ParamDef.PARAM_NIR2POINT, (long)args[(int)OptAmpMltArgList.Point]);
                }

                long iSetUpID = OSADoc.SetUpID;
                SetApplicationType(AppTypeList.nManualMLTPM);
                SetParamList(ParamDef.PARAM_CHANGE_MODE, (long)args[(int)OptAmpMltArgList.DetectType]);
                SetParamList(ParamDef.PARAM_NIR2MEAS_POINT, (long)args[(int)OptAmpMltArgList.PointMode]);
                if (intIndex > 0)
                {
                    SetParamNum(ParamDef.PARAM_NIR2POINT, (long)args[(int)OptAmpMltArgList.Point]);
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

        private enum OptAmpMltArgList : int
        {
            DetectType = 0,
            PointMode,
            Point
        }
    }
}
