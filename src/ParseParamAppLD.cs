/*
 * Turns the comma-separated arguments of an LD command into typed parameter-set messages, and
 * builds the reply text for LD queries. PreProcess reads the second argument (and for SIGNAL and
 * NOISE the third and fourth) to pick one private PreProcess method. That method checks the
 * argument count, maps keywords to small integer codes or scales numbers by a parameter's
 * resolution, then rewrites the same DocMsg in place. It sets msg.ID to an OSA_DOC_SET_LDMEAS_REQ
 * value, marks the message as Post and replaces msg.Obj with the new payload. Every failure
 * reports an ErrorCode through the owning ParseParamApp and returns Failure instead of throwing.
 * GetQueryString follows the same keyword tree but collects parameter numbers and throws after
 * reporting an error.
 */
using System;
using System.Collections;
using System.Linq;
using AppMainPlatform;
using OsaClassLibrary;
using static OsaClassLibrary.OSA;

namespace OsaDocument
{
    /// <summary>
    /// Parses the LD branch for a ParseParamApp. It keeps no state of its own beyond references to
    /// that app and its parameter table, so every call works only on the DocMsg passed in.
    /// </summary>
    public class ParseParamAppLD
    {
        /// <summary>
        /// Owning parser; all error reporting and the final query formatting go through it.
        /// </summary>
        private ParseParamApp m_hParseParamApp = null;
        /// <summary>
        /// The app's parameter table captured at construction, indexed by parameter number. Numeric
        /// arguments are scaled by the Resolution of the entries found here, and queries read
        /// current Value fields from it.
        /// </summary>
        private ParamBaseDoc[] m_ParamArray = null;

        /// <summary>
        /// Both references are taken from app, so app must not be null and its ParamArray should
        /// already be filled before any parse call.
        /// </summary>
        public ParseParamAppLD(long id, ParseParamApp app)
        {
            m_hParseParamApp = app;
            m_ParamArray = app.ParamArray;
        }

        /// <summary>
        /// Entry point for setting LD parameters: msg.Obj must be an ArrayList of strings, with
        /// index 1 the measurement kind. The handler it dispatches to rewrites msg in place and
        /// returns its status. Matching is case-insensitive because each keyword is upper-cased
        /// before comparison, e.g. "ld,thr,-20" reaches PreProcessThr.
        /// </summary>
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus ret;
            ArrayList argArray = (ArrayList)msg.Obj;
            string strMeasKind;

            // A lone argument means bare "LD", which is routed through the null kind. An empty
            // list falls to the else branch and fails as TooFewArgs.
            if (argArray.Count == 1)
            {
                strMeasKind = null;
            }
            else if (argArray.Count >= 2)
            {
                strMeasKind = (string)argArray[1];
                strMeasKind = strMeasKind.ToUpper();
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }
            //パラメータ更新

            if (strMeasKind == null)
            {
                ret = PreProcessNull(ref msg);
            }
            else if (strMeasKind == "K")
            {            // LD,K
                ret = PreProcessK(ref msg);
            }
            else if (strMeasKind == "THR")
            {     // LD,THR
                ret = PreProcessThr(ref msg);
            }
            else if (strMeasKind == "SMSR")
            {    // LD,SMSR
                ret = PreProcessSmsr(ref msg);
            }
            else if (strMeasKind == "NT")
            {     // LD,NT
                ret = PreProcessNt(ref msg);
            }
            else if (strMeasKind == "NP")
            {     // LD,NP
                ret = PreProcessNp(ref msg);
            }
            else if (strMeasKind == "SRES")
            {    // LD,SRES
                ret = PreProcessSRes(ref msg);
            }
            else if (strMeasKind == "NDW")
            {    // LD,NDW
                ret = PreProcessNdBWidth(ref msg);
            }
            else if (strMeasKind == "SIGNAL")
            {   // LD,SIGNAL
                // SIGNAL needs a sub-keyword at index 2. Each handler then checks its own total
                // count (4–5 for WL and LV, exactly 4 for SL).
                if (argArray.Count >= 3)
                {
                    string strSignal = (string)argArray[2];
                    strSignal = strSignal.ToUpper();
                    switch (strSignal)
                    {
                        case "WL":  // LD,SIGNAL,WL
                            ret = PreProcessSignalWl(ref msg);
                            break;
                        case "LV":  // LD,SIGNAL,LV
                            ret = PreProcessSignalLv(ref msg);
                            break;
                        case "SL":  // LD,SIGNAL,SL
                            ret = PreProcessSignalIn(ref msg);
                            break;
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                            ret = ReturnStatus.Failure;
                            break;
                    }
                }
                else
                {
                    m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                    ret = ReturnStatus.Failure;
                }
            }
            else if (strMeasKind == "NOISE")
            {   // LD,NOISE
                // Exactly three arguments ("LD,NOISE,POINT" or "LD,NOISE,AREA") go straight to
                // PreProcessNoisePoint, which reads index 2 as the noise kind and returns either
                // code 0 or code 1.
                if (argArray.Count == 3)
                {   // LD,NOISE
                    ret = PreProcessNoisePoint(ref msg);        // 共通
                }
                else if (argArray.Count > 3)
                {
                    if (((string)argArray[2]).ToUpper() == "POINT")
                    {
                        ret = PreProcessNoisePoint(ref msg);  // LD,NOISE,POINT
                    }
                    else if (((string)argArray[2]).ToUpper() == "AREA")
                    {      // LD,NOISE,AREA
                        if (((string)argArray[3]).ToUpper() == "FUNC")
                        {            // LD,NOISE,AREA,FUNC
                            ret = PreProcessNoiseAreaFunc(ref msg);
                        }
                        else if (argArray.Count == 4 && ((string)argArray[3]).ToUpper() == "USER")
                        {   // LD,NOISE,AREA,USER
                            ret = PreProcessNoiseAreaCh(ref msg);
                        }
                        else if (((string)argArray[3]).ToUpper() == "USER")
                        {   // LD,NOISE,AREA,USER
                            ret = PreProcessNoiseAreaUser(ref msg);
                        }
                        else
                        {
                            // Any other index-3 word, such as CH, goes to PreProcessNoiseAreaCh,
                            // which accepts only CH or USER there and needs 4 or 6 arguments.
                            ret = PreProcessNoiseAreaCh(ref msg);  // LD,NOISE,AREA,CH○
                        }
                    }
                    else
                    {
                        m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                        ret = ReturnStatus.Failure;
                    }
                }
                else
                {
                    m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                    ret = ReturnStatus.Failure;
                }
            }
            else if (strMeasKind == "NNRMZ")
            {  // LD,NNRMZ
                ret = PreProcessNoiseUnit(ref msg);
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                ret = ReturnStatus.Failure;
            }

            // ret is assigned on every branch above, so each path returns the status of exactly
            // one handler or a local Failure.
            return ret;
        }

        /// <summary>
        /// Handles bare "LD": it posts an LD mode request whose payload is the LD measurement kind
        /// followed by MEAS_USER_START_COPY. No user value is parsed here.
        /// </summary>
        private ReturnStatus PreProcessNull(ref DocMsg msg)
        {
            ArrayList argArray = (ArrayList)msg.Obj;
            // PreProcess only routes here when the count is 1, so this check guards direct calls.
            if (argArray.Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_LD_MODE_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;

            ArrayList argArrayPost = new ArrayList();
            argArrayPost.Add((long)OSA_MEAS_KIND_LD);
            argArrayPost.Add(OSA_DOC_SET_PARAMS_EVENT.MEAS_USER_START_COPY);

            msg.Obj = argArrayPost;

            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,K,value": needs exactly three arguments. The value is scaled by the Resolution of
        /// parameter entry 369 and posted as a single long.
        /// </summary>
        private ReturnStatus PreProcessK(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            long paramLdK;
            try
            {
                // Scaling example: "1.25" with a resolution of 100 gives 125. A result like 125.7
                // is truncated toward zero to 125 by the long cast. A non-numeric string, a
                // non-string argument or a result too large for long throws and is caught below.
                paramLdK = (long)(decimal.Parse((string)argArray[2]) *
                      (decimal)((DocParamNum)m_ParamArray[369]).Resolution);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }
            msg.ID = (long)OsaDocument.OSA_DOC_SET_LDMEAS_REQ.LD_SET_K_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            argArrayPost.Add(paramLdK);
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,THR,value": same shape as PreProcessK, but scaled by parameter entry 361 and posted
        /// as LD_SET_THRESHOLD_REQ.
        /// </summary>
        private ReturnStatus PreProcessThr(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            long paramLdThreshold;
            try
            {
                paramLdThreshold = (long)(decimal.Parse((string)argArray[2]) *
                                          (decimal)((DocParamNum)m_ParamArray[361]).Resolution);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }
            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_THRESHOLD_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            argArrayPost.Add(paramLdThreshold);
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,SMSR,mode": maps 2NDPEAK/LEFT/RIGHT to 0/1/2. Any other word fails with IllegalArg
        /// before msg is touched.
        /// </summary>
        private ReturnStatus PreProcessSmsr(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            string str = (string)argArray[2];
            str = str.ToUpper();
            long paramLdSmsrSearch;
            switch (str)
            {
                case "2NDPEAK":
                    paramLdSmsrSearch = 0;
                    break;
                case "LEFT":
                    paramLdSmsrSearch = 1;
                    break;
                case "RIGHT":
                    paramLdSmsrSearch = 2;
                    break;
                default:
                    m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                    return ReturnStatus.Failure;
            }
            msg.ID = (long)OsaDocument.OSA_DOC_SET_LDMEAS_REQ.LD_SET_SMSR_SEARCH_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            argArrayPost.Add(paramLdSmsrSearch);
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,NT,mode": maps HIGHER/LEFT/RIGHT/AVERAGE to 0–3. This is the same code order that
        /// PreProcessNoisePoint uses for its area word.
        /// </summary>
        private ReturnStatus PreProcessNt(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            string strtmp = (string)argArray[2];
            strtmp = strtmp.ToUpper();
            long paramLdNt;
            switch (strtmp)
            {
                case "HIGHER":
                    paramLdNt = 0;
                    break;
                case "LEFT":
                    paramLdNt = 1;
                    break;
                case "RIGHT":
                    paramLdNt = 2;
                    break;
                case "AVERAGE":
                    paramLdNt = 3;
                    break;
                default:
                    m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                    return ReturnStatus.Failure;
            }
            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_NT_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            argArrayPost.Add(paramLdNt);
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,NP,value|OFF": the payload is either the upper-cased string "OFF" itself or the
        /// value scaled by parameter entry 366. The receiver therefore gets a string or a long in
        /// slot 0.
        /// </summary>
        private ReturnStatus PreProcessNp(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            // msg.ID and SaDocMsgKind are set before the value is parsed. On a parse failure the
            // method returns Failure with these already changed, while msg.Obj still holds the
            // original arguments.
            msg.ID = (long)OsaDocument.OSA_DOC_SET_LDMEAS_REQ.LD_SET_NP_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            try
            {
                string tmp = ((string)argArray[2]).ToUpper();
                long paramLdNp;
                if (tmp == "OFF")
                {
                    argArrayPost.Add(tmp);
                }
                else
                {
                    // The original argArray[2] is parsed here, not the upper-cased copy. This
                    // makes no difference for digits, and any text other than OFF ends in the
                    // IllegalVal catch.
                    paramLdNp = (long)(decimal.Parse((string)argArray[2]) *
                                          (decimal)((DocParamNum)m_ParamArray[366]).Resolution);
                    argArrayPost.Add(paramLdNp);
                }
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,SRES,value": scaled by the resolution that DocParamLib reports for
        /// PARAM_NO_LD_SMSR_RBW, not by an m_ParamArray entry.
        /// </summary>
        private ReturnStatus PreProcessSRes(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            long paramLdSmsrRbw;
            try
            {
                paramLdSmsrRbw = (long)(decimal.Parse((string)argArray[2]) *
                      (decimal)(DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_NO_LD_SMSR_RBW)));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_SMSR_RBW_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            argArrayPost.Add(paramLdSmsrRbw);
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,SIGNAL,WL,mode[,threshold]": index 3 is PEAK (0) or THRESHOLD (1). With a fifth
        /// argument, a threshold scaled by the PARAM_NO_LD_SIGNAL_TH_RS resolution is appended, so
        /// the payload holds one or two longs.
        /// </summary>
        private ReturnStatus PreProcessSignalWl(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            // Four arguments set only the mode and five also set the threshold; anything else
            // fails before parsing.
            if (argArray.Count < 4 ||
                5 < argArray.Count
                )
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                string str = (string)argArray[3];
                str = str.ToUpper();
                long paramLdSignalMode;
                switch (str)
                {
                    case "PEAK":
                        paramLdSignalMode = 0;
                        break;
                    case "THRESHOLD":
                        paramLdSignalMode = 1;
                        break;
                    default:
                        // An unknown mode word is thrown into the shared catch, so it is reported
                        // as IllegalVal rather than IllegalArg.
                        throw new Exception();
                }
                paramArray.Add(paramLdSignalMode);
                if (argArray.Count == 5)
                {
                    long paramLdSignalTh = (long)(decimal.Parse((string)argArray[4]) *
                            (decimal)DocParamLib.GetInstance().
                                GetResolution(ParamDef.PARAM_NO_LD_SIGNAL_TH_RS));
                    paramArray.Add(paramLdSignalTh);
                }
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_SIGNAL_WLMODE_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,SIGNAL,LV,mode[,threshold]": mirrors PreProcessSignalWl with POINT (0) or INTG (1),
        /// and scales the optional threshold by the PARAM_NO_LD_SIGNAL_LS_TH_RS resolution.
        /// </summary>
        private ReturnStatus PreProcessSignalLv(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count < 4 ||
                5 < argArray.Count
                )
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                string str = (string)argArray[3];
                str = str.ToUpper();
                long paramLdSignalLMode;
                switch (str)
                {
                    case "POINT":
                        paramLdSignalLMode = 0;
                        break;
                    case "INTG":
                        paramLdSignalLMode = 1;
                        break;
                    default:
                        throw new Exception();
                }
                paramArray.Add(paramLdSignalLMode);
                if (argArray.Count == 5)
                {
                    long paramLdSignalTh = (long)(decimal.Parse((string)argArray[4]) *
                            (decimal)DocParamLib.GetInstance().
                                GetResolution(ParamDef.PARAM_NO_LD_SIGNAL_LS_TH_RS));
                    paramArray.Add(paramLdSignalTh);
                }
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_SIGNAL_LVMODE_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,SIGNAL,SL,word": exactly four arguments. SIGNOI maps to 0 and SIG to 1, and the code
        /// is posted as LD_SET_SIGNAL_ALIGN.
        /// </summary>
        private ReturnStatus PreProcessSignalIn(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 4)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                string str = (string)argArray[3];
                str = str.ToUpper();
                long paramLdSignalAlignTh;
                switch (str)
                {
                    case "SIGNOI":
                        paramLdSignalAlignTh = 0;
                        break;
                    case "SIG":
                        paramLdSignalAlignTh = 1;
                        break;
                    default:
                        throw new Exception();
                }
                paramArray.Add(paramLdSignalAlignTh);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_SIGNAL_ALIGN;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// Builds the noise-point payload from the arguments. It accepts three arguments
        /// ("LD,NOISE,POINT|AREA") or five ("LD,NOISE,POINT,area,rbw"). The payload is [kind], or
        /// [kind, area, offset, rbw] when five arguments are given.
        /// </summary>
        private ReturnStatus PreProcessNoisePoint(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 3 &&
                5 != argArray.Count)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                string str = (string)argArray[2];
                str = str.ToUpper();
                long paramLdNoiseKind;
                // Index 2 selects the noise kind. PreProcess already routed on this word, but the
                // switch here still produces the posted code: POINT gives 0 and AREA gives 1.
                switch (str)
                {
                    case "POINT":
                        paramLdNoiseKind = 0;
                        break;
                    case "AREA":
                        paramLdNoiseKind = 1;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                        return ReturnStatus.Failure;
                }
                paramArray.Add(paramLdNoiseKind);
                if (argArray.Count == 5)
                {
                    str = (string)argArray[3];
                    str = str.ToUpper();
                    long paramLdNoiseArea;
                    // The area word uses the same numbering as PreProcessNt: HIGHER 0, LEFT 1,
                    // RIGHT 2, AVERAGE 3.
                    switch (str)
                    {
                        case "LEFT":
                            paramLdNoiseArea = 1;
                            break;
                        case "RIGHT":
                            paramLdNoiseArea = 2;
                            break;
                        case "HIGHER":
                            paramLdNoiseArea = 0;
                            break;
                        case "AVERAGE":
                            paramLdNoiseArea = 3;
                            break;
                        default:
                            m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                            return ReturnStatus.Failure;
                    }
                    paramArray.Add(paramLdNoiseArea);

                    long paramLdNoiseRbwP;
                    long offset;
                    // "OFF" sets the offset flag to 1 and reuses the current Value of parameter
                    // entry 366 unchanged. Any other text is scaled by that entry's Resolution
                    // with offset 0. The receiver always gets both slots.
                    if ((((string)argArray[4]).ToUpper() == "OFF"))
                    {
                        offset = 1;
                        paramLdNoiseRbwP = ((DocParamNum)m_ParamArray[366]).Value;
                    }
                    else
                    {
                        offset = 0;
                        // This inner try catches parse failures so they report IllegalVal without
                        // reaching the outer handler; the outer catch covers casts and indexing.
                        try
                        {
                            paramLdNoiseRbwP = (long)(decimal.Parse((string)argArray[4]) *
                                  (decimal)((DocParamNum)m_ParamArray[366]).Resolution);
                        }
                        catch
                        {
                            m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                            return ReturnStatus.Failure;
                        }
                    }
                    paramArray.Add(offset);
                    paramArray.Add(paramLdNoiseRbwP);
                }
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_NOISE_POINT_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// Handles "LD,NOISE,AREA,CH|USER" with four arguments, or CH|USER with a start and stop at
        /// indexes 4 and 5 for six arguments. The mode is CH (0) or USER (1); start and stop are
        /// scaled by entries 544 and 545 respectively and appended after the mode.
        /// </summary>
        private ReturnStatus PreProcessNoiseAreaCh(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 4 && argArray.Count != 6)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                string str = (string)argArray[3];
                str = str.ToUpper();
                long paramLdNoiseAMode;
                switch (str)
                {
                    case "CH":
                        paramLdNoiseAMode = 0;
                        break;
                    case "USER":
                        paramLdNoiseAMode = 1;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                        return ReturnStatus.Failure;
                }
                paramArray.Add(paramLdNoiseAMode);
                if (argArray.Count == 6)
                {
                    // Each bound is scaled separately with its own entry's resolution. The
                    // comparison below is made on these scaled longs.
                    long paramLdNoiseAStart = (long)(decimal.Parse((string)argArray[4]) *
                            (decimal)((DocParamNum)m_ParamArray[544]).Resolution);
                    long paramLdNoiseAStop = (long)(decimal.Parse((string)argArray[5]) *
                            (decimal)((DocParamNum)m_ParamArray[545]).Resolution);

                    if (paramLdNoiseAStart < paramLdNoiseAStop)
                    {
                        m_hParseParamApp.OutputError(OSA_ErrorCode.OSA_MSGERR_TOO_SMALL);
                        return ReturnStatus.Failure;
                    }
                    paramArray.Add(paramLdNoiseAStart);
                    paramArray.Add(paramLdNoiseAStop);
                }
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_NOISE_A_CH_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,NOISE,AREA,USER,s1,e1,s2,e2": exactly eight arguments. The four values at indexes
        /// 4–7 are scaled by entries 546–549 in order and posted in the same order; no ordering
        /// check is applied between them.
        /// </summary>
        private ReturnStatus PreProcessNoiseAreaUser(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 8)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                // If any of the four parses fails, the catch returns before msg is changed, so no
                // partial payload is ever posted.
                long paramLdNoiseA1Start = (long)(decimal.Parse((string)argArray[4]) *
                        (decimal)((DocParamNum)m_ParamArray[546]).Resolution);
                long paramLdNoiseA1Stop = (long)(decimal.Parse((string)argArray[5]) *
                        (decimal)((DocParamNum)m_ParamArray[547]).Resolution);
                long paramLdNoiseA2Start = (long)(decimal.Parse((string)argArray[6]) *
                        (decimal)((DocParamNum)m_ParamArray[548]).Resolution);
                long paramLdNoiseA2Stop = (long)(decimal.Parse((string)argArray[7]) *
                        (decimal)((DocParamNum)m_ParamArray[549]).Resolution);
                paramArray.Add(paramLdNoiseA1Start);
                paramArray.Add(paramLdNoiseA1Stop);
                paramArray.Add(paramLdNoiseA2Start);
                paramArray.Add(paramLdNoiseA2Stop);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_NOISE_A_USER_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,NOISE,AREA,FUNC,type,flag": exactly six arguments. The function type
        /// LINEAR/GAUSS/3RD/4TH/5TH maps to 0–4, and the flag ON/OFF maps to 0/1, posted in that
        /// order.
        /// </summary>
        private ReturnStatus PreProcessNoiseAreaFunc(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count != 6)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                string str = (string)argArray[4];
                long paramLdNoiseAFtype;
                str = str.ToUpper();
                switch (str)
                {
                    case "LINEAR":
                        paramLdNoiseAFtype = 0;
                        break;
                    case "GAUSS":
                        paramLdNoiseAFtype = 1;
                        break;
                    case "3RD":
                        paramLdNoiseAFtype = 2;
                        break;
                    case "4TH":
                        paramLdNoiseAFtype = 3;
                        break;
                    case "5TH":
                        paramLdNoiseAFtype = 4;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                        return ReturnStatus.Failure;
                }
                paramArray.Add(paramLdNoiseAFtype);

                long paramLdNoiseAFano;
                str = (string)argArray[5];
                str = str.ToUpper();
                switch (str)
                {
                    case "ON":
                        paramLdNoiseAFano = 0;
                        break;
                    case "OFF":
                        paramLdNoiseAFano = 1;
                        break;
                    default:
                        m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                        return ReturnStatus.Failure;
                }
                paramArray.Add(paramLdNoiseAFano);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_NOISE_A_FUNC_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,NNRMZ,value": the value at index 2 is scaled by entry 539 and posted as
        /// LD_SET_NOISE_LEVEL_REQ. Arguments past index 2 are accepted and ignored.
        /// </summary>
        private ReturnStatus PreProcessNoiseUnit(ref DocMsg msg)
        {
            ArrayList paramArray = new ArrayList();
            ArrayList argArray = (ArrayList)msg.Obj;
            if (argArray.Count < 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                return ReturnStatus.Failure;
            }

            try
            {
                long paramLdNoiseLevel = (long)(decimal.Parse((string)argArray[2]) *
                        (decimal)((DocParamNum)m_ParamArray[539]).Resolution);
                paramArray.Add(paramLdNoiseLevel);
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_NOISE_LEVEL_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            msg.Obj = paramArray;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// "LD,NDW,value": scaled by the resolution DocParamLib reports for
        /// PARAM_NO_LD_SIGNAL_NDB_WIDTH. There is no count check, so the catch handles every
        /// failure, including reading index 2.
        /// </summary>
        private ReturnStatus PreProcessNdBWidth(ref DocMsg msg)
        {
            ArrayList argArrayPost;
            ArrayList argArray = (ArrayList)msg.Obj;

            long paramLdSignalNdBw;
            try
            {
                paramLdSignalNdBw = (long)(decimal.Parse((string)argArray[2]) *
                                          (decimal)(DocParamLib.GetInstance().GetResolution(ParamDef.PARAM_NO_LD_SIGNAL_NDB_WIDTH)));
            }
            catch
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalVal);
                return ReturnStatus.Failure;
            }

            msg.ID = (long)OSA_DOC_SET_LDMEAS_REQ.LD_SET_SIGNAL_NDB_REQ;
            msg.SaDocMsgKind = DocMsgKind.Post;
            argArrayPost = new ArrayList();
            argArrayPost.Add(paramLdSignalNdBw);
            msg.Obj = argArrayPost;
            return ReturnStatus.Success;
        }

        /// <summary>
        /// Builds the reply for an LD query. It walks the same keywords as PreProcess but collects
        /// parameter numbers into msgID, then appends what GetQueryStringFromParamIDList returns
        /// for them. Unlike the set path, every error is reported and then thrown as a plain
        /// Exception.
        /// </summary>
        public string GetQueryString(ref DocMsg msg)
        {
            // "***" is returned only when index 1 holds a null string; every successful path
            // overwrites it.
            string retString = "***";
            long[] msgID;
            string strMeasKind;
            ArrayList argArray;

            if (msg == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.NullDocMsg);
                throw new Exception();
            }

            argArray = (ArrayList)msg.Obj;
            if (argArray == null)
            {
                m_hParseParamApp.OutputError(ErrorCode.NullDocMsg);
                throw new Exception();
            }

            // No kind, or a lone "LD", leaves msgID null, so the reply is "LD" followed by
            // whatever the app formats for a null list.
            if (argArray.Count == 0 || argArray.Count == 1) strMeasKind = null;
            else
            {
                strMeasKind = (string)argArray[1];
                if (strMeasKind == null) return retString;
                strMeasKind = strMeasKind.ToUpper();    // LD,KIND
            }

            if (strMeasKind == null)
            {                              // LD
                msgID = null;
            }
            else if (strMeasKind == "K")
            {                         // LD,K
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_K;

            }
            else if (strMeasKind == "THR")
            {                // LD,THR
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_THRESHOLD;

            }
            else if (strMeasKind == "SMSR")
            {                 // LD,SMSR
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_SMSR_SEARCH_MODE;

            }
            else if (strMeasKind == "NT")
            {                          // LD,NT
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_NT_SEARCH_MODE;

            }
            else if (strMeasKind == "NP")
            {                          // LD,NP
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                // The NP query follows the stored value of PARAM_NO_LD_NOISE_RBW: when it is 1,
                // that parameter is reported; otherwise PARAM_NO_LD_NOISE_RBW_P is reported.
                if (DocParamLib.GetInstance().GetParamValue(
                       ParamDef.PARAM_NO_LD_NOISE_RBW) == 1)
                {
                    msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_RBW;
                }
                else
                {
                    msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_RBW_P;
                }

            }
            else if (strMeasKind == "SRES")
            {                           // LD,SRES
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_SMSR_RBW;

            }
            else if (strMeasKind == "NDW")
            {
                if (argArray.Count != 2)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_SIGNAL_NDB_WIDTH;
            }
            else if (strMeasKind == "SIGNAL")
            {                      // LD,SIGNAL
                if (argArray.Count != 3)
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
                else
                {
                    // WL returns early with a reply built by GetSignalWLQuery, so it skips the
                    // shared prefix and list formatting below.
                    if (((string)argArray[2]).ToUpper() == "WL")
                    {
                        return GetSignalWLQuery();
                    }
                    else if (((string)argArray[2]).ToUpper() == "LV")
                    {
                        msgID = new long[2];
                        msgID[0] = (long)ParamDef.PARAM_NO_LD_SIGNAL_LS_TH;
                        msgID[1] = (long)ParamDef.PARAM_NO_LD_SIGNAL_LS_TH_RS;
                    }
                    else if (((string)argArray[2]).ToUpper() == "SL")
                    {
                        msgID = new long[1];
                        msgID[0] = (long)ParamDef.PARAM_NO_LD_SIGNAL_ALIGN;
                    }
                    else
                    {
                        m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                        throw new Exception();
                    }
                    // The sub-keyword is appended as the caller typed it, not upper-cased. For
                    // example, "LD,SIGNAL,lv" yields the prefix "LD,SIGNAL,lv".
                    strMeasKind += string.Format(",{0}", (string)argArray[2]);

                }

            }
            else if (strMeasKind == "NOISE")
            {                       // LD,NOISE
                // "LD,NOISE" with no sub-keyword reports PARAM_NO_LD_NOISE_ARE alone.
                if (argArray.Count == 2)
                {
                    msgID = new long[1];
                    msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_ARE;
                }
                else if (argArray.Count == 3)
                {
                    if (((string)argArray[2]).ToUpper() == "POINT")
                    {
                        // The POINT reply pairs the NT search mode with one of the two RBW
                        // parameters, chosen by the same stored-value test as the NP query.
                        msgID = new long[2];
                        msgID[0] = (long)ParamDef.PARAM_NO_LD_NT_SEARCH_MODE;
                        if (DocParamLib.GetInstance().GetParamValue(
                             ParamDef.PARAM_NO_LD_NOISE_RBW) == 1)
                        {
                            msgID[1] = (long)ParamDef.PARAM_NO_LD_NOISE_RBW;
                        }
                        else
                        {
                            msgID[1] = (long)ParamDef.PARAM_NO_LD_NOISE_RBW_P;
                        }
                    }
                    else if (((string)argArray[2]).ToUpper() == "AREA")
                    {
                        msgID = new long[1];
                        msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_AMD;
                    }
                    else
                    {
                        m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                        throw new Exception();
                    }
                    strMeasKind += string.Format(",{0}", (string)argArray[2]);
                }
                else if (argArray.Count == 4)
                {
                    if (((string)argArray[2]).ToUpper() == "AREA")
                    {
                        if (((string)argArray[3]).ToUpper() == "CH")
                        {
                            msgID = new long[2];
                            msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_A_CH_START;
                            msgID[1] = (long)ParamDef.PARAM_NO_LD_NOISE_A_CH_STOP;

                        }
                        else if (((string)argArray[3]).ToUpper() == "USER")
                        {
                            msgID = new long[4];
                            msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_A1_START;
                            msgID[1] = (long)ParamDef.PARAM_NO_LD_NOISE_A1_STOP;
                            msgID[2] = (long)ParamDef.PARAM_NO_LD_NOISE_A2_START;
                            msgID[3] = (long)ParamDef.PARAM_NO_LD_NOISE_A2_STOP;
                        }
                        else if (((string)argArray[3]).ToUpper() == "FUNC")
                        {     // LD,NOISE,AREA,FUNC
                            msgID = new long[2];    // LD,NOISE,AREA,FUNC,FTYPE,FANO
                            msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_AFTYPE;
                            msgID[1] = (long)ParamDef.PARAM_NO_LD_NOISE_AFANO;
                        }
                        else
                        {
                            m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                            throw new Exception();
                        }
                        // Both words are appended as typed, e.g. "LD,NOISE,AREA,USER" followed by
                        // the four user-area values.
                        strMeasKind += string.Format(",{0},{1}",
                                                     (string)argArray[2], (string)argArray[3]);
                    }
                    else
                    {
                        m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                        throw new Exception();
                    }
                }
                else
                {
                    m_hParseParamApp.OutputError(ErrorCode.TooFewArgs);
                    throw new Exception();
                }
            }
            else if (strMeasKind == "NNRMZ")
            {              // LD,NNRMZ
                // NNRMZ does not check the argument count, so extra arguments are ignored here.
                msgID = new long[1];
                msgID[0] = (long)ParamDef.PARAM_NO_LD_NOISE_LEVEL;
            }
            else
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalArg);
                throw new Exception();
            }
            // The prefix is always "LD" plus ",KIND" and any sub-keywords; the app's formatting of
            // the collected parameter numbers is appended last.
            retString = "LD";
            if (strMeasKind != null)
            {
                retString += ",";
                retString += strMeasKind;
            }
            retString += m_hParseParamApp.GetQueryStringFromParamIDList(msgID);
            return retString;
        }
        /// <summary>
        /// Formats the WL mode and threshold directly from the parameter table instead of going
        /// through GetQueryStringFromParamIDList. It returns "LD,SIGNAL,WL,mode,threshold".
        /// </summary>
        private string GetSignalWLQuery()
        {
            // Mode 0 reads as PEAK, and any other stored value reads as THRESHOLD.
            long mode = ((DocParamList)m_ParamArray[(long)ParamDef.PARAM_NO_LD_SIGNAL_WL_MODE]).Value;
            long th = ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_NO_LD_SIGNAL_TH_RS]).Value;
            long res = ((DocParamNum)m_ParamArray[(long)ParamDef.PARAM_NO_LD_SIGNAL_TH_RS]).Resolution;
            string modeString = mode == 0 ? "PEAK" : "THRESHOLD";
            // The threshold is unscaled by its resolution. For example, th 1234 with res 1000
            // gives 1.234, which prints as "1.2" under the one-decimal format.
            string thString = string.Format("{0:0.0}", (decimal)th / res);
            // Outside Classic language mode the same 1.234 is printed in exponent form as
            // "+1.23400000E+000", and negatives get a leading minus.
            if (m_hParseParamApp.getLanguageMode() != RemoteLanguage.Mode.Classic)
                thString = ((decimal)th / res).ToString("+0.00000000E+000;-0.00000000E+000");
            string retString = string.Format("LD,SIGNAL,WL,{0},{1}", modeString, thString);

            return retString;
        }
    }
}
