/*
 * Translates remote (SCPI) and local requests that set or query the application measurement mode
 * and its per-mode analysis settings, and routes them to one of nine mode-specific parsers. For
 * remote input, PreProcess finds the first keyword from a fixed table that appears in the stored
 * command string. It rewrites the message's ArrayList into the form [mode number, keyword,
 * values...] and dispatches on the first element: 0 becomes a stop message on APP_MOD, and 1 to 9
 * go to the DFB, FP, LED, PMD, AMP, WDM, LD, AMP2 and WFIL parsers. GetQueryString runs the other
 * way: it asks a sub parser for its comma-separated reply, strips the prefix from it and converts
 * tokens into the numbers or scientific notation the remote side reports. Both methods rebuild
 * complete parameter records from the current values in the shared parameter array through the two
 * GetQueryStringFromParamIDList helpers, which prefix every formatted field with a comma.
 */
using System;
using System.Collections;
using System.Linq;

using System.Xml.Serialization;

using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /*
     * Class <<利用アプリパラメータ群 >>
     */
    public class ParseParamApp : ParseBaseParam
    {
        /// <summary>
        /// Shared parameter store indexed directly by parameter ID. Every lookup casts the entry to
        /// DocParamList, an enumerated choice whose Value is an index, or to DocParamNum, an
        /// integer Value plus a Resolution divisor. An ID must be read with the type it actually
        /// holds, or the cast throws InvalidCastException.
        /// </summary>
        protected ParamBaseDoc[] m_ParamArray;
        /// <summary>
        /// Per-mode sub parsers. PreProcess and GetQueryString pick one by the mode number in the
        /// first list element, 1 for DFB up to 9 for WFIL, the same numbers passed to their
        /// constructors below.
        /// </summary>
        public ParseParamAppDFB m_ParamAppDFB;
        public ParseParamAppFP m_ParamAppFP;
        public ParseParamAppLED m_ParamAppLED;
        public ParseParamAppPMD m_ParamAppPMD;
        public ParseParamAppAMP m_ParamAppAMP;
        public ParseParamAppWDM m_ParamAppWDM;
        public ParseParamAppLD m_ParamAppLD;
        public ParseParamAppAMP2 m_ParamAPPAMP2;
        public ParseParamAppWFIL m_ParamAppWFIL;

        /// <summary>
        /// Maps a boxed long parameter ID either to the labels for its enumerated values, indexed
        /// by the parameter's Value, or to a single local-mode number format string. Only
        /// GetQueryStringFromParamIDListOptAmpMulti reads it.
        /// </summary>
        private Hashtable m_QueryStrArray;

        /// <summary>
        /// Returns the stored array reference itself, so a caller indexes the same parameter
        /// objects this class reads.
        /// </summary>
        public ParamBaseDoc[] ParamArray
        {
            get { return m_ParamArray; }
        }

        /// <summary>
        /// Public alias of m_Osa, assigned once in the constructor.
        /// </summary>
        public OSADocument m_OsaDoc;

        /*
         * オブジェクト生成
         */

        public ParseParamApp(long id) : base(id)
        {
            // The parameter array is cached once, and every later lookup indexes it by parameter
            // ID without going back through m_Osa.
            m_ParamArray = m_Osa.SaParamArray;
            m_OsaDoc = m_Osa;

            // Each sub parser is given its mode number and this object as parent. These numbers 1
            // to 9 must stay in step with the dispatch chains in PreProcess and GetQueryString and
            // with the :SEL name mapping, which all use the same numbering.
            m_ParamAppDFB = new ParseParamAppDFB(1, this);
            m_ParamAppFP = new ParseParamAppFP(2, this);
            m_ParamAppLED = new ParseParamAppLED(3, this);
            m_ParamAppPMD = new ParseParamAppPMD(4, this);
            m_ParamAppAMP = new ParseParamAppAMP(5, this);
            m_ParamAppWDM = new ParseParamAppWDM(6, this);
            m_ParamAppLD = new ParseParamAppLD(7, this);
            m_ParamAPPAMP2 = new ParseParamAppAMP2(8, this);
            m_ParamAppWFIL = new ParseParamAppWFIL(9, this);

            // The table is filled only here. Hashtable.Add throws ArgumentException on a repeated
            // key, so each parameter ID may appear once. Keys are long literals such as 551L, and
            // every lookup must also use a long. An int key with the same number is a different
            // boxed value, so it finds nothing, and indexing the resulting null array throws.
            m_QueryStrArray = new Hashtable();
            // These arrays are shared by reference: wEnableDisable backs both 554 and 555, and
            // each unit array backs several numeric IDs. Changing one element would therefore
            // change the output for all of them.
            string[] wEnableDisable = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
            string[] wUnit1 = { "#0.0" };
            string[] wUnit2 = { "#0.00" };
            string[] wUnit3 = { "#0.000" };
            // Enumerated IDs: the parameter's Value indexes the array, so Value 1 for 551 yields
            // TABLE. The reader makes no range check, so a Value past the end throws
            // IndexOutOfRangeException.
            m_QueryStrArray.Add(551L, new[] { "TRACE", "TABLE" });
            m_QueryStrArray.Add(553L, new[] { "PIN", "POUT" });
            m_QueryStrArray.Add(563L, new[] { "ON", "OFF" });
            m_QueryStrArray.Add(554L, wEnableDisable);
            m_QueryStrArray.Add(555L, wEnableDisable);
            m_QueryStrArray.Add(556L, new[] { "POINT", "AREA" });
            m_QueryStrArray.Add(562L, new[] { "LINEAR", "GAUSS", "3RD", "4TH", "5TH" });
            m_QueryStrArray.Add(568L, new[] { "PEAK", "THRESHOLD" });
            // Numeric IDs store one custom format string, used only for local-mode output. For
            // example, 570 with Value 1500 and Resolution 1000 scales to 1.5, and the #0.000
            // format prints it as 1.500.
            m_QueryStrArray.Add(566L, wUnit1);
            m_QueryStrArray.Add(567L, wUnit2);
            m_QueryStrArray.Add(571L, wUnit2);
            m_QueryStrArray.Add(572L, wUnit2);
            m_QueryStrArray.Add(561L, wUnit2);
            m_QueryStrArray.Add(569L, wUnit1);
            m_QueryStrArray.Add(570L, wUnit3);
            m_QueryStrArray.Add(574L, wUnit2);
            m_QueryStrArray.Add(575L, wUnit2);
            // Mixed entries. For 557, Value 0 or 1 selects the label CENTER or RES, while Value 2
            // selects the trailing format string and switches to reading numeric parameter 558.
            // Entry 559 works the same way, with Value 1 and parameter 560.
            m_QueryStrArray.Add(557L, new[] { "CENTER", "RES" , "#0.00"});
            m_QueryStrArray.Add(559L, new[] { "CENTER", "#0.00" });
        }

        //!	@brief	Preprocess
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // msg is passed by reference. Branches edit its list in place and sometimes also
            // replace msg.ID and msg.Obj, and the method returns the status of whichever sub
            // parser is chosen.
            ReturnStatus nRet;

            // A null message or a null Obj fails with MSG_OBJ_ERROR before anything else runs. A
            // non-null Obj must be an ArrayList, or the cast below throws InvalidCastException.
            if (msg == null)
            {
                OutputError(ErrorCode.MSG_OBJ_ERROR);
                return ReturnStatus.FAILED;
            }

            if (msg.Obj == null)
            {
                OutputError(ErrorCode.MSG_OBJ_ERROR);
                return ReturnStatus.FAILED;
            }
            // In Local mode the whole remote keyword rewriting is skipped, so the list must
            // already start with a long mode number that the dispatch at the end can use.
            RemoteLanguage.Mode nLanguageMode = getLanguageMode();

            // wArrayList and msg.Obj refer to the same list object. Cases that never reassign
            // msg.Obj still change what the sub parser receives, because they mutate that shared
            // list.
            ArrayList wArrayList = (ArrayList) msg.Obj;

            if (RemoteLanguage.Mode.Local != nLanguageMode)
            {
                /* モード毎にＳＣＰＩコマンドに一意のキーワードと試験名称キーワードを 前につけるようにする */
                string[] wSubkey =
                                        {
                                            "WFIL:PEXC",
                                            "LD:THR", 
                                            "AMPL",
                                            ":FUNC",
                                            "SNO",
                                            "IMM",
                                            "SOUR",
                                            ":SEL",
                                            "AMP:RESC",
                                            "AMP:MSEL",
                                            "AMP:PASE",
                                            "AMP:PIN",
                                            "AMP:POUT",
                                            "AMP:PAR",
                                            "NF:ASE",
                                            "NF:ARE",
                                            "NF:MSEL",
                                            "NF:OBPF",
                                            "NF:POU",
                                            "NF:PIN",
                                            "NF:PAR",
                                            "NF:WDET",
                                            "DFBLD:SRES",
                                            "LD:K",
                                            "LD:NDBW",
                                            ":LD:NNOR",
                                            "LD:NOIS",
                                            "LD:ARE",
                                            "LD:NACH",
                                            "LD:NAF",
                                            "LD:NAUS",
                                            "LD:POIN",
                                            "LD:NPOS",
                                            "LD:SGL",
                                            "LD:SGS",
                                            "LD:SGW",
                                            "LD:SMSR",
                                            "LD:SRES",
                                            "THR",
                                            "WDM:NNOR",
                                            "WDM:NAF",
                                            "WDM:ARE",
                                            "WDM:NACH",
                                            "WDM:NAUS",
                                            "WDM:POIN",
                                            "WDM:SGL",
                                            "WDM:SGW",
                                            "WDM:SLIC",
                                            "WFIL:SLIC",
                                            "PEXC",
                                            "WFIL:SGW",
                                            "WFIL:TCL",
                                            "WFIL:BAND",
                                            "WFIL:SGL",
                                            "WFIL:RIPP",
                                            "NF:AALG", 
                                            "NF:FALG", 
                                            "NF:FAR", 
                                            "NF:IOFF", 
                                            "NF:MAR", 
                                            "NF:MDIF", 
                                            ":NF:OOFF", 
                                            ":NF:PDIS", 
                                            ":NF:TH", 
                                            ":NF:RBW", 
                                            ":NF:SNO", 
                                            ":WDM:DTYP", 
                                            ":WDM:FALG", 
                                            ":WDM:MAR", 
                                            ":WDM:NAR", 
                                            ":WDM:NBW", 
                                            ":WDM:PDIS", 
                                            ":WDM:SPOW", 
                                            ":WDM:TH" ,
                                            "DFBL:SRES",      // (2011/06/26 MakeUnique)
                                            ":CENTERMASS:STAT",
                                            ":CENT:STAT",     // 2011/12/26 中心波長解析対応
                                            ":DFBL",            // リモート仕様変更対応・・・:DFBLスキャンのみの場合　2016/12/13
                                            ":FP",
                                            ":LED",
                                            ":PMD",                                            
                                            ":WDM:PEXC"


                                        };

                // The full remote command text is taken from the platform's remote object. The
                // cast assumes m_Osa.SaPlatform.Remote is an OsaRemote and throws
                // InvalidCastException otherwise.
                string scpiStr;
                scpiStr = ((OsaRemote) m_Osa.SaPlatform.Remote).m_ScpiCmdString;

                int subkeyIndex;
                // Each keyword is paired with its array index, and the pairs are ordered by colon
                // count, highest first. LINQ's ordering is stable, so keywords with equal counts
                // keep their array order. For example, a command containing LD:THR also contains
                // THR, but LD:THR (one colon, index 1) is tested before THR (no colon, index 38),
                // so subkeyIndex becomes 1. The value kept is the original array position, which
                // is what the case labels below compare against.
                try
                {
                    // ':'の数で降順に並べ、コマンド文字列に含まれる最初のキーワードのインデックスを取得する。
                    subkeyIndex = wSubkey.Select((value, index) => new { value, index })
                                        .OrderByDescending(a => a.value.Count(c => c == ':'))
                                        .Where(
                                            x => scpiStr.Contains(
                                                    x.value)).First().index;

                }
                catch (Exception)
                {
                    // No keyword matched, so First threw InvalidOperationException. The array
                    // length is one past the last index and matches no case label, so the list
                    // goes to dispatch unchanged.
                    subkeyIndex = wSubkey.Length;
                }
                string wUpdateKey;
                string wModeKey;
                long[] wParam;
                long wSelect;
                // A CALC command containing :CAT but not PAR disables every keyword case by
                // forcing the index to -1. Its list reaches the dispatch as it arrived, so it must
                // be non-empty and start with a long, or the cast below throws.
                if ((scpiStr.IndexOf("CALC") != -1) && (scpiStr.IndexOf(":CAT") != -1)
                    && (scpiStr.IndexOf("PAR") == -1))
                {
                    subkeyIndex = -1;
                    if ((long)wArrayList[0] == 0)
                    {
                        // OSAのみのときは、ALLにしない
                        OSADocument wOsaDoc = OSADocument.Instance();

                        // When the requested mode is 0, a separate asynchronous Update message
                        // with ID 10039 and a single value 0 is sent to the document singleton
                        // first. The current message then continues to the stop path below.
                        ArrayList defMsg = new ArrayList();
                        defMsg.Add(0L);
                        DocMsg wParam1 = new DocMsg();
                        wParam1.ID = 10039;
                        wParam1.SaDocMsgKind = DocMsgKind.Slave;
                        wParam1.Type = DocMsgType.Update;
                        wParam1.Sync = false;
                        wParam1.Obj = defMsg;
                        wParam1.Sender = SenderName.UsrGui;
                        wOsaDoc.SendMessageToDocument(wParam1);
                    }
                }
                switch (subkeyIndex)// 一致したキーワードのindexでcaseを実施する。
                {

                    // Exactly one argument is accepted. Mode 8 and STHR are placed in front of it,
                    // so the AMP2 parser receives [8, STHR, value]. A bare PEXC arrives here only
                    // when neither :WDM:PEXC nor WFIL:PEXC matched first.
                    case 49: /* 'PEXC' = 49 */

                        if (wArrayList.Count != 1) {
                            OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                            return ReturnStatus.FAILED;
                        }
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "STHR");
                        break;
                   // Same single-argument rule as PEXC, producing [8, SLV, value]. Because THR has
                   // no colon it is tried last, after keywords that contain it, such as LD:THR.
                   case 38: /* 'THR' = 38 */

                        if (wArrayList.Count != 1) {
                            OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                            return ReturnStatus.FAILED;
                        }
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "SLV");
                        break;
                    // These setters, together with the SOUR, SNO, :NF:PDIS and :NF:RBW cases, send
                    // the whole AMP2 PRM record: [8, PRM, then seven values in the order of
                    // parameters 564, 552, 571, 572, 570, 565, 563]. Each command puts its
                    // incoming value in one slot and refreshes the other slots from current
                    // settings. Here the new value takes the 572 slot at list index 5, and the
                    // :NF:OOFF query reads that same index back.
                    case 2: /* 'AMPL' = 2 */
                    case 61: /* ':NF:OOFF' = 61 */
                        // The incoming argument must be a string here. It is saved before Clear
                        // because Clear discards every original argument.
                        wUpdateKey = (string) wArrayList[0];
                        wArrayList.Clear();
                        wArrayList.Add(8L);
                        wArrayList.Add("PRM");
                        wParam = new long[1];
                        wParam[0] = 564;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        // iScpi 0 forces local formatting, so values use table formats such as
                        // #0.00 rather than scientific notation. The helper puts a comma before
                        // every field, and Remove(0, 1) strips it; for a single ID, ,12.50 becomes
                        // 12.50.
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 552;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 571;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        // The saved incoming value goes into slot 3 of the record, the position
                        // parameter 572 holds in the other PRM layouts.
                        wArrayList.Add(wUpdateKey);

                        wParam[0] = 570;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 565;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 563;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);
                        break;

                    // In a :TEST form this case only checks that the long selector lies between 0
                    // and 3 inclusive and leaves the list untouched. Any other value fails with
                    // REMOTE_CHECK_ENUM_ERROR.
                    case 6: /* 'SOUR' = 6 */
                    case 58: /* 'NF:IOFF' = 58 */
                        if (scpiStr.IndexOf(":TEST") != -1)
                        {
                            if (((long)wArrayList[0] >= 0) && ((long)wArrayList[0] <= 3))
                                break;
                            OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                            return ReturnStatus.FAILED;
                        }

                        // Outside the :TEST form the PRM record is rebuilt with the incoming
                        // string in slot 2, the position of parameter 571. The :NF:IOFF query
                        // reads this slot back at list index 4.
                        wUpdateKey = (string) wArrayList[0];
                        wArrayList.Clear();
                        wArrayList.Add(8L);
                        wArrayList.Add("PRM");
                        wParam = new long[1];
                        wParam[0] = 564;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 552;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wArrayList.Add(wUpdateKey);

                        wParam[0] = 572;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 570;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 565;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 563;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);
                        break;
                    case 4: /* 'SNO' = 4 */
                    case 65: /* ':NF:SNO' = 65 */

                        // The long selector becomes the text stored in slot 0, the position of
                        // parameter 564: selector 0 gives 1, and any other value gives 0. The
                        // :NF:SNO query reads this slot back at list index 2 and returns the
                        // stored text.
                        wSelect = (long)wArrayList[0];
                        if (wSelect == 0)//もともとオリジナルだとOn・Offのリストを使用していたので→local、remoteのOnが1、Offが2なので合わせた。
                            wUpdateKey = "1";
                        else
                            wUpdateKey = "0";

                        wArrayList.Clear();
                        wArrayList.Add(8L);
                        wArrayList.Add("PRM");
                        wParam = new long[1];

                        wArrayList.Add(wUpdateKey);

                        wParam[0] = 552;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 571;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 572;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 570;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 565;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 563;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);
                        break;
                    // :FUNC routes to the DFB parser, mode 1, with the NDW keyword, and the
                    // original arguments follow. The :FUNC query in GetQueryString uses the same
                    // DFB and NDW pair.
                    case 3: /* ':FUNC' = 3 */
                        wArrayList.Insert(0, 1L);
                        wArrayList.Insert(1, "NDW");
                        break;
                    case 7: /* ':SEL' = 7 */

                        // The argument must be a string, and it still carries its single quotes,
                        // which is why every comparison below includes them. ToUpper makes the
                        // match case-insensitive, so 'wdm_autoscan' becomes 'WDM_AUTOSCAN' and
                        // selects mode 6.
                        String AlignMode = (string)wArrayList[0];

                        AlignMode = AlignMode.ToUpper();

                        // Each accepted name replaces the whole list with its mode number alone.
                        // Names that end up on 0 reach the stop path, whose count check accepts
                        // exactly this one-element list.
                        if (AlignMode == "'WDM'" || AlignMode == "'WDM_AUTOSCAN'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(6L);
                        }
                        else if (AlignMode == "'AMP2'" || AlignMode == "'AMP_ISS_TEST'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(8L);
                        }
                        else if (AlignMode == "'AMP'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(5L);
                        }
                        else if (AlignMode == "'OSA'" || AlignMode == "'OFF'")   // "OFF"はOSAとして扱う。
                        {
                            wArrayList.Clear();
                            wArrayList.Add(0L);
                        }
                        else if (AlignMode == "'DFB'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(1L);
                        }
                        else if (AlignMode == "'FP'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(2L);
                        } 
                        else if (AlignMode == "'LD'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(7L);
                        }
                        else if (AlignMode == "'LED'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(3L);
                        }
                        else if (AlignMode == "'PMD'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(4L);
                        }
                        else if (AlignMode == "'WFIL'")
                        {
                            wArrayList.Clear();
                            wArrayList.Add(9L);
                        }
                        else
                        {
                            // An unknown mode name fails here and is not passed to the dispatch.
                            OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                            return ReturnStatus.FAILED;
                        }
                        break;
                    // AMP keywords go to the AMP parser, mode 5. Each is renamed to the keyword
                    // that parser expects, and the original arguments are kept after it.
                    case 8: /* 'AMP:RESC' = 8 */
                        wArrayList.Insert(0, 5L);
                        wArrayList.Insert(1, "CAL");
                        break;
                    case 9: /* 'AMP:MSEL' = 9 */
                        wArrayList.Insert(0, 5L);
                        wArrayList.Insert(1, "MSL");
                        break;
                    case 10: /* 'AMP:PASE' = 10 */
                        wArrayList.Insert(0, 5L);
                        wArrayList.Insert(1, "PASE");
                        break;
                    case 11: /* 'AMP:PIN' = 11 */
                        wArrayList.Insert(0, 5L);
                        wArrayList.Insert(1, "PIN");
                        break;
                    case 12: /* 'AMP:POUT' = 12 */
                        wArrayList.Insert(0, 5L);
                        wArrayList.Insert(1, "POUT");
                        break;
                    case 13: /* 'AMP:PAR' = 13 */
                        wArrayList.Insert(0, 5L);
                        wArrayList.Insert(1, "PRM");
                        break;
                    // NF keywords go to the AMP2 parser, mode 8. NF:ARE shares the ASE keyword and
                    // adds AREA, so both commands address the same ASE setting group at different
                    // depths.
                    case 14: /* 'NF:ASE' = 14 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "ASE");
                        break;
                    case 15: /* 'NF:ARE' = 15 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "ASE");
                        wArrayList.Insert(2, "AREA");
                        break;
                    case 16: /* 'NF:MSEL' = 16 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "MSL");
                        break;
                    case 17: /* 'NF:OBPF' = 17 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "OBPF");
                        break;
                    case 18: /* 'NF:POU' = 18 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "POUT");
                        break;
                    case 19: /* 'NF:PIN' = 19 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "PIN");
                        break;
                    case 20: /* 'NF:PAR' = 20 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "PRM");
                        break;
                    case 21: /* 'NF:WDET' = 21 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "WL");
                        break;
                    // Both spellings of the DFB resolution command produce the same [1, SRES,
                    // arguments] form.
                    case 22: /* 'DFBLD:SRES' = 22 */
                    case 74: /* 'DFBL:SRES' = 74 (MakeUnique) */
                        wArrayList.Insert(0, 1L);
                        wArrayList.Insert(1, "SRES");
                        break;
                    // LD keywords go to the LD parser, mode 7. The noise-area variants share the
                    // NOISE and AREA prefix and differ only in the last keyword (CH, FUNC or
                    // USER), the same keyword paths the LD queries use.
                    case 23: /* 'LD:K' = 23 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "K");
                        break;
                    case 24: /* 'LD:NDBW' = 24 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NDW");
                        break;
                    case 25: /* ':LD:NNOR' = 25 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NNRMZ");
                        break;
                    case 26: /* 'LD:NOIS' = 26 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NOISE");
                        break;
                    case 27: /* 'LD:ARE' = 27 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        break;
                    case 28: /* 'LD:NACH' = 28 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "CH");
                        break;
                    case 29: /* 'LD:NAF' = 29 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "FUNC");
                        break;
                    case 30: /* 'LD:NAUS' = 30 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "USER");
                        break;
                    case 31: /* 'LD:POIN' = 31 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "POINT");
                        break;
                    case 32: /* 'LD:NPOS' = 32 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "NP");
                        break;
                    case 33: /* 'LD:SGL' = 33 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "SIGNAL");
                        wArrayList.Insert(2, "LV");
                        break;
                    case 34: /* 'LD:SGS' = 34 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "SIGNAL");
                        wArrayList.Insert(2, "SL");
                        break;
                    case 35: /* 'LD:SGW' = 35 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "SIGNAL");
                        wArrayList.Insert(2, "WL");
                        break;
                    case 36: /* 'LD:SMSR' = 36 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "SMSR");
                        break;
                    case 37: /* 'LD:SRES' = 37 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "SRES");
                        break;
                   // LD:THR carries one colon and is therefore matched before the bare THR
                   // keyword. It lands here rather than in the AMP2 threshold case.
                   case 1: /* 'LD:THR' = 1 */
                        wArrayList.Insert(0, 7L);
                        wArrayList.Insert(1, "THR");
                        break;
                    // WDM keywords go to the WDM parser, mode 6, using the same NOISE and SIGNAL
                    // keyword paths as the LD cases.
                    case 39: /* 'WDM:NNOR' = 39 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NNRMZ");
                        break;
                    case 40: /* 'WDM:NAF' = 40 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "FUNC");
                        break;
                    case 41: /* 'WDM:ARE' = 41 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        break;
                    case 42: /* 'WDM:NACH' = 42 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "CH");
                        break;
                    case 43: /* 'WDM:NAUS' = 43 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "USER");
                        break;
                    case 44: /* 'WDM:POIN' = 44 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "POINT");
                        break;
                    case 45: /* 'WDM:SGL' = 45 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "SIGNAL");
                        wArrayList.Insert(2, "LV");
                        break;
                    case 46: /* 'WDM:SGW' = 46 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "SIGNAL");
                        wArrayList.Insert(2, "WL");
                        break;
                    case 47: /* 'WDM:SLIC' = 47 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "SLV");
                        break;
                    case 48: /* 'WFIL:SLIC' = 48 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "SLV");
                        break;
                    // :WDM:PEXC has two colons and is tested before WFIL:PEXC, which in turn
                    // precedes the bare PEXC. Each therefore reaches its own parser, WDM, WFIL or
                    // AMP2, with the STHR keyword.
                    case 81: /* ':WDM:PEXC' = 81 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "STHR");
                        break;
                    case 0: /* 'WFIL:PEXC' = 0 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "STHR");
                        break;
                    // WFIL keywords go to the WFIL parser, mode 9, renamed to that parser's
                    // keywords. GetQueryString keeps the same name pairs in its RuntimeList and
                    // QueryList.
                    case 50: /* 'WFIL:SGW' = 50 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "CHDT");
                        break;
                    case 51: /* 'WFIL:TCL' = 51 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "TCL");
                        break;
                    case 52: /* 'WFIL:BAND' = 52 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "BWCL");
                        break;
                    case 53: /* 'WFIL:SGL' = 53 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "LVL");
                        break;
                    case 54: /* 'WFIL:RIPP' = 54 */
                        wArrayList.Insert(0, 9L);
                        wArrayList.Insert(1, "RPS");
                        break;
                    case 55: /* 'NF:AALG' = 55 */
                        // The long selector chooses the ASE analysis form. 0 gives point RES; 1
                        // gives point CENTER; 2 gives area with the fixed text 0.80 followed by
                        // the current value of parameter 561; 3 gives area CENTER with parameter
                        // 561; and 4 gives point with the arguments after the selector. For
                        // example, [4, v] becomes [8, ASE, POINT, v].
                        wSelect = (long) wArrayList[0];

                        switch (wSelect)
                        {
                            case 0:
                                wArrayList.Clear();
                                wArrayList.Add(8L);
                                wArrayList.Add("ASE");
                                wArrayList.Add("POINT");
                                wArrayList.Add("RES");
                                break;
                            case 1:
                                wArrayList.Clear();
                                wArrayList.Add(8L);
                                wArrayList.Add("ASE");
                                wArrayList.Add("POINT");
                                wArrayList.Add("CENTER");
                                break;
                            case 2:
                                wArrayList.Clear();
                                wArrayList.Add(8L);
                                wArrayList.Add("ASE");
                                wArrayList.Add("AREA");
                                wParam = new long[1];
                                wArrayList.Add("0.80");
                                wParam[0] = 561;
                                wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                                wModeKey = wModeKey.Remove(0, 1);
                                wArrayList.Add(wModeKey);
                                break;

                            case 3:
                                wArrayList.Clear();
                                wArrayList.Add(8L);
                                wArrayList.Add("ASE");
                                wArrayList.Add("AREA");
                                wArrayList.Add("CENTER");
                                wParam = new long[1];
                                wParam[0] = 561;
                                wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                                wModeKey = wModeKey.Remove(0, 1);
                                wArrayList.Add(wModeKey);
                                break;

                            case 4:
                                wArrayList.RemoveAt(0);
                                wArrayList.Insert(0, 8L);
                                wArrayList.Insert(1, "ASE");
                                wArrayList.Insert(2, "POINT");
                                break;
                        }
                        msg.Obj = wArrayList;
                        break;
                    case 56: /* 'NF:FALG' = 56 */

                        // The selector picks the fit function: 0 LINEAR, 1 GAUSS, 3 3RD, 4 4TH and
                        // 5 5TH, the same numbering the :NF:FALG query returns. Arguments after
                        // the selector are dropped by Clear.
                        wSelect = (long)wArrayList[0];

                        wArrayList.Clear();
                        wArrayList.Add(8L);
                        wArrayList.Add("ASE");
                        wArrayList.Add("AREA");

                        wArrayList.Add("FUNC");
                        switch (wSelect)
                        {
                            case 0:
                                wArrayList.Add("LINEAR");
                                break;
                            case 1:
                                wArrayList.Add("GAUSS");
                                break;
                            case 3:
                                wArrayList.Add("3RD");
                                break;
                            case 4:
                                wArrayList.Add("4TH");
                                break;
                            case 5:
                                wArrayList.Add("5TH");
                                break;
                        }
                        msg.Obj = wArrayList;
                        break;
                    // The three inserts push the incoming value to index 3, and the current value
                    // of parameter 561 is then inserted at index 4: [v] becomes [8, ASE, AREA, v,
                    // current 561]. Insert at index 4 needs at least one original argument, or it
                    // throws ArgumentOutOfRangeException.
                    case 57: /* 'NF:FAR' = 57 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "ASE");
                        wArrayList.Insert(2, "AREA");
                        wParam = new long[1];
                        wParam[0] = 561;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Insert(4, wModeKey);
                        msg.Obj = wArrayList;
                        break;
                    // Here the current text of parameter 559 is inserted at index 3, ahead of the
                    // incoming value, giving [8, ASE, AREA, current 559, value]. The :NF:MAR query
                    // reads index 4. Parameter 559 renders as CENTER, or, when its Value is 1, as
                    // the scaled number held in parameter 560.
                    case 59: /* 'NF:MAR' = 59 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "ASE");
                        wArrayList.Insert(2, "AREA");
                        wParam = new long[1];
                        wParam[0] = 559;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Insert(3, wModeKey);
                        msg.Obj = wArrayList;
                        break;
                    // :NF:MDIF reuses the AMP2 parser's STHR keyword, the same one the bare PEXC
                    // targets, and the :NF:MDIF query reads STHR back.
                    case 60: /* 'NF:MDIF' = 60 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "STHR");
                        msg.Obj = wArrayList;
                        break;
                    case 62: /* ':NF:PDIS' = 62 */

                        // :TEST forms pass through unchanged. Otherwise the selector fills slot 6,
                        // the position of parameter 563: selector 1 gives OFF, and any other value
                        // gives ON. The :NF:PDIS query reads slot 6 at list index 8 and returns 1
                        // for ON.
                        if (scpiStr.IndexOf(":TEST") != -1)
                            break;

                        wSelect = (long) wArrayList[0];

                        wArrayList.Clear();
                        wArrayList.Add(8L);
                        wArrayList.Add("PRM");
                        wParam = new long[1];
                        wParam[0] = 564;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 552;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 571;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 572;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 570;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 565;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        if (wSelect == 1) //もともとオリジナルだとOn・Offのリストを使用していたので→local、remoteのOnが1、Offが2なので合わせた。
                            wArrayList.Add("OFF");
                        else
                            wArrayList.Add("ON");

                        msg.Obj = wArrayList;
                        break;
                    case 63: /* ':NF:TH' = 63 */
                        wArrayList.Insert(0, 8L);
                        wArrayList.Insert(1, "SLV");
                        msg.Obj = wArrayList;
                        break;
                    case 64: /* ':NF:RBW' = 64 */
                        // The long selector is written as text into slot 5, the position of
                        // parameter 565; selector 2, for example, becomes the string 2. The
                        // :NF:RBW query returns the text at list index 7 as stored.
                        wSelect = (long) wArrayList[0];

                        wArrayList.Clear();
                        wArrayList.Add(8L);
                        wArrayList.Add("PRM");
                        wParam = new long[1];
                        wParam[0] = 564;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 552;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 571;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 572;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wParam[0] = 570;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        wArrayList.Add(wSelect.ToString());
                        wParam[0] = 563;
                        wModeKey = GetQueryStringFromParamIDListOptAmpMulti(wParam, 0);
                        wModeKey = wModeKey.Remove(0, 1);
                        wArrayList.Add(wModeKey);

                        msg.Obj = wArrayList;
                        break;

                    /* DoTS向け試験追加 2013/5/7 */
                    case 66: /* ':WDM:DTYP' = 66 */
                        wSelect = (long)wArrayList[0];
                        // iArrSize records the argument count before any insert, because the TBL
                        // and SNR forms accept only the selector itself.
                        int iArrSize = wArrayList.Count;
                        wArrayList.Insert(0, 6L);

                        // After 6 is inserted at the front, the selector sits at index 1.
                        // RemoveAt(1) drops it, and the keyword inserted next takes its place, so
                        // [s, a...] becomes [6, keyword, a...].
                        wArrayList.RemoveAt(1);

                        // Selectors 0 and 2 both give TBL, 1 gives REL, 3 gives MPK and 4 gives
                        // SNR. REL and MPK keep any extra arguments, while TBL and SNR reject them
                        // with REMOTE_CHECK_PARAM_ERROR. The :WDM:DTYP query reports TBL, REL, MPK
                        // and SNR as 0, 1, 2 and 3.
                        switch (wSelect)
                        {
                            case 0:
                            case 2:
                                if (iArrSize == 1)
                                {
                                    wArrayList.Insert(1, "TBL");
                                }
                                else
                                {
                                    OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                                    return ReturnStatus.FAILED;
                                }
                                break;
                            case 1:
                                // 相対レベルスキャン
                                wArrayList.Insert(1, "REL");
                                break;
                            case 3:
                                // 最大ピークスキャン
                                wArrayList.Insert(1, "MPK");
                                break;
                            case 4:
                                if (iArrSize == 1)
                                {
                                    wArrayList.Insert(1, "SNR");
                                }
                                else
                                {
                                    OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                                    return ReturnStatus.FAILED;
                                }
                                break;
                        }
                        msg.Obj = wArrayList;
                        break;
                    case 67: /* ':WDM:FALG' = 67 */
                        wSelect = (long)wArrayList[0];
                        wParam = new long[1];
                        // The current value of parameter 527 is read with iScpi 0, so it renders
                        // as the local text ON or OFF rather than 1 or 0. It is appended after the
                        // chosen function, which keeps the switch that :WDM:PDIS sets while only
                        // the function changes.
                        wParam[0] = 527;
                        wModeKey = GetQueryStringFromParamIDList(wParam, 0);
                        wArrayList.Clear();

                        wArrayList.Add(6L);
                        wArrayList.Add("NOISE");
                        wArrayList.Add("AREA");
                        wArrayList.Add("FUNC");
                        switch (wSelect)
                        {
                            case 0:
                                wArrayList.Add("LINEAR");
                                break;
                            case 1:
                                wArrayList.Add("GAUSS");
                                break;
                            case 3:
                                wArrayList.Add("3RD");
                                break;
                            case 4:
                                wArrayList.Add("4TH");
                                break;
                            case 5:
                                wArrayList.Add("5TH");
                                break;
                        }
                        // Remove(0, 1) drops the helper's leading comma. The result is [6, NOISE,
                        // AREA, FUNC, function, ON or OFF], with functions numbered as in
                        // :NF:FALG.
                        wArrayList.Add(wModeKey.Remove(0, 1));
                        msg.Obj = wArrayList;
                        break;
                    // The current text of parameter 529, in local format, is inserted at index 4
                    // ahead of the incoming value, giving [6, NOISE, AREA, CH, current 529,
                    // value]. The :WDM:MAR query reads index 5.
                    case 68: /* ':WDM:MAR' = 68 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "CH");
                        wParam = new long[1];
                        wParam[0] = 529;
                        wModeKey = GetQueryStringFromParamIDList(wParam, 0);
                        wArrayList.Insert(4, wModeKey.Remove(0, 1));
                        msg.Obj = wArrayList;
                        break;
                    // Parameter 530 goes after the incoming value at index 5, giving [6, NOISE,
                    // AREA, CH, value, current 530]. Insert at 5 needs at least one original
                    // argument, and the :WDM:NAR query reads index 4.
                    case 69: /* ':WDM:NAR' = 69 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NOISE");
                        wArrayList.Insert(2, "AREA");
                        wArrayList.Insert(3, "CH");
                        wParam = new long[1];
                        wParam[0] = 530;
                        wModeKey = GetQueryStringFromParamIDList(wParam, 0);
                        wArrayList.Insert(5, wModeKey.Remove(0, 1));
                        msg.Obj = wArrayList;
                        break;
                    // The incoming value follows a fixed NNRMZ and ON pair, and the :WDM:NBW query
                    // reads it back at index 3.
                    case 70: /* ':WDM:NBW' = 70 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "NNRMZ");
                        wArrayList.Insert(2, "ON");
                        msg.Obj = wArrayList;
                        break;
                    case 71: /* ':WDM:PDIS' = 71 */
                        // Selector 0 means ON, and any other value means OFF. The current function
                        // from parameter 526 is kept in front of it, giving the same [6, NOISE,
                        // AREA, FUNC, function, switch] layout that :WDM:FALG produces. The
                        // :WDM:PDIS query returns 1 when index 5 is ON.
                        wSelect = (long)wArrayList[0];
                        if (wSelect == 0)
                            wUpdateKey = "ON";
                        else
                            wUpdateKey = "OFF";

                        wParam = new long[1];
                        wParam[0] = 526;
                        wModeKey = GetQueryStringFromParamIDList(wParam, 0);
                        wArrayList.Clear();
                        wArrayList.Add(6L);
                        wArrayList.Add("NOISE");
                        wArrayList.Add("AREA");
                        wArrayList.Add("FUNC");
                        wArrayList.Add(wModeKey.Remove(0, 1));
                        wArrayList.Add(wUpdateKey);
                        msg.Obj = wArrayList;
                        break;
                    case 72: /* ':WDM:SPOW' = 72 */
                        // Selector 0 means POINT, and any other value means INTG. The :WDM:SPOW
                        // query returns 1 for INTG and 0 otherwise, so a set followed by a query
                        // returns 0 or 1 as sent.
                        wSelect = (long)wArrayList[0];
                        if (wSelect == 0)
                            wUpdateKey = "POINT";
                        else
                            wUpdateKey = "INTG";
                        wArrayList.Clear();
                        wArrayList.Add(6L);
                        wArrayList.Add("SIGNAL");
                        wArrayList.Add("LV");
                        wArrayList.Add(wUpdateKey);
                        msg.Obj = wArrayList;
                        break;
                    // :WDM:TH reaches the WDM parser as TCL, and its query reads the value back at
                    // index 2.
                    case 73: /* ':WDM:TH' = 73 */
                        wArrayList.Insert(0, 6L);
                        wArrayList.Insert(1, "TCL");
                        msg.Obj = wArrayList;
                        break;
                    case 75: /* ':CENTERMASS:STAT' = 75 */
                    case 76: /* ':CENT:STAT' = 76 */
                        // These commands target no sub parser. Selector 0 switches the mode to 3
                        // (LED), and any other value to 0, which the dispatch below turns into a
                        // stop message. The :CENT:STAT query reports 1 only while APP_MOD is 3.
                        wSelect = (long)wArrayList[0];
                        wArrayList.Clear();
                        if (wSelect == 0)
                        {
                            wArrayList.Add(3L);
                        }
                        else
                        {
                            wArrayList.Add(0L);
                        }
                        break;
                    case 77: /* ':DFBL' = 77 */
                        // Only the mode number is prefixed, so the command's own arguments are
                        // left for that parser to interpret; for :DFBL, [a, b] becomes [1, a, b].
                        wArrayList.Insert(0, 1L);
                        msg.Obj = wArrayList;
                        break;
                    case 78: /* ':FP' = 78 */
                        wArrayList.Insert(0, 2L);
                        msg.Obj = wArrayList;
                        break;
                    case 79: /* ':LED' = 79 */
                        wArrayList.Insert(0, 3L);
                        msg.Obj = wArrayList;
                        break;
                    case 80: /* ':PMD' = 80 */
                        wArrayList.Insert(0, 4L);
                        msg.Obj = wArrayList;
                        break;
                    // Unhandled indices, including -1 from the catalogue case and the no-match
                    // value, leave the list exactly as it was.
                    default:
                        break;
                }

            }
            long wParam0;
            // Dispatch reads the first element, which by now must be a long mode number. An empty
            // list fails with REMOTE_CHECK_PARAM_ERROR, and a non-long first element throws
            // InvalidCastException.
            if (wArrayList.Count >= 1)
            {
                wParam0 = (long)wArrayList[0];
            }
            else
            {
                OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                return ReturnStatus.FAILED;
            }

            /*
             * ALL Stopメッセージ作成
             */
            if (wParam0 == 0)
            {
                // Mode 0 accepts no extra arguments. The message is retargeted to the APP_MOD
                // parameter with a new list holding only 0, replacing msg.ID and msg.Obj, and no
                // sub parser is called.
                if (wArrayList.Count != 1)
                {
                    OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                    return ReturnStatus.FAILED;
                }
                msg.ID = (long)ParamID.APP_MOD;
                ArrayList stopMsg = new ArrayList();
                stopMsg.Add((long)0);
                msg.Obj = stopMsg;
                nRet = ReturnStatus.SUCCESS;

            }
                /*
                 * DFBスキャン測定のメッセージ作成
                 */
            else if (wParam0 == 1)
            {
                // Each sub parser receives the same msg by reference, with the mode number still
                // at index 0, and may rewrite it further. Its status is returned unchanged.
                nRet = m_ParamAppDFB.PreProcess(ref msg);
            }
                /*
                 * FPスキャン測定のメッセージ作成
                 */
            else if (wParam0 == 2)
            {
                nRet = m_ParamAppFP.PreProcess(ref msg);
            }
                /*
                 * LED測定のメッセージ作成
                 */
            else if (wParam0 == 3)
            {
                nRet = m_ParamAppLED.PreProcess(ref msg);
            }
                /*
                 * PMDスキャン測定のメッセージ作成
                 */
            else if (wParam0 == 4)
            {
                nRet = m_ParamAppPMD.PreProcess(ref msg);
            }
                /*
                 * AMP測定のメッセージ作成
                 */
            else if (wParam0 == 5)
            {
                nRet = m_ParamAppAMP.PreProcess(ref msg);
            }
                /*
                 * WDM測定のメッセージ作成
                 */
            else if (wParam0 == 6)
            {
                nRet = m_ParamAppWDM.PreProcess(ref msg);
            }
                /*
                 * LD測定のメッセージ作成
                 */
            else if (wParam0 == 7)
            {
                nRet = m_ParamAppLD.PreProcess(ref msg);
            }
                /*
                 * AMP2測定のメッセージ作成
                 */
            else if (wParam0 == 8)
            {
                nRet = m_ParamAPPAMP2.PreProcess(ref msg);
            }

                /*
                 * WFIL測定のメッセージ作成
                 */
            else if (wParam0 == 9)
            {
                nRet = m_ParamAppWFIL.PreProcess(ref msg);
            }

                /* SystemApp通信エラー対応 */
            else
            {
                // Mode numbers outside 0 to 9 fail with REMOTE_CHECK_ENUM_ERROR.
                OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                nRet = ReturnStatus.FAILED;
            }

            return nRet;
        }


        /*
         * Class <<照会文字列生成 >>
         */
        public override String GetQueryString(ref DocMsg msg)
        {
            // iScpi records the request form: 0 for Local, 2 for a CALC command with :CAT and
            // without PAR, and 1 for any other remote command. Form 1 is answered from the command
            // text alone. Forms 0 and 2 use the mode at the front of msg.Obj or, for an empty
            // list, the current APP_MOD value.
            String sReturn;
            ArrayList wArrayList;
            Int64 wParam0;
            Int64 iScpi = 0;
            // The *** placeholder is returned as is when a form-1 group matches none of its inner
            // keywords, for example an :AMP command with no recognized sub keyword.
            sReturn = "***";
            RemoteLanguage.Mode nLanguageMode = getLanguageMode();
            string scpiStr = "";

            if (RemoteLanguage.Mode.Local != nLanguageMode)
            {
                scpiStr = ((OsaRemote) m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                if ((scpiStr.IndexOf("CALC") != -1) && (scpiStr.IndexOf(":CAT") != -1) &&
                    (scpiStr.IndexOf("PAR") == -1))
                {
                    iScpi = 2;
                }
                else
                {
                    iScpi = 1;
                }
            }
            /* Test or Direction */
            if (iScpi == 1)
            {
                // The branches test substrings in a fixed order, and the first match wins, so a
                // command containing several keywords is handled by the earliest branch. Moving a
                // branch can change which commands reach it.
                if (scpiStr.IndexOf(":SEL") != -1)
                {
                    // The :SEL query reports the current APP_MOD value by name. Modes 6 and 8
                    // report WDM_AutoScan and Amp_ISS_Test, names the :SEL setter also accepts
                    // once upper-cased.
                    wParam0 = ((DocParamList)m_ParamArray[(int)ParamID.APP_MOD]).Value;
                    if (wParam0 == 0)
                    {
                        sReturn = "OSA";
                    }
                    else if (wParam0 == 1)
                    {
                        sReturn = "DFB";
                    }
                    else if (wParam0 == 2)
                    {
                        sReturn = "FP";
                    }
                    else if (wParam0 == 3)
                    {
                        sReturn = "LED";
                    }
                    else if (wParam0 == 4)
                    {
                        sReturn = "PMD";
                    }
                    else if (wParam0 == 5)
                    {
                        sReturn = "AMP";
                    }
                    else if (wParam0 == 6)
                    {
                        sReturn = "WDM_AutoScan";
                    }
                    else if (wParam0 == 7)
                    {
                        sReturn = "LD";
                    }
                    else if (wParam0 == 8)
                    {
                        sReturn = "Amp_ISS_Test";
                    }
                    else if (wParam0 == 9)
                    {
                        sReturn = "WFIL";
                    }
                    else
                    {
                        // An out-of-range mode is logged and then raised as a plain Exception, so
                        // callers must expect a throw rather than a status.
                        OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                        throw new Exception();
                    }
                }
                else if (scpiStr.IndexOf(":FUNC") != -1)
                {
                    // This query list uses the mode name DFB rather than a number, and the text
                    // DFB,NDW, is removed from the reply so only the values remain.
                    wArrayList = new ArrayList();
                    wArrayList.Add("DFB");
                    wArrayList.Add("NDW");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppDFB.GetQueryString(ref msg);
                    sReturn = sReturn.Replace("DFB,NDW,", "");
                }
                else if (((scpiStr.IndexOf(":AMPL") != -1) ||
                            (scpiStr.IndexOf(":OFFS") != -1) ||
                            (scpiStr.IndexOf(":SNO") != -1)) &&
                            (scpiStr.IndexOf(":NF:SNO") == -1))
                {
                    // AMPL, OFFS and SNO queries read the AMP2 PRM record with the AMP2,PRM, text
                    // removed. :NF:SNO is excluded because it has its own branch that reads slot
                    // 0.
                    wArrayList = new ArrayList();
                    wArrayList.Add("AMP2");
                    wArrayList.Add("PRM");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                    sReturn = sReturn.Replace("AMP2,PRM,", "");
                    // For a command that also contains :NF:IOFF, the value is divided by 1e9 and
                    // printed in scientific form; 1550.5 becomes +1.55050000E-006.
                    if (scpiStr.IndexOf(":NF:IOFF") != -1)
                    {
                        double wTemp = Double.Parse(sReturn);
                        wTemp = wTemp / 1000000000;
                        sReturn = wTemp.ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                }

                else if ((scpiStr.IndexOf(":SOURCE") != -1) && (scpiStr.IndexOf(":TEST") != -1) ||
                            (scpiStr.IndexOf(":SOUR") != -1) && (scpiStr.IndexOf(":TEST") != -1))
                {
                    // The :TEST source query passes msg to the AMP2 parser as it arrived and
                    // removes only the AMP2, text from the reply.
                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                    sReturn = sReturn.Replace("AMP2,", "");
                }
                else if ((scpiStr.IndexOf("CALC") != -1) && (scpiStr.IndexOf(":THR") != -1) &&
                            (scpiStr.IndexOf("PAR") == -1) && (scpiStr.IndexOf("LED") == -1))
                {
                    // Among CALC threshold queries without PAR or LED, WFIL ones return the fixed
                    // text -999.99 straight away, without consulting any parser. All others read
                    // the AMP2 SLV value.
                    if (scpiStr.IndexOf("WFIL") != -1)
                    {
                        sReturn = "-999.99";
                        return sReturn;
                    }
                    wArrayList = new ArrayList();
                    wArrayList.Add("AMP2");
                    wArrayList.Add("SLV");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                    sReturn = sReturn.Replace("AMP2,SLV,", "");
                }

                else if ((scpiStr.IndexOf("CALC") != -1) && (scpiStr.IndexOf(":PAR") != -1) &&
                            (scpiStr.IndexOf(":NF:AALG") != -1))
                {
                    // The :NF:AALG selector is rebuilt from two reads. The first read of the ASE
                    // record decides POINT or AREA, and the second read of that sub record decides
                    // the variant. POINT with CENTER gives 2, POINT with RES gives 0, and any
                    // other POINT value gives 4 followed by a comma and the value after
                    // ConvertNMtoM. AREA with CENTER gives 3, and any other AREA value gives 1.
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("ASE");
                    msg.Obj = wArrayList;

                    // wArrayList is extended and reassigned to msg.Obj, so the second read asks
                    // for [8, ASE, POINT] or [8, ASE, AREA].
                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);

                    if (sReturn.IndexOf("POINT") != -1)
                    {
                        wArrayList.Add("POINT");
                        msg.Obj = wArrayList;

                        sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);

                        if (sReturn.IndexOf("CENTER") != -1)
                        {
                            sReturn = "2";
                        }

                        else if (sReturn.IndexOf("RES") != -1)
                        {
                            sReturn = "0";
                        }

                        else
                        {
                            sReturn = sReturn.Replace("AMP2,ASE,POINT,", "");
                            sReturn = ConvertNMtoM(sReturn);
                            sReturn = "4" + "," + sReturn;
                        }
                    }

                    else if (sReturn.IndexOf("AREA") != -1)
                    {
                        wArrayList.Add("AREA");
                        msg.Obj = wArrayList;

                        sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);

                        if (sReturn.IndexOf("CENTER") != -1)
                        {
                            sReturn = "3";
                        }
                        else
                        {
                            sReturn = "1";
                        }
                    }
                }
                else if (scpiStr.IndexOf(":NF:FALG") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("ASE");
                    wArrayList.Add("AREA");
                    wArrayList.Add("FUNC");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');

                    // The function name is read from index 4, the position PreProcess fills for
                    // :NF:FALG, and mapped back to 0, 1, 3, 4 or 5. An unmatched name leaves the
                    // whole raw reply in sReturn.
                    switch (RetValueArray[4])
                    {
                        case "LINEAR":
                            sReturn = "0";
                            break;
                        case "GAUSS":
                            sReturn = "1";
                            break;
                        case "3RD":
                            sReturn = "3";
                            break;
                        case "4TH":
                            sReturn = "4";
                            break;
                        case "5TH":
                            sReturn = "5";
                            break;
                    }
                }
                else if (scpiStr.IndexOf(":NF:FAR") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("ASE");
                    wArrayList.Add("AREA");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    double ret = 0;
                    // A CENTER value at index 3 is reported as 0. Any number there is divided by
                    // 1e9 and printed in scientific form, so 1550 becomes +1.55000000E-006.
                    if (RetValueArray[3] != "CENTER")
                    {
                        ret = Double.Parse(RetValueArray[3]);
                    }


                    ret = ret / 1000000000;
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":NF:IOFF") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("PRM");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 4 is slot 2 of the PRM record, where :NF:IOFF writes. It is reprinted
                    // in scientific form without scaling.
                    double ret = Double.Parse(RetValueArray[4]);
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":NF:MAR") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("ASE");
                    wArrayList.Add("AREA");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 4 holds the value :NF:MAR wrote after parameter 559's current text. It
                    // is divided by 1e9 before printing.
                    double ret = Double.Parse(RetValueArray[4]);
                    ret = ret / 1000000000;
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":NF:MDIF") != -1)
                {
                    // :NF:MDIF reads the AMP2 STHR value and reprints it in scientific form, so
                    // 3.5 becomes +3.50000000E+000.
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("STHR");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    sReturn = sReturn.Replace("AMP2,STHR,", "");
                    double ret = Double.Parse(sReturn);
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":NF:OOFF") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("PRM");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 5 is slot 3 of the PRM record, the slot that AMPL and :NF:OOFF write.
                    double ret = Double.Parse(RetValueArray[5]);
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":NF:PDIS") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("PRM");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 8 is slot 6, where :NF:PDIS stores ON or OFF. ON reports 1, and
                    // anything else reports 0.
                    if (RetValueArray[8] == "ON")
                    {
                        sReturn = "1";
                    }
                    else
                    {
                        sReturn = "0";
                    }
                }
                else if (scpiStr.IndexOf(":NF:TH") != -1)
                {
                    // :NF:TH reads the same AMP2 SLV value as the CALC threshold branch above, but
                    // reformats it in scientific notation.
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("SLV");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    sReturn = sReturn.Replace("AMP2,SLV,", "");
                    double ret = Double.Parse(sReturn);
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":NF:RBW") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("PRM");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 7 is slot 5, where :NF:RBW writes its selector, and the text is
                    // returned as stored.
                    sReturn = RetValueArray[7];
                }
                else if (scpiStr.IndexOf(":NF:SNO") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(8L);
                    wArrayList.Add("PRM");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 2 is slot 0, where SNO and :NF:SNO write their inverted selector, so
                    // the reply is the stored 1 or 0.
                    sReturn = RetValueArray[2];
                }

                else if (scpiStr.IndexOf(":WDM:DTYP") != -1)
                {
                    // This is the only form-1 branch that inspects the incoming list. A single
                    // string argument must be REL, and it queries the REL sub record. Any other
                    // count asks for the scan type and maps TBL, REL, MPK and SNR to 0 to 3, while
                    // an unknown type leaves the raw reply.
                    if (msg == null)
                    {
                        OutputError(ErrorCode.MSG_OBJ_ERROR);
                        throw new Exception();
                    }
                    wArrayList = (ArrayList)msg.Obj;
                    if (wArrayList == null)
                    {
                        OutputError(ErrorCode.MSG_OBJ_ERROR);
                        throw new Exception();
                    }
                    if (wArrayList.Count == 1)
                    {
                        String wMode;

                        wMode = (string)wArrayList[0];

                        if (wMode != "REL")
                        {
                            OutputError(ErrorCode.MSG_OBJ_ERROR);
                            throw new Exception();
                        }
                        wArrayList = new ArrayList();
                        wArrayList.Add(6L);
                        wArrayList.Add("REL");
                        msg.Obj = wArrayList;

                        sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                        sReturn = sReturn.Replace("WDM,REL,", "");
                    }
                    else
                    {
                        wArrayList = new ArrayList();
                        wArrayList.Add(6L);
                        msg.Obj = wArrayList;

                        sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                        sReturn = sReturn.Replace("WDM,", "");
                        if (sReturn == "TBL")
                        {
                            sReturn = "0";
                        }

                        else if (sReturn == "REL")
                        {
                            sReturn = "1";
                        }

                        else if (sReturn == "MPK")
                        {
                            sReturn = "2";
                        }

                        else if (sReturn == "SNR")
                        {
                            sReturn = "3";
                        }
                    }
                }
                else if (scpiStr.IndexOf(":WDM:FALG") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("NOISE");
                    wArrayList.Add("AREA");
                    wArrayList.Add("FUNC");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Mirrors the :NF:FALG query for the WDM parser: index 4 holds the function
                    // name written by :WDM:FALG, mapped back to 0, 1, 3, 4 or 5.
                    switch (RetValueArray[4])
                    {
                        case "LINEAR":
                            sReturn = "0";
                            break;
                        case "GAUSS":
                            sReturn = "1";
                            break;
                        case "3RD":
                            sReturn = "3";
                            break;
                        case "4TH":
                            sReturn = "4";
                            break;
                        case "5TH":
                            sReturn = "5";
                            break;
                    }
                }
                else if (scpiStr.IndexOf(":WDM:MAR") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("NOISE");
                    wArrayList.Add("AREA");
                    wArrayList.Add("CH");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 5 is the slot :WDM:MAR fills with its value, after parameter 529's
                    // current text. It is divided by 1e9 before printing.
                    double ret = Double.Parse(RetValueArray[5]);
                    ret = ret / 1000000000;
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":WDM:NAR") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("NOISE");
                    wArrayList.Add("AREA");
                    wArrayList.Add("CH");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 4 is the slot :WDM:NAR fills, ahead of parameter 530's text. It is
                    // divided by 1e9 before printing.
                    double ret = Double.Parse(RetValueArray[4]);
                    ret = ret / 1000000000;
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":WDM:NBW") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("NNRMZ");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 3 follows the NNRMZ and ON pair that :WDM:NBW writes. It is divided by
                    // 1e9 before printing.
                    double ret = Double.Parse(RetValueArray[3]);
                    ret = ret / 1000000000;
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf(":WDM:PDIS") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("NOISE");
                    wArrayList.Add("AREA");
                    wArrayList.Add("FUNC");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 5 is the ON or OFF switch written by both :WDM:PDIS and :WDM:FALG. ON
                    // reports 1.
                    if (RetValueArray[5] == "ON")
                    {
                        sReturn = "1";
                    }
                    else
                    {
                        sReturn = "0";
                    }
                }
                else if (scpiStr.IndexOf(":WDM:SPOW") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("SIGNAL");
                    wArrayList.Add("LV");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // INTG at index 3 reports 1, and any other level mode reports 0, matching the
                    // :WDM:SPOW setter's numbering.
                    if (RetValueArray[3] == "INTG")
                    {
                        sReturn = "1";
                    }
                    else
                    {
                        sReturn = "0";
                    }
                }
                else if (scpiStr.IndexOf(":WDM:TH") != -1)
                {
                    wArrayList = new ArrayList();
                    wArrayList.Add(6L);
                    wArrayList.Add("TCL");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAppWDM.GetQueryString(ref msg, 0);
                    String[] RetValueArray = sReturn.Split(',');
                    // Index 2 holds the TCL value the :WDM:TH setter writes, printed in scientific
                    // form.
                    double ret = Double.Parse(RetValueArray[2]);
                    sReturn = ret.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (scpiStr.IndexOf("CALC") != -1 && scpiStr.IndexOf(":PEXC") != -1 && scpiStr.IndexOf("PAR") == -1)
                {
                    // The CALC :PEXC query without PAR reads the AMP2 STHR value, the same setting
                    // the bare PEXC setter writes.
                    wArrayList = new ArrayList();
                    wArrayList.Add("AMP2");
                    wArrayList.Add("STHR");
                    msg.Obj = wArrayList;

                    sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                    sReturn = sReturn.Replace("AMP2,STHR,", "");
                }
                else if ((scpiStr.IndexOf("CALC") != -1) && (scpiStr.IndexOf(":CENT") != -1)
                    && (scpiStr.IndexOf(":STAT") != -1))
                {
                    // The :CENT:STAT state comes from the mode alone: 1 while APP_MOD is 3, the
                    // mode the setter selects for 0, and 0 for any other mode.
                    wParam0 = ((DocParamList)m_ParamArray[(int)ParamID.APP_MOD]).Value;

                    if (wParam0 == 3)
                    {
                        sReturn = "1";
                    }
                    else
                    {
                        sReturn = "0";
                    }
                }
                else
                {
                    // The remaining remote queries are grouped by the parser named in the command.
                    // Each group builds a list of mode and keyword path, stores it in msg.Obj and
                    // removes the parser name and keywords from the reply. The keyword paths
                    // mirror those PreProcess produces for the matching setters.
                    wArrayList = new ArrayList();
                    if (scpiStr.IndexOf(":AMP") != -1)
                    {
                        wArrayList.Clear();
                        wArrayList.Add(5L);

                        // The tests are substring checks, so :AMP:RES also matches :AMP:RESC, and
                        // :AMP:MSE matches :AMP:MSEL.
                        if (scpiStr.IndexOf(":AMP:RES") != -1)
                        {
                            wArrayList.Add("CAL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP,CAL,", "");
                        }
                            
                        else if (scpiStr.IndexOf(":AMP:MSE") != -1)
                        {
                            wArrayList.Add("MSL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP,MSL,", "");
                        }
                        else if (scpiStr.IndexOf(":AMP:PASE") != -1)
                        {
                            wArrayList.Add("PASE");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP,PASE,", "");
                        }
                        else if (scpiStr.IndexOf(":AMP:PIN") != -1)
                        {
                            wArrayList.Add("PIN");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP,PIN,", "");
                        }
                        else if (scpiStr.IndexOf(":AMP:POUT") != -1)
                        {
                            wArrayList.Add("POUT");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP,POUT,", "");
                        }
                        else if (scpiStr.IndexOf(":AMP:PAR") != -1)
                        {
                            wArrayList.Add("PRM");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP,PRM,", "");
                        }
                    }
                    else if (scpiStr.IndexOf(":WDM") != -1)
                    {
                        // WDM sub keywords map as in the WDM setter cases. For example, :WDM:SGW
                        // reads SIGNAL and WL, and WDM,SIGNAL,WL, is removed from the reply.
                        wArrayList.Clear();
                        wArrayList.Add(6L);

                        if (scpiStr.IndexOf(":WDM:NNOR") != -1)
                        {
                            wArrayList.Add("NNRMZ");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,NNRMZ,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:NAF") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            wArrayList.Add("FUNC");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,NOISE,AREA,FUNC,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:ARE") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,NOISE,AREA,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:NACH") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            wArrayList.Add("CH");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,NOISE,AREA,CH,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:NAUS") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            wArrayList.Add("USER");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,NOISE,AREA,USER,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:POIN") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("POINT");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,NOISE,POINT,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:SGL") != -1)
                        {
                            wArrayList.Add("SIGNAL");
                            wArrayList.Add("LV");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,SIGNAL,LV,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:SGW") != -1)
                        {
                            wArrayList.Add("SIGNAL");
                            wArrayList.Add("WL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,SIGNAL,WL,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:SLIC") != -1)
                        {
                            wArrayList.Add("SLV");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,SLV,", "");
                        }
                        else if (scpiStr.IndexOf(":WDM:PEXC") != -1)
                        {
                            wArrayList.Add("STHR");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WDM,STHR,", "");
                        }
                    }
                    else if (scpiStr.IndexOf(":LD") != -1)
                    {
                        // LD queries address the LD parser with the same keyword paths as the LD
                        // setters, and the LD name and keywords are removed from its reply.
                        wArrayList.Clear();
                        wArrayList.Add(1L);

                        if (scpiStr.IndexOf(":LD:K") != -1)
                        {
                            wArrayList.Add("K");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,K,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NDBW") != -1)
                        {
                            wArrayList.Add("NDW");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NDW,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NNOR") != -1)
                        {
                            wArrayList.Add("NNRMZ");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NNRMZ,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NOIS") != -1)
                        {
                            wArrayList.Add("NOISE");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NOISE,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:ARE") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NOISE,AREA,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NACH") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            wArrayList.Add("CH");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NOISE,AREA,CH,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NAF") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            wArrayList.Add("FUNC");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NOISE,AREA,FUNC,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NAUS") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("AREA");
                            wArrayList.Add("USER");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NOISE,AREA,USER,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:POIN") != -1)
                        {
                            wArrayList.Add("NOISE");
                            wArrayList.Add("POINT");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NOISE,POINT,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:NPOS") != -1)
                        {
                            wArrayList.Add("NP");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,NP,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:SGL") != -1)
                        {
                            wArrayList.Add("SIGNAL");
                            wArrayList.Add("LV");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,SIGNAL,LV,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:SGS") != -1)
                        {
                            wArrayList.Add("SIGNAL");
                            wArrayList.Add("SL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,SIGNAL,SL,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:SGW") != -1)
                        {
                            wArrayList.Add("SIGNAL");
                            wArrayList.Add("WL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,SIGNAL,WL,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:SMSR") != -1)
                        {
                            wArrayList.Add("SMSR");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,SMSR,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:SRES") != -1)
                        {
                            wArrayList.Add("SRES");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,SRES,", "");
                        }
                        else if (scpiStr.IndexOf(":LD:THR") != -1)
                        {
                            wArrayList.Add("THR");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("LD,THR,", "");
                        }
                    }
                    else if (scpiStr.IndexOf(":DFBL") != -1)
                    {
                        wArrayList.Clear();
                        wArrayList.Add(1L);

                        // Both :DFBL:SRES and :DFBLD:SRES read the SRES value. Any other :DFBL
                        // query sends only the mode element and removes DFB, from the whole
                        // record.
                        if ((scpiStr.IndexOf(":DFBL:SRES") != -1) ||	// 2011/06/26 MakeUnique
                            (scpiStr.IndexOf(":DFBLD:SRES") != -1))// 2011/10/11 DFBL:DIR ON DIR対応
                        {
                            wArrayList.Add("SRES");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppDFB.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("DFB,SRES,", "");

                        }
                        else
                        {
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppDFB.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("DFB,", "");

                        }
                    }
                    else if (scpiStr.IndexOf(":NF") != -1)
                    {
                        // NF queries read the AMP2 parser. Here :NF:POUT is matched in full, while
                        // the setter table matches the shorter NF:POU.
                        wArrayList.Clear();
                        wArrayList.Add(8L);

                        if (scpiStr.IndexOf(":NF:ASE") != -1)
                        {
                            wArrayList.Add("ASE");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,ASE,", "");
                        }
                            
                        else if (scpiStr.IndexOf(":NF:ARE") != -1)
                        {
                            wArrayList.Add("ASE");
                            wArrayList.Add("AREA");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,ASE,AREA,", "");
                        }
                        else if (scpiStr.IndexOf(":NF:MSEL") != -1)
                        {
                            wArrayList.Add("MSL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,MSL,", "");
                        }
                        else if (scpiStr.IndexOf(":NF:OBPF") != -1)
                        {
                            wArrayList.Add("OBPF");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,OBPF,", "");
                        }
                        else if (scpiStr.IndexOf(":NF:POUT") != -1)
                        {
                            wArrayList.Add("POUT");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,POUT,", "");
                        }
                        else if (scpiStr.IndexOf(":NF:PIN") != -1)
                        {
                            wArrayList.Add("PIN");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,PIN,", "");
                        }
                        else if (scpiStr.IndexOf(":NF:PAR") != -1)
                        {
                            wArrayList.Add("PRM");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,PRM,", "");
                        }
                        else if (scpiStr.IndexOf(":NF:WDET") != -1)
                        {
                            wArrayList.Add("WL");
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("AMP2,WL,", "");
                        }
                    }
                    else if (scpiStr.IndexOf(":WFIL") != -1)
                    {
                        // RuntimeList and QueryList are parallel lists: the position of the first
                        // command keyword found selects the parser keyword at the same position.
                        // For example, :WFIL:SGW matches position 2, queries CHDT and removes
                        // WFIL,CHDT, from the reply.
                        ArrayList RuntimeList = new ArrayList(new string[] { "SLIC", "PEXC", "SGW", "TCL", "BAND", "SGL", "RIPP" });
                        ArrayList QueryList = new ArrayList(new string[] { "SLV", "STHR", "CHDT", "TCL", "BWCL", "LVL", "RPS" });
                        bool backCommandFlag = false; //falseの間はforeach文回り込み。trueの場合、ループを抜けて次の処理へ。
                        int arrayCount = 0;
                        wArrayList.Clear();
                        wArrayList.Add(9L);

                        // arrayCount stops at the matching position because the loop breaks before
                        // incrementing. Without a match it ends at 7 and backCommandFlag stays
                        // false.
                        foreach (string Array in RuntimeList)
                        {
                            if (scpiStr.IndexOf(":WFIL:" + Array) != -1)
                            {
                                backCommandFlag = true;
                                break;
                            }
                            arrayCount++;
                        }
                        if (backCommandFlag)
                        {
                            wArrayList.Add(QueryList[arrayCount]);
                            msg.Obj = wArrayList;

                            sReturn = m_ParamAppWFIL.GetQueryString(ref msg);
                            sReturn = sReturn.Replace("WFIL" + "," + QueryList[arrayCount] + ",", "");
                        }
                        else
                        {
                            // An unknown WFIL sub keyword is logged and thrown rather than
                            // returning ***.
                            OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                            throw new Exception();
                        }
                    }
                    else if (scpiStr.IndexOf(":FP") != -1)
                    {
                        // FP, LED and PMD queries hand msg to their parser as it arrived and
                        // remove only the parser name from the reply.
                        wArrayList.Clear();
                        wArrayList.Add(2L);

                        sReturn = m_ParamAppFP.GetQueryString(ref msg);
                        sReturn = sReturn.Replace("FP,", "");
                    }
                    else if (scpiStr.IndexOf(":LED") != -1)
                    {
                        wArrayList.Clear();
                        wArrayList.Add(3L);

                        sReturn = m_ParamAppLED.GetQueryString(ref msg);
                        sReturn = sReturn.Replace("LED,", "");
                    }
                    else if (scpiStr.IndexOf(":PMD") != -1)
                    {
                        wArrayList.Clear();
                        wArrayList.Add(4L);

                        sReturn = m_ParamAppPMD.GetQueryString(ref msg);
                        sReturn = sReturn.Replace("PMD,", "");
                    }
                    else
                    {
                        // A remote query naming no known parser is logged and thrown.
                        OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                        throw new Exception();
                    }
                }
            }
                /* ALL stop or Normal */
            else
            {
                // Local and catalogue queries need a message carrying an ArrayList. A null message
                // or a null list is logged and thrown as Exception.
                if (msg == null)
                {
                    OutputError(ErrorCode.MSG_OBJ_ERROR);
                    throw new Exception();
                }
                wArrayList = (ArrayList)msg.Obj;
                if (wArrayList == null)
                {
                    OutputError(ErrorCode.MSG_OBJ_ERROR);
                    throw new Exception();
                }
                // An empty list queries the current mode from APP_MOD. Otherwise the first element
                // must be a long mode number, or the cast throws.
                if (wArrayList.Count == 0)
                {
                    wParam0 = ((DocParamList)m_ParamArray[(int)ParamID.APP_MOD]).Value;
                }

                else if (wArrayList.Count >= 1)
                {
                    wParam0 = (long)wArrayList[0];
                }
                else
                {
                    OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                    throw new Exception();
                }

                if (wParam0 == 0)
                {
                    // Mode 0 answers OFF and accepts no element beyond the mode number itself.
                    if ((wArrayList.Count != 0) && (wArrayList.Count != 1))
                    {
                        OutputError(ErrorCode.REMOTE_CHECK_PARAM_ERROR);
                        throw new Exception();
                    }
                    sReturn = "OFF";
                }
                else if (wParam0 == 1)
                {
                    // For modes 1 to 5 the sub parser is queried in every form, but in the
                    // catalogue form (iScpi 2) its reply is replaced by a fixed per-mode number,
                    // here 5.
                    sReturn = m_ParamAppDFB.GetQueryString(ref msg);
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "5";
                            break;
                    }
                }
                else if (wParam0 == 2)
                {
                    sReturn = m_ParamAppFP.GetQueryString(ref msg);
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "6";
                            break;
                    }
                }
                else if (wParam0 == 3)
                {
                    sReturn = m_ParamAppLED.GetQueryString(ref msg);
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "7";
                            break;
                    }
                }
                else if (wParam0 == 4)
                {
                    sReturn = m_ParamAppPMD.GetQueryString(ref msg);
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "24";
                            break;
                    }
                }
                else if (wParam0 == 5)
                {

                    sReturn = m_ParamAppAMP.GetQueryString(ref msg);
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "22";
                            break;
                    }
                }
                else if (wParam0 == 6)
                {
                    // From mode 6 on, the catalogue form returns its fixed number without querying
                    // the parser, and other forms return the parser's reply unchanged.
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "11"; 	// 2011/06/29 MakeUnique
                            break;
                        default:
                            sReturn = m_ParamAppWDM.GetQueryString(ref msg);
                            break;
                    }
                }
                else if (wParam0 == 7)
                {
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "23";
                            break;
                        default:
                            sReturn = m_ParamAppLD.GetQueryString(ref msg);
                            break;
                    }
                }
                else if (wParam0 == 8)
                {
                    switch (iScpi)
                    {
                        case 2:
                            /*@183	Duplication of Parts	SCPI引継仕様対応　電源ONでScpiがCatchできない */
                            sReturn = "12";
                            break;
                        default:
                            sReturn = m_ParamAPPAMP2.GetQueryString(ref msg);
                            break;
                    }
                }
                else if (wParam0 == 9)
                {
                    switch (iScpi)
                    {
                        case 2:
                            sReturn = "15";
                            break;
                        default:
                            sReturn = m_ParamAppWFIL.GetQueryString(ref msg);
                            break;
                    }
                }

                    /* SystemApp通信エラー対応 */
                else
                {
                    // Mode numbers outside 0 to 9 are logged and thrown.
                    OutputError(ErrorCode.REMOTE_CHECK_ENUM_ERROR);
                    throw new Exception();
                }

            }
            // Every form-1 branch also returns here, except the WFIL threshold query, which
            // returned early.
            return sReturn;
        }

        /*
         * +++++++++++queryMulti_sys()的な物 (s)++++++++++++++
         */
        public string GetQueryStringFromParamIDList(long[] paramIDList)
        {
            // Defaults to iScpi 1, which formats for the current language mode. Pass 0 to force
            // local formatting.
            return GetQueryStringFromParamIDList(paramIDList, 1);
        }

        /// <summary>
        /// Formats each parameter ID in order, putting a comma before every field, so callers strip
        /// the first character. Enumerated IDs map their Value to a label and append -1 when the
        /// Value is out of range. Numeric IDs divide Value by Resolution, printing remote values in
        /// scientific notation and local values with a fixed number of decimals. A null list
        /// returns null.
        /// </summary>
        public string GetQueryStringFromParamIDList(long[] paramIDList, int iScpi)
        {
            string WreturnString = null;
            string[] WreturnParamString =
                        {
                            "2NDPEAK", "LEFT", "RIGHT"
                        };
            /* 2NDPEAK,LEFT,RIGHT */
            string[] WmonPortStag =
                        {
                            "PIN", "POUT", "PASE"
                        };
            /* PIN, POUT, ASE */
            string[] WenableDisable =
                        {
                            "A", "B", "C", "D", "E", "F", "G", "H", "I", "J"
                        };
            string[] WLDAveSelect =
                        {
                            "HIGHER", "LEFT", "RIGHT", "AVERAGE"
                        };
            string[] WonOffSW =
                        {
                            "ON", "OFF"
                        };
            string[] WDFB_SModePeakLevelQuery =
                        {
                            "MPK", "SNR", "REL", "TBL"
                        };

            string[] WDFB_CModePeakLevelQuery =
                        {
                            "MAX", "THRESHOLD"
                        };
            string[] WDFB_PEAK_ANALYZE =
                        {
                            "PEAK", "THRESHOLD"
                        };
            string[] WLD_NoiseStartPoint = { "POINT", "INTG" };
            string[] WLD_NoiseAnalyMode = { "POINT", "AREA" };
            string[] WLD_SamplingTarget = { "CH", "USER" };
            string[] WDFB_a8AnalyzeFunc_param_get =
                        {
                            "LINEAR", "GAUSS", "3RD", "4TH", "5TH"
                        };
            string[] SignalSwitch = {"SIGNOI" , "SIG" };

            // Remote on/off text: Value 0 gives 1 and Value 1 gives 0, matching the positions of
            // ON and OFF in WonOffSW.
            string[] AmpMulipar_iss_pow = { "1", "0" };
            WreturnString = null;
            if (paramIDList != null)
            {
                for (int i = 0; i < paramIDList.Length; i++)
                {
                    WreturnString += ",";
                    long paramValue;
                    RemoteLanguage.Mode nLanguageMode = getLanguageMode();
                    // The language mode is read again for each ID. iScpi 0 overrides it to Local,
                    // which changes only the numeric and on/off formatting, never the labels.
                    if (iScpi == 0)
                    {
                        nLanguageMode = RemoteLanguage.Mode.Local;
                    }

                    /* 共通 */
                    if (paramIDList[i] == 325 ||
                        paramIDList[i] == 362)
                    {
                        // For this group, Value 1 appends ,LEFT, while Value 3 is past the three
                        // labels and appends ,-1.
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WreturnParamString.Length))
                        {
                            WreturnString += WreturnParamString[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if (paramIDList[i] == 335)
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WmonPortStag.Length))
                        {
                            WreturnString += WmonPortStag[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if (paramIDList[i] == 336 || paramIDList[i] == 337 || paramIDList[i] == 338)
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WenableDisable.Length))
                        {
                            WreturnString += WenableDisable[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 357) ||
                                (paramIDList[i] == 363))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WLDAveSelect.Length))
                        {
                            WreturnString += WLDAveSelect[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 589))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < SignalSwitch.Length))
                        {
                            WreturnString += SignalSwitch[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 358 || paramIDList[i] == 355) ||
                             (paramIDList[i] == 365) || (paramIDList[i] == 527) ||
                             (paramIDList[i] == 542))
                    {
                        // For this group, Value 0 appends ,1 in a remote mode and ,ON in Local.
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WonOffSW.Length))
                        {
                            if (nLanguageMode != RemoteLanguage.Mode.Local)
                            {
                                WreturnString += AmpMulipar_iss_pow[paramValue];
                            }
                            else
                            {
                                WreturnString += WonOffSW[paramValue];
                            }
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 350))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WDFB_SModePeakLevelQuery.Length))
                        {
                            WreturnString += WDFB_SModePeakLevelQuery[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 351))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WDFB_CModePeakLevelQuery.Length))
                        {
                            WreturnString += WDFB_CModePeakLevelQuery[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 535))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WDFB_PEAK_ANALYZE.Length))
                        {
                            WreturnString += WDFB_PEAK_ANALYZE[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if (paramIDList[i] == 522 ||
                             paramIDList[i] == 537)
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WLD_NoiseStartPoint.Length))
                        {
                            WreturnString += WLD_NoiseStartPoint[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 525) ||
                             (paramIDList[i] == 540))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WLD_NoiseAnalyMode.Length))
                        {
                            WreturnString += WLD_NoiseAnalyMode[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 528) ||
                             (paramIDList[i] == 543))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WLD_SamplingTarget.Length))
                        {
                            WreturnString += WLD_SamplingTarget[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 526) ||
                             (paramIDList[i] == 541))
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        if ((paramValue >= 0) && (paramValue < WDFB_a8AnalyzeFunc_param_get.Length))
                        {
                            WreturnString += WDFB_a8AnalyzeFunc_param_get[paramValue];
                        }
                        else
                        {
                            WreturnString += "-1";
                        }
                    }
                    else if ((paramIDList[i] == 331) ||
                             (paramIDList[i] == 510) ||
                             (paramIDList[i] == 339) ||
                             (paramIDList[i] == 334) ||
                             (paramIDList[i] == 340))
                    {
                        // These IDs are enumerated values written as their raw index, so Value 2
                        // appends ,2.
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        WreturnString += paramValue.ToString();
                    }
                    else if ((paramIDList[i] == 333) ||
                             (paramIDList[i] == 359))
                    {
                        paramValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
                        long cValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
                        // The scaled value is printed as a whole number: Value 1240 with
                        // Resolution 100 gives 12. Resolution must be non-zero, or the decimal
                        // division throws DivideByZeroException.
                        WreturnString += ((decimal)paramValue / cValue).ToString("0");
                    }
                    else if ((paramIDList[i] == 352) ||
                             (paramIDList[i] == 577) ||
                             (paramIDList[i] == 578) ||
                             (paramIDList[i] == 324) ||
                             (paramIDList[i] == 329) ||
                             (paramIDList[i] == 326) ||
                             (paramIDList[i] == 354) ||
                             (paramIDList[i] == 361) ||
                             (paramIDList[i] == 524) ||
                             (paramIDList[i] == 539))
                    {
                        paramValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
                        long cValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
                        // Remote output uses scientific notation with eight decimals: Value 1234
                        // with Resolution 100 gives +1.23400000E+001. IDs 524 and 539 pass through
                        // ChangeQryMeter first. Local output keeps one decimal, giving 12.3.
                        if (nLanguageMode != RemoteLanguage.Mode.Local)
                        {
                            if (paramIDList[i] == 524 || paramIDList[i] == 539)
                            {
                                WreturnString += ChangeQryMeter((decimal)paramValue / cValue).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                WreturnString += ((decimal)paramValue / cValue).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                        }
                        else
                        {
                            WreturnString += ((decimal)paramValue / cValue).ToString("0.0");
                        }
                    }
                    else if ((paramIDList[i] == 323) ||
                             (paramIDList[i] == 330) ||
                             (paramIDList[i] == 328) ||
                             (paramIDList[i] == 332) ||
                             (paramIDList[i] == 341) ||
                             (paramIDList[i] == 342) ||
                             (paramIDList[i] == 343) ||
                             (paramIDList[i] == 344) ||
                             (paramIDList[i] == 347) ||
                             (paramIDList[i] == 348) ||
                             (paramIDList[i] == 345) ||
                             (paramIDList[i] == 356) ||
                             (paramIDList[i] == 366) ||
                             (paramIDList[i] == 369) ||
                             (paramIDList[i] == 521) ||
                             (paramIDList[i] == 523) ||
                             (paramIDList[i] == 529) ||
                             (paramIDList[i] == 530) ||
                             (paramIDList[i] == 531) ||
                             (paramIDList[i] == 532) ||
                             (paramIDList[i] == 533) ||
                             (paramIDList[i] == 534) ||
                             (paramIDList[i] == 353) ||
                             (paramIDList[i] == 538) ||
                             (paramIDList[i] == 544) ||
                             (paramIDList[i] == 545) ||
                             (paramIDList[i] == 546) ||
                             (paramIDList[i] == 547) ||
                             (paramIDList[i] == 548) ||
                             (paramIDList[i] == 549) ||
                             (paramIDList[i] == 550))
                    {
                        paramValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
                        long cValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
                        if (nLanguageMode != RemoteLanguage.Mode.Local)
                        {
                            // Remote output here depends on the ID. 369, and IDs in neither list
                            // below, use scientific notation, while the listed IDs pass the plain
                            // decimal text of the scaled value to ConvertNMtoM. Local output keeps
                            // two decimals: Value 12341 with Resolution 1000 prints 12.34.
                            if (paramIDList[i] == 369)
                            {
                                WreturnString += ((decimal)paramValue / cValue).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else if (paramIDList[i] == 341 ||
                                        paramIDList[i] == 342 ||
                                        paramIDList[i] == 348 ||
                                        paramIDList[i] == 356 ||
                                        paramIDList[i] == 366 ||
                                        paramIDList[i] == 523 ||
                                        paramIDList[i] == 529 ||
                                        paramIDList[i] == 530 ||
                                        paramIDList[i] == 531 ||
                                        paramIDList[i] == 532 ||
                                        paramIDList[i] == 533 ||
                                        paramIDList[i] == 534 ||
                                        paramIDList[i] == 538 ||
                                        paramIDList[i] == 544 ||
                                        paramIDList[i] == 545 ||
                                        paramIDList[i] == 546 ||
                                        paramIDList[i] == 547 ||
                                        paramIDList[i] == 548 ||
                                        paramIDList[i] == 549)
                            {
                                WreturnString += ConvertNMtoM(((decimal)paramValue / cValue).ToString());
                            }
                            else
                            {
                                WreturnString += ((decimal)paramValue / cValue).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                        }
                        else
                        {
                            WreturnString += ((decimal)paramValue / cValue).ToString("0.00");
                            
                        }
                    }
                    else if (paramIDList[i] == 346)
                    {
                        // 346 prints in scientific notation in remote modes and with three
                        // decimals locally, so 1.5 becomes 1.500.
                        paramValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Value;
                        long cValue = ((DocParamNum)m_ParamArray[paramIDList[i]]).Resolution;
                        if (nLanguageMode != RemoteLanguage.Mode.Local)
                        {
                            WreturnString += ((decimal)paramValue / cValue).ToString("+0.00000000E+000;-0.00000000E+000");
                        }
                        else
                        {
                            WreturnString += ((decimal)paramValue / cValue).ToString("0.000");
                        }
                    }
                    else
                    {
                        WreturnString += ",-1";
                    }
                }
            }
            return WreturnString;
        }

        public string GetQueryStringFromParamIDListOptAmpMulti(long[] paramIDList)
        {
            // Defaults to iScpi 1, like the overload above. Every caller in this class passes 0
            // explicitly.
            return GetQueryStringFromParamIDListOptAmpMulti(paramIDList, 1);
        }
        /// <summary>
        /// Produces the same comma-prefixed output as GetQueryStringFromParamIDList, but for the
        /// IDs in m_QueryStrArray plus 552, 564 and 565, using that table for labels and local
        /// formats. IDs outside the switch append only the comma, leaving an empty field.
        /// </summary>
        public string GetQueryStringFromParamIDListOptAmpMulti(long[] paramIDList, int iScpi)
        {
            string WreturnString = null;
            
            if (paramIDList == null)
                return WreturnString;

            for (int i = 0; i < paramIDList.Length; i++)
            {
                WreturnString += ",";
                long paramValue;


                RemoteLanguage.Mode nLanguageMode = getLanguageMode();
                if (iScpi == 0)
                {
                    nLanguageMode = RemoteLanguage.Mode.Local;
                }

                switch (paramIDList[i])
                {
                    case 551:
                    case 553:
                    case 554:
                    case 555:
                    case 556:
                    case 562:
                    case 563:
                    case 568:
                    {
                        long Param = paramIDList[i];
                        paramValue = ((DocParamList)m_ParamArray[Param]).Value;
                        // Labels come straight from the table entry without a range check, so
                        // Value must be below the label count. For 553, which has only PIN and
                        // POUT, Value 2 throws IndexOutOfRangeException.
                        WreturnString += ((string[])m_QueryStrArray[Param])[paramValue];
                    }
                        break;

                    case 552:
                    case 564:
                    case 565:
                        
                        // These IDs print their raw index, so Value 3 appends ,3.
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        WreturnString += paramValue.ToString();
                        break;
                    case 561:
                    case 566:
                    case 567:
                    case 569:
                    case 570:
                    case 571:
                    case 572:
                    case 574:
                    case 575:
                    {
                        long Param = paramIDList[i];
                        paramValue = ((DocParamNum)m_ParamArray[Param]).Value;
                        long Resolution = ((DocParamNum)m_ParamArray[Param]).Resolution;

                        // Element 0 of the table entry is the local format. 571 with Value 1250
                        // and Resolution 100 prints 12.50 locally and +1.25000000E+001 remotely,
                        // while 561 and 575 pass through ChangeQryMeter first in remote modes.
                        string WreturnMethod = ((string[])m_QueryStrArray[Param])[0];

                        if (nLanguageMode != RemoteLanguage.Mode.Local)
                        {
                            if (paramIDList[i] == 561 || paramIDList[i] == 575)
                            {
                                WreturnString += ChangeQryMeter((decimal)paramValue / Resolution).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                WreturnString += ((decimal)paramValue / Resolution).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                        }
                        else
                        {
                            WreturnString += ((decimal)paramValue / Resolution).ToString(WreturnMethod);
                        }
                    }
                        break;
                    case 559:
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        // Value 1 switches 559 from a label to a number: element 1 of its entry,
                        // #0.00, becomes the local format for parameter 560's scaled value. Value
                        // 0 prints CENTER, and Value must be 0 or 1.
                        if (paramValue == 1)
                        {
                            string WreturnMethod = ((string[])m_QueryStrArray[paramIDList[i]])[paramValue];
                            long Param = 560;
                            paramValue = ((DocParamNum)m_ParamArray[Param]).Value;
                            long Resolution = ((DocParamNum)m_ParamArray[Param]).Resolution;
                            if (nLanguageMode != RemoteLanguage.Mode.Local)
                            {
                                WreturnString += ChangeQryMeter((decimal)paramValue / Resolution).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                WreturnString += ((decimal)paramValue / Resolution).ToString(WreturnMethod);
                            } 
                        }
                        else
                        {
                            WreturnString += ((string[])m_QueryStrArray[paramIDList[i]])[paramValue];
                        }
                    }
                        break;
                    case 557:
                    {
                        paramValue = ((DocParamList)m_ParamArray[paramIDList[i]]).Value;
                        // For 557, Value 2 formats parameter 558 with #0.00 locally, or with
                        // ChangeQryMeter and scientific notation remotely. Values 0 and 1 print
                        // CENTER and RES.
                        if (paramValue == 2)
                        {
                            string WreturnMethod = ((string[])m_QueryStrArray[paramIDList[i]])[paramValue];
                            long Param = 558;
                            paramValue = ((DocParamNum)m_ParamArray[Param]).Value;
                            long Resolution = ((DocParamNum)m_ParamArray[Param]).Resolution;
                        
                            if (nLanguageMode != RemoteLanguage.Mode.Local)
                            {
                                WreturnString += ChangeQryMeter((decimal)paramValue / Resolution).ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                WreturnString += ((decimal)paramValue / Resolution).ToString(WreturnMethod);
                            }
                        }
                        else
                        {
                            WreturnString += ((string[])m_QueryStrArray[paramIDList[i]])[paramValue];
                        }
                    }
                        break;

                    default:
                        break;
                }
            }

            // A null or empty list returns null, because the string starts as null and only
            // concatenation makes it non-null. Every caller in this class passes exactly one ID,
            // so its Remove(0, 1) always finds at least the comma.
            return WreturnString;
        }

        /*
         * ----------queryMulti_sys()的な物 (e)-------------
         */
    }


}
