/*
 * Handles the LD side-mode command. The single argument is checked against the side-mode
 * parameter, the application type is set to LD, and the value is written as a list parameter.
 * SetUpID is kept across the write, and the hardware setting result is returned, or INVALED if the
 * cast, the index or any call throws.
 */
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    public class CommandLDSmsrTest : OsaBaseCommand
    {
        enum LDArgList : int
        {
            SideMode = (int)0,
        };

        public CommandLDSmsrTest(long paramID)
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
                CheckParam(ParamDef.AP_PARAM_SIDEMODE, (long)VarArray[(int)LDArgList.SideMode]);

                // 一時バッファ退避
                long TempID = OSADoc.SetUpID;

                // パラメータ設定
                SetApplicationType(AppTypeList.APP_TYPE_LD);
                // Stored through SetParamList, unlike the numeric resolution and cut-level
                // commands.
                SetParamList(ParamDef.AP_PARAM_SIDEMODE, (long)VarArray[(int)LDArgList.SideMode]);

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
