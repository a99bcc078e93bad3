/*
 * Formats the latest stored analysis result of the selected application into a comma-separated
 * reply for a remote query, in either the RTSA or the SCPI command language. GetQueryString is the
 * entry point. In SCPI mode it first sorts the raw command text by substring into m_ScpiComm and
 * rewrites the argument list for :DATA:APR: forms. GetApplication then picks the application, and
 * that application's builder fetches the result from its result-manager singleton and hands it to
 * a GetConvertString overload or a table method. Those formatters read m_ScpiComm to choose a
 * field layout and fall back to fixed placeholder strings, so m_ScpiComm must be set before any of
 * them runs. PreProcess is separate: for some SCPI CALC commands it starts a thread that posts
 * sweep and mode-change messages to the document, while bad arguments anywhere are reported
 * through OutputError and then thrown as a plain Exception.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;
using DCntlLibraryCs;
using System.Threading;

namespace OsaDocument
{
    /// <summary>
    /// One instance carries state between calls, so calls are not independent. m_ScpiComm holds the
    /// classified command kind and beforeCHWl holds the previous filter channel value.
    /// GetQueryString must run before any formatter, and the filter table helpers must be called
    /// for channels in ascending order. Every reply is a string; when the requested application or
    /// command kind has no layout, the reply stays at the marker ***.
    /// </summary>
    class ParseParamAppResult : ParseBaseParam
    {
        /// <summary>
        /// Command kinds that decide which fields each formatter writes. Values 0 to 13 are chosen
        /// by the keyword search in GetQueryString. NATIVE_COMM (-1) selects the full multi-field
        /// layout, which is used in RTSA mode, for the :DATA:APR: forms and when no keyword
        /// matched. The values are stored as int in m_ScpiComm and compared through casts, so they
        /// only need to stay distinct.
        /// </summary>
        private enum ScpiComm
        {
            SCPI_CALC_DATA_CPOW = 0,
            SCPI_CALC_DATA_CGA = 1,
            SCPI_CALC_DATA_CNF = 2,
            SCPI_CALC_DATA_CWAV = 3,
            SCPI_CALC_DATA_NCH = 4,
            SCPI_CALC_OFFS_AMPL = 5,
            SCPI_CALC_OFFS_SOUR = 6,
            SCPI_CALC_SNO = 7,
            SCPI_CALC_SOUR = 8,
            SCPI_CALC_CENT = 9,
            SCPI_CALC_FWHM = 10,
            SCPI_CALC_SIGM = 11,
            SCPI_CALC_DATA_CSNR = 12,
            SCPI_CALC_DATA = 13,
            NATIVE_COMM = -1,
        }

        /// <summary>
        /// Current command kind, stored as an int taken from ScpiComm. GetQueryString resets it to
        /// NATIVE_COMM on every call and then may change it, and every formatter below reads it.
        /// Until the first GetQueryString call it holds the field default 0, which is
        /// SCPI_CALC_DATA_CPOW, so a formatter called earlier would produce the single-power
        /// layout.
        /// </summary>
        private int m_ScpiComm;

        /// <summary>
        /// Value of the previous channel, written and read by the per-channel filter method. It
        /// holds a wavelength when the unit parameter is 0 and a frequency otherwise. Each channel
        /// overwrites it and the next channel subtracts against it. Channel 1 writes 0 as its
        /// spacing and reseeds the field, so a table must start at channel 1 and rise by one for
        /// the spacings to be right.
        /// </summary>
        private double beforeCHWl;

        /// <summary>
        /// Upper bound for peak and channel numbers in the WDM and filter per-peak methods. A
        /// number outside 1..300 raises ERR_PARAM_WDM_INVALID_PEAK before any array is indexed. The
        /// AMP2 per-peak method checks against the result's PeakCount instead of this constant.
        /// </summary>
        private const int m_PeakDipDataMax = 300;

        protected ParamBaseDoc[] m_ParamArray;

        /// <summary>
        /// Passes id to the base constructor and keeps the SaParamArray reference from m_Osa in
        /// m_ParamArray. m_ScpiComm is not set here, so it keeps the default 0 until GetQueryString
        /// runs.
        /// </summary>
        public ParseParamAppResult(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        /// <summary>
        /// Runs before a query is handled and returns RET_SUCCESS unless one of the SCPI cases
        /// below applies. In SCPI mode, a command holding CALC together with :SIGM, :CENT or :CSNR
        /// starts the matching background thread and returns RET_SUCCESS_SKIP. The tests are
        /// ordered, so text holding both :SIGM and :CENT starts only SigmaThread. The thread is
        /// never joined, so its document messages arrive after this method has returned.
        /// </summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus retVal = ReturnStatus.RET_SUCCESS;
            string strCustomScpi = "";

            if (getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                strCustomScpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                // IndexOf(string) is a case-sensitive, culture-aware substring search. Lower-case
                // text such as calc:sigm therefore matches none of the three tests and returns
                // RET_SUCCESS.
                if (strCustomScpi.IndexOf("CALC") != -1 && strCustomScpi.IndexOf(":SIGM") != -1)
                {
                    // A new thread is created on every matching command and no reference is kept.
                    // Two quick commands can therefore run two message sequences at the same time,
                    // and nothing in this class orders them against each other.
                    Thread r = new Thread(new ThreadStart(SigmaThread));
                    r.Start();
                    retVal = ReturnStatus.RET_SUCCESS_SKIP;
                }
                else if (strCustomScpi.IndexOf("CALC") != -1 && strCustomScpi.IndexOf(":CENT") != -1)
                {
                    Thread t = new Thread(new ThreadStart(CentThread));
                    t.Start();
                    retVal = ReturnStatus.RET_SUCCESS_SKIP;
                }
                else if (strCustomScpi.IndexOf("CALC") != -1 && strCustomScpi.IndexOf(":CSNR") != -1)
                {
                    Thread u = new Thread(new ThreadStart(CsnrThread));
                    u.Start();
                    retVal = ReturnStatus.RET_SUCCESS_SKIP;
                }
            }

            return retVal;
        }
        /// <summary>
        /// Posts three asynchronous messages to the OSADocument singleton, separated by sleeps.
        /// First comes a CMD_DOC_SWEEPSTOP_SAYES message of type MSG_SWEEP_START_EXECUTE with
        /// parameter 3. Second is a mode-change request with an empty parameter list. Third is a
        /// sweep message of type MSG_SWEEP_STOP_EXECUTE with parameter 0. Every message has Sync =
        /// false and sender SENDER_NET, so the 100, 500 and 100 ms sleeps are the only spacing
        /// between them.
        /// </summary>
        static private void SigmaThread()
        {
            Thread.Sleep(100);
            {
                // Sweep=STOP
                OSADocument doc = OSADocument.Instance();
                ArrayList rdloPara = new ArrayList();
                DocMsg rdMsg = new DocMsg();

                rdMsg.ID = DocCmdID.CMD_DOC_SWEEPSTOP_SAYES;
                rdMsg.SaDocMsgKind = DocMsgKind.SA_SWEEP;
                rdMsg.Type = DocMsgType.MSG_SWEEP_START_EXECUTE;
                rdMsg.Sync = false;

                // The value is boxed as Int64. A receiver that unboxes it to Int64 works, but
                // unboxing it to int would throw InvalidCastException, so keep the cast if this
                // value changes.
                rdloPara.Add((Int64)3);
                rdMsg.Obj = (object)rdloPara;
                rdMsg.Sender = SenderName.SENDER_NET;
                doc.SendMessageToDocument(rdMsg);
            }
            // Nothing waits for a reply, so this half second is the only gap between the sweep
            // message being queued and the mode-change request that follows.
            Thread.Sleep(500);

            {
                // CMD_DOC_SYSMODECHANGE_SAYES, SAMODE_APPLICATION
                OSADocument doc = OSADocument.Instance();
                ArrayList rdloPara = new ArrayList();
                DocMsg rdMsg = new DocMsg();

                // The mode-change request carries no parameters, but Obj is still set to an empty
                // ArrayList rather than left unset.
                rdMsg.ID = DocCmdID.CMD_DOC_SYSMODECHANGE_SAYES;
                rdMsg.SaDocMsgKind = DocMsgKind.SA_APP;
                rdMsg.Type = DocMsgType.MSG_SA_CHANGEMODE_REQ;
                rdMsg.Sync = false;

                rdMsg.Obj = (object)rdloPara;
                rdMsg.Sender = SenderName.SENDER_NET;
                doc.SendMessageToDocument(rdMsg);
            }
            // Short pause between the mode-change request and the final sweep message; as with the
            // others, nothing confirms the request was handled first.
            Thread.Sleep(100);

            {
                // Sheet=0  Trace Update
                OSADocument doc = OSADocument.Instance();
                ArrayList rdloPara = new ArrayList();
                DocMsg rdMsg = new DocMsg();

                // Same command ID as the first message but with type MSG_SWEEP_STOP_EXECUTE, and
                // its parameter is 0 rather than 3.
                rdMsg.ID = DocCmdID.CMD_DOC_SWEEPSTOP_SAYES;
                rdMsg.SaDocMsgKind = DocMsgKind.SA_SWEEP;
                rdMsg.Type = DocMsgType.MSG_SWEEP_STOP_EXECUTE;
                rdMsg.Sync = false;

                rdloPara.Add((Int64)0);
                rdMsg.Obj = (object)rdloPara;
                rdMsg.Sender = SenderName.SENDER_NET;
                doc.SendMessageToDocument(rdMsg);
            }
        }
        /// <summary>
        /// Does the first two steps of SigmaThread without the 100 ms lead-in and without the final
        /// stop message. It sends the parameter-3 sweep message, waits 500 ms, then sends the
        /// mode-change request.
        /// </summary>
        static private void CentThread()
        {
            {
                // Sweep=STOP
                OSADocument doc = OSADocument.Instance();
                ArrayList rdloPara = new ArrayList();
                DocMsg rdMsg = new DocMsg();

                rdMsg.ID = DocCmdID.CMD_DOC_SWEEPSTOP_SAYES;
                rdMsg.SaDocMsgKind = DocMsgKind.SA_SWEEP;
                rdMsg.Type = DocMsgType.MSG_SWEEP_START_EXECUTE;
                rdMsg.Sync = false;

                rdloPara.Add((Int64)3);
                rdMsg.Obj = (object)rdloPara;
                rdMsg.Sender = SenderName.SENDER_NET;
                doc.SendMessageToDocument(rdMsg);
            }
            Thread.Sleep(500);

            {
                // CMD_DOC_SYSMODECHANGE_SAYES, SAMODE_APPLICATION
                OSADocument doc = OSADocument.Instance();
                ArrayList rdloPara = new ArrayList();
                DocMsg rdMsg = new DocMsg();

                rdMsg.ID = DocCmdID.CMD_DOC_SYSMODECHANGE_SAYES;
                rdMsg.SaDocMsgKind = DocMsgKind.SA_APP;
                rdMsg.Type = DocMsgType.MSG_SA_CHANGEMODE_REQ;
                rdMsg.Sync = false;

                rdMsg.Obj = (object)rdloPara;
                rdMsg.Sender = SenderName.SENDER_NET;
                doc.SendMessageToDocument(rdMsg);
            }
        }
        /// <summary>
        /// Sends only the mode-change request, with no delay before it. The trailing 100 ms sleep
        /// comes after the send, so it only delays the thread's own exit.
        /// </summary>
        static private void CsnrThread()
        {
            {
                // CMD_DOC_SYSMODECHANGE_SAYES, SAMODE_APPLICATION
                OSADocument doc = OSADocument.Instance();
                ArrayList rdloPara = new ArrayList();
                DocMsg rdMsg = new DocMsg();

                rdMsg.ID = DocCmdID.CMD_DOC_SYSMODECHANGE_SAYES;
                rdMsg.SaDocMsgKind = DocMsgKind.SA_APP;
                rdMsg.Type = DocMsgType.MSG_SA_CHANGEMODE_REQ;
                rdMsg.Sync = false;
                rdMsg.Obj = (object)rdloPara;
                rdMsg.Sender = SenderName.SENDER_NET;
                doc.SendMessageToDocument(rdMsg);
            }
            Thread.Sleep(100);
        }

        /// <summary>
        /// Turns the message's argument list into a reply string. In RTSA mode it picks the
        /// application and prefixes MPKC and MPK replies with their names. In every other mode it
        /// classifies the SCPI command into m_ScpiComm and may rewrite msg.Obj. It then calls the
        /// application's builder only if that builder lists the current kind, and otherwise returns
        /// ***.
        /// </summary>
        public override string GetQueryString(ref DocMsg msg)
        {
            // Reset on every call, so an RTSA query always formats in the native layout whatever
            // kind the previous SCPI command left behind.
            this.m_ScpiComm = (int)ScpiComm.NATIVE_COMM;

            RemoteLanguage.Mode mode = getLanguageMode();

            if (mode == RemoteLanguage.Mode.RTSA)
            {
                string ret;
                string strApp;
                ret = "***";

                if (msg == null)
                {
                    OutputError(ErrorCode.ERR_PARAM_SYSTEM_NULL_POINT);
                    throw new Exception();
                }

                // GetApplication reads the first element of msg.Obj, or the current application
                // parameter when the list is empty. An unknown name throws.
                strApp = GetApplication(ref msg);
                // A name that GetApplication accepts but that has no branch below leaves ret at
                // ***. For example, OFF is in GetApplication's table.
                if (strApp == "MPKC")
                {   // WDM Peak Count
                    // The RTSA reply for the peak count and multi-peak queries carries the
                    // application name first, for example MPKC,4.
                    ret = "MPKC," + GetQueryStringWDMPeakCount(ref msg);
                }
                else if (strApp == "MPK")
                {   // WDM Multi Peak
                    ret = "MPK," + GetQueryStringWDMMultiPeak(ref msg);
                }
                else if (strApp == "DFB")
                {   // DFB-LD
                    ret = GetQueryStringDFB(ref msg);
                }
                else if (strApp == "FP")
                {	// FP-LD
                    ret = GetQueryStringFP(ref msg);
                }
                else if (strApp == "LED")
                {	// LED
                    ret = GetQueryStringLED(ref msg);
                }
                else if (strApp == "PMD")
                {	// PMD
                    ret = GetQueryStringPMD(ref msg);
                }
                else if (strApp == "AMP")
                {	// AMP
                    ret = GetQueryStringAMP(ref msg);
                }
                else if (strApp == "WDM")
                {	// WDM
                    ret = GetQueryStringWDM(ref msg);
                }
                else if (strApp == "LD")
                {	// LD
                    ret = GetQueryStringLD(ref msg);
                }
                else if (strApp == "AMP2")
                {	// Multi AMP
                    ret = GetQueryStringAMP2(ref msg);
                }
                else if (strApp == "LDSNR")
                {	// LD-SNR 2004.01.24接続検討No.17対応 
                    ret = GetQueryStringLDSNR(ref msg);
                }
                else if (strApp == "LDNDW")
                {	// LDNDW 2005.01.17 LDND検討No.25対応
                    ret = GetQueryStringLDNDW(ref msg);
                }
                else if (strApp == "DFBNDW")
                {	// DFBNDW
                    ret = GetQueryStringDFBNDW(ref msg);
                }
                else if (strApp == "WFIL")
                {	// DWDM-Filter
                    ret = GetQueryStringWFIL(ref msg);
                }
                else if (strApp == "LDSBCO")
                {	// LDSBCO
                    ret = GetQueryStringLDSBCO(ref msg);
                }
                return ret;
            }
            else
            {
                // Raw command text held by the remote object. Every classification below is a
                // plain substring search on this string.
                string strCustomScpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;

                // The first match wins, so the order of these tests matters. OFFS:SOUR and SNO are
                // tested before plain SOUR, so :CALC:OFFS:SOUR becomes SCPI_CALC_OFFS_SOUR and not
                // SCPI_CALC_SOUR. A command holding none of the keywords keeps NATIVE_COMM.
                if (strCustomScpi.IndexOf("CPOW") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA_CPOW;
                }
                else if (strCustomScpi.IndexOf("CGA") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA_CGA;
                }
                else if (strCustomScpi.IndexOf("CNF") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA_CNF;
                }
                else if (strCustomScpi.IndexOf("CWAV") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA_CWAV;
                }
                else if (strCustomScpi.IndexOf("NCH") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA_NCH;
                }
                else if (strCustomScpi.IndexOf("AMPL") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_OFFS_AMPL;
                }
                else if (strCustomScpi.IndexOf("OFFSET:SOUR") != -1 ||
                         strCustomScpi.IndexOf("OFFS:SOUR") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_OFFS_SOUR;
                }
                else if (strCustomScpi.IndexOf("SNO") != -1)
                {
                    // OFFS_AMPL, OFFS_SOUR and SNO appear in none of the allow-lists below, so
                    // filtered applications answer ***. The unfiltered builders (MPKC, MPK,
                    // DFBNDW, LDSNR, LDNDW, LDSBCO) still run and format with whatever layout
                    // their formatter picks for that kind.
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_SNO;
                }
                else if (strCustomScpi.IndexOf("SOUR") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_SOUR;
                }
                else if (strCustomScpi.IndexOf("CENT") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_CENT;
                }
                else if (strCustomScpi.IndexOf("FWHM") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_FWHM;
                }
                else if (strCustomScpi.IndexOf("SIGM") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_SIGM;
                }
                else if (strCustomScpi.IndexOf("CSNR") != -1)
                {
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA_CSNR;
                }
                else if (strCustomScpi.IndexOf(":DATA:APR:") != -1)
                {
                    // The :DATA:APR: forms keep the native layout. The sub-keyword after it is
                    // turned into leading application and display-mode names, so GetApplication
                    // and the WDM and AMP2 builders read them as if the client had sent them as
                    // arguments.
                    this.m_ScpiComm = (int)ScpiComm.NATIVE_COMM;

                    // msg.Obj must already be an ArrayList of strings here. Its elements are
                    // copied behind the inserted names.
                    ArrayList var = (ArrayList)msg.Obj;
                    ArrayList array = new ArrayList();

                    // Trace: :CALC:DATA:APR:WTBL with the original argument list ["5"] becomes
                    // ["WDM","TBL","5"]. That list has three elements, so GetQueryStringWDM takes
                    // the single-peak path with display mode TBL and peak 5. :WSG with no
                    // arguments becomes ["WDM","SNR","GAV"], which returns the gain value.
                    if (strCustomScpi.IndexOf(":AMTB") != -1)
                    {
                        array.Add("AMP2");
                        array.Add("TBL");
                    }
                    else if (strCustomScpi.IndexOf(":DFBN") != -1)
                    {
                        array.Add("DFBNDW");
                    }
                    else if (strCustomScpi.IndexOf(":LDND") != -1)
                    {
                        array.Add("LDNDW");
                    }
                    else if (strCustomScpi.IndexOf(":LDSB") != -1)
                    {
                        array.Add("LDSBCO");
                    }
                    else if (strCustomScpi.IndexOf(":LDSN") != -1)
                    {
                        array.Add("LDSNR");
                    }
                    else if (strCustomScpi.IndexOf(":MPKC") != -1)
                    {
                        array.Add("MPKC");
                    }
                    else if (strCustomScpi.IndexOf(":WMPK") != -1)
                    {
                        array.Add("WDM");
                        array.Add("MPK");
                    }
                    else if (strCustomScpi.IndexOf(":WREL") != -1)
                    {
                        array.Add("WDM");
                        array.Add("REL");
                    }
                    else if (strCustomScpi.IndexOf(":WSNR") != -1)
                    {
                        array.Add("WDM");
                        array.Add("SNR");
                    }
                    else if (strCustomScpi.IndexOf(":WSG") != -1)
                    {
                        array.Add("WDM");
                        array.Add("SNR");
                        array.Add("GAV");
                    }
                    else if (strCustomScpi.IndexOf(":WTBL") != -1)
                    {
                        array.Add("WDM");
                        array.Add("TBL");
                    }
                    // The loop copies every original argument, in order, behind the inserted
                    // names. A sub-keyword that matched none of the tests inserts nothing, so the
                    // list is then just a copy of the original arguments.
                    if (var.Count != 0)
                    {
                        for (int i = 0; i < var.Count; i++)
                        {
                            array.Add((string)var[i]);
                        }
                    }
                    // msg is passed by ref, so the caller's message carries the rewritten list
                    // after this method returns.
                    msg.Obj = (object)array;
                }
                else if (strCustomScpi.IndexOf(":DATA") != -1 && strCustomScpi.IndexOf(":APR") == -1)
                {
                    // Plain :DATA without :APR selects SCPI_CALC_DATA, which several formatters
                    // build as a shorter list than the native one.
                    this.m_ScpiComm = (int)ScpiComm.SCPI_CALC_DATA;
                }

                // Stays *** when the chosen application's builder does not list the current
                // command kind.
                string ret_msg = "***";

                // Multi対応 SCPIについては、各機能で処理を行う
                if (msg == null)
                {
                    OutputError(ErrorCode.ERR_PARAM_SYSTEM_NULL_POINT);
                    throw new Exception();
                }

                // Resolved the same way as in the RTSA path. The difference is that most branches
                // below first check m_ScpiComm against a per-application allow-list.
                string appName = GetApplication(ref msg);
                if (appName == "MPKC")
                {	// WDM Peak Count
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        ret_msg = GetQueryStringWDMPeakCount(ref msg);
                    }
                    else
                    {
                        ret_msg = "MPKC," + GetQueryStringWDMPeakCount(ref msg);
                    }
                }
                else if (appName == "MPK")
                {	// WDM Multi Peak
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        ret_msg = GetQueryStringWDMMultiPeak(ref msg);
                    }
                    else
                    {
                        ret_msg = "MPK," + GetQueryStringWDMMultiPeak(ref msg);
                    }
                }
                else if (appName == "DFBNDW")
                {   // DFBNDW
                    ret_msg = GetQueryStringDFBNDW(ref msg);
                }
                else if (appName == "DFB")
                {	// DFB-LD
                    // DFB allow-list. These kinds are the ones that have layouts in
                    // GetConvertString(ResultDFBLD) or in its seeded defaults. A command
                    // classified as, for example, CGA leaves ret_msg at ***.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SIGM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringDFB(ref msg);
                    }
                }
                else if (appName == "FP")
                {	// FP-LD
                    // FP-LD allow-list. NATIVE, CWAV, SOUR and DATA are exactly the branches of
                    // GetConvertString(ResultFPLD).
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringFP(ref msg);
                    }
                }
                else if (appName == "LED")
                {	// LED
                    // LED accepts the widest set of single-field kinds, because its formatter has
                    // its own CENT, FWHM and SIGM layouts besides SOUR and DATA.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_CENT ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_FWHM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SIGM)
                    {
                        ret_msg = GetQueryStringLED(ref msg);
                    }
                }
                else if (appName == "PMD")
                {	// PMD
                    // PMD also accepts NCH, whose layout is just the peak count from
                    // GetConvertString(ResultPMD).
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringPMD(ref msg);
                    }
                }
                else if (appName == "AMP")
                {	// AMP
                    // AMP accepts CGA and CNF, which GetConvertString(ResultOptAmp) writes as a
                    // single gain or noise-figure value.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CGA ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CNF ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringAMP(ref msg);
                    }
                }
                else if (appName == "WDM")
                {	// WDM
                    // WDM accepts CPOW and CSNR as well as CWAV and NCH. Which of these yields
                    // real values depends on the display mode chosen inside GetQueryStringWDM.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringWDM(ref msg);
                    }
                }
                else if (appName == "LD")
                {	// LD
                    // LD accepts CWAV and CSNR, which GetConvertString(ResultLD) writes as one
                    // wavelength or as two SNR fields.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringLD(ref msg);
                    }
                }
                else if (appName == "AMP2")
                {	// Multi AMP
                    // Multi AMP accepts every data kind except CSNR, matching the single-field
                    // branches of the AMP2 per-peak method.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CGA ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CNF ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringAMP2(ref msg);
                    }
                }
                else if (appName == "LDSNR")
                {	// LD-SNR
                    // These three builders run for every command kind. They all format through
                    // GetConvertString(ResultLD), where kinds other than NATIVE, DATA, CWAV and
                    // CSNR leave that method's 10-field default.
                    ret_msg = GetQueryStringLDSNR(ref msg);
                }
                else if (appName == "LDNDW")
                {	// LDND-W
                    ret_msg = GetQueryStringLDNDW(ref msg);
                }
                else if (appName == "LDSBCO")
                {	// LDSBCO
                    ret_msg = GetQueryStringLDSBCO(ref msg);
                }
                else if (appName == "WFIL")
                {	// WDM-FLT
                    // The filter table accepts CPOW, CWAV, NCH and DATA besides the native form.
                    if ((this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM) ||
                        (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW) ||
                        (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV) ||
                        (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH) ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        ret_msg = GetQueryStringWFIL(ref msg);
                    }
                }
                return ret_msg;
            }
        }
        /// <summary>
        /// Resolves the application name for the query. With an empty argument list it maps the
        /// OSA_APPLI_SET value through strApply, so 6 gives WDM. A value outside 0..9 is reported
        /// as ERR_PARAM_SYSTEM_NULL_POINT and thrown. With arguments it validates the first one
        /// against the names accepted below.
        /// </summary>
        string GetApplication(ref DocMsg msg)
        {
            string Ret = null;
            // Position in this array is the mapping from the application parameter's value to a
            // name, so the order must follow that parameter's numbering.
            string[] strApply = { "OFF", "DFB", "FP", "LED", "PMD", "AMP", "WDM", "LD", "AMP2", "WFIL" };
            ArrayList nameArr = (ArrayList)msg.Obj;

            if (nameArr.Count == 0)
            {	// CURRENT
                Int64 Index = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_APPLI_SET);
                if (Index >= 0 && Index < strApply.GetLength(0))
                {
                    Ret = strApply[Index];
                }
                else
                {
                    OutputError(ErrorCode.ERR_PARAM_SYSTEM_NULL_POINT);
                    throw new Exception();
                }
            }
            else
            {
                // Only the first argument names the application. ToUpper uses the current culture,
                // so mixed-case input such as wdm is accepted.
                string CheckString = (string)nameArr[0];
                CheckString = CheckString.ToUpper();

                // Names that are not in strApply but have builders are accepted here before the
                // table search. OFF passes through the table search, because strApply contains it.
                if (CheckString == "MPKC")
                {
                    Ret = "MPKC";
                }
                else if (CheckString == "MPK")
                {
                    Ret = "MPK";
                }
                //2004.01.24接続検討No.17追加
                else if (CheckString == "LDSNR")
                {
                    Ret = "LDSNR";
                }
                //2005.01.17 LDND検討No.25対応コマンド追加 start
                else if (CheckString == "LDNDW")
                {
                    Ret = "LDNDW";
                }
                //2005.01.17 LDND検討No.25対応コマンド追加 end
                else if (CheckString == "DFBNDW")
                {
                    Ret = "DFBNDW";
                }
                //2005.01.17 LDSBCO対応コマンド追加 start
                else if (CheckString == "LDSBCO")
                {
                    Ret = "LDSBCO";
                }
                else
                {
                    int i, nEnd;
                    bool bExist = false;
                    nEnd = strApply.GetLength(0);
                    for (i = 0; i < nEnd; i++)
                    {
                        if (CheckString == strApply[i])
                        {
                            bExist = true;
                            Ret = CheckString;
                            break;
                        }
                    }
                    // A name outside both sets is reported as ERR_PARAM_QUERY_APPRESULT_FAIL and
                    // thrown, so the caller never sees a null name.
                    if (bExist != true)
                    {	// エラー
                        OutputError(ErrorCode.ERR_PARAM_QUERY_APPRESULT_FAIL);
                        throw new Exception();
                    }
                }
            }
            return Ret;
        }
        /// <summary>
        /// Returns the WDM display mode as MPK, SNR, REL or TBL. With zero or one argument it maps
        /// OSA_DISPDATA_MODE 0..3 onto that array and throws for any other value. With exactly
        /// three arguments it validates the second one, upper-cased. With any other count it
        /// returns null, but GetQueryStringWDM rejects those counts before calling this.
        /// </summary>
        string GetWDMDisplayMode(ref DocMsg msg)
        {
            string Ret = null;
            string[] displayMode = { "MPK", "SNR", "REL", "TBL" };
            ArrayList nameArr = (ArrayList)msg.Obj;

            if (nameArr.Count == 0 || nameArr.Count == 1)
            {
                // CURRENT
                Int64 Index = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_DISPDATA_MODE);
                if (Index >= 0 && Index < displayMode.GetLength(0))
                {
                    Ret = displayMode[Index];
                }
                else
                {
                    OutputError(ErrorCode.ERR_PARAM_SYSTEM_NULL_POINT);
                    throw new Exception();
                }
            }
            else if (nameArr.Count == 3)
            {
                // The second argument is the mode and the third is left to the caller. For
                // example, ["WDM","snr","3"] yields SNR.
                string CheckString = (string)nameArr[1];
                CheckString = CheckString.ToUpper();

                int i, nEnd;
                bool bExist = false;
                nEnd = displayMode.GetLength(0);
                for (i = 0; i < nEnd; i++)
                {
                    if (CheckString == displayMode[i])
                    {
                        bExist = true;
                        Ret = CheckString;
                        break;
                    }
                }
                if (bExist != true)
                {	// エラー
                    OutputError(ErrorCode.ERR_PARAM_QUERY_APPRESULT_FAIL);
                    throw new Exception();
                }
            }
            return Ret;
        }
        /// <summary>
        /// Returns the DFB-LD reply and accepts at most one argument, the application name. The
        /// starting string is seeded for SOUR and DATA by GetInitValue_strQueryScpiDFBLD and is
        /// returned only when the manager has no result. Once an object is returned, the whole
        /// reply, placeholders included, comes from GetConvertString.
        /// </summary>
        private string GetQueryStringDFB(ref DocMsg msg)
        {
            string strQuery = "-999.99,-1,-1,-999.99,-1,-999.99,-1,-1,-999.99,-1";

            GetInitValue_strQueryScpiDFBLD(ref strQuery);

            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count < 0 || val.Count > 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            // GetRemoteMsg fills wkObj and reports whether a result exists. The cast assumes the
            // DFB-LD manager returns a ResultDFBLD, and any other type would throw
            // InvalidCastException.
            if (DFBLDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                strQuery = GetConvertString((ResultDFBLD)wkObj);
            }

            return strQuery;
        }
        /// <summary>
        /// Returns the DFB-LD reply plus one field for MainNdBWidth. Unless OSA_APPLI_SET equals
        /// Application.DFB, the reply is *** (DFBNDW,*** in RTSA) and no result is read. When the
        /// manager has no result, the 11-field default is returned.
        /// </summary>
        private string GetQueryStringDFBNDW(ref DocMsg msg)
        {
            string strQuery = "-999.99,-1,-1,-999.99,-1,-999.99,-1,-1,-999.99,-1,-1";
            ArrayList val = (ArrayList)msg.Obj;
            RemoteLanguage.Mode mode = this.getLanguageMode();

            if (val.Count < 0 || val.Count > 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            if (DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_APPLI_SET) != (Int64)Application.DFB)
            {
                if (mode != RemoteLanguage.Mode.RTSA)
                {
                    strQuery = "***";
                }
                else
                {
                    strQuery = "DFBNDW,***";
                }
            }
            else
            {
                Object wkObj = null;
                if (DFBLDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
                {
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery = GetConvertString((ResultDFBLD)wkObj);
                    }
                    else
                    {
                        strQuery = "DFBNDW," + GetConvertString((ResultDFBLD)wkObj);
                    }
                    // The width field is always appended after the converted string. An invalid
                    // result therefore still gets a trailing width field, taken from whatever
                    // MainNdBWidth holds.
                    strQuery += ",";
                    // MainNdBWidth of -1 or Int32.MinValue is written as -1. Any other value is
                    // divided by 1000 in decimal, so 1234 gives 1.234. The non-RTSA path then
                    // passes that text through ConvertNMtoM.
                    if (((ResultDFBLD)wkObj).MainNdBWidth == -1 ||
                        ((ResultDFBLD)wkObj).MainNdBWidth == Int32.MinValue)
                    {
                        strQuery += "-1";
                    }
                    else
                    {
                        mode = this.getLanguageMode();
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery += this.ConvertNMtoM((((decimal)((ResultDFBLD)wkObj).MainNdBWidth) / 1000).ToString("0.###"));
                        }
                        else
                        {
                            strQuery += (((decimal)((ResultDFBLD)wkObj).MainNdBWidth) / 1000).ToString("0.###");
                        }
                    }

                }
            }

            return strQuery;
        }
        /// <summary>
        /// Returns the FP-LD reply and accepts at most one argument. The placeholder is seeded for
        /// SOUR and DATA and is replaced whenever the FP-LD manager returns an object.
        /// </summary>
        private string GetQueryStringFP(ref DocMsg msg)
        {
            string strQuery = "-1,-1,-1,-999.99,-1,-1,-999.99,-1";

            GetInitValue_strQueryScpiFPLD(ref strQuery);

            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count < 0 || val.Count > 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            if (FPLDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                strQuery = GetConvertString((ResultFPLD)wkObj);
            }
            return strQuery;
        }
        /// <summary>
        /// Builds the LED reply. RTSA uses the plain 9-field default. The SCPI path seeds
        /// layout-specific defaults, and for command text containing SIGM it reduces both the
        /// no-result case and an all-placeholder reply to a single -1, which matches the one-field
        /// sigma layout.
        /// </summary>
        private string GetQueryStringLED(ref DocMsg msg)
        {
            if (getLanguageMode() == RemoteLanguage.Mode.RTSA)
            {
                string strQuery = "-1,-1,-1,-1,-1,-999.99,-999.99,-999.99,-1";
                ArrayList val = (ArrayList)msg.Obj;
                if (val.Count < 0 || val.Count > 1)
                {
                    OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                    throw new Exception();
                }

                Object wkObj = null;
                if (LEDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
                {
                    strQuery = GetConvertString((ResultLED)wkObj);
                }
                return strQuery;
            }
            else
            {
                string strQuery = "-1,-1,-1,-1,-1,-999.99,-999.99,-999.99,-1";

                GetInitValue_strQueryScpiLED(ref strQuery);

                ArrayList val;
                string strCustomScpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                
                // The test is on the raw text rather than on m_ScpiComm. Any SIGM anywhere in the
                // command, for example in :CALC:SIGM, produces the single -1 when no result is
                // available.
                if (strCustomScpi.IndexOf("SIGM") > -1)
                {
                    strQuery = "-1";
                }

                val = (ArrayList)msg.Obj;
                if (val.Count < 0 || val.Count > 1)
                {
                    OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                    throw new Exception();
                }

                Object wkObj = null;
                if (LEDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
                {
                    strQuery = GetConvertString((ResultLED)wkObj);

                    // GetConvertString(ResultLED) does not seed a default for SIGM, so a null or
                    // invalid result comes back as the full 9-field default. This comparison
                    // catches exactly that string and turns it into -1.
                    if (strCustomScpi.IndexOf("SIGM") > -1 &&
                        strQuery == "-1,-1,-1,-1,-1,-999.99,-999.99,-999.99,-1")
                    {
                        strQuery = "-1";
                    }
                }
                return strQuery;
            }
        }
        /// <summary>
        /// Returns the PMD reply, four fields by default, and accepts at most one argument. No SCPI
        /// seeding is applied, so a CWAV or NCH query with no result still returns -1,-1,-1,-1.
        /// </summary>
        private string GetQueryStringPMD(ref DocMsg msg)
        {
            string strQuery = "-1,-1,-1,-1";

            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count < 0 || val.Count > 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            if (PMDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                strQuery = GetConvertString((ResultPMD)wkObj);
            }
            return strQuery;
        }
        /// <summary>
        /// Returns the optical amplifier reply and accepts at most one argument. No SCPI seeding is
        /// applied, so a CGA query with no result returns the full 5-field default.
        /// </summary>
        private string GetQueryStringAMP(ref DocMsg msg)
        {
            string strQuery = "-999.99,-999.99,-1,-999.99,-1";
            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count < 0 || val.Count > 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            if (OptAmpResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                strQuery = GetConvertString((ResultOptAmp)wkObj);
            }
            return strQuery;
        }
        /// <summary>
        /// Dispatches WDM queries by display mode. Zero or one argument returns the whole table for
        /// the current mode. Three arguments return one peak, where the third argument is a peak
        /// number, or GAV for the gain in SNR mode. Any other count throws
        /// ERR_PARAM_INCORRECT_ARRAY_SIZE, and the display mode is resolved only after that count
        /// check.
        /// </summary>
        private string GetQueryStringWDM(ref DocMsg msg)
        {
            string Ret;
            ArrayList nameArr = (ArrayList)msg.Obj;

            RemoteLanguage.Mode mode = this.getLanguageMode();
            Ret = "***";

            bool bType = false;
            if (nameArr.Count == 0 || nameArr.Count == 1)
            {
                bType = true;
            }
            else if (nameArr.Count == 3)
            {
                bType = false;
            }
            else
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            // Display Mode取得
            string strMode = GetWDMDisplayMode(ref msg);


            // Peak参加取得
            Int64 Peak;
            // The result is fetched once and shared by every branch. With no result, scaleVal
            // stays null and each formatter returns its default, which is why none of them may
            // assume a non-null argument.
            Object wkObj = null;
            ResultWDM scaleVal = null;
            if (WDMResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                scaleVal = (ResultWDM)wkObj;
            }

            // With zero or one argument GetWDMDisplayMode either returns one of the four modes or
            // throws, so one of these branches always replaces Ret.
            if (bType == true)
            {	// CURRENT
                if (strMode == "MPK")
                {	// 波長/レベル
                    Ret = GetQueryStringWDMMultiPeak(scaleVal);
                }
                else if (strMode == "SNR")
                {	// 波長/レベル/SNR
                    Ret = GetQueryStringWDMSnr(scaleVal);
                }
                else if (strMode == "REL")
                {	// リファレンス波長差/対相対損失
                    Ret = GetQueryStringWDMRelative(scaleVal);
                }
                else if (strMode == "TBL")
                {	// 対相対損失(テーブル)
                    Ret = GetQueryStringWDMTable(scaleVal);
                }
            }
            else
            {
                // The third argument is either GAV or a peak number. GAV is recognised only in SNR
                // mode. In any other mode GAV reaches Int64.Parse, fails, and is reported as
                // ERR_PARAM_WDM_INVALID_PEAK.
                string CheckString = (string)nameArr[2];
                CheckString = CheckString.ToUpper();
                if (strMode == "SNR" && CheckString == "GAV")
                {	// Gain
                    // GainVal is divided by 1000 in decimal, so 15230 gives 15.23. With no valid
                    // result Ret stays ***.
                    if (scaleVal != null && scaleVal.bValid != false)
                    {
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            Ret = ConvertDB((((decimal)scaleVal.GainVal) / 1000).ToString("0.##"));
                        }
                        else
                        {
                            Ret = (((decimal)scaleVal.GainVal) / 1000).ToString("0.##");
                        }
                    }
                }
                else
                {
                    try
                    {
                        // The catch takes every exception from Int64.Parse, so text such as 3.0,
                        // an empty string or a number beyond Int64 all become the invalid-peak
                        // error.
                        Peak = Int64.Parse(CheckString);
                    }
                    catch
                    {
                        OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                        throw new Exception();
                    }

                    // This branch also runs in RTSA mode, because the RTSA path calls this method
                    // as well. There the reply repeats the application and mode, for example
                    // WDM,MPK,1550.12,-10.5 for one peak.
                    if (strMode == "MPK")
                    {	// 波長/レベル
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            Ret = GetQueryStringWDMMultiPeak(scaleVal, Peak);
                        }
                        else
                        {
                            Ret = "WDM,MPK," + GetQueryStringWDMMultiPeak(scaleVal, Peak);
                        }
                    }
                    else if (strMode == "SNR")
                    {	// 波長/レベル/SNR
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            Ret = GetQueryStringWDMSnr(scaleVal, Peak);
                        }
                        else
                        {
                            Ret = "WDM,SNR," + GetQueryStringWDMSnr(scaleVal, Peak);
                        }
                    }
                    else if (strMode == "REL")
                    {	// リファレンス波長差/対相対損失
                        // Ref. No. 取得
                        Int64 RefNo = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_WDM_REL_REF_NO);
                        // The reference channel is read from OSA_WDM_REL_REF_NO, not from the
                        // request. The per-peak method checks it against 1..300 and the detail
                        // array, and returns its default when it falls outside.
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            Ret = GetQueryStringWDMRelative(scaleVal, Peak, RefNo);
                        }
                        else
                        {
                            Ret = "WDM,REL," + GetQueryStringWDMRelative(scaleVal, Peak, RefNo);
                        }
                    }
                    else if (strMode == "TBL")
                    {	// 対相対損失(テーブル)
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            Ret = GetQueryStringWDMTable(scaleVal, Peak);
                        }
                        else
                        {
                            Ret = "WDM,TBL," + GetQueryStringWDMTable(scaleVal, Peak);
                        }

                    }
                }
            }
            return Ret;
        }
        /// <summary>
        /// Returns the WDM peak count. The argument list must hold exactly one element, the
        /// application name, as GetQueryString's MPKC path and the :MPKC rewrite both produce. With
        /// no valid result the reply is -1.
        /// </summary>
        private string GetQueryStringWDMPeakCount(ref DocMsg msg)
        {
            string strQuery = "-1";

            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count != 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            if (WDMResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                ResultWDM result = (ResultWDM)wkObj;
                if (result != null && result.bValid != false)
                {
                    strQuery = result.PeakCount.ToString("0");
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Expects exactly two arguments: the application name and a peak number. The peak text is
        /// parsed only when the WDM manager has a result. With no result, even a malformed peak
        /// returns -1,-999.99 rather than an error.
        /// </summary>
        private string GetQueryStringWDMMultiPeak(ref DocMsg msg)
        {
            string strQuery = "-1,-999.99";

            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count != 2)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            if (WDMResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                ResultWDM result = (ResultWDM)wkObj;
                Int64 Peak;
                string strPeak = (string)val[1];

                strPeak = strPeak.ToUpper();
                try
                {
                    Peak = Int64.Parse(strPeak);
                }
                catch
                {
                    OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                    throw new Exception();
                }
                strQuery = GetQueryStringWDMMultiPeak(result, Peak);
            }

            return strQuery;
        }
        /// <summary>
        /// Builds the whole multi-peak list. NATIVE and DATA give a count and then wave and level
        /// pairs, for example 2,w1,l1,w2,l2. NCH gives only the count. CWAV or CPOW give one value
        /// per peak with no count, such as +1.55012000E-006,+1.55092000E-006.
        /// </summary>
        private string GetQueryStringWDMMultiPeak(ResultWDM result)
        {
            string strQuery = "-1,-1,-999.99";

            GetInitValue_strQueryScpi(ref strQuery);

            // In SCPI mode under CSNR this layout has no SNR field, so the seeded -999.99 is
            // returned without reading the result.
            if ((IsGetQueryStringWDMMultiPeakSCPI() == false))
            {
                return strQuery;
            }

            if (result != null && result.bValid != false)
            {
                int i;
                Int64 Peak;
                Peak = result.PeakCount;

                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                    this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = Peak.ToString();
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    strQuery = Peak.ToString();
                    return strQuery;
                }
                else
                {
                    strQuery = "";
                }

                // Comma rule: when a count header was written, every entry gets a leading comma.
                // Without a header, only entries after the first do. A PeakCount above 300 throws
                // inside the per-peak call, and one beyond Detail.Length produces that peak's
                // default.
                for (i = 1; i <= Peak; i++)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA ||
                        i > 1)
                    {
                        strQuery += ",";
                    }
                    strQuery += GetQueryStringWDMMultiPeak(result, i);
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Formats one peak, given 1-based. A number outside 1..300 throws. Detail.Length &gt;=
        /// peak guarantees that index peak-1 exists. A null or invalid detail, or an unlisted
        /// command kind, leaves the default -1,-999.99.
        /// </summary>
        private string GetQueryStringWDMMultiPeak(ResultWDM result, Int64 peak)
        {
            string strQuery = "-1,-999.99";

            if (peak < 1 || peak > m_PeakDipDataMax)
            {
                OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                throw new Exception();
            }
            if (result != null && result.bValid != false && result.Detail != null && result.Detail.Length >= peak)
            {
                peak--;
                ResultWDMDetail wkDetail = result.Detail[peak];
                if (wkDetail != null && wkDetail.bValid != false)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        RemoteLanguage.Mode mode = this.getLanguageMode();
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            // Wave is divided by 1e9 and written with a sign, eight decimals and a
                            // three-digit exponent, so 1550.12 gives +1.55012000E-006. Level uses
                            // the same pattern without scaling, so -10.5 gives -1.05000000E+001.
                            strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                            strQuery += ",";
                            strQuery += (wkDetail.DoubleLevel).ToString("+0.00000000E+000;-0.00000000E+000");
                        }
                        else
                        {
                            // In RTSA, wave keeps up to three decimals and level up to two, so
                            // 1550.1234 and -10.456 become 1550.123 and -10.46.
                            strQuery = (wkDetail.DoubleWave).ToString("0.###");
                            strQuery += ",";
                            strQuery += wkDetail.DoubleLevel.ToString("0.##");
                        }
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                    {
                        strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW)
                    {
                        strQuery = (wkDetail.DoubleLevel).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Builds the whole SNR list with the same count-header and comma rules as the multi-peak
        /// list. Here CSNR is not blocked, so it yields one SNR value per peak.
        /// </summary>
        private string GetQueryStringWDMSnr(ResultWDM result)
        {
            string strQuery = "-1,-1,-999.99,-999.99,-1";
            GetInitValue_strQueryScpi(ref strQuery);

            if (result != null && result.bValid != false)
            {
                int i;
                Int64 Peak;
                Peak = result.PeakCount;

                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                    this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = Peak.ToString();
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    strQuery = Peak.ToString();
                    return strQuery;
                }
                else
                {
                    strQuery = "";
                }

                for (i = 1; i <= Peak; i++)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA ||
                        i > 1)
                    {
                        strQuery += ",";
                    }
                    strQuery += GetQueryStringWDMSnr(result, i);
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Formats one peak as wave, level, SNR and a detection-side label. The algorithm parameter
        /// is read before the range check, so it is fetched even when the peak number then throws.
        /// Under CWAV, CSNR or CPOW the reply is the single matching value.
        /// </summary>
        private string GetQueryStringWDMSnr(ResultWDM result, Int64 peak)
        {
            string strQuery = "-1,-999.99,-999.99,-1";
            Int64 weightType = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_WDM_ALGORITHM);

            if (peak < 1 || peak > m_PeakDipDataMax)
            {
                OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                throw new Exception();
            }
            if (result != null && result.bValid != false && result.Detail != null && result.Detail.Length >= peak)
            {
                peak--;
                ResultWDMDetail wkDetail = result.Detail[peak];
                if (wkDetail != null && wkDetail.bValid != false)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        RemoteLanguage.Mode mode = this.getLanguageMode();
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                            strQuery += ",";
                            strQuery += wkDetail.DoubleLevel.ToString("+0.00000000E+000;-0.00000000E+000");
                            strQuery += ",";
                            // GetValueFormatString writes -999.99 for any SNR at or below -120.
                            // Above that threshold it passes the value, rounded to two decimals,
                            // through ConvertDB.
                            strQuery += this.GetValueFormatString(wkDetail.DoubleSNR, "0.##", "-999.99");
                            strQuery += ",";
                        }
                        else
                        {
                            strQuery = (wkDetail.DoubleWave).ToString("0.###");
                            strQuery += ",";
                            strQuery += wkDetail.DoubleLevel.ToString("0.##");
                            strQuery += ",";
                            strQuery += this.GetValueFormatString(wkDetail.DoubleSNR, "0.##", "-999.99");
                            strQuery += ",";
                        }

                        // With the BOTH_SIDE_FIT algorithm the label depends only on the SNR:
                        // above -999 gives FITTING, otherwise ERR. With any other algorithm,
                        // SearchType 0, 1 and 2 give LEFT, RIGHT and AVERAGE, and any other value
                        // gives ERR.
                        if (weightType == (Int64)WdmPeakDetParameter.BOTH_SIDE_FIT)
                        {
                            if (wkDetail.DoubleSNR > -999)
                            {
                                strQuery += "FITTING";
                            }
                            else
                            {
                                strQuery += "ERR";
                            }
                        }
                        else if (wkDetail.SearchType == 0)
                        {   // CHDETSIDE_L
                            strQuery += "LEFT";
                        }
                        else if (wkDetail.SearchType == 1)
                        {   // CHDETSIDE_R
                            strQuery += "RIGHT";
                        }
                        else if (wkDetail.SearchType == 2)
                        {   // avarage
                            strQuery += "AVERAGE";
                        }
                        else
                        {
                            strQuery += "ERR";
                        }
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                    {
                        strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR)
                    {
                        strQuery = this.GetValueFormatString(wkDetail.DoubleSNR, "0.##", "-999.99");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW)
                    {
                        strQuery = wkDetail.DoubleLevel.ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Builds the relative list. In NATIVE and DATA the header holds both the peak count and
        /// the reference number, for example 4,2, before each peak's fields. CSNR in SCPI mode
        /// returns the seeded -999.99 at once, and NCH returns the count alone.
        /// </summary>
        private string GetQueryStringWDMRelative(ResultWDM result)
        {
            string strQuery = "-1,-1,-1,-1,-1,-999.99,-999.99";
            GetInitValue_strQueryScpi(ref strQuery);

            if ((IsGetQueryStringWDMRelativeSCPI() == false))
            {
                return strQuery;
            }

            if (result != null && result.bValid != false)
            {
                int i;
                Int64 Peak;
                Int64 refNo;
                Peak = result.PeakCount;
                refNo = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_WDM_REL_REF_NO);

                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                    this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = Peak.ToString() + "," + refNo.ToString();
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    strQuery = Peak.ToString();
                    return strQuery;
                }
                else
                {
                    strQuery = "";
                }

                for (i = 1; i <= Peak; i++)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA ||
                        i > 1)
                    {
                        strQuery += ",";
                    }
                    strQuery += GetQueryStringWDMRelative(result, i, refNo);
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Formats one peak relative to its predecessor and to the reference channel. Both the peak
        /// and refno must lie within 1..300 and within Detail.Length, and both details must be
        /// valid. Otherwise the seeded default is returned.
        /// </summary>
        private string GetQueryStringWDMRelative(ResultWDM result, Int64 peak, Int64 refno)
        {
            string strQuery = "-1,-1,-1,-999.99,-999.99";
            GetInitValue_strQueryScpi(ref strQuery);

            if (peak < 1 || peak > m_PeakDipDataMax)
            {
                OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                throw new Exception();
            }
            if (refno >= 1 && refno <= m_PeakDipDataMax
                && result != null && result.bValid != false && result.Detail != null
                && result.Detail.Length >= peak && result.Detail.Length >= refno)
            {
                peak--;
                refno--;
                ResultWDMDetail wkDetail = result.Detail[peak];
                ResultWDMDetail refDetail = result.Detail[refno];
                if (wkDetail != null && refDetail != null
                    && wkDetail.bValid != false && refDetail.bValid != false)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        RemoteLanguage.Mode mode = this.getLanguageMode();
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery = ConvertNMtoM(wkDetail.DoubleWave.ToString("0.###"));
                            strQuery += ",";
                            // peak has already been decremented, so 0 is the first channel. It has
                            // no predecessor, so its spacing is written as 0.
                            if (peak == 0)
                            {
                                strQuery += "0";
                            }
                            else
                            {
                                // The spacing uses the integer Wave fields divided by 1000 in
                                // decimal. For example, 1550800 minus 1550000 gives 0.8.
                                strQuery += ConvertNMtoM((((decimal)(wkDetail.Wave - result.Detail[peak - 1].Wave)) / 1000).ToString("0.###"));
                            }
                            strQuery += ",";
                            // Offset from the reference channel, on the same scale as the spacing.
                            // It is negative when this peak's Wave is below the reference's.
                            strQuery += ConvertNMtoM((((decimal)(wkDetail.Wave - refDetail.Wave)) / 1000).ToString("0.###"));
                            strQuery += ",";
                            strQuery += ConvertDB(wkDetail.DoubleLevel.ToString("0.##"));
                            strQuery += ",";
                            // Level difference to the reference from the integer Level fields
                            // divided by 1000. For example, -12340 against -10000 gives -2.34.
                            strQuery += ConvertDB((((decimal)(wkDetail.Level - refDetail.Level)) / 1000).ToString("0.##"));
                        }
                        else
                        {
                            strQuery = (wkDetail.DoubleWave).ToString("0.###");
                            strQuery += ",";
                            if (peak == 0)
                            {
                                strQuery += "0";
                            }
                            else
                            {
                                strQuery += (((decimal)(wkDetail.Wave - result.Detail[peak - 1].Wave)) / 1000).ToString("0.###");
                            }
                            strQuery += ",";
                            strQuery += (((decimal)(wkDetail.Wave - refDetail.Wave)) / 1000).ToString("0.###");
                            strQuery += ",";
                            strQuery += (wkDetail.DoubleLevel).ToString("0.##");
                            strQuery += ",";
                            strQuery += (((decimal)(wkDetail.Level - refDetail.Level)) / 1000).ToString("0.##");
                        }
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                    {
                        strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW)
                    {
                        strQuery = (wkDetail.DoubleLevel).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Builds the table view. The count header is written for NATIVE, and for DATA only with
        /// :APR. NCH returns the count alone. For DATA without :APR, each peak's native fields are
        /// rearranged into a shorter line that starts with the channel number.
        /// </summary>
        private string GetQueryStringWDMTable(ResultWDM result)
        {
            string strQuery = "-1,-1,-1,-999.99,-999.99,-1,-1,-1";
            GetInitValue_strQueryScpi(ref strQuery);

            if (result != null && result.bValid != false)
            {
                int i;
                Int64 Peak;
                Peak = result.PeakCount;

                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM)
                {
                    strQuery = Peak.ToString();
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    strQuery = Peak.ToString();
                    return strQuery;
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    // In SCPI_CALC_DATA the count header is written only for the :APR form. The
                    // plain :DATA form starts empty.
                    if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":APR") >= 0)
                    {
                        strQuery = Peak.ToString(); 
                    }
                    else
                    {
                        strQuery = ""; 
                    }
                   
                }
                else
                {
                    strQuery = "";
                }

                for (i = 1; i <= Peak; i++)
                {
                    // The first test handles NATIVE and every entry after the first. The else-if
                    // is reached only for the first entry of other kinds, and it adds a leading
                    // comma only for DATA with :APR, since only that form has a count header.
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM || i > 1)
                    {
                        strQuery += ",";
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA || i > 1)
                    {
                        if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":APR") >= 0)
                        {
                            strQuery += ",";
                        }
                    }
                    string wkStr = GetQueryStringWDMTable(result, i);

                    // The native per-peak fields are 0 wave, 1 frequency, 2 level, 3 SNR, 4 side
                    // label, 5 wave spacing and 6 frequency spacing. They are rebuilt as
                    // ch,wave,level,spacing,-999.99,-999.99,SNR. Both real output and the 7-field
                    // default have index 5, so the split never runs short.
                    if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA &&
                        ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":APR") < 0)
                    {
                        string[] output = wkStr.Split(',');

                        wkStr = i.ToString();					// ch
                        wkStr = wkStr + "," + output[0];		// wave
                        wkStr = wkStr + "," + output[2];
                        wkStr = wkStr + "," + output[5];

                        wkStr = wkStr + ",-999.99";
                        wkStr = wkStr + ",-999.99";

                        wkStr = wkStr + "," + output[3];
                    }

                    strQuery += wkStr;
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Formats one table row: wave, frequency, level, SNR, side label, wave spacing and
        /// frequency spacing. A peak outside 1..300 throws, and a missing or invalid detail keeps
        /// the default. CWAV, CSNR and CPOW give a single value.
        /// </summary>
        private string GetQueryStringWDMTable(ResultWDM result, Int64 peak)
        {
            Int64 weightType = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_WDM_ALGORITHM);
            string strQuery = "-1,-1,-999.99,-999.99,-1,-1,-1";
            GetInitValue_strQueryScpi(ref strQuery);

            if (peak < 1 || peak > m_PeakDipDataMax)
            {
                OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                throw new Exception();
            }
            if (result != null && result.bValid != false && result.Detail != null
                && result.Detail.Length >= peak)
            {
                peak--;
                ResultWDMDetail wkDetail = result.Detail[peak];
                if (wkDetail != null && wkDetail.bValid != false)
                {
                    DocParamLib paramLib;
                    paramLib = DocParamLib.GetInstance();

                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        RemoteLanguage.Mode mode = this.getLanguageMode();
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery = ConvertNMtoM(wkDetail.DoubleWave.ToString("0.###"));
                            strQuery += ",";
                            // A result of exactly 1000.0 from ConvertWlToFreq is written as -1
                            // rather than as a frequency. The same test guards both frequencies
                            // used for the spacing below.
                            double wl = (double)paramLib.ConvertWlToFreq(wkDetail.DoubleWave);
                            if (wl != 1000.0)
                            {
                                strQuery += ConvertTHZtoHZ(wl.ToString("0.####"));
                            }
                            else
                            {
                                strQuery += "-1";
                            }
                            strQuery += ",";
                            strQuery += ConvertDB(wkDetail.DoubleLevel.ToString("0.##"));
                            strQuery += ",";
                            strQuery += this.GetValueFormatString(wkDetail.DoubleSNR, "0.##", "-999.99");
                            strQuery += ",";
                        }
                        else
                        {
                            strQuery = (wkDetail.DoubleWave).ToString("0.###");
                            strQuery += ",";
                            double wl = (double)paramLib.ConvertWlToFreq(wkDetail.DoubleWave);
                            if (wl != 1000.0)
                            {
                                strQuery += wl.ToString("0.####");
                            }
                            else
                            {
                                strQuery += "-1";
                            }
                            strQuery += ",";
                            strQuery += wkDetail.DoubleLevel.ToString("0.##");
                            strQuery += ",";
                            strQuery += this.GetValueFormatString(wkDetail.DoubleSNR, "0.##", "-999.99");
                            strQuery += ",";
                        }

                        if (weightType == (Int64)WdmPeakDetParameter.BOTH_SIDE_FIT)
                        {
                            if (wkDetail.DoubleSNR > -999)
                            {
                                strQuery += "FITTING";
                            }
                            else
                            {
                                strQuery += "ERR";
                            }
                        }
                        else if (wkDetail.SearchType == 0)
                        {   // CHDETSIDE_L
                            strQuery += "LEFT";
                        }
                        else if (wkDetail.SearchType == 1)
                        {   // CHDETSIDE_R
                            strQuery += "RIGHT";
                        }
                        else if (wkDetail.SearchType == 2)
                        {   // avarage
                            strQuery += "AVERAGE";
                        }
                        else
                        {
                            strQuery += "ERR";
                        }
                        strQuery += ",";

                        // peak was decremented, so 0 is the first channel. It has no predecessor
                        // and gets 0,0 for both spacings.
                        if (peak == 0)
                        {
                            strQuery += "0,0";
                        }
                        else if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery += ConvertNMtoM((((decimal)(wkDetail.Wave - result.Detail[peak - 1].Wave)) / 1000).ToString("0.###"));
                            strQuery += ",";
                            double oldWl = (double)paramLib.ConvertWlToFreq(result.Detail[peak - 1].DoubleWave);
                            double Wl = (double)paramLib.ConvertWlToFreq(wkDetail.DoubleWave);
                            if (oldWl != 1000.0 && Wl != 1000.0)
                            {
                                // Both frequencies are multiplied by 1000 before GetFreqDiff,
                                // whose third argument is 1. This path divides the difference by
                                // 1000 and writes up to four decimals through ConvertTHZtoHZ. The
                                // RTSA branch below writes the undivided difference with one
                                // decimal.
                                double diff = (double)paramLib.GetFreqDiff((double)(oldWl * 1000), (double)(Wl * 1000), 1);
                                diff = diff / 1000.0;
                                strQuery += ConvertTHZtoHZ(diff.ToString("0.####"));
                            }
                            else
                            {
                                strQuery += "-1";
                            }
                        }
                        else
                        {
                            strQuery += (((decimal)(wkDetail.Wave - result.Detail[peak - 1].Wave)) / 1000).ToString("0.###");
                            strQuery += ",";
                            double oldWl = (double)paramLib.ConvertWlToFreq(result.Detail[peak - 1].DoubleWave);
                            double Wl = (double)paramLib.ConvertWlToFreq(wkDetail.DoubleWave);
                            if (oldWl != 1000.0 && Wl != 1000.0)
                            {
                                double diff = (double)paramLib.GetFreqDiff((double)(oldWl * 1000), (double)(Wl * 1000), 1);
                                strQuery += diff.ToString("###0.#");
                            }
                            else
                            {
                                strQuery += "-1";
                            }
                        }
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                    {
                        strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR)
                    {
                        strQuery = this.GetValueFormatString(wkDetail.DoubleSNR, "0.##", "-999.99");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW)
                    {
                        strQuery = wkDetail.DoubleLevel.ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                }
            }

            return strQuery;
        }

        /// <summary>
        /// Returns the LD reply and accepts at most one argument. Without a result from the LD
        /// manager, the 10-field default is returned in both languages.
        /// </summary>
        private string GetQueryStringLD(ref DocMsg msg)
        {
            string strQuery = "-1,-1,-1,-999.99,-1,-999.99,-1,-999.99,-999.99,-999.99";
            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count < 0 || val.Count > 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            Object wkObj = null;
            if (LDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                strQuery = GetConvertString((ResultLD)wkObj);
            }
            return strQuery;
        }
        /// <summary>
        /// Returns the LD reply plus the signal peak wave and level, and requires exactly one
        /// argument. Unless OSA_APPLI_SET equals Application.LD_SNR the reply is *** (LDSNR,*** in
        /// RTSA). When the application matches but no result exists, the prefixed default string is
        /// returned unchanged in either language.
        /// </summary>
        private string GetQueryStringLDSNR(ref DocMsg msg)
        {
            string strQuery = "LDSNR,-1,-1,-1,-999.99,-999.99,-1,-999.99,-1,-999.99,-1,-999.99";
            ArrayList val = (ArrayList)msg.Obj;
            RemoteLanguage.Mode mode = this.getLanguageMode();

            if (val.Count != 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            if (DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_APPLI_SET) != (Int64)Application.LD_SNR)
            {
                if (mode != RemoteLanguage.Mode.RTSA)
                {
                    strQuery = "***";
                }
                else
                {
                    strQuery = "LDSNR,***";
                }
            }
            else
            {
                Object wkObj = null;
                if (LDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
                {
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery = GetConvertString((ResultLD)wkObj);
                    }
                    else
                    {
                        strQuery = "LDSNR," + GetConvertString((ResultLD)wkObj);
                    }

                    // An invalid result has already produced the converter's placeholder fields,
                    // and two more placeholders are appended for the signal peak so the field
                    // count stays the same.
                    if (!((ResultLD)wkObj).bValid)
                    {
                        strQuery += ",-1,-999.99";
                    }
                    else if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery += ",";
                        strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleSignalPeakWave.ToString("0.###"));
                        strQuery += ",";
                        strQuery += this.ConvertDB(((ResultLD)wkObj).DoubleSignalPeakLevel.ToString("0.##"));
                    }
                    else
                    {
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleSignalPeakWave.ToString("0.###");
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleSignalPeakLevel.ToString("0.##");
                    }
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Same as the LD-SNR reply with one more field, the n-dB width. It uses the same LD_SNR
        /// application check and the same LD manager, so both queries read the same stored result.
        /// </summary>
        private string GetQueryStringLDNDW(ref DocMsg msg)
        {
            string strQuery = "LDNDW,-1,-1,-1,-999.99,-999.99,-1,-999.99,-1,-999.99,-1,-999.99,-1";
            ArrayList val = (ArrayList)msg.Obj;
            RemoteLanguage.Mode mode = this.getLanguageMode();

            if (val.Count != 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            if (DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_APPLI_SET) != (Int64)Application.LD_SNR)
            {
                if (mode != RemoteLanguage.Mode.RTSA)
                {
                    strQuery = "***";
                }
                else
                {
                    strQuery = "LDNDW,***";
                }
            }
            else
            {
                Object wkObj = null;
                if (LDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
                {
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery = GetConvertString((ResultLD)wkObj);
                    }
                    else
                    {
                        strQuery = "LDNDW," + GetConvertString((ResultLD)wkObj);
                    }

                    if (!((ResultLD)wkObj).bValid)
                    {
                        strQuery += ",-1,-999.99";
                    }
                    else if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery += ",";
                        strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleSignalPeakWave.ToString("0.###"));
                        strQuery += ",";
                        strQuery += this.ConvertDB(((ResultLD)wkObj).DoubleSignalPeakLevel.ToString("0.##"));
                    }
                    else
                    {
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleSignalPeakWave.ToString("0.###");
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleSignalPeakLevel.ToString("0.##");
                    }

                    strQuery += ",";

                    // A width of Double.MinValue is written as -1. This field is appended even
                    // when bValid is false, so it takes whatever DoubleNdbWidth holds.
                    if (((ResultLD)wkObj).DoubleNdbWidth != Double.MinValue)
                    {
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleNdbWidth.ToString("0.###"));
                        }
                        else
                        {
                            strQuery += ((ResultLD)wkObj).DoubleNdbWidth.ToString("0.###");
                        }
                    }
                    else
                    {
                        strQuery += "-1";
                    }
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Extends the LD n-dB reply with stop band and centre offset. It has the same
        /// exactly-one-argument rule, the same LD_SNR application check and the same manager.
        /// </summary>
        private string GetQueryStringLDSBCO(ref DocMsg msg)
        {
            string strQuery = "LDSBCO,-1,-1,-1,-999.99,-999.99,-1,-999.99,-1,-999.99,-1,-999.99,-1,-999.999,-999.999";
            ArrayList val = (ArrayList)msg.Obj;
            RemoteLanguage.Mode mode = this.getLanguageMode();

            if (val.Count != 1)
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            if (DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_APPLI_SET) != (Int64)Application.LD_SNR)
            {
                if (mode != RemoteLanguage.Mode.RTSA)
                {
                    strQuery = "***";
                }
                else
                {
                    strQuery = "LDSBCO,***";
                }
            }
            else
            {
                Object wkObj = null;
                if (LDResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
                {
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery = GetConvertString((ResultLD)wkObj);
                    }
                    else
                    {
                        strQuery = "LDSBCO," + GetConvertString((ResultLD)wkObj);
                    }

                    if (!((ResultLD)wkObj).bValid)
                    {
                        strQuery += ",-1,-999.99";
                    }
                    else if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery += ",";
                        strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleSignalPeakWave.ToString("0.###"));
                        strQuery += ",";
                        strQuery += this.ConvertDB(((ResultLD)wkObj).DoubleSignalPeakLevel.ToString("0.##"));
                    }
                    else
                    {
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleSignalPeakWave.ToString("0.###");
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleSignalPeakLevel.ToString("0.##");
                    }

                    strQuery += ",";

                    if (((ResultLD)wkObj).DoubleNdbWidth != Double.MinValue)
                    {
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleNdbWidth.ToString("0.###"));
                        }
                        else
                        {
                            strQuery += ((ResultLD)wkObj).DoubleNdbWidth.ToString("0.###");
                        }
                    }
                    else
                    {
                        strQuery += "-1";
                    }
                    // When bValid is false the two extra fields are -1,-1. Otherwise they are the
                    // stop band and centre offset with up to three decimals, passed through
                    // ConvertNMtoM outside RTSA.
                    if (!((ResultLD)wkObj).bValid)
                    {
                        strQuery += ",-1,-1";
                    }
                    else if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        strQuery += ",";
                        strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleStopBand.ToString("0.###"));
                        strQuery += ",";
                        strQuery += this.ConvertNMtoM(((ResultLD)wkObj).DoubleCenterOffset.ToString("0.###"));
                    }
                    else
                    {
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleStopBand.ToString("0.###");
                        strQuery += ",";
                        strQuery += ((ResultLD)wkObj).DoubleCenterOffset.ToString("0.###");
                    }
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Dispatches Multi AMP queries. Zero or one argument returns the whole table. Exactly
        /// three arguments must be the application, TBL and a channel number. Any other count
        /// throws ERR_PARAM_INCORRECT_ARRAY_SIZE.
        /// </summary>
        private string GetQueryStringAMP2(ref DocMsg msg)
        {
            string Ret;
            ArrayList nameArr = (ArrayList)msg.Obj;
            bool bType = false;
            RemoteLanguage.Mode mode = this.getLanguageMode();
            Ret = "***";

            if (nameArr.Count == 0 || nameArr.Count == 1)
            {
                bType = true;
            }
            else if (nameArr.Count == 3)
            {
                bType = false;
            }
            else
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            ResultOptAmpMulti scaleVal = null;
            Object val = null;
            if (OptAmpMultiResultMgr.GetInstance().GetRemoteMsg(ref val))
            {
                scaleVal = (ResultOptAmpMulti)val;
            }

            if (bType == true)
            {	// CURRENT
                Ret = GetQueryStringAMP2Table(scaleVal);
            }
            else
            {
                string CheckString = (string)nameArr[1];
                // Unlike the WDM mode test this comparison is case-sensitive and has no ToUpper,
                // so a lower-case tbl is rejected with ERR_PARAM_QUERY_APPRESULT_FAIL. The :AMTB
                // rewrite inserts the upper-case form.
                if (CheckString != "TBL")
                {
                    OutputError(ErrorCode.ERR_PARAM_QUERY_APPRESULT_FAIL);
                    throw new Exception();
                }
                Int64 Peak;
                try
                {
                    Peak = Int64.Parse((string)nameArr[2]);
                }
                catch
                {
                    OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                    throw new Exception();
                }

                // In RTSA the single-channel reply repeats the application and mode, for example
                // AMP2,TBL followed by the channel's seven fields.
                if (mode == RemoteLanguage.Mode.RTSA)
                {

                    Ret = "AMP2,TBL,";
                }
                else
                {
                    Ret = "";
                }
                Ret += GetQueryStringAMP2Table(scaleVal, Peak);
            }

            return Ret;
        }
        /// <summary>
        /// Builds the Multi AMP table. NATIVE and DATA with :APR start with the count, gain slope
        /// and gain variation, while DATA without :APR has no header. NCH returns the count alone,
        /// and the single-field kinds list one value per channel.
        /// </summary>
        private string GetQueryStringAMP2Table(ResultOptAmpMulti result)
        {
            string strQuery = "-1,-999.99,-999.99,-1,-999.99,-999.99,-999.99,-1,-999.99,-999.99";

            if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
            {
                strQuery = "-1,-1,-999.99,-999.99,-999.99,-1,-999.99,-999.99";
            }

            GetInitValue_strQueryScpi(ref strQuery);

            if (result != null && result.bValid != false)
            {
                string wkStr;
                Int64 Peak;
                Peak = result.PeakCount;

                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                    this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    RemoteLanguage.Mode mode = this.getLanguageMode();
                    if (mode != RemoteLanguage.Mode.RTSA)
                    {
                        // For plain :DATA without :APR no header is written. Each channel line
                        // carries its own channel number instead, added by the per-channel method.
                        string strCustomScpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                        if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA && strCustomScpi.IndexOf(":APR") < 0)
                        {
                            strQuery = "";
                        }
                        else
                        {

                            strQuery = Peak.ToString();

                            strQuery += ",";
                            // GetValueFormatString is used only to test the -120 threshold; the
                            // written text is rebuilt from the raw value through ConvertDB. A
                            // slope of -150 therefore gives -999.99, and a slope of 1.234 gives
                            // ConvertDB of 1.23.
                            wkStr = GetValueFormatString(result.DoubleGainSlope, "0.##", "-999.99");
                            if (wkStr == "-999.99")
                            {
                                strQuery += wkStr;
                            }
                            else
                            {
                                strQuery += ConvertDB(result.DoubleGainSlope.ToString("0.##"));
                            }

                            strQuery += ",";
                            wkStr = GetValueFormatString(result.DoubleGainVari, "0.##", "-999.99");
                            if (wkStr == "-999.99")
                            {
                                strQuery += wkStr;
                            }
                            else
                            {
                                strQuery += ConvertDB(result.DoubleGainVari.ToString("0.##"));
                            }
                        }
                    }
                    else
                    {
                        strQuery = Peak.ToString();

                        strQuery += ",";
                        strQuery += result.DoubleGainSlope.ToString("0.##");

                        strQuery += ",";
                        strQuery += result.DoubleGainVari.ToString("0.##");

                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    strQuery = Peak.ToString();
                    return strQuery;
                }
                else
                {
                    strQuery = "";
                }

                // The comma rule matches the WDM table: a comma before each entry when a header
                // exists, and only between entries when it does not. For DATA, a comma comes
                // before the first entry only with :APR.
                for (int i = 1; i <= Peak; i++)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM || i > 1)
                    {
                        strQuery += ",";
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA || i > 1)
                    {
                        string strCustomScpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                        if (this.m_ScpiComm != (int)ScpiComm.SCPI_CALC_DATA || strCustomScpi.IndexOf(":APR") >= 0)
                        {
                            strQuery += ",";
                        }
                    }
                    strQuery += GetQueryStringAMP2Table(result, i);
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Formats one Multi AMP channel. The channel number is checked against the result's
        /// PeakCount, and only when a valid result exists. With no result, any number returns the
        /// default without an error.
        /// </summary>
        private string GetQueryStringAMP2Table(ResultOptAmpMulti result, Int64 peak)
        {
            string strQuery = "-1,-999.99,-999.99,-999.99,-1,-999.99,-999.99";
            if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
            {
                strQuery = "-1,-999.99,-999.99,-999.99,-1,-999.99,-999.99";
            }

            if (result != null && result.bValid != false)
            {
                if (peak < 1 || peak > result.PeakCount)
                {
                    OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                    throw new Exception();
                }
                if (result.DetailOut != null && result.DetailOut.Length >= peak)
                {
                    peak--;
                    ResultOptAmpMultiDetail wkDetail = result.DetailOut[peak];
                    if (wkDetail != null && wkDetail.bValid != false)
                    {
                        DocParamLib paramLib;
                        paramLib = DocParamLib.GetInstance();

                        if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                            this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                        {
                            RemoteLanguage.Mode mode = this.getLanguageMode();
                            if (mode != RemoteLanguage.Mode.RTSA)
                            {
                                string strCustomScpi = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                                string wkStr = "***";
                                // For plain :DATA the line starts with the 1-based channel number.
                                // peak was decremented, so index 0 is written as 1.
                                if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA && strCustomScpi.IndexOf(":APR") < 0)
                                {
                                    strQuery = (peak + 1).ToString();
                                    strQuery += ",";
                                    strQuery += this.ConvertNMtoM(wkDetail.DoubleWave.ToString("0.###"));
                                    strQuery += ",";
                                    strQuery += this.ConvertDB(wkDetail.DoublePinLevel.ToString("0.##"));
                                    strQuery += ",";
                                    strQuery += this.ConvertDB(wkDetail.DoublePoutLevel.ToString("0.##"));

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleASELevelRes, "0.##", "-999.99");
                                    if (wkStr == "-999.99")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertDB(wkDetail.DoubleASELevelRes.ToString("0.##"));
                                    }

                                    strQuery += ",";
                                    // Resolution uses -1 as its placeholder, and its real value
                                    // goes through ConvertNMtoM rather than ConvertDB. The
                                    // threshold test still comes from GetValueFormatString.
                                    wkStr = GetValueFormatString(wkDetail.DoubleRes, "0.###", "-1");
                                    if (wkStr == "-1")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertNMtoM(wkDetail.DoubleRes.ToString("0.###"));
                                    }

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleGain, "0.##", "-999.99");
                                    if (wkStr == "-999.99")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertDB(wkDetail.DoubleGain.ToString("0.##"));
                                    }

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleNF, "0.##", "-999.99");
                                    if (wkStr == "-999.99")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertDB(wkDetail.DoubleNF.ToString("0.##"));
                                    }
                                }
                                else
                                {
                                    strQuery = this.ConvertNMtoM(wkDetail.DoubleWave.ToString("0.###"));
                                    strQuery += ",";
                                    strQuery += this.ConvertDB(wkDetail.DoublePinLevel.ToString("0.##"));
                                    strQuery += ",";
                                    strQuery += this.ConvertDB(wkDetail.DoublePoutLevel.ToString("0.##"));

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleASELevelRes, "0.##", "-999.99");
                                    if (wkStr == "-999.99")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertDB(wkDetail.DoubleASELevelRes.ToString("0.##"));
                                    }

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleRes, "0.###", "-1");
                                    if (wkStr == "-1")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertNMtoM(wkDetail.DoubleRes.ToString("0.###"));
                                    }

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleGain, "0.##", "-999.99");
                                    if (wkStr == "-999.99")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertDB(wkDetail.DoubleGain.ToString("0.##"));
                                    }

                                    strQuery += ",";
                                    wkStr = GetValueFormatString(wkDetail.DoubleNF, "0.##", "-999.99");
                                    if (wkStr == "-999.99")
                                    {
                                        strQuery += wkStr;
                                    }
                                    else
                                    {
                                        strQuery += this.ConvertDB(wkDetail.DoubleNF.ToString("0.##"));
                                    }
                                }
                            }
                            else
                            {
                                // In RTSA, GetValueFormatString's output is written directly, so
                                // values at or below -120 become their placeholders and the rest
                                // pass through ConvertDB there.
                                strQuery = (wkDetail.DoubleWave).ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DoublePinLevel.ToString("0.##");
                                strQuery += ",";
                                strQuery += wkDetail.DoublePoutLevel.ToString("0.##");

                                strQuery += ",";
                                strQuery += this.GetValueFormatString(wkDetail.DoubleASELevelRes, "0.##", "-999.99");

                                strQuery += ",";
                                strQuery += this.GetValueFormatString(wkDetail.DoubleRes, "0.###", "-1");

                                strQuery += ",";
                                strQuery += this.GetValueFormatString(wkDetail.DoubleGain, "0.##", "-999.99");

                                strQuery += ",";
                                strQuery += this.GetValueFormatString(wkDetail.DoubleNF, "0.##", "-999.99");
                            }
                        }
                        else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW)
                        {
                            // Each single-field kind writes one value: CPOW the input level, CGA
                            // the gain, CNF the noise figure, and CWAV the wave divided by 1e9.
                            strQuery = wkDetail.DoublePinLevel.ToString("+0.00000000E+000;-0.00000000E+000");
                        }
                        else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CGA)
                        {
                            strQuery = this.GetValueFormatString(wkDetail.DoubleGain, "0.##", "-999.99");
                        }
                        else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CNF)
                        {
                            strQuery = this.GetValueFormatString(wkDetail.DoubleNF, "0.##", "-999.99");
                        }
                        else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                        {
                            strQuery = (wkDetail.DoubleWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                        }
                    }
                }
            }
            return strQuery;
        }
        /// <summary>
        /// Accepts zero or one argument, the SCPI form sending exactly one, and returns the filter
        /// table. The argument is not read beyond the count check.
        /// </summary>
        private string GetQueryStringWFIL(ref DocMsg msg)
        {
            ArrayList val = (ArrayList)msg.Obj;
            if (val.Count != 0 && val.Count != 1)	// SCPIはcount=1
            {
                OutputError(ErrorCode.ERR_PARAM_INCORRECT_ARRAY_SIZE);
                throw new Exception();
            }

            return GetQueryStringWFILTable();
        }
        /// <summary>
        /// Builds the filter table from the WDM-filter manager's result. NATIVE and DATA start with
        /// the channel count, NCH returns the count alone, and CPOW and CWAV list one value per
        /// channel. The unit parameter is read once and passed to every channel, so all lines in a
        /// reply use the same unit.
        /// </summary>
        private string GetQueryStringWFILTable()
        {
            string strQuery = "-1,-1,-9.999,-9.999,-9.999,-9.99,-9.999,-9.999,-9.999,-9.999,-9.99,-9.99";
            GetInitValue_strQueryScpi(ref strQuery);

            Object wkObj = null;
            ResultWDM result = null;
            if (WDMFLTResultMgr.GetInstance().GetRemoteMsg(ref wkObj))
            {
                result = (ResultWDM)wkObj;
            }

            if (result != null && result.bValid != false)
            {
                int i;
                Int64 Peak;
                Peak = result.PeakCount;

                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                    this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = Peak.ToString();
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    strQuery = Peak.ToString();
                    return strQuery;
                }
                else
                {
                    strQuery = "";
                }

                Int64 unit;
                // A unit of 0 selects wavelength columns in the per-channel method, and any other
                // value selects frequency columns.
                unit = DocParamLib.GetInstance().GetParamValue(OsaClassLibrary.ParamDef.OSA_WAVE_LEVEL_UNITTYPE);

                for (i = 1; i <= Peak; i++)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA ||
                        i > 1)
                    {
                        strQuery += ",";
                    }
                    strQuery += GetQueryStringWFILTable(unit, i, result);
                }
            }

            return strQuery;
        }
        /// <summary>
        /// Formats one filter channel. Every native line starts with the 1-based channel number,
        /// kept in wkChno because chNo is decremented for indexing. Spacing to the previous channel
        /// depends on beforeCHWl, so channels must arrive in ascending order starting at 1.
        /// </summary>
        private string GetQueryStringWFILTable(Int64 unit, Int64 chNo, ResultWDM result)
        {
            string strQuery = "-1,-9.999,-9.999,-9.999,-9.99,-9.999,-9.999,-9.999,-9.999,-9.99,-9.99";
            if (chNo < 1 || chNo > m_PeakDipDataMax)
            {
                OutputError(ErrorCode.ERR_PARAM_WDM_INVALID_PEAK);
                throw new Exception();
            }
            if (result != null && result.bValid != false && result.FltDetail != null
                && result.FltDetail.Length >= chNo)
            {
                Int64 wkChno;
                wkChno = chNo;
                chNo--;
                ResultWDMFLTDetail wkDetail = result.FltDetail[chNo];
                if (wkDetail != null && wkDetail.bValid != false)
                {
                    if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                    {
                        RemoteLanguage.Mode mode = this.getLanguageMode();
                        strQuery = wkChno.ToString("##0");
                        strQuery += ",";
                        if (mode != RemoteLanguage.Mode.RTSA)
                        {
                            if (unit == 0)
                            {
                                strQuery += ConvertNMtoM(wkDetail.DblCHWl.ToString("0.###"));
                                strQuery += ",";
                                if (chNo == 0)
                                {
                                    strQuery += "0";
                                }
                                else
                                {
                                    Double diff;
                                    // Wavelength spacing is current minus previous, so 1550.92
                                    // after 1550.12 gives 0.8. With the 0.### format, floating
                                    // noise such as 0.80000000000007 is written as 0.8.
                                    diff = wkDetail.DblCHWl - beforeCHWl;

                                    strQuery += ConvertNMtoM(diff.ToString("0.###"));
                                }
                                // Stored after use so the next channel subtracts against this one.
                                // Channel 1 always overwrites whatever an earlier table left.
                                beforeCHWl = wkDetail.DblCHWl;
                                strQuery += ",";
                                strQuery += ConvertNMtoM(wkDetail.DblPKWl.ToString("0.###"));
                                strQuery += ",";
                                strQuery += ConvertDB(wkDetail.DblCHLvl.ToString("0.##"));
                                strQuery += ",";
                                strQuery += ConvertNMtoM(wkDetail.DblXdBBW.ToString("0.###"));
                                strQuery += ",";
                                strQuery += ConvertNMtoM(wkDetail.DblYdBBW.ToString("0.###"));
                                strQuery += ",";
                                strQuery += ConvertNMtoM(wkDetail.DblMdBWl.ToString("0.###"));
                                strQuery += ",";
                                strQuery += ConvertNMtoM(wkDetail.DblNdBWl.ToString("0.###"));
                                strQuery += ",";
                                strQuery += ConvertDB(wkDetail.DblPKLvl.ToString("0.##"));
                                strQuery += ",";

                                string wkStr;
                                wkStr = GetValueFormatString(wkDetail.DblRipple, "0.##", "-999.99");
                                if (wkStr == "-999.99")
                                {
                                    strQuery += wkStr;
                                }
                                else
                                {
                                    strQuery += ConvertDB(wkDetail.DblRipple.ToString("0.##"));
                                }
                            }
                            else
                            {
                                DocParamLib paramLib;
                                paramLib = DocParamLib.GetInstance();
                                Double wkFreq;

                                // In frequency mode the spacing is previous minus current, so a
                                // channel at 193.3 after one at 193.4 gives 0.1. beforeCHWl then
                                // holds a frequency, not a wavelength.
                                wkFreq = paramLib.ConvertWlToFreqT(wkDetail.DblCHWl);
                                strQuery += ConvertTHZtoHZ(wkFreq.ToString("0.####"));
                                strQuery += ",";
                                if (chNo == 0)
                                {
                                    strQuery += "0";
                                }
                                else
                                {
                                    Double diff;
                                    diff = beforeCHWl - wkFreq;

                                    strQuery += ConvertTHZtoHZ(diff.ToString("0.####"));
                                }
                                beforeCHWl = wkFreq;
                                strQuery += ",";
                                strQuery += ConvertTHZtoHZ(paramLib.ConvertWlToFreqT(wkDetail.DblPKWl).ToString("0.####"));
                                strQuery += ",";
                                strQuery += ConvertDB(wkDetail.DblCHLvl.ToString("0.##"));
                                strQuery += ",";
                                // Bandwidths in frequency mode are the difference between the
                                // frequencies of the two edge wavelengths, lambda1 minus lambda2.
                                // The order of those two edges sets the sign of the result.
                                strQuery += ConvertTHZtoHZ((paramLib.ConvertWlToFreqT(wkDetail.DblXdBBWLambda1) - paramLib.ConvertWlToFreqT(wkDetail.DblXdBBWLambda2)).ToString("0.####"));
                                strQuery += ",";
                                strQuery += ConvertTHZtoHZ((paramLib.ConvertWlToFreqT(wkDetail.DblYdBBWLambda1) - paramLib.ConvertWlToFreqT(wkDetail.DblYdBBWLambda2)).ToString("0.####"));
                                strQuery += ",";
                                strQuery += ConvertTHZtoHZ(paramLib.ConvertWlToFreqT(wkDetail.DblMdBWl).ToString("0.####"));
                                strQuery += ",";
                                strQuery += ConvertTHZtoHZ(paramLib.ConvertWlToFreqT(wkDetail.DblNdBWl).ToString("0.####"));
                                strQuery += ",";
                                strQuery += ConvertDB(wkDetail.DblPKLvl.ToString("0.##"));
                                strQuery += ",";

                                string wkStr;
                                wkStr = GetValueFormatString(wkDetail.DblRipple, "0.##", "-999.99");
                                if (wkStr == "-999.99")
                                {
                                    strQuery += wkStr;
                                }
                                else
                                {
                                    strQuery += ConvertDB(wkDetail.DblRipple.ToString("0.##"));
                                }
                            }
                        }
                        else
                        {
                            // RTSA wavelength columns use the same order as the SCPI ones but are
                            // written plainly. Ripple is written with no threshold test, so a
                            // placeholder-sized value appears as it is.
                            if (unit == 0)
                            {
                                strQuery += (wkDetail.DblCHWl).ToString("0.###");
                                strQuery += ",";
                                if (chNo == 0)
                                {
                                    strQuery += "0";
                                }
                                else
                                {
                                    Double diff;
                                    diff = wkDetail.DblCHWl - beforeCHWl;

                                    strQuery += diff.ToString("0.###");
                                }
                                beforeCHWl = wkDetail.DblCHWl;
                                strQuery += ",";
                                strQuery += wkDetail.DblPKWl.ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DblCHLvl.ToString("0.##");
                                strQuery += ",";
                                strQuery += wkDetail.DblXdBBW.ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DblYdBBW.ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DblMdBWl.ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DblNdBWl.ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DblPKLvl.ToString("0.##");
                                strQuery += ",";
                                strQuery += wkDetail.DblRipple.ToString("0.##");

                            }
                            else
                            {
                                DocParamLib paramLib;
                                paramLib = DocParamLib.GetInstance();
                                Double wkFreq;

                                // In RTSA frequency mode the channel column and beforeCHWl come
                                // from ConvertWlToFreqG, while peak and widths use
                                // ConvertWlToFreqT. The spacing is therefore on the G scale, and
                                // the width columns convert DblXdBBW and DblYdBBW directly.
                                wkFreq = paramLib.ConvertWlToFreqG(wkDetail.DblCHWl);
                                strQuery += (wkFreq).ToString("0.####");
                                strQuery += ",";
                                if (chNo == 0)
                                {
                                    strQuery += "0";
                                }
                                else
                                {
                                    Double diff;
                                    diff = beforeCHWl - wkFreq;

                                    strQuery += diff.ToString("0.####");
                                }
                                beforeCHWl = wkFreq;
                                strQuery += ",";
                                strQuery += paramLib.ConvertWlToFreqT(wkDetail.DblPKWl).ToString("0.###");
                                strQuery += ",";
                                strQuery += wkDetail.DblCHLvl.ToString("0.##");
                                strQuery += ",";

                                strQuery += paramLib.ConvertWlToFreqT(wkDetail.DblXdBBW).ToString("0.####");
                                strQuery += ",";
                                strQuery += paramLib.ConvertWlToFreqT(wkDetail.DblYdBBW).ToString("0.####");
                                strQuery += ",";
                                strQuery += paramLib.ConvertWlToFreqT(wkDetail.DblMdBWl).ToString("0.####");
                                strQuery += ",";
                                strQuery += paramLib.ConvertWlToFreqT(wkDetail.DblNdBWl).ToString("0.####");
                                strQuery += ",";
                                strQuery += wkDetail.DblPKLvl.ToString("0.##");
                                strQuery += ",";
                                strQuery += wkDetail.DblRipple.ToString("0.##");
                            }
                        }
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW)
                    {
                        // CPOW writes the channel's peak level, and CWAV writes the channel
                        // wavelength divided by 1e9, both in the signed eight-decimal exponent
                        // format.
                        strQuery = wkDetail.DblPKLvl.ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                    {
                        strQuery = (wkDetail.DblCHWl / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                }
            }

            return strQuery;
        }


        /// <summary>
        /// Formats a DFB-LD result in the layout chosen by m_ScpiComm. NATIVE gives ten fields.
        /// CWAV and SIGM give one. SOUR gives eight with the last two fixed at -999.99. DATA gives
        /// five without :APR or ten with it. A null or invalid result returns the default as seeded
        /// by GetInitValue_strQueryScpiDFBLD.
        /// </summary>
        string GetConvertString(ResultDFBLD result)
        {
            string Ret = "-999.99,-1,-1,-999.99,-1,-999.99,-1,-1,-1,-1";

            GetInitValue_strQueryScpiDFBLD(ref Ret);

            if (result != null && result.bValid != false)
            {
                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM)
                {
                    if (getLanguageMode() != RemoteLanguage.Mode.RTSA)
                    {
                        // A double value above -999 is treated as present. SMSR at or below it is
                        // written as -999.99, and the wavelength-like fields below use -1.
                        if (result.DoubleSMSR > -999)
                        {
                            Ret = this.ConvertDB(result.DoubleSMSR.ToString("0.##"));
                        }
                        else
                        {
                            Ret = "-999.99";
                        }
                        Ret += ",";
                        if (result.DoubleKSigma > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleKSigma.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        // MainPeakLevel is an integer scaled by 100, divided in decimal so that
                        // -1234 becomes -12.34 exactly before formatting.
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        if (result.DoubleSideModePeakWave > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleSideModePeakWave.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        // For the integer side-mode level, Int32.MinValue marks absence instead of
                        // the -999 threshold used for the double fields.
                        if (result.SideModePeakLevel != Int32.MinValue)
                        {
                            Ret += this.ConvertDB((((decimal)result.SideModePeakLevel) / 100).ToString("0.##"));
                        }
                        else
                        {
                            Ret += "-999.99";
                        }
                        Ret += ",";
                        if (result.DoubleModeOffset > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleModeOffset.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleStopBand > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleStopBand.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleCenterOffset > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleCenterOffset.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleSigma > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                    }
                    else
                    {
                        if (result.DoubleSMSR > -999)
                        {
                            Ret = result.DoubleSMSR.ToString("0.##");
                        }
                        else
                        {
                            Ret = "-999.99";
                        }
                        Ret += ",";
                        if (result.DoubleKSigma > -999)
                        {
                            Ret += result.DoubleKSigma.ToString("0.###");
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        Ret += result.DoubleMainPeakWave.ToString("0.###");
                        Ret += ",";
                        Ret += (((decimal)result.MainPeakLevel) / 100).ToString("0.##");
                        Ret += ",";
                        if (result.DoubleSideModePeakWave > -999)
                        {
                            Ret += result.DoubleSideModePeakWave.ToString("0.###");
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.SideModePeakLevel != Int32.MinValue)
                        {
                            Ret += (((decimal)result.SideModePeakLevel) / 100).ToString("0.##");
                        }
                        else
                        {
                            Ret += "-999.99";
                        }
                        Ret += ",";
                        if (result.DoubleModeOffset > -999)
                        {
                            Ret += result.DoubleModeOffset.ToString("0.###");
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleStopBand > -999)
                        {
                            Ret += result.DoubleStopBand.ToString("0.###");
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleCenterOffset > -999)
                        {
                            Ret += result.DoubleCenterOffset.ToString("0.###");
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleSigma > -999)
                        {
                            Ret += result.DoubleSigma.ToString("0.###");
                        }
                        else
                        {
                            Ret += "-1";
                        }
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                {
                    // CWAV reports the main peak wave divided by 1e9. Unlike SIGM and the other
                    // checked fields, it has no -999 test.
                    Ret = (result.DoubleMainPeakWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SIGM)
                {
                    // SIGM reports sigma divided by 1e9. A sigma at or below -999 gives -1.
                    if (result.DoubleSigma > -999)
                    {
                        Ret = (result.DoubleSigma / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else
                    {
                        Ret = "-1";
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR)
                {
                    // SOUR order is main peak, mode offset, stop band, centre offset, SMSR and
                    // main level, then two fixed -999.99. Only the wavelength-like fields are
                    // divided by 1e9, while SMSR and level keep their own scale.
                    Ret = (result.DoubleMainPeakWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    if (result.DoubleModeOffset > -999)
                    {
                        Ret += (result.DoubleModeOffset / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else
                    {
                        Ret += "-1";
                    }
                    Ret += ",";
                    if (result.DoubleStopBand > -999)
                    {
                        Ret += (result.DoubleStopBand / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else
                    {
                        Ret += "-1";
                    }
                    Ret += ",";
                    if (result.DoubleCenterOffset > -999)
                    {
                        Ret += (result.DoubleCenterOffset / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else
                    {
                        Ret += "-1";
                    }
                    Ret += ",";
                    if (result.DoubleSMSR > -999)
                    {
                        Ret += result.DoubleSMSR.ToString("+0.00000000E+000;-0.00000000E+000");
                    }
                    else
                    {
                        Ret += "-999.99";
                    }
                    Ret += ",";
                    Ret += (((decimal)result.MainPeakLevel) / 100).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",-999.99";
                    Ret += ",-999.99";
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    // Plain :DATA gives five fields: K-sigma, main peak wave, main level, mode
                    // offset and SMSR. This matches the 5-field default seeded for DATA.
                    if (((OsaRemote)(m_Osa.SaPlatform.Remote)).m_ScpiCmdString.IndexOf(":APR") < 0)
                    {
                        if (result.DoubleKSigma > -999)
                        {
                            Ret = this.ConvertNMtoM(result.DoubleKSigma.ToString("0.###"));
                        }
                        else
                        {
                            Ret = "-1";
                        }
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        if (result.DoubleModeOffset > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleModeOffset.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleSMSR > -999)
                        {
                            Ret += this.ConvertDB(result.DoubleSMSR.ToString("0.##"));
                        }
                        else
                        {
                            Ret += "-999.99";
                        }
                    }
                    else
                    {
                        // With :APR the order matches the native layout field for field, but every
                        // value goes through ConvertNMtoM or ConvertDB.
                        if (result.DoubleSMSR > -999)
                        {
                            Ret = this.ConvertDB(result.DoubleSMSR.ToString("0.##"));
                        }
                        else
                        {
                            Ret = "-999.99";
                        }
                        Ret += ",";
                        if (result.DoubleKSigma > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleKSigma.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        if (result.DoubleSideModePeakWave > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleSideModePeakWave.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.SideModePeakLevel != Int32.MinValue)
                        {
                            Ret += this.ConvertDB((((decimal)result.SideModePeakLevel) / 100).ToString("0.##"));
                        }
                        else
                        {
                            Ret += "-999.99";
                        }
                        Ret += ",";
                        if (result.DoubleModeOffset > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleModeOffset.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleStopBand > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleStopBand.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleCenterOffset > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleCenterOffset.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                        Ret += ",";
                        if (result.DoubleSigma > -999)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                        }
                        else
                        {
                            Ret += "-1";
                        }
                    }
                }
            }
            return Ret;
        }
        /// <summary>
        /// Formats an FP-LD result. NATIVE gives eight fields, CWAV one, SOUR eight with a fixed
        /// -999.99 in fourth place, and DATA six without :APR or eight with it. Unlike the DFB-LD
        /// converter, no field is tested against a threshold, so placeholder values inside a valid
        /// result are written as they are.
        /// </summary>
        string GetConvertString(ResultFPLD result)
        {
            string Ret = "-1,-1,-1,-999.99,-1,-1,-999.99,-1";

            GetInitValue_strQueryScpiFPLD(ref Ret);

            if (result != null && result.bValid != false)
            {
                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM)
                {
                    if (getLanguageMode() != RemoteLanguage.Mode.RTSA)
                    {
                        // Native order is FWHM2p35Sigma, mean wave, main peak wave, main level,
                        // n-dB loss mode count, mode spacing, total power and sigma. Levels and
                        // power are integers divided by 100.
                        Ret = this.ConvertNMtoM(result.DoubleFWHM2p35Sigma.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMeanWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += result.NdbLossModeCount.ToString("0");
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleModeSpacing.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                    }
                    else
                    {
                        Ret = result.DoubleFWHM2p35Sigma.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleMeanWave.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleMainPeakWave.ToString("0.###");
                        Ret += ",";
                        Ret += (((decimal)result.MainPeakLevel) / 100).ToString("0.##");
                        Ret += ",";
                        Ret += result.NdbLossModeCount.ToString("0");
                        Ret += ",";
                        Ret += result.DoubleModeSpacing.ToString("0.###");
                        Ret += ",";
                        Ret += (((decimal)result.TotalPower) / 100).ToString("0.##");
                        Ret += ",";
                        Ret += result.DoubleSigma.ToString("0.###");
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                {
                    // CWAV reports the mean wave rather than the main peak, divided by 1e9.
                    Ret = (result.DoubleMeanWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR)
                {
                    // SOUR reorders the fields and keeps them in native units through ConvertNMtoM
                    // and ConvertDB, with no 1e9 scaling. Its fourth field is always -999.99.
                    Ret = this.ConvertNMtoM(result.DoubleMeanWave.ToString("0.###"));
                    Ret += ",";
                    Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                    Ret += ",";
                    Ret += this.ConvertNMtoM(result.DoubleModeSpacing.ToString("0.###"));
                    Ret += ",";
                    Ret += "-999.99";
                    Ret += ",";
                    Ret += this.ConvertNMtoM(result.DoubleFWHM2p35Sigma.ToString("0.###"));
                    Ret += ",";
                    Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                    Ret += ",";
                    Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                    Ret += ",";
                    Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    // Plain :DATA gives six fields: FWHM2p35Sigma, main peak wave, main level,
                    // mean wave, total power and mode count. This matches the 6-field default
                    // seeded for DATA.
                    if (((OsaRemote)(m_Osa.SaPlatform.Remote)).m_ScpiCmdString.IndexOf(":APR") < 0)
                    {
                        Ret = this.ConvertNMtoM(result.DoubleFWHM2p35Sigma.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));

                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMeanWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += result.NdbLossModeCount.ToString("0");
                    }
                    else
                    {
                        Ret = this.ConvertNMtoM(result.DoubleFWHM2p35Sigma.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMeanWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += result.NdbLossModeCount.ToString("0");
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleModeSpacing.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                    }
                }
            }
            return Ret;
        }
        /// <summary>
        /// Formats an LED result. NATIVE gives nine fields. CWAV, FWHM, CENT and SIGM give one.
        /// SOUR gives eight. DATA gives five without :APR or nine with it. Defaults come from the
        /// 9-field string, reduced to -1 for three single-field kinds and then seeded for SOUR and
        /// DATA.
        /// </summary>
        string GetConvertString(ResultLED result)
        {
            string Ret = "-1,-1,-1,-1,-1,-999.99,-999.99,-999.99,-1";

            // These single-field kinds start from -1 so that a missing result still returns one
            // field. SIGM is not among them, which GetQueryStringLED handles by string comparison.
            if ((this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_CENT) ||
                (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_FWHM) ||
                (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV))
            {
                Ret = "-1";
            }

            GetInitValue_strQueryScpiLED(ref Ret);

            if (result != null && result.bValid != false)
            {
                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM)
                {
                    if (getLanguageMode() != RemoteLanguage.Mode.RTSA)
                    {
                        // Native order is FWHM, mean wave, FWHM2p35Sigma, cut-level width, main
                        // peak wave, main level, peak density, total power and sigma. The three
                        // levels are integers divided by 100.
                        Ret = this.ConvertNMtoM(result.DoubleFWHM.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMeanWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleFWHM2p35Sigma.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleCutLevelWidth.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.PeakDens1nm) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                    }
                    else
                    {
                        Ret = result.DoubleFWHM.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleMeanWave.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleFWHM2p35Sigma.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleCutLevelWidth.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleMainPeakWave.ToString("0.###");
                        Ret += ",";
                        Ret += (((decimal)result.MainPeakLevel) / 100).ToString("0.##");
                        Ret += ",";
                        Ret += (((decimal)result.PeakDens1nm) / 100).ToString("0.##");
                        Ret += ",";
                        Ret += (((decimal)result.TotalPower) / 100).ToString("0.##");
                        Ret += ",";
                        Ret += result.DoubleSigma.ToString("0.###");
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                {
                    // CWAV and CENT both report the mean wave divided by 1e9, so the two command
                    // kinds give the same value.
                    Ret = (result.DoubleMeanWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_FWHM)
                {
                    Ret = (result.DoubleFWHM / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_CENT)
                {
                    Ret = (result.DoubleMeanWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR)
                {
                    // SOUR writes every width and wave divided by 1e9, while total power and peak
                    // density are divided by 100 only. For example, a TotalPower of -1234 gives
                    // -1.23400000E+001.
                    Ret = (result.DoubleFWHM / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (result.DoubleMeanWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (result.DoubleMainPeakWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (result.DoubleSigma / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (result.DoubleFWHM2p35Sigma / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (result.DoubleCutLevelWidth / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (((decimal)result.TotalPower) / 100).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (((decimal)result.PeakDens1nm) / 100).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SIGM)
                {
                    Ret = (result.DoubleSigma / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    // Plain :DATA gives five fields: cut-level width, main peak wave, main level,
                    // FWHM and total power. This matches the 5-field default seeded for DATA.
                    if (((OsaRemote)(m_Osa.SaPlatform.Remote)).m_ScpiCmdString.IndexOf(":APR") < 0)
                    {
                        Ret = this.ConvertNMtoM(result.DoubleCutLevelWidth.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleFWHM.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                    }
                    else
                    {
                        Ret = this.ConvertNMtoM(result.DoubleFWHM.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMeanWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleFWHM2p35Sigma.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleCutLevelWidth.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleMainPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.MainPeakLevel) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.PeakDens1nm) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertDB((((decimal)result.TotalPower) / 100).ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                    }
                }
            }
            return Ret;
        }
        /// <summary>
        /// Formats a PMD result. NATIVE and DATA give delay, first and last peak wave and peak
        /// count. CWAV gives the two waves divided by 1e9, and NCH the count alone. A null or
        /// invalid result gives -1,-1,-1,-1 whatever the kind.
        /// </summary>
        string GetConvertString(ResultPMD result)
        {
            string Ret = "-1,-1,-1,-1";

            if (result != null && result.bValid != false)
            {
                if ((this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM) ||
                        (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA))
                {
                    if (getLanguageMode() != RemoteLanguage.Mode.RTSA)
                    {
                        // The delay is passed to ConvertSectoFemt with the default ToString, so it
                        // keeps full precision in the current culture. The RTSA branch instead
                        // rounds it to two decimals.
                        Ret = this.ConvertSectoFemt(result.DoubleDiffGroupDelay.ToString());
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.Double1stPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleLastPeakWave.ToString("0.###"));
                        Ret += ",";
                        Ret += result.PeakCount.ToString("0");
                    }
                    else
                    {
                        Ret = result.DoubleDiffGroupDelay.ToString("0.##");
                        Ret += ",";
                        Ret += result.Double1stPeakWave.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleLastPeakWave.ToString("0.###");
                        Ret += ",";
                        Ret += result.PeakCount.ToString("0");
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                {
                    Ret = (result.Double1stPeakWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                    Ret += ",";
                    Ret += (result.DoubleLastPeakWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH)
                {
                    Ret = result.PeakCount.ToString("0");
                }
            }

            return Ret;
        }
        /// <summary>
        /// Formats an optical amplifier result: gain, noise figure, signal wave, ASE level and
        /// resolution for NATIVE and DATA. CGA and CNF give one unscaled value in exponent format,
        /// and CWAV gives the signal wave divided by 1e9.
        /// </summary>
        string GetConvertString(ResultOptAmp result)
        {
            string Ret = "-999.99,-999.99,-1,-999.99,-1";

            if (result != null && result.bValid != false)
            {
                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    if (getLanguageMode() != RemoteLanguage.Mode.RTSA)
                    {
                        Ret = this.ConvertDB(result.DoubleGain.ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertDB(result.DoubleNF.ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleSignalWave.ToString("0.###"));
                        Ret += ",";
                        Ret += this.ConvertDB(result.DoubleASELevelRes.ToString("0.##"));
                        Ret += ",";
                        Ret += this.ConvertNMtoM(result.DoubleRes.ToString("0.###"));
                    }
                    else
                    {
                        Ret = result.DoubleGain.ToString("0.##");
                        Ret += ",";
                        Ret += result.DoubleNF.ToString("0.##");
                        Ret += ",";
                        Ret += result.DoubleSignalWave.ToString("0.###");
                        Ret += ",";
                        Ret += result.DoubleASELevelRes.ToString("0.##");
                        Ret += ",";
                        Ret += result.DoubleRes.ToString("0.###");
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CGA)
                {
                    // Gain is not divided, so 20.5 gives +2.05000000E+001, while CWAV below is
                    // divided by 1e9.
                    Ret = result.DoubleGain.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CNF)
                {
                    Ret = result.DoubleNF.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                {
                    Ret = (result.DoubleSignalWave / 1000000000).ToString("+0.00000000E+000;-0.00000000E+000");
                }
            }
            return Ret;
        }
        /// <summary>
        /// Formats an LD result as ten fields in three groups, each with its own validity flag. The
        /// groups are RMS (two fields), SMSR (six fields) and SNR (two fields). Each invalid group
        /// writes its own placeholders, so a partial result still yields all ten fields in
        /// position.
        /// </summary>
        string GetConvertString(ResultLD result)
        {
            string Ret = "-1,-1,-1,-999.99,-1,-999.99,-1,-999.99,-999.99,-999.99";

            if (result != null && result.bValid != false)
            {
                if (this.m_ScpiComm == (int)ScpiComm.NATIVE_COMM ||
                        this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    if (getLanguageMode() != RemoteLanguage.Mode.RTSA)
                    {
                        if (result.RMSResultValid != false)
                        {
                            Ret = this.ConvertNMtoM(result.DoubleKSigmaWavelength.ToString("0.###"));
                            Ret += ",";
                            Ret += this.ConvertNMtoM(result.DoubleSigma.ToString("0.###"));
                            Ret += ",";
                        }
                        else
                        {
                            Ret = "-1,-1,";
                        }
                        if (result.SMSRResultValid != false)
                        {
                            Ret += this.ConvertNMtoM(result.DoubleSideModePeak.ToString("0.###"));
                            Ret += ",";
                            Ret += this.ConvertDB(result.DoubleSideModePeakLevel.ToString("0.##"));
                            Ret += ",";
                            Ret += this.ConvertNMtoM(result.DoubleModeOffset.ToString("0.###"));
                            Ret += ",";
                            Ret += this.ConvertDB(result.DoubleDeltaLevel.ToString("0.##"));
                            Ret += ",";
                            Ret += this.ConvertNMtoM(result.DoubleMainPeak.ToString("0.###"));
                            Ret += ",";
                            Ret += this.ConvertDB(result.DoubleMainPeakLevel.ToString("0.##"));
                            Ret += ",";
                        }
                        else
                        {
                            Ret += "-1,-999.99,-1,-999.99,";
                            // With SMSR invalid, the four side-mode fields are placeholders, but
                            // the main peak and its level are still written unless they equal
                            // Double.MinValue.
                            if (result.DoubleMainPeak != Double.MinValue)
                            {
                                Ret += this.ConvertNMtoM(result.DoubleMainPeak.ToString("0.###"));
                            }
                            else
                            {
                                Ret += "-1";
                            }
                            Ret += ",";
                            if (result.DoubleMainPeakLevel != Double.MinValue)
                            {
                                Ret += this.ConvertDB(result.DoubleMainPeakLevel.ToString("0.##"));
                            }
                            else
                            {
                                Ret += "-999.99";
                            }
                            Ret += ",";
                        }
                        // OSNR and its resolution-scaled form pass the -120 threshold of
                        // GetValueFormatString. An invalid SNR group writes both as -999.99.
                        if (result.SNRResultValid != false)
                        {
                            Ret += this.GetValueFormatString(result.DoubleOSNR, "0.##", "-999.99");
                            Ret += ",";
                            Ret += this.GetValueFormatString(result.DoubleOSNRRes, "0.##", "-999.99");
                        }
                        else
                        {
                            Ret += "-999.99,-999.99";
                        }
                    }
                    else
                    {
                        if (result.RMSResultValid != false)
                        {
                            Ret = result.DoubleKSigmaWavelength.ToString("0.###");
                            Ret += ",";
                            Ret += result.DoubleSigma.ToString("0.###");
                            Ret += ",";
                        }
                        else
                        {
                            Ret = "-1,-1,";
                        }
                        if (result.SMSRResultValid != false)
                        {
                            Ret += result.DoubleSideModePeak.ToString("0.###");
                            Ret += ",";
                            Ret += result.DoubleSideModePeakLevel.ToString("0.##");
                            Ret += ",";
                            Ret += result.DoubleModeOffset.ToString("0.###");
                            Ret += ",";
                            Ret += result.DoubleDeltaLevel.ToString("0.##");
                            Ret += ",";
                            Ret += result.DoubleMainPeak.ToString("0.###");
                            Ret += ",";
                            Ret += result.DoubleMainPeakLevel.ToString("0.##");
                            Ret += ",";
                        }
                        else
                        {
                            Ret += "-1,-999.99,-1,-999.99,";
                            if (result.DoubleMainPeak != Double.MinValue)
                            {
                                Ret += result.DoubleMainPeak.ToString("0.###");
                            }
                            else
                            {
                                Ret += "-1";
                            }
                            Ret += ",";
                            if (result.DoubleMainPeakLevel != Double.MinValue)
                            {
                                Ret += result.DoubleMainPeakLevel.ToString("0.##");
                            }
                            else
                            {
                                Ret += "-999.99";
                            }
                            Ret += ",";
                        }
                        if (result.SNRResultValid != false)
                        {
                            Ret += this.GetValueFormatString(result.DoubleOSNR, "0.##", "-999.99");
                            Ret += ",";
                            Ret += this.GetValueFormatString(result.DoubleOSNRRes, "0.##", "-999.99");
                        }
                        else
                        {
                            Ret += "-999.99,-999.99";
                        }
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV)
                {
                    // CWAV reports the K-sigma wavelength through ConvertNMtoM with no 1e9
                    // scaling. When the RMS group is invalid the reply keeps the whole 10-field
                    // default.
                    if (result.RMSResultValid != false)
                    {
                        Ret = this.ConvertNMtoM(result.DoubleKSigmaWavelength.ToString("0.###"));
                    }
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR)
                {
                    // CSNR gives OSNR and its resolution-scaled form as two fields. When the SNR
                    // group is invalid, the 10-field default is returned.
                    if (result.SNRResultValid != false)
                    {
                        Ret = this.GetValueFormatString(result.DoubleOSNR, "0.##", "-999.99");
                        Ret += ",";
                        Ret += this.GetValueFormatString(result.DoubleOSNRRes, "0.##", "-999.99");
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// Returns def when val is at or below -120. Otherwise it returns val formatted with format
        /// and passed through ConvertDB. For example, -130 gives -999.99, and 25.456 with 0.##
        /// gives ConvertDB of 25.46.
        /// </summary>
        protected string GetValueFormatString(Double val, string format, string def)
        {
            string wkStr = def;
            if (val > -120)
            {
                wkStr = this.ConvertDB(val.ToString(format));
            }

            return wkStr;
        }

        /// <summary>
        /// In SCPI mode, for the single-value kinds CPOW, CGA, CNF, CWAV, NCH and CSNR, replaces
        /// the multi-field default with one -999.99. A query with no result then returns one field,
        /// matching what those kinds return with data.
        /// </summary>
        private void GetInitValue_strQueryScpi(ref string strQuery)
        {
            if (this.getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                if((this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CPOW) ||
                    (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CGA) ||
                    (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CNF) ||
                    (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CWAV) ||
                    (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_NCH) ||
                    (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR))
                {
                    strQuery = "-999.99";
                }
            }
        }
        /// <summary>
        /// Seeds LED defaults sized to each SCPI layout: eight fields for SOUR and five for DATA.
        /// These match the field counts GetConvertString(ResultLED) writes for those kinds.
        /// </summary>
        private void GetInitValue_strQueryScpiLED(ref string strQuery)
        {
            if (this.getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR)
                {
                    strQuery = "-1,-1,-1,-1,-1,-1,-999.99,-999.99";
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = "-1,-1,-999.99,-1,-999.99";
                }
            }
        }
        /// <summary>
        /// Seeds FP-LD defaults: eight fields for SOUR and six for DATA. These match
        /// GetConvertString(ResultFPLD), so a missing result keeps the same shape as a real one.
        /// </summary>
        private void GetInitValue_strQueryScpiFPLD(ref string strQuery)
        {
            if (this.getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR)
                {
                    strQuery = "-1,-1,-1,-999.99,-1,-999.99,-999.99,-1";
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = "-1,-1,-999.99,-1,-999.99,-999.99";
                }
            }
        }
        /// <summary>
        /// Seeds DFB-LD defaults: eight fields for SOUR and five for DATA. These match the SOUR
        /// layout with its two fixed -999.99 fields and the short DATA layout.
        /// </summary>
        private void GetInitValue_strQueryScpiDFBLD(ref string strQuery)
        {
            if (this.getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_SOUR)
                {
                    strQuery = "-1,-1,-1,-1,-999.99,-999.99,-999.99,-999.99";
                }
                else if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA)
                {
                    strQuery = "-1,-1,-999.99,-1,-999.99";
                }
            }
        }
        /// <summary>
        /// Returns false only in SCPI mode under CSNR, where the multi-peak layout has no SNR field
        /// to report. In RTSA, or for any other kind, it returns true.
        /// </summary>
        private bool IsGetQueryStringWDMMultiPeakSCPI()
        {
            if (this.getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Same test for the relative layout, which also has no SNR field. Under CSNR in SCPI mode
        /// it makes GetQueryStringWDMRelative return its seeded -999.99.
        /// </summary>
        private bool IsGetQueryStringWDMRelativeSCPI()
        {
            if (this.getLanguageMode() == RemoteLanguage.Mode.SCPI)
            {
                if (this.m_ScpiComm == (int)ScpiComm.SCPI_CALC_DATA_CSNR)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
