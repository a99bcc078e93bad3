/*
 * Sets the log level scale value for the active trace, as the counterpart of the linear scale
 * command. One of three log-scale parameters is picked from the trace's level scale kind, the
 * value is checked, the scale kind is set to log, and the value is stored. SetUpID is saved and
 * restored around the writes, no hardware setting follows, and any exception returns INVALED.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLogScale : OsaBaseCommand
    {
        enum LogScaleArgList : int
        {
            LogLevel = (int)0,
        };


        public CommandLogScale(long paramID)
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

                // LOG selects A, LDEG selects B and other kinds select C, using the kind read
                // before this command switches the scale to log.
                if (LevelScaleType == LevelScaleKind.LOG)
                    currentParam = ParamDef.AP_PARAM_LOG_LEVEL_SCALE_A;
                else if (LevelScaleType == LevelScaleKind.LDEG)
                    currentParam = ParamDef.AP_PARAM_LOG_LEVEL_SCALE_B;
                else
                    currentParam = ParamDef.AP_PARAM_LOG_LEVEL_SCALE_C;

                CheckParam(currentParam, (long)VarArray[(int)LogScaleArgList.LogLevel]);


                long TempID = OSADoc.SetUpID;

                // LOG Scale
                SetParamList(ParamDef.AP_PARAM_LEVEL_SCALE_KIND, (long)LEVELSCALE_KIND.LEVELSCALE_KIND_LOG);

                SetParamNum(currentParam, (long)VarArray[(int)LogScaleArgList.LogLevel]);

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
