/*
 * Translates trace storage-mode commands (max hold, min hold, averaging) into document messages
 * and formats the matching query replies. PreProcess normalizes the argument list so that its
 * first element is a trace index 0–9. It then folds that index into the message ID as an offset
 * from PARAM_TRACEA_STORAGEMODE and removes it, leaving only the mode value. GetQueryString reads
 * the stored mode back from the parameter array cached at construction, using the same ID offset.
 * It picks a reply format from the remote language mode and substrings of the current SCPI command
 * string, which both methods read from the platform's remote object rather than from the message.
 */
using System;
using System.Collections;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    //--------------------------------------------------------------
    // Class : ParseParamStorageMode
    //--------------------------------------------------------------
    public class ParseParamStorageMode : ParseBaseParam
    {
        //メンバ変数定義
        //--------------------------------
        protected ParamBaseDoc[] m_ParamArray;

        //--------------------------------
        //コンストラクタ
        //--------------------------------
        public ParseParamStorageMode(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        /// <summary>
        /// パラメータ設定
        /// </summary>
        /// <param name="msg">DocMsg</param>
        /// <returns>ReturnStatus</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // Every early exit reports an error code and returns this ERROR value; only the fully
            // validated path returns OK.
            ReturnStatus status = ReturnStatus.ERROR;

            if (null == msg)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                return status;
            }

            // The arguments must arrive as an ArrayList of long values; a missing or different
            // object is reported as a fatal error.
            ArrayList arr = msg.Obj as ArrayList;

            if (null == arr)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                return status;
            }

            long nValue;

            //SCPI,E3194A/APEXコマンド処理
            if (getLanguageMode() != RemoteLanguage.Mode.m_MODE_SD)
            {
                // In non-SD language modes the command text itself, not the argument list, tells
                // which trace and which operation are meant.
                string scpi = (m_Osa.SaPlatform.Remote as OsaRemote).m_ScpiCmdString;

                // Any command containing MAX, MIN or AVER takes exactly one argument, a control
                // value. The trace index and the operation code are then derived from the command
                // text.
                if (scpi.IndexOf("MAX") != -1 || scpi.IndexOf("MIN") != -1 || scpi.IndexOf("AVER") != -1)
                {
                    if (arr.Count != 1)
                    {
                        OutputError(ErrorCode.m_OSA_PARAMETER_ERROR);
                        return status;
                    }

                    long nCtrl = (long)arr[0];

                    // The trace is taken from the first digit string found, testing "10" before
                    // "1" because "10" also contains "1". Digit n gives index n-1, so a command
                    // containing 3 selects index 2 (trace C).
                    if (scpi.IndexOf("10") != -1)
                    {
                        nValue = 9;
                    }
                    else if (scpi.IndexOf("9") != -1)
                    {
                        nValue = 8;
                    }
                    else if (scpi.IndexOf("8") != -1)
                    {
                        nValue = 7;
                    }
                    else if (scpi.IndexOf("7") != -1)
                    {
                        nValue = 6;
                    }
                    else if (scpi.IndexOf("6") != -1)
                    {
                        nValue = 5;
                    }
                    else if (scpi.IndexOf("5") != -1)
                    {
                        nValue = 4;
                    }
                    else if (scpi.IndexOf("4") != -1)
                    {
                        nValue = 3;
                    }
                    else if (scpi.IndexOf("3") != -1)
                    {
                        nValue = 2;
                    }
                    else if (scpi.IndexOf("2") != -1)
                    {
                        nValue = 1;
                    }
                    else if (scpi.IndexOf("1") != -1)
                    {
                        nValue = 0;
                    }
                    // アクティブトレース
                    else
                    {
                        // With no digit in the command the index comes from the
                        // PARAM_DEV_TOTAL_NUMBER_OF_MEMORIES setting, which still has to pass the
                        // 0–9 range check below.
                        nValue = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_DEV_TOTAL_NUMBER_OF_MEMORIES);
                    }

                    // The control value in slot 0 is overwritten with the trace index, and an
                    // operation code is appended, so the list has the same two-element shape as on
                    // the SD path.
                    arr[0] = nValue;

                    // A control value of 0 appends 1 for MAX, 2 for MIN or 3 for AVER, tested in
                    // that order; any other control value appends 0. Example: a MAX command
                    // containing 3 with argument 0 yields [2, 1].
                    if (nCtrl == 0)
                    {
                        if (scpi.IndexOf("MAX") != -1)
                        {
                            // MAXコマンド実行
                            arr.Add((long)1);
                        }
                        else if (scpi.IndexOf("MIN") != -1)
                        {
                            // MINコマンド実行
                            arr.Add((long)2);
                        }
                        else
                        {
                            // AVERコマンド実行
                            arr.Add((long)3);
                        }
                    }
                    else
                    {
                        // MAX-OFF/MIN-OFF
                        arr.Add((long)0);
                    }
                }
                else if (scpi.IndexOf("TRAC") != -1 && scpi.IndexOf(":ATTR") != -1 && arr.Count == 1)
                {
                    // For TRAC:ATTR with one argument, the trace index that GetTraceScpiCmd
                    // derives from TraceB and the command text is put in front of the mode value.
                    long trace = GetTraceScpiCmd((int)TraceID.TraceB, scpi);

                    arr.Insert(0, trace);
                    msg.Obj = arr;
                }
            }
            else
            {
                // 処理で使用しないパラメータ
                if (arr.Count != 2)
                {
                    // SD mode supplies the trace index and the mode directly, so it must pass
                    // exactly two values; any other count is a parameter error.
                    OutputError(ErrorCode.m_OSA_PARAMETER_ERROR);
                    return status;
                }
            }

            // All paths meet here with the trace index in slot 0. Non-SD commands that matched
            // neither pattern above pass their arguments through unchanged, so they must already
            // be in that order.
            nValue = (long)arr[0];

            //範囲チェック(トレースメモリ)
            if (nValue < 0 || nValue > 9)
            {
                // Indices outside 0–9 (traces A to J) are rejected before they are used to offset
                // the parameter ID.
                OutputError(ErrorCode.m_OSA_RANGE_ERROR);

                return status;
            }

            // ID補正
            msg.ID = (long)DocParamID.PARAM_TRACEA_STORAGEMODE + nValue;

            // Removing the index after it has gone into msg.ID leaves just the mode value. For
            // example, [2, 1] becomes ID PARAM_TRACEA_STORAGEMODE+2 with Obj [1].
            arr.RemoveAt(0);
            msg.Obj = arr;

            return ReturnStatus.OK;
        }

        /// <summary>
        /// 問い合わせ文作成
        /// </summary>
        /// <param name="msg">DocMsg</param>
        /// <returns>問い合わせ文</returns>
        public override string GetQueryString(ref DocMsg msg)
        {
            //トレースメモリ名文字列
            string[] asTraceName =
            {
                "A", "B", "C", "D", "E",
                "F", "G", "H", "I", "J"
            };

            //ストレージステータス文字列
            string[] asStatus =
            {
                "OFF",			//OFF
				"MAX",			//MAX
				"MIN",			//MIN
                "AVS",          //AVS
				"OVL"			//OVL
            };

            // This value is returned unchanged for a TRAC:ATTR query whose stored mode is OFF, and
            // for non-SD commands that match none of the patterns below.
            string result = "***";

            // スコープを極力絞る為、変数に代入してからのアクセス。
            // オブジェクトのメンバアクセスを減らす。
            RemoteLanguage.Mode   mode = getLanguageMode();
            string         scpiCmdStr = (m_Osa.SaPlatform.Remote as OsaRemote).m_ScpiCmdString;

            if (mode == RemoteLanguage.Mode.m_MODE_SD)
            {
                // Replacing the command text in SD mode keeps the TRAC:STOR test after the loop
                // false, so SD replies use the "trace,status" form.
                scpiCmdStr = "***";
            }

            // The do/while(false) serves as a breakable block. A break jumps to the shared
            // argument-based reply after the loop, while every other branch returns or throws from
            // inside it.
            do
            {
                if (mode == RemoteLanguage.Mode.m_MODE_SD)
                {
                    break;
                }

                // TRAC:STOR is tested first, so it takes the shared path even if the command also
                // contains AVER, MAX or MIN. On that path the trace comes from the argument list
                // instead of the command text.
                if (scpiCmdStr.IndexOf("TRAC") != -1 && scpiCmdStr.IndexOf(":STOR")  !=  -1)
                {
                    break;
                }
                else if (scpiCmdStr.IndexOf("AVER") != -1)
                {
                    if (m_ParamArray == null)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        // Query failures report an error code and then throw, because this
                        // method's string return has no error status.
                        throw new Exception();
                    }

                    if (null == msg)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    long param;
                    // Same digit-to-index mapping as PreProcess: "10" is tested before "1", and
                    // digit n gives index n-1.
                    if (scpiCmdStr.IndexOf("10") != -1)
                    {
                        param = 9;
                    }
                    else if (scpiCmdStr.IndexOf("9") != -1)
                    {
                        param = 8;
                    }
                    else if (scpiCmdStr.IndexOf("8") != -1)
                    {
                        param = 7;
                    }
                    else if (scpiCmdStr.IndexOf("7") != -1)
                    {
                        param = 6;
                    }
                    else if (scpiCmdStr.IndexOf("6") != -1)
                    {
                        param = 5;
                    }
                    else if (scpiCmdStr.IndexOf("5") != -1)
                    {
                        param = 4;
                    }
                    else if (scpiCmdStr.IndexOf("4") != -1)
                    {
                        param = 3;
                    }
                    else if (scpiCmdStr.IndexOf("3") != -1)
                    {
                        param = 2;
                    }
                    else if (scpiCmdStr.IndexOf("2") != -1)
                    {
                        param = 1;
                    }
                    else if (scpiCmdStr.IndexOf("1") != -1)
                    {
                        param = 0;
                    }
                    // アクティブトレース
                    else
                    {
                        param = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_DEV_TOTAL_NUMBER_OF_MEMORIES);
                    }

                    // The index must name one of the ten trace letters; this also bounds the
                    // PARAM_DEV_TOTAL_NUMBER_OF_MEMORIES fallback.
                    if (param < 0 ||
                        param >= asTraceName.Length)
                    {
                        OutputError(ErrorCode.m_OSA_RANGE_ERROR);
                        throw new Exception();
                    }

                    // コマンド指定のトレースID
                    long tmpParam = (long)DocParamID.PARAM_TRACEA_STORAGEMODE + param;

                    // ID範囲チェック
                    if (  (tmpParam < 0)
                       || (tmpParam >= m_ParamArray.Length)
                       )
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    // The stored mode value indexes asStatus, so it must lie in 0–4 (OFF, MAX,
                    // MIN, AVS, OVL).
                    long nValue = (m_ParamArray[tmpParam] as DocParamList).Value;

                    if (nValue < 0 ||
                        nValue >= asStatus.Length)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    // An AVER query answers "1" only when the selected trace's stored mode is AVS,
                    // and "0" for every other mode.
                    if (asStatus[nValue] != "AVS")
                    {
                        result = "0";
                    }
                    else
                    {
                        result = "1";
                    }
                    return result;
                }
                else if (scpiCmdStr.IndexOf("MAX") != -1 || scpiCmdStr.IndexOf("MIN") != -1)
                {
                    long param;
                    if (scpiCmdStr.IndexOf("10") != -1)
                    {
                        param = 9;
                    }
                    else if (scpiCmdStr.IndexOf("9") != -1)
                    {
                        param = 8;
                    }
                    else if (scpiCmdStr.IndexOf("8") != -1)
                    {
                        param = 7;
                    }
                    else if (scpiCmdStr.IndexOf("7") != -1)
                    {
                        param = 6;
                    }
                    else if (scpiCmdStr.IndexOf("6") != -1)
                    {
                        param = 5;
                    }
                    else if (scpiCmdStr.IndexOf("5") != -1)
                    {
                        param = 4;
                    }
                    else if (scpiCmdStr.IndexOf("4") != -1)
                    {
                        param = 3;
                    }
                    else if (scpiCmdStr.IndexOf("3") != -1)
                    {
                        param = 2;
                    }
                    else if (scpiCmdStr.IndexOf("2") != -1)
                    {
                        param = 1;
                    }
                    else if (scpiCmdStr.IndexOf("1") != -1)
                    {
                        param = 0;
                    }
                    // アクティブトレース
                    else
                    {
                        param = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_DEV_TOTAL_NUMBER_OF_MEMORIES);
                    }

                    if (param < 0 ||
                        param >= asTraceName.Length)
                    {
                        OutputError(ErrorCode.m_OSA_RANGE_ERROR);
                        throw new Exception();
                    }

                    // コマンド指定のトレースID
                    long tmpParam = (long)DocParamID.PARAM_TRACEA_STORAGEMODE + param;

                    // ID範囲チェック
                    if (  (tmpParam < 0)
                       || (tmpParam >= m_ParamArray.Length)
                       )
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    long nValue = (m_ParamArray[tmpParam] as DocParamList).Value;

                    if (nValue < 0 ||
                        nValue >= asStatus.Length)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    // A MAX or MIN query answers "1" only when the stored mode matches the queried
                    // kind (1 with MAX, 2 with MIN). OFF, AVS, OVL and a mismatch all give "0".
                    if (nValue == 0)
                    {
                        return "0";
                    }
                    else if (nValue == 1)
                    {
                        if (scpiCmdStr.IndexOf("MAX") != -1)
                        {
                            return "1";
                        }
                        else
                        {
                            return "0";
                        }
                    }
                    else if (nValue == 2)
                    {
                        if (scpiCmdStr.IndexOf("MIN") != -1)
                        {
                            return "1";
                        }
                        else
                        {
                            return "0";
                        }
                    }
                    else
                    {
                        return "0";
                    }
                }
                else if (scpiCmdStr.IndexOf("TRAC") != -1 && scpiCmdStr.IndexOf(":ATTR") != -1)
                {
                    // For TRAC:ATTR the trace index comes from GetTraceScpiCmdQuery applied to
                    // TraceB and the command text, not from the digit scan used by the other
                    // branches.
                    long nIndex = GetTraceScpiCmdQuery((int)TraceID.TraceB, scpiCmdStr);

                    if (null == msg)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    if (msg.Obj == null)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    // コマンド指定のトレースID
                    long tmpParam = (long)DocParamID.PARAM_TRACEA_STORAGEMODE + nIndex;

                    // ID範囲チェック
                    if (  (tmpParam < 0)
                       || (tmpParam >= m_ParamArray.Length)
                       )
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    long nValue = (m_ParamArray[tmpParam] as DocParamList).Value;

                    if (nValue < 0 ||
                        nValue >= asStatus.Length)
                    {
                        OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                        throw new Exception();
                    }

                    // Stored modes map to numeric attribute codes: MAX to 2, MIN to 3, AVS to 4
                    // and OVL to 6. OFF falls to default and keeps the "***" initial value.
                    switch (asStatus[nValue])
                    {
                        case "MAX":
                            result = "2";
                            break;

                        case "MIN":
                            result = "3";
                            break;

                        case "AVS":
                            result = "4";
                            break;

                        case "OVL":
                            result = "6";
                            break;
						
						default:
							break;
                    }

                    return result;
                }
                else
                {
                    // Non-SD commands that match no pattern get "***" without the arguments being
                    // read.
                    return result;
                }
            } while (false);

            // Shared path, reached in SD mode or for TRAC:STOR. Here the trace index is the single
            // long in msg.Obj.
            if (null == m_ParamArray)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                throw new Exception();
            }

            if (null == msg)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                throw new Exception();
            }

            ArrayList arr = msg.Obj as ArrayList;

            if (null == arr)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                throw new Exception();
            }

            if (arr.Count != 1)
            {
                OutputError(ErrorCode.m_OSA_PARAMETER_ERROR);
                throw new Exception();
            }
            
            long traceParam = (long)arr[0];

            if (traceParam < 0 ||
                traceParam >= asTraceName.Length)
            {
                OutputError(ErrorCode.m_OSA_RANGE_ERROR);
                throw new Exception();
            }

            // コマンド指定のトレースID
            long tmpTraceParam = (long)DocParamID.PARAM_TRACEA_STORAGEMODE + traceParam;

            // ID範囲チェック
            if (  (tmpTraceParam < 0)
               || (tmpTraceParam >= m_ParamArray.Length)
               )
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                throw new Exception();
            }

            long value = (m_ParamArray[tmpTraceParam] as DocParamList).Value;

            if (value < 0 ||
                value >= asStatus.Length)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                throw new Exception();
            }

            // TRAC:STOR replies with the status name alone, e.g. "MAX". Otherwise the reply is
            // prefixed with the trace letter, so index 2 with stored mode 3 gives "C,AVS".
            if (scpiCmdStr.IndexOf("TRAC") != -1 && scpiCmdStr.IndexOf(":STOR")  !=  -1)
            {
                result = asStatus[value];
            }
            else
            {
                result = asTraceName[traceParam] + "," + asStatus[value];
            }

            return result;
        }
    }
}
