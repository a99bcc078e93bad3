/*
 * Handles the SCPI TRACe:STATe word for the display state of traces A to J. PreProcess puts the
 * trace number in front of the single display argument and sends it as REMOTE_TRACE_DSP_SEL.
 * GetQueryString reads the REMOTE_TRACE_DSP parameter for that trace and answers in one of two
 * formats, chosen by the remote language mode. A display value of 0 means ON and 1 means OFF.
 */
namespace OsaDocument {
  using System;
  using System.Collections;
  using AppMainPlatform;
  using OsaClassLibrary;
  using ClassLibrary;

  /// <summary>
  /// SCPIワード[TRACe:STATe:TRA|TRB|TRC|TRD|TRE|TRF|TRG|TRH|TRI|TRJ|A|B|C|D|E|F|G|H|I|J]クラス
  /// </summary>
    internal class ParseParam_SCPI_TraceStateTRA_TRJ_A_J : ParseBaseParam
    {
        /// <summary>各パラメータクラス配列</summary>
        protected ParamBaseDoc[] m_ParamArray;

        public ParseParam_SCPI_TraceStateTRA_TRJ_A_J(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        #region メッセージ送信前処理
        /// <summary>
        /// メッセージ送信前処理
        /// </summary>
        /// <param name="msg">送信メッセージデータ</param>
        /// <returns>0:正常 -1:エラー</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.Error;

            if (msg == null)
            {
                OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
            }
            else
            {
                ArrayList objList;

                if ((objList = (ArrayList)msg.Obj) == null)
                {
                    OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
                }
                else
                {
                    // An offset of -1 (no suffix) takes the DEV_MISC value; for example, base + 5
                    // gives trace F. The number is inserted at slot 0 before the count check, so
                    // exactly one argument must arrive to form [trace, state].
                    long no = (int)msg.ID - (int)ParamID.ProgID.SCPI_TraceStateTRA_TRJ_A_J;
                    if (no == -1)
                    {
                        no = DocParamLib.GetInstance().GetParamValue(ParamDef.DEV_MISC);
                    }
                    objList.Insert(0, no);
                    msg.Obj = objList;

                    if (objList.Count != 2)
                    {
                        OutputError(ErrorCode.ERR_CODE_PARAM_COUNT);
                    }
                    else
                    {
                        long pgmID = (long)objList[0];
                        if (pgmID < 0 || pgmID > 9)
                        {
                            OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
                        }
                        else
                        {
                            long dispSta = (long)objList[1];
                            // The state must be 0 or 1. On any failure above, ret stays Error and
                            // msg.ID is unchanged, although msg.Obj may already hold the inserted
                            // number.
                            if (dispSta < 0 || dispSta > 1)
                            {
                                OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
                            }
                            else
                            {
                                msg.ID = (long)ParamID.RemoteParamID.REMOTE_TRACE_DSP_SEL;  //送信IDに置き換え
                                msg.SaDocMsgKind = DocMsgKind.COM;                  //送信メッセージ用に置き換え
                                ret = ReturnStatus.OK;
                            }
                        }
                    }
                }
            }
            return ret;
        }
        #endregion

        #region クエリ用文字列の取得
        /// <summary>
        /// クエリ用文字列の取得
        /// </summary>
        /// <param name="msg">クエリメッセージ</param>
        /// <returns>クエリ文字列</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            string ret = "***";

            if (m_ParamArray == null)
            {
                OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
                throw new Exception();
            }

            if (msg == null)
            {
                OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
                throw new Exception();
            }

            ArrayList objList;
            if ((objList = (ArrayList)msg.Obj) == null)
            {
                OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
                throw new Exception();
            }

            String[] PgmIDBuf = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
            String[] DispBuf = { "ON", "OFF" };
            String[] boolBuf = { "1", "0" };
            String[] TraceKeyBuf = { "TRA", "TRB", "TRC", "TRD", "TRE", "TRF", "TRG", "TRH", "TRI", "TRJ" };

            RemoteLanguage.Mode FMode = getLanguageMode();

            #region SCPIコマンド省略対応
            // Outside FS mode, a command string that contains TRAC and :STAT but not DISP gets a
            // number from GetTraceScpiCmdQuery inserted at slot 0. In FS mode, or for other
            // strings, nothing is inserted, so the trace number must arrive as the only argument.
            if (FMode != RemoteLanguage.Mode.FS)
            {
                String scpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                if ((scpi.IndexOf("TRAC") != -1)
                    && (scpi.IndexOf(":STAT") != -1)
                    && (scpi.IndexOf("DISP") == -1))
                {
                    long TRCnum = GetTraceScpiCmdQuery(2, scpi);
                    objList.Insert(0, TRCnum);
                    msg.Obj = objList;
                }
            }
            #endregion

            // Exactly one element must remain: either the inserted number or the single argument
            // supplied.
            if (objList.Count != 1)
            {
                OutputError(ErrorCode.ERR_CODE_PARAM_COUNT);
                throw new Exception();
            }

            long pgmID = (long)objList[0];
            if (pgmID < 0 || pgmID >= PgmIDBuf.Length)
            {
                OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
                throw new Exception();
            }
            long dsp = (long)ParamID.RemoteParamID.REMOTE_TRACE_DSP_TRA + pgmID;
            if (dsp < 0 || dsp >= m_ParamArray.Length)
            {
                OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
                throw new Exception();
            }

            DocParamList displayed = (DocParamList)m_ParamArray[dsp];

            long dspCheckValue = displayed.Value;
            // A stored 0 means ON and 1 means OFF; any other value reports PARAM_RANGE.
            if (dspCheckValue < 0 || dspCheckValue >= DispBuf.Length)
            {
                OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
                throw new Exception();
            }
            // SpecLatter mode answers just "1" for ON or "0" for OFF. Other modes answer with the
            // letter and the state; for example, trace 2 with a stored 1 gives "C,OFF".
            if (FMode == RemoteLanguage.Mode.SpecLatter)
            {
                ret = boolBuf[(int)dspCheckValue];
            }
            else
            {
                ret = (PgmIDBuf[pgmID] + "," + DispBuf[dspCheckValue]);
            }
            return ret;
        }
        #endregion
    }
}
