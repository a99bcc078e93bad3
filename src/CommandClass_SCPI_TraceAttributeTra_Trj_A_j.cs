/*
 * Sets the display attribute of one trace. Index 0 of the message's ArrayList selects the
 * attribute (0 WRITE, 1 FIX, 2 CALC, 3 RAVG, 4 MAX, 5 MIN, 6 OVL, 7 BLANK) and index 1 gives the
 * trace number. DoCommand makes the trace active and dispatches to the matching helper. Each
 * helper checks and writes that trace's state parameter, and some also write its data-stored
 * parameter, then set OSADoc.TraceAttributeQryMode. Afterwards SetUpID is restored and the
 * settings are pushed to hardware. Any exception restores the previous active trace and returns
 * Err.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;
using System.Collections;

namespace OsaDocument
{
    /// <summary>
    /// TRACe:ATTribute関連のコマンド クラス
    /// </summary>
    public class Command_SCPI_TraceAttributeTra_Trj_A_j : OsaBaseCommand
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
        public Command_SCPI_TraceAttributeTra_Trj_A_j(long paramID) : base(paramID)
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
            // Kept outside the try because the active trace is written before the helpers run, and
            // a later failure has to undo it.
            long lLastTraceID = DocParamLib.GetInstance().GetParamValue(ParamDef.PD_ActiveTrace);
            
            // 設定値取得＆チェック
            try
            {
                ArrayList arrObj = (ArrayList)msg.Obj;
                // Unboxed as int, so index 1 must hold an int, not a long; a long throws and the
                // catch returns Err.
                int iActiveTrace = (int)arrObj[1];

                // Written without a CheckParam call; numbers outside 0 to 9 leave the active trace
                // unchanged.
                if ((iActiveTrace >= 0) && (iActiveTrace <= 9))
                {
                    SetParamList(ParamDef.PD_ActiveTrace, iActiveTrace);
                }

                // The int is widened to long for the converter, which gives the same value for 0
                // to 9 and -1 otherwise. The helpers add this offset to PD_Trace1State and
                // PD_Trace1DataStored to reach the chosen trace's parameters, so trace 2 addresses
                // the parameters two IDs after each Trace1 entry.
                int iValue = changeiActiveTraceInt64ToInt(iActiveTrace);


                // Saved because each helper's SetParamList calls replace OSADoc.SetUpID.
                long lSetUpId = OSADoc.SetUpID;

                // Cast to long, so index 0 must be a boxed long. For example {3, 2} runs
                // DoCommandRAVG on trace 2. Values outside 0 to 7 match the default and change no
                // attribute, but HardwareSetting still runs.
                switch((long)arrObj[0])
                {
                    case 0: //WRITe コマンド
                        DoCommandWRITE(iValue);
                        break;
                    case 1: //FIX コマンド
                        DoCommandFIX(iValue);
                        break;
                    case 2: //CALC コマンド
                        DoCommandCALC(iValue);
                        break;
                    case 3: //RAVG コマンド
                        DoCommandRAVG(iValue);
                        break;
                    case 4: //MAX コマンド
                        DoCommandMAX(iValue);
                        break;
                    case 5: //MIN コマンド
                        DoCommandMIN(iValue);
                        break;
                    case 6: //OVL コマンド
                        DoCommandOVL(iValue);
                        break;
                    case 7: //BLANK コマンド
                        DoCommandBLANK(iValue);
                        break;
                    default:
                        break;
                }
                
                OSADoc.SetUpID = lSetUpId;

                // No SetDocParamEvent is set in this class's constructor, so the base default NULL
                // reaches the measure control.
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
        /// コマンド実行 WRITE
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandWRITE(int iActiveTrace)
        {
            // Live trace: state WRITE with data-stored OFF, and query mode 0. Each CheckParam runs
            // just before its SetParamList, so a rejected value throws before that parameter is
            // written.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            CheckParam(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_OFF);
            SetParamList(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_OFF);
            OSADoc.TraceAttributeQryMode = 0;
        }

        /// <summary>
        /// コマンド実行 FIX
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandFIX(int iActiveTrace)
        {
            // Only the state parameter is written; the data-stored setting is left as it is and
            // the query mode is set to 0.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_FIX);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_FIX);
            OSADoc.TraceAttributeQryMode = 0;
        }

        /// <summary>
        /// コマンド実行 CALC
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandCALC(int iActiveTrace)
        {
            // Same shape as FIX, with the CALC state and query mode 0.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_CALC);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_CALC);
            OSADoc.TraceAttributeQryMode = 0;
        }

        /// <summary>
        /// コマンド実行 RAVG
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandRAVG(int iActiveTrace)
        {
            // RAVG, MAX, MIN and OVL all keep the state at WRITE, choose their processing through
            // the data-stored parameter and set query mode 1. The attributes that write only the
            // state parameter set mode 0 instead.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            CheckParam(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_RAVG);
            SetParamList(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_RAVG);
            OSADoc.TraceAttributeQryMode = 1;
        }

        /// <summary>
        /// コマンド実行 MAX
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandMAX(int iActiveTrace)
        {
            // As RAVG, with data-stored MAX.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            CheckParam(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_MAX);
            SetParamList(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_MAX);
            OSADoc.TraceAttributeQryMode = 1;
        }

        /// <summary>
        /// コマンド実行 MIN
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandMIN(int iActiveTrace)
        {
            // As RAVG, with data-stored MIN.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            CheckParam(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_MIN);
            SetParamList(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_MIN);
            OSADoc.TraceAttributeQryMode = 1;
        }

        /// <summary>
        /// コマンド実行 OVL
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandOVL(int iActiveTrace)
        {
            // As RAVG, with data-stored OVLP.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_WRITE);
            CheckParam(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_OVLP);
            SetParamList(ParamDef.PD_Trace1DataStored + iActiveTrace, (int)ParamDefIndex.PDI_Trace1DataStored_OVLP);
            OSADoc.TraceAttributeQryMode = 1;
        }

        /// <summary>
        /// コマンド実行 BLANK
        /// </summary>
        /// <param name="iActiveTrace">トレース番号</param>
        private void DoCommandBLANK(int iActiveTrace)
        {
            // Like FIX, only the state parameter is written, so the trace's data-stored setting is
            // kept.
            CheckParam(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_BLANK);
            SetParamList(ParamDef.PD_Trace1State + iActiveTrace, (int)ParamDefIndex.PDI_Trace1State_BLANK);
            OSADoc.TraceAttributeQryMode = 0;
        }

        /// <summary>
        /// Int64 を int へ変更
        /// </summary>
        /// <param name="iActiveTrace">変更前の値</param>
        /// <returns>変更後の値</returns>
        private int changeiActiveTraceInt64ToInt(long iActiveTrace)
        {
            // Maps 0 to 9 to themselves and everything else to -1; here the argument is the int
            // trace number, so 7 gives 7 and 10 gives -1.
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
