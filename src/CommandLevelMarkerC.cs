/*
 * Sets the marker C level on the active trace. The level parameter is picked from whether the
 * display is log scale and from the active trace's level scale kind. SetUpID is pointed at that
 * parameter while it is checked and written, then restored. The level-couple flag is switched off
 * before the value is stored, and unlike the LD commands no hardware setting is applied, so
 * success returns 0.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLevelMarkerC : OsaBaseCommand
    {
        enum MarkerArgList : int
        {
            MarkerValue = (int)0,
        };


        public CommandLevelMarkerC(long paramID)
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
                // On a log scale, LOG maps to A, LDEG to B and anything else to C.
                if (DocParamLib.GetInstance().IsLogScale())
                {
                    if (LevelScaleType == LevelScaleKind.LOG)
                        currentParam = ParamDef.AP_PARAM_LOG_MARKER_LEVEL_A;
                    else if (LevelScaleType == LevelScaleKind.LDEG)
                        currentParam = ParamDef.AP_PARAM_LOG_MARKER_LEVEL_B;
                    else
                        currentParam = ParamDef.AP_PARAM_LOG_MARKER_LEVEL_C;
                }
                else
                {
                    // On a linear display the first case tests POW rather than LOG, so a LOG kind
                    // here falls through to C.
                    if (LevelScaleType == LevelScaleKind.POW)
                        currentParam = ParamDef.AP_PARAM_LINEAR_MARKER_LEVEL_A;
                    else if (LevelScaleType == LevelScaleKind.LDEG)
                        currentParam = ParamDef.AP_PARAM_LINEAR_MARKER_LEVEL_B;
                    else
                        currentParam = ParamDef.AP_PARAM_LINEAR_MARKER_LEVEL_C;
                }

                long TempID = OSADoc.SetUpID;
                OSADoc.SetUpID = (int)currentParam;
                
                CheckParam(currentParam, (long)VarArray[(int)MarkerArgList.MarkerValue]);

                // Level Marker
				SetParamList(ParamDef.AP_PARAM_MARKER_LEVEL_COUPLE, (long)ON_OFF.OFF);

                SetParamNum(currentParam, (long)VarArray[(int)MarkerArgList.MarkerValue]);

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
