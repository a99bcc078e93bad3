/*
 * Decides which remote commands complete asynchronously, keeps those commands in a shared pending
 * list, and later gives each pending entry the ESR value of the completion event it belongs to.
 * For native commands the decision is a lookup in m_asyncCmdDic followed by checks on the first
 * argument. In SCPI language mode, IsAsyncScpiCmd splits the header at its colons and matches the
 * pieces by substring. SetAsyncCmdArray appends the current InputCommand, possibly renamed by
 * SetApRes, to m_asyncCmdArray, and SetESR returns -1 for such commands instead of a final value.
 * When a completion state arrives, SetAsyncCmdESR(CompleteStatList, ReturnStatus) works out an ESR
 * value and hands it to a handler that completes and removes the matching pending entries. Every
 * access to m_asyncCmdArray in these methods happens inside a lock on that list.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OsaRemoteクラスの定義
    /// </summary>
    public partial class OsaRemote : BaseRemote
    {
        /// <summary>
        ///  UnitCheckを切り替える
        /// </summary>
        /// <param name="nUnit">requstUnitかCUnit</param>
        /// <param name="UnitCheck">UnitCheckObject</param>
        protected override bool GetUnitObject(int nUnit, out BaseUnitCheck UnitCheck)
        {
            // Only unit number C11 gets a PCTUnitCheck built here, always with the BASE object
            // number whatever nUnit was, and the method then reports true. Every other unit goes
            // to the base class, and its result is returned unchanged. The out parameter is
            // assigned on both branches, as C# requires.
            bool ret = true;

            // C11ならPCTUnitCheckクラスUnitCheckインスタンスを作成
            enumObjectNo targetObjectNo = enumObjectNo.BASE;
            if (nUnit == (int)enumObjectNo.C11)
            {
                UnitCheck = new PCTUnitCheck((int)targetObjectNo);
            }
            else
            {
                ret = base.GetUnitObject(nUnit, out UnitCheck);
            }

            return ret;
        }

       /// <summary>
       /// 最後のコマンドと引数を保持
       /// </summary>
       /// <param name="cmd">コマンド</param>
       /// <param name="param">引数</param>
       private void SetLastCmdPrm(string cmd, ArrayList param)
       {
           // Only the eight listed command names overwrite m_LastCmd and m_LastPrm, so the pair
           // always holds the most recent of these commands; any other name leaves the stored pair
           // as it was. ArrayList.Clone makes a shallow copy: a later Add or Remove on the
           // caller's list does not change the stored arguments, but the element objects
           // themselves are shared.
           switch (cmd)
           {
               case "AUT":
               case "PWR":
               case "WCAL":
               case "WADJ":
               case "ALIN":
               case "RCAL":
               case "ZCAL":
               case "REFRESH":
                   m_LastCmd = cmd;
                   m_LastPrm = (ArrayList)param.Clone();
                   break;
           }
       }

        /// <summary>
        /// 停止コマンドを設定
        /// </summary>
        private void SetKillCommand()
        {
            // A new list is built on every call and assigned to the base-class KillCommonCmd,
            // replacing the list it held before rather than adding to it.
            ArrayList KillCommonCmd = new ArrayList();
            KillCommonCmd.Add("ESREND");
            KillCommonCmd.Add("ESRERR");
            KillCommonCmd.Add("ESEEND");
            KillCommonCmd.Add("ESEERR");
            base.KillCommonCmd = KillCommonCmd;
        }

        /// <summary>
        /// 非同期コマンド
        /// </summary>
        /// <param name="platform">プラットフォームへの参照</param>
        /// <param name="cmd">コマンド名文字列</param>
        /// <param name="ParamList">引数リスト</param>
        /// <param name="ErrorCode">エラーコード</param>
        public override int SetESR(Platform platform, string cmd, ArrayList ParamList, int ErrorCode)
        {
            // COMPLETE is only a starting value, and every branch overwrites it. With ErrorCode 0,
            // an asynchronous command yields -1 and a synchronous one takes the base-class value.
            // With a nonzero ErrorCode, the command is first passed to both removal helpers and
            // the value is then chosen below.
            int esr = (int)EsrValue.COMPLETE;
            if (ErrorCode == 0)
            {   // エラー無し
                // The classification also reads this instance's InputCommandParams for some
                // commands, so it is only meaningful while those parameters still belong to cmd.
                if (IsAsyncCmd(cmd))
                {
                    // 非同期コマンド
                    esr = -1;
                }
                else
                {
                    // 同期コマンド
                    esr = base.SetESR(platform, cmd, ParamList, ErrorCode);
                }
            }
            else
            {   // エラー有り
                // 非同期コマンドリストにエラー登録された場合は削除
                // 非同期コマンドリストからエラー、終了処理を行うコマンドを削除する
                RemoveArrayErrorAsyncCmd(cmd);
                RemoveArrayErrorAsyncCmdSCPI(cmd);

                // A positive SCPI error event code takes precedence: SCPI_ERR is returned without
                // calling the base class, so the base never sees the nonzero ErrorCode in that
                // case.
                if (platform.ScpiErrEvtCode > 0)
                {
                    // scpiエライベント = 1
                    esr = (int)EsrValue.SCPI_ERR;
                }
                else
                {
                    esr = base.SetESR(platform, cmd, ParamList, ErrorCode);
                }

            }

            return esr;
        }

        /// <summary>
        /// 非同期コマンド配列にコマンド登録
        /// ※SCPIでの計算機能を使用した解析は除く
        /// </summary>
        public void SetAsyncCmdArray()
        {
            // The command is classified under its original name, and only afterwards, inside the
            // lock, renamed by SetApRes. For example, an AP command with arguments AMP, CAL and
            // one more is checked as AP but stored as AP_RES. Commands judged synchronous are
            // never stored.
            string inputCmd = InputCommand;
            if (IsAsyncCmd(inputCmd))
            {
                lock (this.m_asyncCmdArray)
                {
                    SetApRes(ref inputCmd);
                    this.m_asyncCmdArray.Add(inputCmd);
                }
            }
        }

        /// <summary>
        /// 非同期コマンドリストの最後のコマンドにESRをセット
        /// </summary>
        /// <param name="compStatus">生成解析完了状態</param>
        /// <param name="retStatus">自動機能が戻り値を持っているか</param>
        public void SetAsyncCmdESR(CompleteStatList compStatus, ReturnStatus retStatus)
        {
            // esr stays COMPLETE when retStatus is NONE. Any other retStatus gives SCPI_ERR if the
            // platform holds a positive SCPI error event code, and ERROR otherwise. The same value
            // then goes to whichever handler the completion state selects. sweepCmd stays empty
            // for cases that list no names.
            int esr = (int)EsrValue.COMPLETE;
            ArrayList sweepCmd = new ArrayList();
            string sequenceStatus = string.Empty;

            // エラーが有る場合
            if (retStatus != ReturnStatus.NONE)
            {
                // scpiエラーイベントあり
                if (m_platForm.ScpiErrEvtCode > 0)
                {
                    esr = (int)EsrValue.SCPI_ERR;
                }
                else
                {
                    esr = (int)EsrValue.ERROR;
                }
            }

            // 完了状態に応じて、最後に要求信号を送信したコマンドにESRを設定
            switch (compStatus)
            {
                // SPTH_CMP, PTN_CP_CMP, CFMNT_CMP and CALC_CMP call handlers that take only esr.
                // The other named cases pass sweepCmd, so the command names listed there decide
                // which pending entries the completion belongs to.
                case CompleteStatList.SPTH_CMP:
                    // スイープ終了
                    SetAsyncCmdESRSweepEnd(esr);
                    break;
                case CompleteStatList.RESWEEP_CMP:
                    // ReSweep終了
                    sweepCmd.Add("SSI");
                    sweepCmd.Add("SRT");
                    sweepCmd.Add("INIT");
                    sweepCmd.Add("AUT");
                    sweepCmd.Add("PWR");
                    SetAsyncCmdESRReSweep(ref sweepCmd, esr);
                    break;
                case CompleteStatList.PTN_CP_CMP:
                    // トレースストレージdiskへのコピー終了
                    SetAsyncCmdESRStrageEnd(esr);
                    break;
                case CompleteStatList.PTN_CP_P_CMP:
                    // トレースストレージdiskへのコピー停止
                    sweepCmd.Add("SSI");
                    sweepCmd.Add("SRT");
                    sweepCmd.Add("INIT");
                    sweepCmd.Add("AUT");
                    sweepCmd.Add("PWR");
                    // The same five names as in the ReSweep case are passed, here to
                    // SetAsyncCmdESRStop.
                    SetAsyncCmdESRStop(ref sweepCmd,esr);
                    break;
                case CompleteStatList.CFMNT_CMP:
                    // 解析演算処理終了
                    SetAsyncCmdESRCalcEnd(esr);
                    break;
                case CompleteStatList.PWRMSR_CMP:
                    // パワー測定終了
                    sweepCmd.Add("PWR");
                    // PWRMSR_CMP, AUTOMSR_CMP, AUTOLINK_CMP and MEAS_CMP share
                    // SetAsyncCmdESRSomethingEnd and differ only in the names they list; MEAS_CMP
                    // passes four names at once.
                    SetAsyncCmdESRSomethingEnd(ref sweepCmd, esr);
                    break;
                case CompleteStatList.AUTOMSR_CMP:
                    // 自動測定終了
                    sweepCmd.Add("AUT");
                    SetAsyncCmdESRSomethingEnd(ref sweepCmd, esr);
                    break;
                case CompleteStatList.AUTOLINK_CMP:
                    // 自動アライメント終了
                    sweepCmd.Add("ALIN");
                    SetAsyncCmdESRSomethingEnd(ref sweepCmd, esr);
                    break;
                case CompleteStatList.MEAS_CMP:
                    // 計測終了
                    sweepCmd.Add("WCAL");
                    sweepCmd.Add("WADJ");
                    sweepCmd.Add("ZCAL");
                    sweepCmd.Add("REFRESH");
                    SetAsyncCmdESRSomethingEnd(ref sweepCmd, esr);
                    break;
                case CompleteStatList.CALC_CMP:
                    // 分解能計算終了
                    sweepCmd.Add("RCAL");
                    SetAsyncCmdESRResoEnd(esr);
                    break;
                default:
                    // A completion state without its own case still passes the computed esr to the
                    // string overload of SetAsyncCmdESR, with an empty command name.
                    SetAsyncCmdESR(string.Empty, esr);
                    break;
            }
        }

        /// <summary>
        /// 非同期コマンドリストの全てのコマンドにESRをセット
        /// </summary>
        /// <param name="esr">esr値</param>
        public void SetAsyncCmdESRAll(int esr)
        {
            // The count is read once, and the loop only reads the list, so each entry present when
            // the lock was taken receives esr in list order. Clear runs inside the same lock, so
            // no entry added by another thread can slip in between the loop and the clear. On an
            // empty list nothing is sent.
            lock (this.m_asyncCmdArray)
            {
                int cnt = m_asyncCmdArray.Count;
                string cmd = string.Empty;
                for (int i = 0; i < cnt; i++)
                {
                    cmd = (string)m_asyncCmdArray[i];
                    SetAsyncCmdESR(cmd, esr);
                }
                // 全てESRをセットしたら、配列(m_asyncCmdArray)をクリアする
                m_asyncCmdArray.Clear();
            }
        }

        /// <summary>
        /// 非同期コマンドリストを作成
        /// </summary>
        private void SetAsyncCmdDic()
        {
            // These fifteen names are the native commands treated as asynchronous. IsAsyncCmd
            // tests membership with Contains and then narrows PKS, DPS, ANA and AP by their first
            // argument. A name added here is therefore asynchronous for every argument unless a
            // matching check is also added there.
            m_asyncCmdDic.Add("SSI");
            m_asyncCmdDic.Add("SRT");
            m_asyncCmdDic.Add("SST");
            m_asyncCmdDic.Add("AUT");
            m_asyncCmdDic.Add("PWR");
            m_asyncCmdDic.Add("WCAL");
            m_asyncCmdDic.Add("WADJ");
            m_asyncCmdDic.Add("ALIN");
            m_asyncCmdDic.Add("RCAL");
            m_asyncCmdDic.Add("ZCAL");
            m_asyncCmdDic.Add("PKS");
            m_asyncCmdDic.Add("DPS");
            m_asyncCmdDic.Add("ANA");
            m_asyncCmdDic.Add("AP");
            m_asyncCmdDic.Add("REFRESH");
        }

        /// <summary>
        /// 非同期コマンドかどうかの判断
        /// </summary>
        /// <param name="cmd">コマンド名文字列</param>
        private bool IsAsyncCmd(string cmd)
        {
            bool ret = false;
            bool checkParam = false;
            string param = string.Empty;
            // In SCPI language mode the native table is not used at all, and the whole header
            // string is parsed by IsAsyncScpiCmd instead.
            if (RemoteLanguage.Mode.Scpi == m_ParseBaseParam.getLanguageMode())
            {
                return IsAsyncScpiCmd(cmd);
            }

            if (this.m_asyncCmdDic.Contains(cmd))
            {
                ret = true;
                if (cmd == "PKS"
                    || cmd == "DPS"
                    || cmd == "ANA"
                    || cmd == "AP")
                {
                    // 引数チェック要
                    checkParam = true;
                    // Reading element 0 assumes that these four commands always arrive with at
                    // least one argument. With an empty InputCommandParams, the ArrayList indexer
                    // throws ArgumentOutOfRangeException.
                    param = (string)this.InputCommandParams[0];
                }
            }

            if (checkParam)
            {
                if (cmd == "PKS")
                {
                    // PKS with PEAK stays asynchronous. Any other argument is asynchronous only
                    // when no valid peak search result exists and trace A holds valid data.
                    // Example: PKS with a non-PEAK argument, after a peak search has already
                    // produced a valid result, returns false and so takes the synchronous path in
                    // SetESR.
                    if (param != "PEAK")
                    {
                        ret = false;
                        TraceCollection trcCollection = TraceCollection.GetInstance();
                        if (trcCollection.IsSearchValid(PeakDipList.PEAK) == false
                            && trcCollection.GetTraceData(TraceIndex.TRACEA).IsTraceValid())
                        {
                            // ピークサーチはしていない && トレースA有効
                            ret = true;
                        }
                    }
                }
                else if (cmd == "DPS")
                {
                    // DPS follows the PKS rule, with DIP in place of PEAK and the dip search state
                    // in place of the peak search state.
                    if (param != "DIP")
                    {
                        ret = false;
                        TraceCollection trcCollection = TraceCollection.GetInstance();
                        if (trcCollection.IsSearchValid(PeakDipList.DIP) == false
                            && trcCollection.GetTraceData(TraceIndex.TRACEA).IsTraceValid())
                        {
                            // ディップサーチはしていない && トレースA有効
                            ret = true;
                        }
                    }
                }
                else if ((cmd == "ANA" && param == "OFF")
                    || (cmd == "AP" && param == "OFF")
                    )
                {
                    // ANA OFF and AP OFF are not asynchronous; any other argument for these two
                    // keeps the true set by the table lookup.
                    ret = false;
                }
            }

            return ret;
        }

        /// <summary>
        /// 非同期Scpiコマンドかどうかの判断
        /// </summary>
        /// <param name="cmd">コマンド名文字列</param>
        private bool IsAsyncScpiCmd(string cmd)
        {
            // コマンドをチェック
            string param = string.Empty;

            // A '?' anywhere in the string marks a query, and queries are never asynchronous, so
            // this test runs before any parsing. From here on cmd must not be empty, because
            // cmd[0] is read next.
            if (cmd.IndexOf("?") != -1)
            {   // クエリコマンド
                return false;
            }
            // Only one leading colon is removed, so ':INIT:IMM' and 'INIT:IMM' split into the same
            // tokens.
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // これ以外のパラメータを持たない
            // INIT[:IMM[diate]][:SEQuence]|ABORt
            if (wrkBuf[0].IndexOf("INIT") != -1)
            {
                // Example: ':INIT:IMM:SEQ' becomes 'INIT:IMM:SEQ' and splits into INIT, IMM, SEQ;
                // length 3, with IMM in the second token and SEQ in the third, returns true.
                // Matching is by substring, so 'INITiate' and 'IMMediate' also qualify. An INIT
                // header that fits none of these shapes is not rejected here; it falls through to
                // the later checks.
                if (wrkBuf.Length == 1)
                {
                    return true;
                }
                else if (wrkBuf.Length == 2)
                {
                    if (wrkBuf[1].IndexOf("IMM") != -1)
                    {
                        return true;
                    }
                }
                else if (wrkBuf.Length == 3)
                {
                    if (wrkBuf[1].IndexOf("IMM") != -1
                         && wrkBuf[2].IndexOf("SEQ") != -1)
                    {
                        // INIT::IMM:SEQ
                        return true;
                    }
                }
            }

            // 非同期コマンドの判定条件
            // CALCulate[1]:FWHM[:OSA]:STATe <bool>
            // CALCulate[1]:TPOWer:NDB[:STATe] <bool>
            if (wrkBuf.Length == 3)
            {
                // The FWHM and TPOWer state commands count only when switched on with ON or 1.
                // OFF, 0 or any other text fails here and falls through to the later checks. Like
                // the other argument checks, this reads InputCommandParams[0] and so needs at
                // least one parameter.
                if (wrkBuf[0].IndexOf("CALC") != -1
                         && wrkBuf[1].IndexOf("FWHM") != -1
                         && wrkBuf[2].IndexOf("STAT") != -1)
                {
                    // 引数チェック
                    param = (string)this.InputCommandParams[0];
                    if (param == "ON" || param == "1")
                    {
                        return true;
                    }
                }
                else if (wrkBuf[0].IndexOf("CALC") != -1
                         && wrkBuf[1].IndexOf("TPOW") != -1
                         && wrkBuf[2].IndexOf("STAT") != -1)
                {
                    // 引数チェック
                    param = (string)this.InputCommandParams[0];
                    if (param == "ON" || param == "1")
                    {
                        return true;
                    }
                }
            }
            // CALC:PAR[:OSA]:SWEep:THReshold1 <number>
            else if (wrkBuf.Length == 4)
            {
                // Since && binds tighter than ||, this tests three alternatives after CALC and
                // PAR: SWEN with TH1, SWPK with any TH token, or SWTH with any TH token. Example:
                // 'CALC:PAR:SWPK:TH2' splits into CALC, PAR, SWPK, TH2 and returns true without
                // reading any argument.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PAR") != -1
                    && ((wrkBuf[2].IndexOf("SWEN") != -1 && wrkBuf[3].IndexOf("TH1") != -1)
                            || wrkBuf[2].IndexOf("SWPK") != -1 && wrkBuf[3].IndexOf("TH") != -1
                            || wrkBuf[2].IndexOf("SWTH") != -1 && wrkBuf[3].IndexOf("TH") != -1))
                {
                    return true;
                }
            }
            // CALC:PAR[:OSA]:MARKer:WFILter:WDM:SWEep:THReshold1  <number>
            else if (wrkBuf.Length == 5)
            {
                // パラメータバリデーションチェックは不要
                if (wrkBuf[0].IndexOf("CALC") != -1
                 && wrkBuf[1].IndexOf("PAR") != -1
                 && ((wrkBuf[3].IndexOf("SWEN") != -1 && wrkBuf[4].IndexOf("TH1") != -1)
                            || wrkBuf[3].IndexOf("SWPK") != -1 && wrkBuf[4].IndexOf("TH") != -1
                            || wrkBuf[3].IndexOf("SWTH") != -1 && wrkBuf[4].IndexOf("TH") != -1))
                {
                    // With five tokens, the third token (the optional node, such as OSA) is
                    // skipped, and the same threshold pattern is tested on tokens 3 and 4.
                    return true;
                }
            }

            // CALCulate{[1]|2|3}:TRACe{1|2|3|4}:THReshold <number>
            // CALCulate{[1]|2|3}:TRACe{1|2|3|4}:SNOutput <bool>
            // CALC:PAR[:OSA]:EXCursion <number>
            if (wrkBuf.Length == 2)
            {
                // This second chain tests the header again by length, including headers that
                // failed the first chain. Because the branches are joined by else-if, a header is
                // compared only with the shapes for its own length. With two tokens, CALC followed
                // by THR, SNO or PEXC returns true for any argument.
                if ((wrkBuf[0].IndexOf("CALC") != -1
                         && wrkBuf[1].IndexOf("THR") != -1)
                 || wrkBuf[0].IndexOf("CALC") != -1
                         && wrkBuf[1].IndexOf("SNO") != -1
                    || wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PEXC") != -1)
                {
                    return true;
                }
                else if (wrkBuf[0].IndexOf("INST") != -1
                    && wrkBuf[1].IndexOf("SEL") != -1)
                {
                    // INSTrument[:SELect](OSA | ISA)
                    // OFF、OSA以外が設定された場合、非同期処理
                    param = (string)this.InputCommandParams[0];
                    // Quotes are stripped, so a quoted argument compares equal to its bare form.
                    // Example: the argument 'ISA' in single quotes becomes ISA, which is neither
                    // OFF nor OSA, so the method returns true; a quoted OSA becomes OSA and falls
                    // through.
                    param = param.Replace("\'", "");
                    if (param != "OFF" && param != "OSA")
                    {
                        return true;
                    }
                }
            }
            // CALCulate{[1]|2|3}:OFFSet[:STATe] <bool>
            // CALCulate{[1]|2|3}:OFFSet:AMPLitude {20|25|30|35}
            else if (wrkBuf.Length == 3)
            {
                // With three tokens, CALC with OFFS and AMPL, CALC with OFFS and SOUR, or CALC
                // with PEXC in the second token whatever the third holds, is asynchronous for any
                // argument.
                if ((wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("OFFS") != -1
                        && wrkBuf[2].IndexOf("AMPL") != -1)
                    || (wrkBuf[0].IndexOf("CALC") != -1
                            && wrkBuf[1].IndexOf("OFFS") != -1
                            && wrkBuf[2].IndexOf("SOUR") != -1)
                    || wrkBuf[0].IndexOf("CALC") != -1
                            && wrkBuf[1].IndexOf("PEXC") != -1)
                {
                    return true;
                }
                else if (wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("SOUR") != -1
                        && wrkBuf[2].IndexOf("TEST") != -1)
                {
                    // :CALCulate:SOURce:TEST ASE
                    // OFF以外が設定された場合、非同期処理
                    param = (string)this.InputCommandParams[0];
                    // SOURce:TEST is asynchronous unless its argument is exactly OFF, so ASE or
                    // any other value returns true.
                    if (param != "OFF")
                    {
                        return true;
                    }
                }
            }
            // CALCulate[1]:PARameter[:OSA]:NF:TH1 <number>
            else if (wrkBuf.Length == 4)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PAR") != -1)
                {
                    // Unlike the substring tests elsewhere, the analysis name token must equal one
                    // of these strings exactly, case included, so only these short uppercase forms
                    // match. The last token is not examined, so any parameter under these names
                    // qualifies.
                    if (wrkBuf[2] == "NF" || wrkBuf[2] == "WDM" || wrkBuf[2] == "AMP"
                        || wrkBuf[2] == "DFBL" || wrkBuf[2] == "DFBLD" || wrkBuf[2] == "LD" || wrkBuf[2] == "WFIL")
                    {
                        return true;
                    }
                }
                // This test runs independently of the block above, so a four-token CALC header
                // that fails the name list can still match the MARK, WFIL, PEXC shape.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("MARK") != -1
                    && wrkBuf[2].IndexOf("WFIL") != -1
                    && wrkBuf[3].IndexOf("PEXC") != -1)
                {
                    // CALCulate:MARKer:WFILter:PEXCursion <numeric>
                    return true;
                }
            }
            // CALCulate[1]:PARameter[:OSA]:WDM:TH1 <number>
            // CALCulate:SOURce:FUNCtion:BWIDth:NDB
            else if (wrkBuf.Length == 5)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PAR") != -1)
                {
                    // The same exact name list, now in token 3 because token 2 holds the optional
                    // node. Example: 'CALC:PAR:OSA:NF:TH1' splits into CALC, PAR, OSA, NF, TH1 and
                    // returns true.
                    if (wrkBuf[3] == "NF" || wrkBuf[3] == "WDM" || wrkBuf[3] == "AMP"
                        || wrkBuf[3] == "DFBL" || wrkBuf[3] == "DFBLD" || wrkBuf[3] == "LD" || wrkBuf[3] == "WFIL")
                    {
                        return true;
                    }
                }
                // Under CALC:SOUR:FUNC, either BWID or BAND in token 3 with NDB in token 4 returns
                // true without reading the argument.
                if ((wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("SOUR") != -1
                        && wrkBuf[2].IndexOf("FUNC") != -1
                        && wrkBuf[3].IndexOf("BWID") != -1
                        && wrkBuf[4].IndexOf("NDB") != -1)
                     || (wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("SOUR") != -1
                        && wrkBuf[2].IndexOf("FUNC") != -1
                        && wrkBuf[3].IndexOf("BAND") != -1
                        && wrkBuf[4].IndexOf("NDB") != -1))
                {
                    // CALCulate[1]:SOURce:FUNCtion:BWIDth:NDB|BANDwidth:NDB[:VAL] <bool>
                    return true;
                }
            }

            // CALibration:WAVeAbsolute <relativeAmplitude>,<startingWavelength>,<wavelengthIncrement>
            // CALibration:WAVeAbsolute[:STATe] <bool>,<relativeAmplitude>,<startingWavelength>,<wavelengthIncrement>
            if (wrkBuf.Length == 2 || wrkBuf.Length == 3 || wrkBuf.Length == 4)
            {
                // This and the checks after it run for every length again, outside the else-if
                // chains above. Because matching is by substring, the CAL test also accepts a
                // first token such as CALC, so a two- to four-token CALC header whose second token
                // contains WAV returns true here as well.
                if (wrkBuf[0].IndexOf("CAL") != -1
                        && wrkBuf[1].IndexOf("WAV") != -1)
                {
                    return true;
                }
            }
            // CALibration:RESolCal
            if (wrkBuf.Length == 2)
            {
                // Exactly two tokens, CAL and RESC. Example: 'CAL:RESC' returns true, while a
                // three-token header containing RESC does not pass this test.
                if (wrkBuf[0].IndexOf("CAL") != -1
                    && wrkBuf[1].IndexOf("RESC") != -1)
                {
                    return true;
                }
            }
            // CALibration:ALIGnment:AUTO ONCE
            // CALibration:ALIGnment:AUTO:ONCE
            if (wrkBuf.Length == 2 || wrkBuf.Length == 3)
            {
                // Any two- or three-token header whose first two tokens contain CAL and ALIG
                // returns true whatever follows. Example: 'CAL:ALIG:AUTO' has three tokens and
                // qualifies.
                if (wrkBuf[0].IndexOf("CAL") != -1
                    && wrkBuf[1].IndexOf("ALIG") != -1)
                {
                    return true;
                }
            }

            // CALCulate[1]:MARKer:MAXimum
            // CALCulate[1]:MARKer:MAXimum:LEFT
            // CALCulate[1]:MARKer:MAXimum:RIGHt
            // CALCulate[1]:MARKer:MAXimum:NEXT
            if (wrkBuf.Length == 3 || wrkBuf.Length == 4)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("MARK") != -1
                    && wrkBuf[2].IndexOf("MAX") != -1)
                {
                    // The bare three-token MAXimum form is always asynchronous. A four-token form
                    // counts only when no valid peak search result exists and trace A is valid,
                    // following the native PKS rule.
                    if (wrkBuf.Length == 3)
                    {
                        return true;
                    }
                    else
                    {
                        TraceCollection trcCollection = TraceCollection.GetInstance();
                        if (trcCollection.IsSearchValid(PeakDipList.PEAK) == false
                        && trcCollection.GetTraceData(TraceIndex.TRACEA).IsTraceValid())
                        {
                            // ピークサーチはしていない && トレースA有効
                            return true;
                        }

                    }
                }
            }
            // INITiate:POWer[:ALL] [{ON|1}, ][<timeout> , ]<pkto>
            if (wrkBuf.Length == 3)
            {
                // Three tokens containing INIT, POW and WAV; ScpiPwrCmdChk recognizes the same
                // shape.
                if (wrkBuf[0].IndexOf("INIT") != -1
                    && wrkBuf[1].IndexOf("POW") != -1
                    && wrkBuf[2].IndexOf("WAV") != -1)
                {
                    return true;
                }
            }
            // CALCulate[1]:CATalog:STATe <bool>
            if (wrkBuf.Length == 2)
            {
                // The CATalog state is asynchronous unless the first argument is exactly OFF, so
                // both '0' and 'ON' return true.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("CAT") != -1)
                {
                    // 引数確認
                    // OFF以外が設定された場合、非同期
                    param = (string)this.InputCommandParams[0];
                    if (param != "OFF")
                    {
                        return true;
                    }
                }
            }
            // CALibration:ZERO
            if (wrkBuf.Length == 2)
            {
                // CAL with ZCAL in exactly two tokens, the same test as in ScpiZcalCmdChk.
                if (wrkBuf[0].IndexOf("CAL") != -1
                    && wrkBuf[1].IndexOf("ZCAL") != -1)
                {
                    return true;
                }
            }

            // CALCulate[1]:MARKer:MINimum
            // CALCulate[1]:MARKer:MINimum:LEFT
            // CALCulate[1]:MARKer:MINimum:RIGHt
            // CALCulate[1]:MARKer:MINimum:NEXT
            if (wrkBuf.Length == 3 || wrkBuf.Length == 4)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("MARK") != -1
                    && wrkBuf[2].IndexOf("MIN") != -1)
                {
                    // MINimum follows the MAXimum rule, using the dip search state and so
                    // following the native DPS rule.
                    if (wrkBuf.Length == 3)
                    {
                        return true;
                    }
                    else
                    {
                        TraceCollection trcCollection = TraceCollection.GetInstance();
                        if (trcCollection.IsSearchValid(PeakDipList.DIP) == false
                        && trcCollection.GetTraceData(TraceIndex.TRACEA).IsTraceValid())
                        {
                            // ディップサーチはしていない && トレースA有効
                            return true;
                        }

                    }
                }
            }

            // For the first display test, the length guard keeps wrkBuf[3] from being read on
            // three-token headers; the second test reads only tokens 0 to 2.
            if (3 <= wrkBuf.Length && wrkBuf.Length <= 6)
            {
                // DISPlay[:ENABle]:WINDow[1]:TRACe{1|2|3|4}[:STATe] <bool>
                if (wrkBuf.Length >= 4
                    && wrkBuf[0].IndexOf("DISP") != -1
                    && wrkBuf[1].IndexOf("WIND") != -1
                    && wrkBuf[2].IndexOf("TRAC") != -1
                    && wrkBuf[3].IndexOf("ALL") != -1)
                {
                    return true;
                }
                // DISPlay[:ENABle][:ALL] <bool>,<TRA | TRB |TRC | TRD|ALL>
                if (wrkBuf[0].IndexOf("DISP") != -1
                    && wrkBuf[1].IndexOf("TRAC") != -1
                    && wrkBuf[2].IndexOf("ALL") != -1)
                {
                    return true;
                }
            }
            // ABORt
            if (wrkBuf[0].IndexOf("ABOR") != -1)
            {
                // ABOR
                return true;
            }

            // A first token containing ABOR is accepted at any length just above. Anything not
            // matched so far, including headers whose argument failed a check, is treated as
            // synchronous.
            return false;
        }

        /// <summary>
        /// ScpiスイープコマンドかどうかをチェックするCheck
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiSweepCmdChk(string cmd)
        {
            // コマンドをチェック

            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // これ以外のパラメータを持たない
            // INIT[:IMM[diate]][:SEQuence]|ABORt
            if (wrkBuf[0].IndexOf("INIT") != -1)
            {
                // Accepts the same INIT shapes as the start of IsAsyncScpiCmd and nothing else,
                // and has no query check. The sweep-end and storage-end handlers use it to find
                // pending SCPI sweep entries, and the ReSweep handler uses it for its INIT marker.
                // cmd must not be empty.
                if (wrkBuf.Length == 1)
                {
                    return true;
                }
                else if (wrkBuf.Length == 2)
                {
                    if (wrkBuf[1].IndexOf("IMM") != -1)
                    {
                        return true;
                    }
                }
                else if (wrkBuf.Length == 3)
                {
                    if (wrkBuf[1].IndexOf("IMM") != -1
                         && wrkBuf[2].IndexOf("SEQ") != -1)
                    {
                        // INIT::IMM:SEQ
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sweep停止コマンドかどうかをチェックする
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        /// <returns>true:一致</returns>
        private bool ScpiSweepStopCmdChk(string cmd)
        {
            // PCT in SCPI Modeであることをチェック
            if (RemoteLanguage.Mode.Scpi != m_ParseBaseParam.getLanguageMode())
            {
                // Outside SCPI mode this returns false before cmd is indexed, so there an empty
                // string does not reach cmd[0].
                return false;
            }

            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }
            // ABORt
            if (wrkBuf[0].IndexOf("ABOR") != -1)
            {
                // ABOR
                return true;
            }

            // Only a first token containing ABOR, at any length, counts as a stop command.
            return false;
        }

        /// <summary>
        /// Sca解析コマンドの時true
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        /// <returns>true:Sca解析</returns>
        private bool ScpiAnaCmdChk(string cmd)
        {
            // コマンドをチェック

            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALCulate[1]:FWHM[:OSA]:STATe <bool>
            // CALCulate[1]:TPOWer:NDB[:STATe] <bool>
            if (wrkBuf.Length == 3)
            {
                // Covers the analysis headers of the first length chain in IsAsyncScpiCmd, plus
                // CATalog, but reads no argument. FWHM or TPOWer state therefore counts here even
                // when it is switched OFF.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("FWHM") != -1
                    && wrkBuf[2].IndexOf("STAT") != -1)
                {
                    return true;
                }
                else if (wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("TPOW") != -1
                        && wrkBuf[2].IndexOf("STAT") != -1)
                {
                    return true;
                }
            }
            // CALC:PAR[:OSA]:SWEep:THReshold1 <number>
            else if (wrkBuf.Length == 4)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PAR") != -1
                    && ((wrkBuf[2].IndexOf("SWEN") != -1 && wrkBuf[3].IndexOf("TH1") != -1)
                            || wrkBuf[2].IndexOf("SWPK") != -1 && wrkBuf[3].IndexOf("TH") != -1
                            || wrkBuf[2].IndexOf("SWTH") != -1 && wrkBuf[3].IndexOf("TH") != -1))
                {
                    return true;
                }
            }
            // CALC:PAR[:OSA]:MARKer:WFILter:WDM:SWEep:THReshold1  <number>
            else if (wrkBuf.Length == 5)
            {
                // パラメータバリデーションチェックは不要
                if (wrkBuf[0].IndexOf("CALC") != -1
                 && wrkBuf[1].IndexOf("PAR") != -1
                 && ((wrkBuf[3].IndexOf("SWEN") != -1 && wrkBuf[4].IndexOf("TH1") != -1)
                            || wrkBuf[3].IndexOf("SWPK") != -1 && wrkBuf[4].IndexOf("TH") != -1
                            || wrkBuf[3].IndexOf("SWTH") != -1 && wrkBuf[4].IndexOf("TH") != -1))
                {
                    return true;
                }
            }
            // CALCulate{[1]|2|3}:CATalog:STATe <bool>
            else if (wrkBuf.Length == 2)
            {
                // Reached only for two-token headers because of the else-if chain; CALC with CAT
                // in the second token returns true.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("CAT") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scp演算コマンドの時true
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        /// <returns>true:Sca演算</returns>
        private bool ScpiApCmdChk(string cmd)
        {
            // コマンドをチェック

            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALCulate{[1]|2|3}:TRACe{1|2|3|4}:THReshold <number>
            // CALCulate{[1]|2|3}:TRACe{1|2|3|4}:SNOutput <bool>
            // CALC:PAR[:OSA]:EXCursion <number>
            if (wrkBuf.Length == 2)
            {
                // Follows the second length chain of IsAsyncScpiCmd but ignores arguments, so
                // INST:SEL and SOUR:TEST match whatever value they carry.
                if ((wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("THR") != -1)
                    || wrkBuf[0].IndexOf("CALC") != -1
                            && wrkBuf[1].IndexOf("SNO") != -1
                    || wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PEXC") != -1)
                {
                    return true;
                }
                else if (wrkBuf[0].IndexOf("INST") != -1
                    && wrkBuf[1].IndexOf("SEL") != -1)
                {
                    // INSTrument[:SELect](OSA | ISA)
                    return true;
                }
            }
            // CALCulate{[1]|2|3}:OFFSet[:STATe] <bool>
            // CALCulate{[1]|2|3}:OFFSet:AMPLitude {20|25|30|35}
            else if (wrkBuf.Length == 3)
            {
                if ((wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("OFFS") != -1
                        && wrkBuf[2].IndexOf("AMPL") != -1)
                    || (wrkBuf[0].IndexOf("CALC") != -1
                            && wrkBuf[1].IndexOf("OFFS") != -1
                            && wrkBuf[2].IndexOf("SOUR") != -1)
                    || wrkBuf[0].IndexOf("CALC") != -1
                            && wrkBuf[1].IndexOf("PEXC") != -1)
                {
                    return true;
                }
                else if (wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("SOUR") != -1
                        && wrkBuf[2].IndexOf("TEST") != -1)
                {
                    // :CALCulate:SOURce:TEST ASE
                    return true;
                }
            }
            // CALCulate[1]:PARameter[:OSA]:NF:TH1 <number>
            else if (wrkBuf.Length == 4)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PAR") != -1)
                {
                    if (wrkBuf[2] == "NF" || wrkBuf[2] == "WDM" || wrkBuf[2] == "AMP"
                        || wrkBuf[2] == "DFBL" || wrkBuf[2] == "DFBLD" || wrkBuf[2] == "LD" || wrkBuf[2] == "WFIL")
                    {
                        // R_UP対応（SCAでは_RESは非同期扱い）
                        if (wrkBuf[3].IndexOf("_RES") != -1)
                        {
                            // Entries renamed by SetApRes end in _RES. Example:
                            // 'CALC:PAR:AMP:RESC' is stored as 'CALC:PAR:AMP:RESC_RES'; its last
                            // token, RESC_RES, contains _RES, so this returns false and such an
                            // entry does not count as an AP calculation here.
                            return false;
                        }
                        return true;
                    }
                }
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("MARK") != -1
                    && wrkBuf[2].IndexOf("WFIL") != -1
                    && wrkBuf[3].IndexOf("PEXC") != -1)
                {
                    // CALCulate:MARKer:WFILter:PEXCursion <numeric>
                    return true;
                }
            }
            // CALCulate[1]:PARameter[:OSA]:WDM:TH1 <number>
            // CALCulate:SOURce:FUNCtion:BWIDth:NDB
            else if (wrkBuf.Length == 5)
            {
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("PAR") != -1)
                {
                    if (wrkBuf[3] == "NF" || wrkBuf[3] == "WDM" || wrkBuf[3] == "AMP"
                        || wrkBuf[3] == "DFBL" || wrkBuf[3] == "DFBLD" || wrkBuf[3] == "LD" || wrkBuf[3] == "WFIL")
                    {
                        // R_UP対応（SCAでは_RESは非同期扱い）
                        if (wrkBuf[4].IndexOf("_RES") != -1)
                        {
                            // The same _RES exclusion as for four tokens, with the optional node
                            // moving the name to token 3 and the parameter to token 4.
                            return false;
                        }
                        return true;
                    }
                }
                if ((wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("SOUR") != -1
                        && wrkBuf[2].IndexOf("FUNC") != -1
                        && wrkBuf[3].IndexOf("BWID") != -1
                        && wrkBuf[4].IndexOf("NDB") != -1)
                     || (wrkBuf[0].IndexOf("CALC") != -1
                        && wrkBuf[1].IndexOf("SOUR") != -1
                        && wrkBuf[2].IndexOf("FUNC") != -1
                        && wrkBuf[3].IndexOf("BAND") != -1
                        && wrkBuf[4].IndexOf("NDB") != -1))
                {
                    // CALCulate[1]:SOURce:FUNCtion:BWIDth:NDB|BANDwidth:NDB[:VAL] <bool>
                    return true;
                }
            }
            // CALCulate{[1]|2|3}:CATalog:STATe <bool>
            if (wrkBuf.Length == 2)
            {
                // This runs after the length chain, so a two-token CALC header with CAT is caught
                // here after the chain's two-token branch has failed.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("CAT") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Scp波長チェックコマンドの時true
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        /// <returns>true:Sca演算</returns>
        private bool ScpiWcalCmdChk(string cmd)
        {
            // コマンドをチェック

            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALibration:WAVeAbsolute <relativeAmplitude>,<startingWavelength>,<wavelengthIncrement>
            // CALibration:WAVeAbsolute[:STATe] <bool>,<relativeAmplitude>,<startingWavelength>,<wavelengthIncrement>
            if (wrkBuf.Length == 2 || wrkBuf.Length == 3 || wrkBuf.Length == 4)
            {
                // CAL with WAV in two to four tokens, or ABOR at any length, counts. As in
                // IsAsyncScpiCmd, the CAL substring also matches CALC first tokens.
                if (wrkBuf[0].IndexOf("CAL") != -1
                        && wrkBuf[1].IndexOf("WAV") != -1)
                {
                    return true;
                }
            }
            // ABORt
            if (wrkBuf[0].IndexOf("ABOR") != -1)
            {
                // ABOR
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rcalコマンドかどうか
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiRcalCmdChk(string cmd)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALibration:RESolCal
            if (wrkBuf.Length == 2)
            {
                // Exactly two tokens, CAL and RESC. Example: ':CAL:RESC' becomes 'CAL:RESC' and
                // returns true; any three-token header returns false.
                if (wrkBuf[0].IndexOf("CAL") != -1
                    && wrkBuf[1].IndexOf("RESC") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Alignコマンドかどうか
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiAlinCmdChk(string cmd)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALibration:ALIGnment:AUTO ONCE
            // CALibration:ALIGnment:AUTO:ONCE
            if (wrkBuf.Length == 2 || wrkBuf.Length == 3)
            {
                // CAL and ALIG in two or three tokens, or ABOR at any length.
                if (wrkBuf[0].IndexOf("CAL") != -1
                    && wrkBuf[1].IndexOf("ALIG") != -1)
                {
                    return true;
                }
            }
            // ABORt
            if (wrkBuf[0].IndexOf("ABOR") != -1)
            {
                // ABOR
                return true;
            }

            return false;
        }

        /// <summary>
        /// Pksコマンドかどうか
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiPksCmdChk(string cmd)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALCulate[1]:MARKer:MAXimum
            // CALCulate[1]:MARKer:MAXimum:LEFT
            // CALCulate[1]:MARKer:MAXimum:RIGHT
            // CALCulate[1]:MARKer:MAXimum:NEXT
            if (wrkBuf.Length == 3 || wrkBuf.Length == 4)
            {
                // Unlike IsAsyncScpiCmd, the four-token MAXimum forms match here without checking
                // the peak search or trace state.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("MARK") != -1
                    && wrkBuf[2].IndexOf("MAX") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pwrコマンドかどうか
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiPwrCmdChk(string cmd)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // INITiate:POWer[:ALL] [{ON|1}, ][<timeout> , ]<pkto>
            if (wrkBuf.Length == 3)
            {
                // Only the three-token INIT, POW, WAV shape counts; a two-token 'INIT:POW' returns
                // false.
                if (wrkBuf[0].IndexOf("INIT") != -1
                    && wrkBuf[1].IndexOf("POW") != -1
                    && wrkBuf[2].IndexOf("WAV") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Zcalコマンドかどうか
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiZcalCmdChk(string cmd)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALibration:ZERO <numeric>
            if (wrkBuf.Length == 2)
            {
                // Exactly two tokens, CAL and ZCAL.
                if (wrkBuf[0].IndexOf("CAL") != -1
                    && wrkBuf[1].IndexOf("ZCAL") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Dpsコマンドかどうか
        /// </summary>
        /// <param name="cmd">コマンド文字列</param>
        private bool ScpiDpsCmdChk(string cmd)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            // CALCulate[1]:MARKer:MINimum
            // CALCulate[1]:MARKer:MINimum:LEFT
            // CALCulate[1]:MARKer:MINimum:RIGHT
            // CALCulate[1]:MARKer:MINimum:NEXT
            if (wrkBuf.Length == 3 || wrkBuf.Length == 4)
            {
                // The MINimum counterpart of ScpiPksCmdChk, again without checking the dip search
                // or trace state.
                if (wrkBuf[0].IndexOf("CALC") != -1
                    && wrkBuf[1].IndexOf("MARK") != -1
                    && wrkBuf[2].IndexOf("MIN") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Autoかどうかのチェック
        /// </summary>
        private bool ScpiAutCmdChk(string cmd, bool IsInitCheck)
        {
            // コマンドをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // 非同期コマンドの判定条件
            if (3 <= wrkBuf.Length && wrkBuf.Length <= 6)
            {
                // The two DISPlay shapes that IsAsyncScpiCmd also accepts. The ReSweep handler
                // calls this method with IsInitCheck false, so there only these shapes count as
                // AUT.
                if (wrkBuf[0].IndexOf("DISP") != -1
                    && wrkBuf[1].IndexOf("WIND") != -1
                    && wrkBuf[2].IndexOf("TRAC") != -1
                    && wrkBuf[3].IndexOf("ALL") != -1)
                {
                    return true;
                }
                if (wrkBuf[0].IndexOf("DISP") != -1
                    && wrkBuf[1].IndexOf("TRAC") != -1
                    && wrkBuf[2].IndexOf("ALL") != -1)
                {
                    return true;
                }
            }

            // With IsInitCheck true, a bare INIT or INIT with an IMM token also counts. Unlike
            // ScpiSweepCmdChk, the three-token INIT:IMM:SEQ form does not.
            if (IsInitCheck)
            {
                if (wrkBuf[0].IndexOf("INIT") != -1)
                {
                    if (wrkBuf.Length == 1)
                    {
                        return true;
                    }
                    else if (wrkBuf.Length == 2)
                    {
                        if (wrkBuf[1].IndexOf("IMM") != -1)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recognizes an INIT sweep header in one of the shapes ScpiSweepCmdChk accepts that also
        /// carries the _NEXT suffix. The sweep-end and storage-end handlers add that suffix to a
        /// pending sweep entry while analysis, application or search is on. Example:
        /// 'INIT:IMM_NEXT' splits into INIT and IMM_NEXT; IMM is found and _NEXT is present, so the
        /// result is true, while plain 'INIT:IMM' returns false.
        /// </summary>
        private bool ScpiSweepCmdCalcEndChk(string cmd)
        {
            // スイープをチェック
            if (cmd[0] == ':')
            {
                // 先頭の:を削除
                cmd = cmd.Remove(0, 1);
            }
            // :で分割
            string[] wrkBuf = cmd.Split(':');
            if (wrkBuf.Length == 0)
            {
                return false;
            }

            // INIT[:IMM[diate]][:SEQuence]|ABORt
            if (wrkBuf[0].IndexOf("INIT") != -1)
            {
                bool initChk = false;
                if (wrkBuf.Length == 1)
                {
                    initChk = true;
                }
                else if (wrkBuf.Length == 2)
                {
                    if (wrkBuf[1].IndexOf("IMM") != -1)
                    {
                        initChk = true;
                    }
                }
                else if (wrkBuf.Length == 3)
                {
                    if (wrkBuf[1].IndexOf("IMM") != -1
                         && wrkBuf[2].IndexOf("SEQ") != -1)
                    {
                        // INIT::IMM:SEQ
                        initChk = true;
                    }
                }
                // The _NEXT test looks at the whole header with its leading colon removed, so the
                // suffix may be on any token.
                if (initChk && cmd.IndexOf("_NEXT") != -1)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// コマンドを必要に応じて、補正する。
        /// </summary>
        private void SetApRes(ref string cmd)
        {
            // Renames the command in place; ScpiApCmdChk tests for the _RES suffix. Native AP with
            // exactly three arguments, the first AMP and the second CAL, becomes AP_RES. A header
            // containing ':AMP:RESC' gets _RES appended. Any other command is left unchanged.
            // Example: arguments AMP, CAL, X turn 'AP' into 'AP_RES'; with only two arguments it
            // stays 'AP'.
            int paramCnt = this.InputCommandParams.Count;
            string movOutput = string.Empty;
            string autoAlignment = string.Empty;
            if (cmd == "AP" && paramCnt == 3)
            {
                string kind = (string)this.InputCommandParams[0];
                autoAlignment = (string)this.InputCommandParams[1];
                // RESOLは除く
                if (kind == "AMP" && autoAlignment == "CAL")
                {
                    cmd += "_RES";
                }
            }
            else if (cmd.IndexOf(":AMP:RESC") != -1)
            {
                // SCPI
                cmd += "_RES";
            }
        }



        /// <summary>
        /// 非同期コマンドリストの最後のコマンドにESRをセット
        /// スイープ終了処理
        /// </summary>
        /// <param name="esr">esr値</param>
        private void SetAsyncCmdESRSweepEnd(int esr)
        {
            lock (this.m_asyncCmdArray)
            {
                // Each call handles only the first matching pending entry in list order, because
                // every branch breaks right after changing the list. The RemoveAt and Insert at
                // the same index therefore never disturb a scan still in progress.
                int cnt = m_asyncCmdArray.Count;
                string cmd = string.Empty;
                // With analysis, application or search on, a pending SSI or SCPI INIT entry is not
                // completed but renamed with _NEXT, and SRT is completed and removed. Example:
                // pending AUT, SSI, SRT gives AUT, SSI_NEXT, SRT, and SSI_NEXT no longer equals
                // SSI on later scans.
                if (m_lib.IsAnalysisOn() || m_lib.IsApplicationOn() || m_lib.IsSearchOn())
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        cmd = (string)m_asyncCmdArray[i];
                        // SSI（単掃が発行が終わるまで）
                        if (cmd == "SSI" || ScpiSweepCmdChk(cmd))
                        {
                            // 配列のインデックスiに該当する部分を削除
                            m_asyncCmdArray.RemoveAt(i);
                            // 配列のインデックスiに新たに「コマンド名 + _NEXT」延長子を付けて再追加
                            m_asyncCmdArray.Insert(i, cmd + "_NEXT");
                            // 処理完了
                            break;
                        }
                        // SRT（単掃無限ループまでの間）
                        if (cmd == "SRT")
                        {
                            // 最後の非同期コマンドにESRを送信
                            SetAsyncCmdESR(cmd, esr);
                            // 配列のインデックスiに該当する部分を削除
                            m_asyncCmdArray.RemoveAt(i);
                            // 処理完了
                            break;
                        }
                    }
                }
                // ファイル処理、ライン処理、解析演算が起動していないとき
                else
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        // With all three off, the first SSI, SRT or SCPI INIT entry receives esr
                        // and is removed. Example: pending SSI, SRT leaves only SRT, which waits
                        // for the next sweep end.
                        cmd = (string)m_asyncCmdArray[i];
                        // SSI、SRT（単掃無限ループまでの間）
                        if (cmd == "SSI" || cmd == "SRT" || ScpiSweepCmdChk(cmd))
                        {
                            // 最後の非同期コマンドにESRを送信
                            SetAsyncCmdESR(cmd, esr);
                            // 配列のインデックスiに該当する部分を削除
                            m_asyncCmdArray.RemoveAt(i);
                            // 処理完了
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 非同期コマンドリストの最後のコマンドにESRをセット
        /// Storage&Copy全て処理終了
        /// </summary>
        /// <param name="esr">esr値</param>
        private void SetAsyncCmdESRStrageEnd(int esr)
        {
            lock (this.m_asyncCmdArray)
            {
                // Nothing happens unless parameter PDispCopy reads 1. The value is unboxed as
                // long, so it must be stored as a boxed long. Returning from inside the lock still
                // releases it.
                int cnt = m_asyncCmdArray.Count;
                string cmd = string.Empty;
                // PatternStrageのDiskへのコピー全て終了
                if ((long)m_lib.GetParamValue(ParamDef.PDispCopy) != 1)
                    return;
                // Works in the same two modes as the sweep-end handler but never handles SRT. With
                // analysis, application or search on, the first SSI or SCPI INIT entry gets the
                // _NEXT suffix; otherwise that entry receives esr and is removed.
                if (m_lib.IsAnalysisOn() || m_lib.IsApplicationOn() || m_lib.IsSearchOn())
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        cmd = (string)m_asyncCmdArray[i];
                        // SSI（単掃が発行が終わるまで）
                        if (cmd == "SSI" || ScpiSweepCmdChk(cmd))
                        {
                            // 配列のインデックスiに該当する部分を削除
                            m_asyncCmdArray.RemoveAt(i);
                            // 配列のインデックスiに新たに「コマンド名 + _NEXT」延長子を付けて再追加
                            m_asyncCmdArray.Insert(i, cmd + "_NEXT");
                            // 処理完了
                            break;
                        }
                    }
                }
                // ファイル処理、ライン処理、解析演算が起動していないとき
                else
                {
                    for (int i = 0; i < cnt; i++)
                    {
                        cmd = (string)m_asyncCmdArray[i];
                        // SSI（単掃が発行が終わるまで）
                        if (cmd == "SSI" || ScpiSweepCmdChk(cmd))
                        {
                            // 最後の非同期コマンドにESRを送信
                            SetAsyncCmdESR(cmd, esr);
                            // 配列のインデックスiに該当する部分を削除
                            m_asyncCmdArray.RemoveAt(i);
                            // 処理完了
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 非同期コマンドリストの最後のコマンドにESRをセット
        /// ReSweep終了処理
        /// </summary>
        /// <param name="seakCmd">探査する非同期コマンド</param>
        /// <param name="esr">esr値</param>
        private void SetAsyncCmdESRReSweep(ref ArrayList seakCmd, int esr)
        {
            lock (this.m_asyncCmdArray)
            {
                int cnt = m_asyncCmdArray.Count - 1;
                string cmd = string.Empty;
                string arrayCmd = string.Empty;
                ArrayList delIndex = new ArrayList();
                int delInt = 0;
                // For each search name the pending list is scanned, and every match receives esr
                // at once. Removal waits until all names are processed, so the indices stay valid
                // during the scans. A stored name matches by equality; the INIT, AUT and PWR
                // markers also match SCPI headers through ScpiSweepCmdChk, ScpiAutCmdChk with
                // IsInitCheck false, and ScpiPwrCmdChk.
                for (int j = 0; j < seakCmd.Count; j++)
                {
                    cmd = (string)seakCmd[j];
                    for (int i = 0; i < cnt; i++)
                    {
                        arrayCmd = (string)m_asyncCmdArray[i];
                        // 非同期コマンドリストに存在するか
                        if (cmd == arrayCmd
                            || (cmd == "INIT" && ScpiSweepCmdChk(arrayCmd))
                            || (cmd == "AUT" && ScpiAutCmdChk(arrayCmd, false))
                            || (cmd == "PWR" && ScpiPwrCmdChk(arrayCmd)))
                        {
                            // 最後に要求信号を送信したコマンドにESRを送信
                            SetAsyncCmdESR(arrayCmd, esr);
                            delIndex.Add(i);
                        }
                    }
                }
                // Sorting in ascending order and removing from the highest index down keeps every
                // recorded index pointing at its own entry. Example: pending SSI, AUT, X with the
                // five ReSweep names records 0 for SSI and 1 for AUT; removing index 1 and then
                // index 0 leaves X.
                delIndex.Sort();
                for (int delCnt = delIndex.Count - 1; delCnt > -1; delCnt--)
                {
                    delInt = (int)delIndex[delCnt];
                    m_asyncCmdArray.RemoveAt(delInt);
                }
            }
        }
    }
}
