/*
 * Sets the averaging parameter PD_AveWaveform from index 0 of the message's ArrayList. When index
 * 1 holds a trace number of 0 to 9, that trace becomes the active trace. The settings are then
 * pushed to hardware. Any failed check or cast restores the previous active trace and returns Err.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    /// <summary>
    /// TRACe:ATTributeRAVG関連のコマンド クラス
    /// </summary>
    public class Command_SCPI_TraceAttributeRavgTra_Trj_A_j : OsaBaseCommand
    {
        /// <summary>
        /// 閾値引数定義
        /// </summary>
        private enum ThresholdArgList
        {
            /// <summary>
            /// enable
            /// </summary>
            CutLevel = 0
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramID">SetUpID</param>
        public Command_SCPI_TraceAttributeRavgTra_Trj_A_j(long paramID) : base(paramID)
        {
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
            long lLastTraceID = DocParamLib.GetInstance().GetParamValue(ParamDef.PD_ActiveTrace);
            
            // 設定値取得＆チェック
            try
            {
                ArrayList arrObj = (ArrayList)msg.Obj;

                // Checked before the active trace changes, so a rejected averaging value leaves
                // both parameters as they were.
                CheckParam(ParamDef.PD_AveWaveform, (long)arrObj[0]);

                long lSetUpId = OSADoc.SetUpID;

                // Index 1 must be a boxed int; a boxed long throws InvalidCastException when
                // unboxed.
                int iActiveTrace = (int)arrObj[1];
                if ((iActiveTrace >= 0) && (iActiveTrace <= 9))
                {
                    CheckParam(ParamDef.PD_ActiveTrace, iActiveTrace);
                    SetParamList(ParamDef.PD_ActiveTrace, iActiveTrace);
                }

                // SetParamNum writes only when this slot holds a DocParamNum; otherwise it returns
                // without writing.
                SetParamNum(ParamDef.PD_AveWaveform, (long)arrObj[0]);

                OSADoc.SetUpID = lSetUpId;

                // This class leaves SetDocParamEvent at the base default of NULL.
                retVal = HardwareSetting();
            }
            catch
            {
                SetParamList(ParamDef.PD_ActiveTrace, lLastTraceID);
                retVal = ReturnStatus.Err;
            }

            return retVal;
        }

        #endregion
    }
}
