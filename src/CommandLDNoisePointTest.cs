/*
 * Handles the LD noise-point command. The first list item, the noise type, is always checked and
 * written. The point, the position on/off flag and the position are handled only when the list
 * holds exactly four items. Checks for every supplied value run before the first write, SetUpID is
 * saved and restored around the writes, and the hardware setting result is returned, with any
 * exception mapped to INVALED.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLDNoisePointTest : OsaBaseCommand
    {
        enum LDArgList : int
        {
            NoiseType = (int)0,
            NoisePoint = (int)1,
            NoisePositionOnOff = (int)2,
            NoisePosition = (int)3,
        };

        public CommandLDNoisePointTest(long paramID)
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
                CheckParam(ParamDef.AP_PARAM_LD_NOISE_POINT_NOISE_TYPE, (long)VarArray[(int)LDArgList.NoiseType]);

                // Exactly four items enables the three optional values. Any other count, for
                // example two or five, skips them, and only the noise type is applied.
                if (VarArray.Count == 4)
                {
                    CheckParam(ParamDef.AP_PARAM_LDMEAN_POINT, (long)VarArray[(int)LDArgList.NoisePoint]);
                    CheckParam(ParamDef.AP_PARAM_LD_NOISE_POINT_CHANGE_POSITION_ONOFF, (long)VarArray[(int)LDArgList.NoisePositionOnOff]);
                    CheckParam(ParamDef.AP_PARAM_LD_NOISE_POINT_POSITION, (long)VarArray[(int)LDArgList.NoisePosition]);
                }

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                // パラメータ設定
                SetApplicationType(AppTypeList.APP_TYPE_LD);
                SetParamList(ParamDef.AP_PARAM_LD_NOISE_POINT_NOISE_TYPE, (long)VarArray[(int)LDArgList.NoiseType]);

                if (VarArray.Count == 4)
                {
                    SetParamList(ParamDef.AP_PARAM_LDMEAN_POINT, (long)VarArray[(int)LDArgList.NoisePoint]);
                    SetParamList(ParamDef.AP_PARAM_LD_NOISE_POINT_CHANGE_POSITION_ONOFF, (long)VarArray[(int)LDArgList.NoisePositionOnOff]);
                    // The position goes through SetParamNum as a number, while the point and
                    // on/off flag above go through SetParamList.
                    SetParamNum(ParamDef.AP_PARAM_LD_NOISE_POINT_POSITION, (long)VarArray[(int)LDArgList.NoisePosition]);
                }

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
