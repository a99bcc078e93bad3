/*
 * Sets the linear level scale value for the active trace. One of three linear-scale parameters is
 * picked from the trace's level scale kind, the value is checked, the scale kind is switched to
 * linear, and the value is stored. SetUpID is saved and restored around the writes, no hardware
 * setting is applied, and any exception returns INVALED.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLinearScale : OsaBaseCommand
    {
        enum LinearScaleArgList : int
        {
            LinearLevel = (int)0,
        };


        public CommandLinearScale(long paramID)
            : base(paramID)
        {
        }

        // コマンド処理
        protected override AppMainPlatform.ReturnStatus DoCommand(AppMainPlatform.DocMsg msg)
        {
            AppMainPlatform.ReturnStatus ret = 0;

            try
            {
                ArrayList VarArray = (ArrayList)msg.Obj;

                LevelScaleKind LevelScaleType = DocParamLib.GetInstance().GetLevelScaleKind((TraceIndex)DocParamEnum.TRACE_ID_ACTIVE);

                ParamDef currentParam;

                // LOG selects A, LDEG selects B and any other kind selects C. The kind is read
                // before the scale is switched to linear.
                if (LevelScaleType == LevelScaleKind.LOG)
                    currentParam = ParamDef.AP_PARAM_LINEAR_LEVEL_SCALE_A;
                else if (LevelScaleType == LevelScaleKind.LDEG)
                    currentParam = ParamDef.AP_PARAM_LINEAR_LEVEL_SCALE_B;
                else
                    currentParam = ParamDef.AP_PARAM_LINEAR_LEVEL_SCALE_C;

                CheckParam(currentParam, (long)VarArray[(int)LinearScaleArgList.LinearLevel]);

                long TempID = OSADoc.SetUpID;

                // Scale (Linear)
                SetParamList(ParamDef.AP_PARAM_LEVEL_SCALE_KIND, (long)LEVELSCALE_KIND.LEVELSCALE_KIND_LINEAR);

                SetParamNum(currentParam, (long)VarArray[(int)LinearScaleArgList.LinearLevel]);

                OSADoc.SetUpID = TempID;
            }
            catch
            {
                ret = AppMainPlatform.ReturnStatus.INVALED;
            }

            return ret;
        }
    }
}
