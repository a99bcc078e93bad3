/*
 * Handles the LD noise-fitting command. It reads a fitting mode and a display setting from the
 * message's ArrayList and checks both, together with the LD application type. It then writes them
 * as list parameters and applies the hardware setting. SetUpID is saved before the writes and put
 * back after them, and any exception in the body yields INVALED instead of the hardware result.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLDNoiseAreaFuncTest : OsaBaseCommand
    {
        /// <summary>
        /// Positions of the two arguments in the incoming list. A list shorter than two makes the
        /// index at FittingDisp throw, which the catch turns into INVALED.
        /// </summary>
        enum LDArgList : int
        {
            FittingType = (int)0,
            FittingDisp = (int)1,
        };

        public CommandLDNoiseAreaFuncTest(long paramID)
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
                CheckParam(ParamDef.AP_PARAM_NOISEFITTING_MODE, (long)VarArray[(int)LDArgList.FittingType]);
                CheckParam(ParamDef.AP_PARAM_NOISEFITTING_DISPLAY, (long)VarArray[(int)LDArgList.FittingDisp]);

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                // パラメータ設定
                SetApplicationType(AppTypeList.APP_TYPE_LD);
                SetParamList(ParamDef.AP_PARAM_LD_NOISE_POINT_NOISE_TYPE, 1);

                SetParamList(ParamDef.AP_PARAM_NOISEFITTING_MODE, (long)VarArray[(int)LDArgList.FittingType]);
                SetParamList(ParamDef.AP_PARAM_NOISEFITTING_DISPLAY, (long)VarArray[(int)LDArgList.FittingDisp]);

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
