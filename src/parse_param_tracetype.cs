/*
 * Converts trace-type parameter messages for traces A to J between remote command input and the
 * document's parameter array. PreProcess reads the SCPI command text held by the shared OsaRemote
 * object and reshapes the message list so it leads with a trace number 0 to 9. It then sets msg.ID
 * to PARAM_TRACE_A_TYPE plus that number, strips the trace number and returns rsCONTINUE so later
 * processing receives only the value. The delete path and some attribute writes also post a
 * separate document-to-document parameter message. GetQueryString reads the trace's stored mode
 * back from the parameter array at the same index and formats it for the command that asked.
 */
using System;
using AppMainPlatform;
using OSA;
using OsaClassLibrary;

namespace OsaDocument
{
    internal class ParseParamTraceType : ParseBaseParam
    {
        /// <summary>
        /// Taken from m_Osa.SaParamArray at construction; GetQueryString indexes it by
        /// PARAM_TRACE_A_TYPE plus the trace number and reads each entry as a DocParamList.
        /// </summary>
        protected ParamBaseDoc[] m_ParamArray = null;	//!<パラメータ配列
        public ParseParamTraceType(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        /// <summary>
        /// Returns rsFAIL after OutputError when the message, its list, the element count or the
        /// trace number is invalid. Any remote mode other than NO_REMOTE takes the SCPI branches;
        /// without remote the list must already be [trace, value].
        /// </summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus rs = ReturnStatus.rsFAIL;
            long tracenum = -1;
            if (msg == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return rs;
            }
            // A null Obj passes this cast and is caught by the null check; any other non-ArrayList
            // object makes the cast throw.
            System.Collections.ArrayList list = (System.Collections.ArrayList)msg.Obj;
            if (list == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return rs;
            }
            if (getLanguageMode() != RemoteLanguage.Mode.NO_REMOTE)
            {
                // Branches are tested in order, so a command matching ":MATH:STAT" never reaches
                // the FEED, DELete or ATTRibute tests.
                string SCPI_str = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;

                // TRACe:MATH:STAT
                if (SCPI_str.IndexOf(":MATH:STAT") != -1)
                {
                    // In this branch the list holds only the on/off flag, and the trace number
                    // comes from the command text instead.
                    if (list.Count != 1)  //WaveMathの新規作成で来るはず
                    {
                        this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                        return rs;
                    }
                    long flag = (long)list[0];
                    // Checks run from "10" down to "1" because "10" also contains "1"; in the
                    // other order a command naming trace 10 would give 0. Digits are searched
                    // anywhere in the string, e.g. text containing "3" but not "10" or "4" to "9"
                    // gives trace 2.
                    if (SCPI_str.IndexOf("10") != -1)
                    {
                        tracenum = 9;
                    }
                    else if (SCPI_str.IndexOf("9") != -1)
                    {
                        tracenum = 8;
                    }
                    else if (SCPI_str.IndexOf("8") != -1)
                    {
                        tracenum = 7;
                    }
                    else if (SCPI_str.IndexOf("7") != -1)
                    {
                        tracenum = 6;
                    }
                    else if (SCPI_str.IndexOf("6") != -1)
                    {
                        tracenum = 5;
                    }
                    else if (SCPI_str.IndexOf("5") != -1)
                    {
                        tracenum = 4;
                    }
                    else if (SCPI_str.IndexOf("4") != -1)
                    {
                        tracenum = 3;
                    }
                    else if (SCPI_str.IndexOf("3") != -1)
                    {
                        tracenum = 2;
                    }
                    else if (SCPI_str.IndexOf("2") != -1)
                    {
                        tracenum = 1;
                    }
                    else if (SCPI_str.IndexOf("1") != -1)
                    {
                        tracenum = 0;
                    }
                    else
                    {
                        // With no digit in the command, the trace comes from the stored
                        // PARAM_TRACE_WAVEMATH_SETTING value.
                        tracenum = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_TRACE_WAVEMATH_SETTING);
                    }
                    // The list becomes [trace, value]: flag 0 appends 2, any other flag appends 0,
                    // e.g. flag 1 with trace 2 gives [2, 0].
                    list[0] = tracenum;

                    if (flag == 0)//OFF時はWrite扱い
                    {
                        list.Add((long)2);//Fix
                    }
                    else
                    {
                        list.Add((long)0);//Write
                    }
                }

                // TRACe:FEED:CONT
                else if (SCPI_str.IndexOf("FEED:CONT") != -1)
                {
                    tracenum = (long)list[0];
                }

                // TRACe:DELEte
                else if ((SCPI_str.IndexOf("TRAC") != -1) && (SCPI_str.IndexOf(":DEL") != -1))
                {
                    // With only a trace number, 3 is appended so the normal path receives value 3
                    // for that trace, and a separate parameter-set message carrying [trace, 0] is
                    // posted with ID 10088. A longer list is used as given, with its first element
                    // as the trace.
                    if (list.Count == 1)//該当→Write、該当以外→Blank
                    {
                        tracenum = (long)list[0];
                        list.Add((long)3);// Blank
                        OSADocument doc2 = OSADocument.Instance();
                        System.Collections.ArrayList arrayParam2 = new System.Collections.ArrayList();
                        arrayParam2.Add(tracenum);
                        arrayParam2.Add((long)0);
                        DocMsg sndmsg = new DocMsg();
                        sndmsg.ID = 10088;
                        sndmsg.SaDocMsgKind = DocMsgKind.MSG_KIND_DOC2DOC;
                        sndmsg.Type = DocMsgType.TYPE_EVENT_PARAM_SET;
                        sndmsg.Sync = false;
                        sndmsg.Obj = arrayParam2;
                        sndmsg.Sender = SenderName.SENDER_DOC3;
                        // メッセージ送信
                        doc2.SendMessageToDocument(sndmsg);
                    }
                    else
                    {
                        tracenum = (long)list[0];
                    }
                }

                // TRACe:ATTRibute
                else if ((SCPI_str.IndexOf("TRAC") != -1) && (SCPI_str.IndexOf(":ATTR") != -1))
                {
                    // A single argument is the attribute value alone; GetTraceScpiCmd parses the
                    // trace index from the command text, and inserting it makes the list [trace,
                    // value].
                    if (list.Count == 1)//引数1つ時
                    {
                        long tra = GetTraceScpiCmd(2, SCPI_str);
                        list.Insert(0, tra);
                        tracenum = tra;
                        // The calc flag is checked first; whichever flag is acted on is reset to
                        // 0. If neither flag is 1, the list is reshaped but no extra message is
                        // posted.
                        msg.Obj = list;

                        // クエリとライトが混ざってるので、フラグで場合分け・・
                        if (((OsaRemote)m_Osa.SaPlatform.Remote).m_TRACe_ATTRibute_CALC_FLG == 1) // Waveform Calculateモード時
                        {
                            ((OsaRemote)m_Osa.SaPlatform.Remote).m_TRACe_ATTRibute_CALC_FLG = 0;
                        }
                        else if (((OsaRemote)m_Osa.SaPlatform.Remote).m_TRACe_ATTRibute_WRITE_FLG == 1) // Write時
                        {
                            ((OsaRemote)m_Osa.SaPlatform.Remote).m_TRACe_ATTRibute_WRITE_FLG = 0;
                            // TRA/B/Cの時にattributeをForceでwrite modeに変更する
                            if ((long)list[1] == 2) // Force
                            {
                                // This message is posted in addition to the original one, which
                                // still continues after PreProcess with value 2.
                                OSADocument docAttService = OSADocument.Instance();
                                System.Collections.ArrayList arrayData = new System.Collections.ArrayList();
                                arrayData.Add(tra);
                                arrayData.Add((long)0);
                                DocMsg sndmsgrcv = new DocMsg();
                                sndmsgrcv.ID = 10089;
                                sndmsgrcv.SaDocMsgKind = DocMsgKind.MSG_KIND_DOC2DOC;
                                sndmsgrcv.Type = DocMsgType.TYPE_EVENT_PARAM_SET;
                                sndmsgrcv.Sync = false;
                                sndmsgrcv.Obj = arrayData;
                                sndmsgrcv.Sender = SenderName.SENDER_DOC3;
                                // メッセージ送信
                                docAttService.SendMessageToDocument(sndmsgrcv);
                            }
                            // After the Insert above, the list always holds two elements here, so
                            // only list[1] decides; value 0 posts the same ID 10089 message with
                            // [trace, 0].
                            if (list.Count == 2)
                            {
                                // ここで更新が0か1で場合分けしてupdateの値が0の時
                                // =すぐにはデータが反映されないようにする。
                                if ((long)list[1] == 0)
                                {
                                    OSADocument docAttService = OSADocument.Instance();
                                    System.Collections.ArrayList arrayData = new System.Collections.ArrayList();
                                    arrayData.Add(tra);
                                    arrayData.Add((long)0);
                                    DocMsg sndmsgrcv = new DocMsg();
                                    sndmsgrcv.ID = 10089;
                                    sndmsgrcv.SaDocMsgKind = DocMsgKind.MSG_KIND_DOC2DOC;
                                    sndmsgrcv.Type = DocMsgType.TYPE_EVENT_PARAM_SET;
                                    sndmsgrcv.Sync = false;
                                    sndmsgrcv.Obj = arrayData;
                                    sndmsgrcv.Sender = SenderName.SENDER_DOC3;
                                    // メッセージ送信
                                    docAttService.SendMessageToDocument(sndmsgrcv);
                                }
                            }
                        }
                    }
                    else
                    {
                        tracenum = (long)list[0];
                    }
                }

                // TRACe:*** (Non-Standard)
                else
                {
                    if (list.Count != 2)
                    {
                        this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                        return rs;
                    }
                    tracenum = (long)list[0];
                }
            }
            else
            {
                if (list.Count != 2)
                {
                    this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                    return rs;
                }
                tracenum = (long)list[0];
            }
            // Whichever branch produced it, the trace must be 0 to 9 (A to J).
            if (tracenum < 0 || tracenum > 9)
            {
                this.OutputError(ErrorCode.EC_INVALID_PARAM);
                return rs;
            }
            // Trace n maps to parameter PARAM_TRACE_A_TYPE + n, e.g. trace 2 (C) to A_TYPE + 2;
            // GetQueryString uses the same sum to read the value back.
            msg.ID = (long)ParamDef.PARAM_TRACE_A_TYPE + tracenum;
            // Dropping the trace number leaves only the value, e.g. [2, 0] becomes [0]; msg is
            // passed by ref, so the caller sees the new ID and list.
            list.RemoveAt(0);
            msg.Obj = list;

            return ReturnStatus.rsCONTINUE;
        }


        /// <summary>
        /// Builds the reply from the mode stored at PARAM_TRACE_A_TYPE + trace. Failures call
        /// OutputError and then throw a plain Exception rather than returning a status. Only
        /// FORCE_SYNC_REMOTE inspects the command text; every other mode uses the default reply
        /// format.
        /// </summary>
        public override string GetQueryString(ref DocMsg msg)
        {
            string recvStr;
            long tracenum = -1;
            string[] tra = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
            long val, mode;
            // Stored mode values 0 to 3 index these names, and other values are rejected; the math
            // and attribute replies are derived from them.
            string[] type = { "WRITE", "FIX", "CALC", "BLANK" };
            System.Collections.ArrayList arrayData;
            // Names returned for FEED:CONT queries, indexed by the same stored mode, e.g. mode 1
            // gives "NEV".
            string[] wmtype = { "ALW", "NEV", "CALC", "BLANK" };
            // 0 is the default reply, 1 MATH:STAT, 2 FEED:CONT and 3 ATTRibute; the value decides
            // both where the trace number comes from and how the reply is formatted.
            int mode_choice = 0;
            recvStr = "***";

            if (getLanguageMode() == RemoteLanguage.Mode.FORCE_SYNC_REMOTE)
            {
                string SCPI_str = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                // TRACe:MATH:STAT
                if (SCPI_str.IndexOf("MATH:STAT") != -1)
                {
                    // The trace comes from digits in the command text exactly as in PreProcess,
                    // and msg is not read for it.
                    mode_choice = 1;
                    if (SCPI_str.IndexOf("10") != -1)
                    {
                        tracenum = 9;
                    }
                    else if (SCPI_str.IndexOf("9") != -1)
                    {
                        tracenum = 8;
                    }
                    else if (SCPI_str.IndexOf("8") != -1)
                    {
                        tracenum = 7;
                    }
                    else if (SCPI_str.IndexOf("7") != -1)
                    {
                        tracenum = 6;
                    }
                    else if (SCPI_str.IndexOf("6") != -1)
                    {
                        tracenum = 5;
                    }
                    else if (SCPI_str.IndexOf("5") != -1)
                    {
                        tracenum = 4;
                    }
                    else if (SCPI_str.IndexOf("4") != -1)
                    {
                        tracenum = 3;
                    }
                    else if (SCPI_str.IndexOf("3") != -1)
                    {
                        tracenum = 2;
                    }
                    else if (SCPI_str.IndexOf("2") != -1)
                    {
                        tracenum = 1;
                    }
                    else if (SCPI_str.IndexOf("1") != -1)
                    {
                        tracenum = 0;
                    }
                    else
                    {
                        tracenum = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_TRACE_WAVEMATH_SETTING);
                    }
                }
                // TRACe:FEED:CONT
                else if ((SCPI_str.IndexOf("TRAC") != -1) && (SCPI_str.IndexOf(":FEED") != -1) && (SCPI_str.IndexOf(":CONT") != -1))
                {
                    mode_choice = 2;
                }
                // TRACe:ATTRibute
                else if ((SCPI_str.IndexOf("TRAC") != -1) && (SCPI_str.IndexOf(":ATTR") != -1))
                {
                    // The parsed trace index goes to the front of msg.Obj, so the count check
                    // below passes only if the incoming list was empty.
                    long traIdx = GetTraceScpiCmdQuery(2, SCPI_str);
                    if (msg == null)
                    {
                        this.OutputError(ErrorCode.EC_DATA_INVALID);
                        throw new System.Exception();
                    }
                    arrayData = (System.Collections.ArrayList)msg.Obj;
                    if (arrayData == null)
                    {
                        this.OutputError(ErrorCode.EC_DATA_INVALID);
                        throw new System.Exception();
                    }
                    arrayData.Insert(0, traIdx);
                    msg.Obj = arrayData;
                    mode_choice = 3;
                }
            }

            if (m_ParamArray == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                throw new System.Exception();
            }

            // For every path but MATH:STAT, the list must hold exactly the trace number.
            if (mode_choice != 1)
            {
                if (msg == null)
                {
                    this.OutputError(ErrorCode.EC_DATA_INVALID);
                    throw new System.Exception();
                }
                arrayData = (System.Collections.ArrayList)msg.Obj;
                if (arrayData == null)
                {
                    this.OutputError(ErrorCode.EC_DATA_INVALID);
                    throw new System.Exception();
                }
                if (arrayData.Count != 1)
                {
                    this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                    throw new System.Exception();
                }
                tracenum = (long)arrayData[0];
            }

            if (tracenum < 0 || tracenum >= tra.Length)
            {
                this.OutputError(ErrorCode.EC_INVALID_PARAM);
                throw new System.Exception();
            }

            val = (long)ParamDef.PARAM_TRACE_A_TYPE + tracenum;
            if (val < 0 || val >= m_ParamArray.Length)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                throw new System.Exception();
            }

            mode = ((DocParamList)m_ParamArray[val]).Value;
            if (mode < 0 || mode >= type.Length)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                throw new System.Exception();
            }

            // Math state reports "0" only when the stored mode is WRITE (0) and "1" for any other
            // mode.
            if (mode_choice == 1)//Math
            {
                if (type[mode] == "WRITE")
                {
                    recvStr = "0";
                }
                else
                {
                    recvStr = "1";
                }
            }
            else if (mode_choice == 2)//Cont
            {
                recvStr = wmtype[mode];
            }
            else if (mode_choice == 3)
            {
                // Attribute replies use numeric codes: WRITE 0, FIX 1, CALC 5; BLANK falls to
                // default and is returned as the text "BLANK".
                recvStr = type[mode];
                switch (recvStr)
                {
                    case "WRITE":
                        recvStr = "0";
                        break;
                    case "FIX":
                        recvStr = "1";
                        break;
                    case "CALC":
                        recvStr = "5";
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The default reply pairs trace letter and mode name, e.g. trace 2 with mode 1
                // gives "C,FIX".
                recvStr = tra[tracenum] + "," + type[mode];
            }
            return recvStr;
        }

    }
}
