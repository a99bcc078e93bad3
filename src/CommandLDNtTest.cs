/*
 * Handles the LD noise-mean-point command. The single argument is checked and stored as the mean
 * point list parameter. The wavelength peak type, signal level type and noise type are then reset
 * to 0, and the LD resolution is rewritten from its own resolution value. SetUpID is kept across
 * the writes, and the hardware setting result is returned, or INVALED on any exception.
 */
using OsaClassLibrary;
using System;
using System.Collections;
using System.Globalization;

namespace OsaDocument
{
    public class CommandLDNtTest : OsaBaseCommand
    {
        enum LDArgList : int
        {
            NoiseType = (int)0,
        };

        public CommandLDNtTest(long paramID)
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
                CheckParam(ParamDef.AP_PARAM_LDMEAN_POINT, (long)VarArray[(int)LDArgList.NoiseType]);

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                // パラメータ設定
                SetApplicationType(AppTypeList.APP_TYPE_LD);
                SetParamList(ParamDef.AP_PARAM_LDMEAN_POINT, (long)VarArray[(int)LDArgList.NoiseType]);
                SetParamList(ParamDef.AP_PARAM_LD_WAVELENGTH_PEAK_TYPE, 0);
                SetParamList(ParamDef.AP_PARAM_LD_SIGNAL_LEVEL_TYPE, 0);
                SetParamList(ParamDef.AP_PARAM_LD_NOISE_POINT_NOISE_TYPE, 0);

                // Multiplying by the parsed 1.0 leaves the resolution unchanged, so a resolution
                // of 100 is stored as 100. The cast to long drops any fraction, so 2.5 becomes 2.
                SetParamNum(ParamDef.AP_PARAM_LD_RESOLUTION, (long)((Decimal.Parse("1.0", CultureInfo.InvariantCulture)) * (Decimal)DocParamLib.GetInstance().GetResolution(ParamDef.AP_PARAM_LD_RESOLUTION)));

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
