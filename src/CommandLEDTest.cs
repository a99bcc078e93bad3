/*
 * Handles the LED test command, which takes either no arguments or the dB width, power calibration
 * and k-sigma values. With arguments, all three are checked through a table loop and then stored
 * as numeric parameters. With an empty list nothing is checked or stored, but the application type
 * is still set to LED and the hardware setting still runs. SetUpID is kept across the writes, and
 * any exception becomes INVALED.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLEDTest : OsaBaseCommand
    {
        enum LEDArgList : int
        {
            NdBWidth = (int)0,
            PowerCal = (int)1,
            KSigma = (int)2,
            MAX = (int)3,
        };

        /// <summary>
        /// The order of this table must match LEDArgList, because the loop below uses the same
        /// index i for this array and for the argument list.
        /// </summary>
        ParamDef[] paramdef = {
                              ParamDef.AP_PARAM_NRW_VALUE,			//! NdBWidth
                              ParamDef.AP_PARAM_LEDPOWERCALIB,
                              ParamDef.AP_PARAM_LEDKSIGMA,			//! KSigma
                              };


        public CommandLEDTest(long paramID)
            : base(paramID)
        {
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.EVT_SETPARAM_LED;
        }

        // コマンド処理
        protected override AppMainPlatform.ReturnStatus DoCommand(AppMainPlatform.DocMsg msg)
        {
            AppMainPlatform.ReturnStatus ret = 0;

            try
            {
                ArrayList VarArray = (ArrayList)msg.Obj;


                CheckParam(ParamDef.AP_PARAM_APP_LIST, (long)AppTypeList.APP_TYPE_LED);

                // A list of one or two items passes this test but throws at the first missing
                // index, which returns INVALED. Items past the third are ignored.
                if (VarArray.Count != 0)
                {
                    for (int i = (int)LEDArgList.NdBWidth; i < (int)LEDArgList.MAX; i++)
                    {
                        CheckParam(paramdef[i], (long)VarArray[i]);
                    }
                }

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                // パラメータ設定
                SetApplicationType(AppTypeList.APP_TYPE_LED);

                if (VarArray.Count != 0)
                {
                    SetParamNum(ParamDef.AP_PARAM_NRW_VALUE,        (long)VarArray[(int)LEDArgList.NdBWidth]);
                    SetParamNum(ParamDef.AP_PARAM_LEDPOWERCALIB,    (long)VarArray[(int)LEDArgList.PowerCal]);
                    SetParamNum(ParamDef.AP_PARAM_LEDKSIGMA,        (long)VarArray[(int)LEDArgList.KSigma]);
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
