/*
 * Sets one trace's state parameter from the message's ArrayList, which holds the trace number at
 * index 0 and the new state at index 1. The state is range-checked against that trace's parameter
 * first. A trace number of 0 to 9 is then checked and made active, and the state is written. The
 * saved SetUpID is restored and the settings are pushed to hardware with the TRACE event. Any
 * exception restores the previous active trace and returns Err.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;
using System.Collections;

namespace OsaDocument
{
    /// <summary>
    /// TRACe:FEED:FIX:STAT関連のコマンド クラス
    /// </summary>
    public class Command_SCPI_TraceFeedControl : OsaBaseCommand
    {
        /// <summary>
        /// 閾値引数定義
        /// </summary>
        private enum ThresholdArgList
        {
            /// <summary>
            /// OnOff
            /// </summary>
            CutLevel = 0
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramID">SetUpID</param>
        public Command_SCPI_TraceFeedControl(long paramID) : base(paramID)
        {
            // Selects the TRACE event that HardwareSetting passes to the measure control.
            SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.TRACE;
        }
        #region メソッド

        /// <summary>
        /// コマンド実行
        /// </summary>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>結果</returns>
        protected override ReturnStatus DoCommand(DocMsg msg)
        {
            ReturnStatus retVal = ReturnStatus.OK;
            // Read before the try so the catch can restore it after a failed check or cast.
            long lLastTraceID = DocParamLib.GetInstance().GetParamValue(ParamDef.PD_ActiveTrace);

            // 設定値取得＆チェック
            try
            {
                ArrayList arrObj = (ArrayList)msg.Obj;
                // Saved because the SetParamList calls below replace OSADoc.SetUpID with each
                // written parameter's ID.
                long lSetUpId = OSADoc.SetUpID;

                long lActiveTrace = (long)arrObj[0];
                int iActiveTrace = changeiActiveTraceInt64ToInt(lActiveTrace);
                // Example: {3, 1} checks 1 against PD_Trace1State + 3. The check comes before any
                // write, so a rejected state changes nothing.
                CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (long)arrObj[1]);

                // Numbers outside 0 to 9 arrive as -1 and skip the active-trace change.
                if ((iActiveTrace >= 0) && (iActiveTrace <= 9))
                {
                    CheckParam(ParamDef.PD_ActiveTrace, lActiveTrace);
                    SetParamList(ParamDef.PD_ActiveTrace, lActiveTrace);
                }

                // The per-trace state is written only after the active trace has been updated.
                SetParamList((ParamDef)(ParamDef.PD_Trace1State + iActiveTrace), (long)arrObj[1]);

                OSADoc.SetUpID = lSetUpId;

                retVal = HardwareSetting();
            }
            catch
            {
                SetParamList(ParamDef.PD_ActiveTrace, lLastTraceID);
                retVal = ReturnStatus.Err;
            }

            return retVal;
        }


        /// <summary>
        /// Int64 を int へ変更
        /// </summary>
        /// <param name="iActiveTrace">変更前の値</param>
        /// <returns>変更後の値</returns>
        private int changeiActiveTraceInt64ToInt(long iActiveTrace)
        {
            // Returns the same value for 0 to 9 and -1 for anything else, so 9 gives 9 and 20
            // gives -1.
            int iRetActive = -1;
            switch (iActiveTrace)
            {
                case 0:
                    iRetActive = 0;
                    break;
                case 1:
                    iRetActive = 1;
                    break;
                case 2:
                    iRetActive = 2;
                    break;
                case 3:
                    iRetActive = 3;
                    break;
                case 4:
                    iRetActive = 4;
                    break;
                case 5:
                    iRetActive = 5;
                    break;
                case 6:
                    iRetActive = 6;
                    break;
                case 7:
                    iRetActive = 7;
                    break;
                case 8:
                    iRetActive = 8;
                    break;
                case 9:
                    iRetActive = 9;
                    break;
                default:
                    break;
            }
            return iRetActive;
        }

        #endregion
    }
}
