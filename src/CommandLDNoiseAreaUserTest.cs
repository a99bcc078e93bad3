/*
 * Handles the LD user-defined noise-area command, which takes left and right noise positions and
 * bandwidths as four numbers. All four are checked, along with the LD application type, before any
 * parameter is written. The noise type and noise-area mode list parameters are then forced to 1,
 * and the four numbers are stored as numeric parameters. SetUpID is kept across the writes, the
 * hardware setting result is returned, and any exception becomes INVALED.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLDNoiseAreaUserTest : OsaBaseCommand
    {
        /// <summary>
        /// Fixed positions of the four arguments. The list length is never tested, so a shorter
        /// list throws on indexing and ends in INVALED.
        /// </summary>
        enum LDArgList : int
        {
            LeftNoisePos = (int)0,
            LeftBandWidth = (int)1,
            RightNoisePos = (int)2,
            RightBandWidth = (int)3,
        };

        public CommandLDNoiseAreaUserTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.EVT_SETPARAM_LD;
        }

        // コマンド処理
        protected override AppMainPlatform.ReturnStatus DoCommand(AppMainPlatform.DocMsg msg)
        {
            AppMainPlatform.ReturnStatus ret = 0;

            try
            {
                ArrayList VarArray = (ArrayList)msg.Obj;


                CheckParam(ParamDef.AP_PARAM_APP_LIST, (long)AppTypeList.APP_TYPE_LD);
                CheckParam(ParamDef.AP_PARAM_LD_NOISE_AREA_LEFTPOS, (long)VarArray[(int)LDArgList.LeftNoisePos]);
                CheckParam(ParamDef.AP_PARAM_LD_NOISE_AREA_LEFT_BANDWIDTH, (long)VarArray[(int)LDArgList.LeftBandWidth]);
                CheckParam(ParamDef.AP_PARAM_LD_NOISE_AREA_RIGHTPOS, (long)VarArray[(int)LDArgList.RightNoisePos]);
                CheckParam(ParamDef.AP_PARAM_LD_NOISE_AREA_RIGHT_BANDWIDTH, (long)VarArray[(int)LDArgList.RightBandWidth]);

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                // パラメータ設定
                SetApplicationType(AppTypeList.APP_TYPE_LD);
                // Both list parameters are fixed at 1 here, whatever the arguments are, ahead of
                // the four numeric writes.
                SetParamList(ParamDef.AP_PARAM_LD_NOISE_POINT_NOISE_TYPE, 1);
                SetParamList(ParamDef.AP_PARAM_LD_NOISEAREA_MODE, 1);

                SetParamNum(ParamDef.AP_PARAM_LD_NOISE_AREA_LEFTPOS, (long)VarArray[(int)LDArgList.LeftNoisePos]);
                SetParamNum(ParamDef.AP_PARAM_LD_NOISE_AREA_LEFT_BANDWIDTH, (long)VarArray[(int)LDArgList.LeftBandWidth]);
                SetParamNum(ParamDef.AP_PARAM_LD_NOISE_AREA_RIGHTPOS, (long)VarArray[(int)LDArgList.RightNoisePos]);
                SetParamNum(ParamDef.AP_PARAM_LD_NOISE_AREA_RIGHT_BANDWIDTH, (long)VarArray[(int)LDArgList.RightBandWidth]);

                // 一時バッファに戻す
                OSADoc.SetUpID = TempID;

                // MS232xCH切り替えハードウェア設定
                ret = HardwareSetting();


            }
            catch
            {
                ret = AppMainPlatform.ReturnStatus.INVALED;
            }

            return ret;
        }
    }
}
