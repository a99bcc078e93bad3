/*
 * Handles the LD noise-position command, whose single argument is either a number or a string. A
 * long is checked, then the position on/off flag is written as 0 and the position is stored. The
 * string OFF writes the flag as 1 and leaves the position alone. Any other string or type writes
 * nothing, yet the hardware setting still runs and its result is returned.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLDNpTest : OsaBaseCommand
    {
        enum LDArgList : int
        {
            NoiseDistance = (int)0,
        };

        public CommandLDNpTest(long paramID)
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

                object objReceived = VarArray[(int)LDArgList.NoiseDistance];

                CheckParam(ParamDef.AP_PARAM_APP_LIST, (long)AppTypeList.APP_TYPE_LD);

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                if (objReceived is long)
                {
                    // パラメータチェック
                    CheckParam(ParamDef.AP_PARAM_LD_NOISE_POINT_POSITION, (long)VarArray[(int)LDArgList.NoiseDistance]);

                    // パラメータ設定
                    SetApplicationType(AppTypeList.APP_TYPE_LD);

                    // The flag is written straight through DocParamLib rather than SetParamList,
                    // and always as 0 when a numeric position is given.
                    DocParamLib.GetInstance().SetParamValue(ParamDef.AP_PARAM_LD_NOISE_POINT_CHANGE_POSITION_ONOFF, 0);
                    SetParamNum(ParamDef.AP_PARAM_LD_NOISE_POINT_POSITION, (long)VarArray[(int)LDArgList.NoiseDistance]);
                }
                else if (objReceived is string)
                {
                    string strReceived = (string)objReceived;
                    // The comparison is exact and case-sensitive, so off or Off fall through with
                    // no write.
                    if (strReceived == "OFF")
                    {
                        // パラメータ設定
                        SetApplicationType(AppTypeList.APP_TYPE_LD);
                        DocParamLib.GetInstance().SetParamValue(ParamDef.AP_PARAM_LD_NOISE_POINT_CHANGE_POSITION_ONOFF, 1);
                    }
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
