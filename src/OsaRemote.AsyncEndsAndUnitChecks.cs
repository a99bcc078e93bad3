/*
 * Settles entries in the shared pending list m_asyncCmdArray when an asynchronous operation ends,
 * and converts unit-suffixed SCPI parameter text into scaled numbers. Each settling method locks
 * the list and finds entries by exact name or by the Scpi…CmdChk family predicates. It reports an
 * ESR value through SetAsyncCmdESR, which forwards only in SCPI remote mode, and removes the
 * settled entries. The converters read param[0], strip a unit suffix found by substring search,
 * and scale the number. They then replace param[0] in place with a clamped long, a double, or a
 * decimal string. Messages whose kind is not Execute pass through unchanged.
 */
using System;
using System.Collections;
using System.Globalization;
using AppMainPlatform;
namespace OsaDocument
{
    /// <summary>
    /// リモートドキュメント
    /// </summary>
    public partial class OsaRemote : AppMainPlatform.BaseRemote
    {
        #region オペレーション
        /// <summary>
        /// 非同期コマンドのESRセット（停止系）
        /// </summary>
        /// <param name="seakCmd">検索コマンド文字列配列</param>
        /// <param name="esr">ESRの値</param>
        private void SetAsyncCmdESRStop(ref ArrayList seakCmd, int esr)
        {
            // スレッドロック
            lock (m_asyncCmdArray)
            {
                // 配列数
                int count = m_asyncCmdArray.Count;
                // 検索された一致コマンド位置
                int stopRetPoint = -1;
                // 検索コマンドの値
                string seakStr = string.Empty;
                // 比較コマンドの値
                string cmpStr = string.Empty;
                // 削除配列Index番号を格納する配列
                ArrayList removeIndexs = new ArrayList();
                // 削除対象配列Index番号
                int removeIndex = 0;

                // 配列値（コマンド）の検索（SST：掃引停止／掃引中停止系判定）
                for (int i = 0; i < count; ++i)
                {
                    // 配列のコマンドを取得
                    cmpStr = (string)m_asyncCmdArray[i];
                    // 掃引停止コマンドを検索
                    if (cmpStr == "SST" || ScpiSweepStopCmdChk(cmpStr))
                    {
                        // Only the first stop entry in list order is used. Entries after it,
                        // including any later stop entries, are never looked at in this call and
                        // stay queued.
                        stopRetPoint = i;
                        // The index found here bounds the next search. Only entries queued before
                        // the stop, at indexes 0 to stopRetPoint-1, can be settled together with
                        // it.
                        break;
                    }
                }

                // 掃引停止コマンドが検出されていなければ終了
                if (stopRetPoint == -1)
                {
                    // With no stop entry queued, nothing is reported or removed, and seakCmd is
                    // not even read. A stop event that arrives before its command was queued
                    // therefore leaves the list as it was.
                    return;
                }

                // 検索対象のコマンドの数の回数分検索する
                for (int i = 0; i < seakCmd.Count; ++i)
                {
                    // 検索コマンドを取得
                    seakStr = (string)seakCmd[i];
                    // 取得した個数分配列値のコマンド（値）検索
                    for (int j = 0; j < stopRetPoint; ++j)
                    {
                        // 配列のコマンド文字列取得
                        cmpStr = (string)m_asyncCmdArray[j];
                        // 停止系のコマンド検索（INITiate：掃引系判定 AUToset：オートセット判定 POWer：白色光パワーセット系判定）
                        if (seakStr == cmpStr || (seakStr == "INIT" && ScpiSweepCmdChk(cmpStr) || seakStr == "AUT" && ScpiAutCmdChk(cmpStr, false) ||
                            seakStr == "PWR" && ScpiPwrCmdChk(cmpStr)))
                        {
                            // 該当するコマンドSCPIのESR取得とセット
                            SetAsyncCmdESR(cmpStr, esr);
                            // 削除対象インデックスの格納
                            removeIndexs.Add(j);
                        }
                    }
                }

                // SCPI停止の成功失敗を格納
                if (ScpiSweepStopCmdChk((string)m_asyncCmdArray[stopRetPoint]))
                {
                    // Each name in seakCmd settles every earlier entry that equals it exactly or
                    // belongs to its family. INIT takes sweep commands, AUT takes autoset commands
                    // with false as the second argument, and PWR takes power commands. The stop
                    // entry itself is reported under its own text when it is a SCPI sweep-stop
                    // form. Trace: with the list [A, B, SST] and seakCmd ["INIT"], where A passes
                    // ScpiSweepCmdChk, A gets esr, SST gets esr, and indexes 2 then 0 are removed,
                    // which leaves [B].
                    SetAsyncCmdESR((string)m_asyncCmdArray[stopRetPoint], esr);
                }
                else
                {
                    // A plain "SST" entry is reported under the name "SST". The stop index is then
                    // added and the indexes are sorted ascending and removed from the highest
                    // down. Removing from the back keeps the lower indexes valid, because RemoveAt
                    // shifts every later element down by one.
                    SetAsyncCmdESR("SST", esr);
                }

                // 削除対象インデックスの格納
                removeIndexs.Add(stopRetPoint);

                // 後ろから削除するようにソートをかける
                removeIndexs.Sort();

                // 後ろから対象の配列のコマンドを削除
                for (int i = removeIndexs.Count - 1; i > -1; --i)
                {
                    // 削除対象番号
                    removeIndex = (int)removeIndexs[i];
                    // 配列のコマンドを削除
                    m_asyncCmdArray.RemoveAt(removeIndex);
                }
            }
        }

        /// <summary>
        /// 非同期コマンドのESRセット（計算終了系）
        /// </summary>
        /// <param name="esr">ESRの値</param>
        private void SetAsyncCmdESRCalcEnd(int esr)
        {
            // スレッドロック
            lock (m_asyncCmdArray)
            {
                // 配列数
                int count = m_asyncCmdArray.Count;
                // 検索コマンド値
                string seakStr = string.Empty;

                // 配列値（コマンド）の検索（計算系判定）
                for (int i = 0; i < count; ++i)
                {
                    // 検索コマンドを取得
                    seakStr = (string)m_asyncCmdArray[i];
                    // 計算系コマンドの値（値）の検索（PStructure,DParameterSearch,ANAlysis,Amplifier：AP以外の計算系）
                    if (seakStr == "PKS" || seakStr == "DPS" || seakStr == "ANA" || seakStr == "AP"
                        || ScpiPksCmdChk(seakStr) || ScpiAnaCmdChk(seakStr) || ScpiApCmdChk(seakStr) || ScpiDpsCmdChk(seakStr))
                    {
                        // 該当するコマンドのESR取得とセット
                        SetAsyncCmdESR(seakStr, esr);
                        // 取得した配列のコマンドを削除
                        m_asyncCmdArray.RemoveAt(i);
                        // The first calculation entry in list order wins: PKS, DPS, ANA, AP, or
                        // any form accepted by the four SCPI predicates. The return skips the
                        // "_NEXT" search and the final empty-name report, so one call settles at
                        // most one calculation entry.
                        return;
                    }
                    // 増幅器計算系の値（値）の検索（増幅器計算系）
                    // "AP_RES"はスカラ式用
                    if (seakStr == "AP_RES" || (seakStr.IndexOf(":AMP:RESC") != -1 && seakStr.IndexOf("_RES") != -1))
                    {
                        // エラーが検出されたらエラーをセットする（ESRパラメータ１：入力エラー８、パラメータ２：値の解析エラー１６）
                        if ((esr & 8) == 8 || (esr & 16) == 16)
                        {
                            // アンダースコアを取り除く
                            seakStr = seakStr.Replace("_RES", "");

                            // 該当するコマンドのESR取得とセット
                            SetAsyncCmdESR(seakStr, esr);
                            // 取得した配列のコマンドを削除
                            m_asyncCmdArray.RemoveAt(i);
                        }

                        // An amplifier resource entry is settled here only when esr carries bit 8
                        // or bit 16. For example, esr 16 gives 16 & 16 == 16, so "AP_RES" is
                        // reported as "AP" and removed. With esr 0 the entry stays queued, where
                        // SetAsyncCmdESRResoEnd also matches it. In both cases the method returns
                        // without the later searches.
                        return;
                    }
                }

                // 計算系以外の値（値）の検索（掃引系のNEXT付きは全て各計算系のSCPIの判定）
                for (int i = 0; i < count; ++i)
                {
                    // 検索コマンドを取得
                    seakStr = (string)m_asyncCmdArray[i];
                    // "SSI_NEXT"はスカラー式用 "SRT_NEXT"はスカラー式用
                    if (seakStr == "SSI_NEXT" || seakStr == "SRT_NEXT" || ScpiSweepCmdCalcEndChk(seakStr))
                    {
                        // NEXTの切り取り
                        if (seakStr == "SSI_NEXT")
                        {
                            // The scalar form "SSI_NEXT" is reported under the plain name "SSI".
                            seakStr = "SSI";
                        }
                        else if (seakStr == "SRT_NEXT")
                        {
                            // The scalar form "SRT_NEXT" is reported under the plain name "SRT".
                            seakStr = "SRT";
                        }
                        else
                        {
                            // NEXT検索位置
                            int retPos = seakStr.IndexOf("_NEXT");

                            // "_NEXT"が含まれていた場合切り取る
                            if (retPos != -1)
                            {
                                // This removes the five characters of "_NEXT" at its first
                                // position. For example, "CMD_NEXT" becomes "CMD". An entry that
                                // passed ScpiSweepCmdCalcEndChk without the marker is reported
                                // unchanged.
                                seakStr = seakStr.Remove(retPos, 5);
                            }
                        }

                        // 該当するコマンドのESR取得とセット
                        SetAsyncCmdESR(seakStr, esr);
                        // 取得した配列のコマンドを削除
                        m_asyncCmdArray.RemoveAt(i);
                        // Only the first "_NEXT" entry is settled. The loop may use the count
                        // taken earlier because it stops right after RemoveAt. Execution then
                        // falls through to the empty-name report, which runs on every path that
                        // found no calculation or amplifier entry, whether or not a "_NEXT" entry
                        // was found.
                        break;
                    }
                }

                // 最後のCALC（計算完了後NEXTをつけていない計算SCPIの終了処理）
                SetAsyncCmdESR("", esr);
            }
        }

        /// <summary>
        /// 非同期コマンドのESRセット（リソース用）
        /// </summary>
        /// <param name="esr">ESRの値</param>
        private void SetAsyncCmdESRResoEnd(int esr)
        {
            // スレッドロック
            lock (m_asyncCmdArray)
            {
                // 配列数
                int count = m_asyncCmdArray.Count;
                // 検索コマンド値
                string seakStr = string.Empty;

                // 配列値（コマンド）の検索（リソース取得系）
                for (int i = 0; i < count; ++i)
                {
                    // 検索コマンドを取得
                    seakStr = (string)m_asyncCmdArray[i];
                    // リソース取得系の値（値）の検索（リソース取得系）
                    if (seakStr == "RCAL" || seakStr == "AP_RES" || ScpiRcalCmdChk(seakStr) || (seakStr.IndexOf(":AMP:RESC") != -1 && seakStr.IndexOf("_RES") != -1))
                    {
                        // 増幅器モジュールリソース系の値（値）の検索（増幅器モジュールリソース系）
                        if (seakStr.IndexOf("_RES") != -1)
                        {
                            // Replace strips every "_RES" occurrence, so "AP_RES" is reported as
                            // "AP" and an amplifier SCPI form loses its marker. RCAL entries and
                            // other forms accepted by ScpiRcalCmdChk without the marker keep their
                            // text.
                            seakStr = seakStr.Replace("_RES", "");
                        }

                        // 該当するコマンドのESR取得とセット
                        SetAsyncCmdESR(seakStr, esr);
                        // 取得した配列のコマンドを削除
                        m_asyncCmdArray.RemoveAt(i);
                        // One call settles only the first matching entry in list order. If the
                        // list holds none, no ESR is sent at all, unlike SetAsyncCmdESRCalcEnd,
                        // which always ends with a report.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 非同期コマンドのESRセット（その他終了系）
        /// </summary>
        /// <param name="seakCmd">検索コマンド文字列配列</param>
        /// <param name="esr">ESRの値</param>
        private void SetAsyncCmdESRSomethingEnd(ref ArrayList seakCmd, int esr)
        {
            // スレッドロック
            lock (m_asyncCmdArray)
            {
                // 配列数
                int count = m_asyncCmdArray.Count;
                // 検索コマンド値
                string seakStr = string.Empty;
                // 対象コマンド値
                string cmpStr = string.Empty;

                // 検索対象のコマンドの数の回数分検索する
                for (int i = 0; i < seakCmd.Count; ++i)
                {
                    // 検索コマンドを取得
                    seakStr = (string)seakCmd[i];

                    // 取得した個数分配列値のコマンド（値）検索
                    for (int j = 0; j < count; ++j)
                    {
                        // 配列値（コマンド）の検索
                        cmpStr = (string)m_asyncCmdArray[j];

                        // コマンドの検索（PWR：パワースイープ系判定、
                        // WCAL：波長校正系判定、ALIN：オートアライメント系、AUT：オートセット系、ZCAL:ゼロ点校正系判定）
                        if (seakStr == cmpStr || (seakStr == "PWR" && ScpiPwrCmdChk(cmpStr) || seakStr == "WCAL" && ScpiWcalCmdChk(cmpStr) ||
                            seakStr == "ALIN" && ScpiAlinCmdChk(cmpStr) || seakStr == "AUT" && ScpiAutCmdChk(cmpStr, true) ||
                            seakStr == "ZCAL" && ScpiZcalCmdChk(cmpStr)))
                        {
                            // 該当するコマンドのESR取得とセット
                            SetAsyncCmdESR(cmpStr, esr);
                            // 取得した配列のコマンドを削除
                            m_asyncCmdArray.RemoveAt(j);
                            // The outer loop runs over seakCmd, so the order of seakCmd sets
                            // priority. An entry matching an earlier search name is settled before
                            // one matching a later name, wherever the two sit in the list. At most
                            // one entry is removed per call. AUT is matched with true here, while
                            // the stop path passes false.
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 非同期コマンドのESRセット（掃引単独系）
        /// </summary>
        /// <param name="esr">ESRの値</param>
        private void SetAsyncCmdESRRecall(int esr)
        {
            // スレッドロック
            lock (m_asyncCmdArray)
            {
                // 配列数
                int count = m_asyncCmdArray.Count;
                // 検索された一致コマンド位置
                int stopRetPoint = -1;
                // 検索コマンド値
                string cmpStr = string.Empty;
                // 削除配列Index番号を格納する配列
                ArrayList removeIndexs = new ArrayList();
                // 削除対象配列Index番号
                int removeIndex = 0;

                // 配列値（コマンド）の検索（RCXML：掃引単独系判定）
                for (int i = 0; i < count; ++i)
                {
                    // 配列のコマンドを取得
                    cmpStr = (string)m_asyncCmdArray[i];
                    // 掃引単独系コマンドを検索
                    if ("RCXML" == cmpStr)
                    {
                        // Only the first "RCXML" entry in list order marks the boundary. Any later
                        // ones stay queued.
                        stopRetPoint = i;
                        // Every entry before this index is settled along with RCXML. Entries after
                        // it are left untouched.
                        break;
                    }
                }

                // 掃引単独系コマンドが検出されていなければ終了
                if (stopRetPoint == -1)
                {
                    // Without an RCXML entry the call does nothing. When one exists, each earlier
                    // entry is reported with the fixed value 1, whatever esr holds, and only RCXML
                    // itself gets esr. The indexes 0..stopRetPoint are contiguous, so after
                    // sorting, removal from the back empties the front of the list. For example,
                    // [X, Y, RCXML, Z] becomes [Z].
                    return;
                }

                // 取得した個数分配列値のコマンド（値）検索
                for (int i = 0; i < stopRetPoint; ++i)
                {
                    // 配列のコマンド文字列取得
                    cmpStr = (string)m_asyncCmdArray[i];
                    // 該当するコマンドSCPIに成功をセット
                    SetAsyncCmdESR(cmpStr, 1);
                    // 削除対象インデックスの格納
                    removeIndexs.Add(i);
                }

                // SCPI停止の成功失敗を格納
                SetAsyncCmdESR("RCXML", esr);

                // 削除対象インデックスの格納
                removeIndexs.Add(stopRetPoint);

                // 後ろから削除するようにソートをかける
                removeIndexs.Sort();

                // 後ろから対象のコマンド配列を削除
                for (int i = removeIndexs.Count - 1; i > -1; --i)
                {
                    // 削除対象番号
                    removeIndex = (int)removeIndexs[i];
                    // 配列のコマンドを削除
                    m_asyncCmdArray.RemoveAt(removeIndex);
                }
            }
        }

        /// <summary>
        /// 非同期コマンドのESRをセット
        /// </summary>
        /// <param name="cmd">SCPIコマンド</param>
        /// <param name="val">ESR値</param>
        private void SetAsyncCmdESR(string cmd, int val)
        {
            // SCPIリモート制御時のみESRを送信する
            if (m_platForm.RemoteLocalStatus == RemoteLocalType.SCPI_REMOTE_MODE)
            {
                // Callers remove entries whether or not this send happens. Outside SCPI remote
                // mode, the list is still drained even though no ESR leaves. Every caller in this
                // file holds the m_asyncCmdArray lock, so SendESR runs under that lock.
                m_platForm.SendESR(cmd, val);
            }
        }

        /// <summary>
        /// エラーメッセージが検出されたら配列の最後の要素を削除
        /// </summary>
        /// <param name="cmd">当該メッセージ</param>
        private void RemoveArrayErrorAsyncCmd(string cmd)
        {
            // This uses the same lock object as the settling methods, so this tail removal cannot
            // interleave with their scans and index-based removals.
            lock (m_asyncCmdArray)
            {
                // 現在の配列個数
                int count = m_asyncCmdArray.Count;
                // 当該の配列要素
                string strCmd = string.Empty;
                // An empty list is a no-op.
                if (count > 0)
                {
                    // Only the most recently queued entry is examined. A matching entry deeper in
                    // the list is never removed here.
                    strCmd = (string)m_asyncCmdArray[count - 1];
                    // The tail must equal cmd exactly. A different tail ends the call, even if cmd
                    // appears earlier in the list.
                    if (strCmd != cmd)
                    {
                        // Returning here leaves the list unchanged.
                        return;
                    }
                    // Only four names can be withdrawn this way: WADJ, RCAL, ANA and AP. Any other
                    // tail entry that equals cmd stays queued.
                    if (strCmd != "WADJ" &&
                        strCmd != "RCAL" &&
                        strCmd != "ANA" &&
                        strCmd != "AP")
                    {
                        // A tail entry outside those four names is kept, so its later end event
                        // can still settle it.
                        return;
                    }
                    // At most one element is removed per call, and only from the tail.
                    m_asyncCmdArray.RemoveAt(count - 1);
                }
            }
        }

        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Hz_Type1(ref ArrayList param, DocMsg msg)
        {
            // The default multiplier is 100, so the final value is the converted magnitude times
            // 100. For example, "1550NM" becomes 155000.
            return SCPI_check_Unit_Hz_Type1(ref param, msg, 100);
        }

        //2014/07/24 OPTトレース動作試験対応
        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// mul: Resolutionパラメータ調整
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Hz_Type1(ref ArrayList param, DocMsg msg, int mul)
        {
            // Only Execute messages are converted. Any other kind returns success and leaves param
            // untouched, so param[0] keeps its text form.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return true;
            }
            // data holds the text being trimmed, number the parsed double, and wl the decimal
            // result before scaling and clamping.
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            // The instance is used here for ConvertFreqToWl in the frequency branches.
            docParam = DocParamLib.GetInstance();
            // param[0] must exist; ArrayList throws ArgumentOutOfRangeException on an empty list.
            // Any object is accepted through ToString.
            data = param[0].ToString();

            // The suffix tests are substring searches in a fixed order. THZ, GHZ, MHZ and KHZ must
            // come before HZ, and UM, NM, PM and MHZ before M, because the shorter unit is
            // contained in the longer one. The search is case-sensitive.
            if (data.IndexOf("THZ") >= 0)
            {
                // The unit is assumed to end the string: its length is cut from the end, not at
                // the position found. TryParse uses the current culture because the provider is
                // null, so the decimal separator follows the thread culture.
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // The parsed THz number goes straight to ConvertFreqToWl. The other frequency
                    // branches first rescale their number to the same THz magnitude, so the
                    // converter always receives a value on one scale.
                    wl = (decimal)docParam.ConvertFreqToWl(number);
                }
                else
                {
                    // A parse failure returns false and leaves param unchanged.
                    return false;
                }
            }
            else if (data.IndexOf("GHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // GHz is divided by 1000 to reach the THz scale. For example, 193100GHZ gives
                    // 193.1 before the conversion call. The value round-trips through decimal and
                    // double between the two steps.
                    wl = (decimal)(number / 1000);
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("MHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // MHz is divided by 10^6 to reach the same THz scale before conversion. For
                    // example, 193100000MHZ gives 193.1.
                    wl = (decimal)(number / Math.Pow(10, 6));
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("KHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // kHz is divided by 10^9 to reach the THz scale before conversion.
                    wl = (decimal)(number / Math.Pow(10, 9));
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("HZ") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // A bare HZ suffix is divided by 10^12. This branch is reached only when no
                    // prefixed frequency unit matched. For example, 193100000000000HZ gives 193.1.
                    wl = (decimal)(number / Math.Pow(10, 12));
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("A") >= 0)
            {
                // This branch catches any remaining text containing "A" and drops one trailing
                // character.
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // The number is divided by 10^9. For example, "5000A" gives 0.000005, which
                    // becomes 0.0005 after the multiplier and then truncates to 0 at the long
                    // cast.
                    wl = (decimal)(number / Math.Pow(10, 9));
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("PM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // PM is divided by 1000, e.g. "1550000PM" gives 1550.
                    wl = (decimal)(number / 1000);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("NM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // NM is kept as parsed. This is the unscaled reference the other length
                    // branches are multiplied or divided toward.
                    wl = (decimal)number;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("UM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // UM is multiplied by 1000, e.g. "1.55UM" gives 1550.
                    wl = (decimal)(number * 1000);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("M") >= 0)
            {
                // This is reached only when no longer unit matched, so any remaining "M" is
                // treated as a one-character suffix.
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // The number is multiplied by 10^6, e.g. "0.00155M" gives 1550.
                    wl = (decimal)(number * Math.Pow(10, 6));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // Text with no recognised unit is parsed whole.
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // A bare number is multiplied by 10^9, e.g. "1.55E-6" gives about 1550. A
                    // parsed double outside the decimal range, such as 1E30, throws
                    // OverflowException at the decimal cast instead of returning false.
                    wl = (decimal)(number * Math.Pow(10, 9));
                }
                else
                {
                    return false;
                }
            }

            // The multiplier is applied after unit conversion, in decimal arithmetic.
            wl = wl * mul;
            // The value is clamped before the cast because casting an out-of-range decimal to long
            // throws OverflowException. The cast then truncates toward zero, so 155012.3 becomes
            // 155012.
            if (wl > long.MaxValue)
            {
                wl = long.MaxValue;
            }
            else if (wl < long.MinValue)
            {
                wl = long.MinValue;
            }

            // param[0] is replaced in place. The caller's list now holds a boxed long where the
            // text was, and later elements keep their positions.
            param.RemoveAt(0);
            param.Insert(0, (long)wl);
            return true;
        }

        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Hz_Type2(ref ArrayList param, DocMsg msg)
        {
            // The default multiplier is 100. Type2 keeps frequency in Hz, so "1KHZ" becomes
            // 100000.
            return SCPI_check_Unit_Hz_Type2(ref param, msg, 100);
        }

        //2014/07/24 OPTトレース動作試験対応
        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Hz_Type2(ref ArrayList param, DocMsg msg, int mul)
        {
            // Non-Execute messages succeed without conversion.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return true;
            }
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            // param[0] must exist. The suffix search order below puts KHZ, MHZ and GHZ before HZ
            // for the same containment reason as in Type1.
            data = param[0].ToString();

            if (data.IndexOf("KHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // kHz is multiplied by 1000 in decimal. The double is cast to decimal before
                    // the multiplication here.
                    wl = (decimal)number * 1000;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("MHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // MHz is multiplied by 10^6, e.g. "2.5MHZ" gives 2500000.
                    wl = (decimal)number * 1000 * 1000;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("GHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // GHz is multiplied by 10^9. For example, "1.5GHZ" gives 1500000000, which
                    // becomes 150000000000 with the default multiplier and fits in a long.
                    wl = (decimal)number * 1000000000;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("HZ") >= 0)
            {
                // Any other "HZ" text loses two characters. Text such as "1THZ" therefore leaves
                // "1T", which fails to parse and returns false.
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                // A number without a unit is taken as already being in Hz.
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number;
                }
                else
                {
                    return false;
                }
            }

            // The value is scaled by mul and clamped to the long range before the cast, as in
            // Type1, so an out-of-range result saturates instead of throwing.
            wl = wl * mul;
            if (wl > long.MaxValue)
            {
                wl = long.MaxValue;
            }
            else if (wl < long.MinValue)
            {
                wl = long.MinValue;
            }

            param.RemoveAt(0);
            param.Insert(0, (long)wl);
            return true;

        }

        /// <summary>
        /// 周波数単位[Hz]をmeter単位値に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Hz_Type3(ref ArrayList param, DocMsg msg)
        {
            // The default multiplier is 100, applied to a value on a THz scale. For example,
            // "193.1THZ" becomes 19310.
            return SCPI_check_Unit_Hz_Type3(ref param, msg, 100);
        }

        //2014/07/24 OPTトレース動作試験対応
        /// <summary>
        /// 周波数単位[Hz]をmeter単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Hz_Type3(ref ArrayList param, DocMsg msg, int mul)
        {
            // Non-Execute messages succeed without conversion.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return true;
            }
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            data = param[0].ToString();

            // Unlike Type2, the KHZ, MHZ, GHZ and THZ tests all come before HZ, so every prefixed
            // frequency is recognised.
            if (data.IndexOf("KHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // kHz is divided by 10^9 to reach the THz scale.
                    wl = (decimal)(number / Math.Pow(10, 9));
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("MHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // MHz is divided by 10^6.
                    wl = (decimal)(number / Math.Pow(10, 6));
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("GHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // GHz is divided by 1000, e.g. "193100GHZ" gives 193.1.
                    wl = (decimal)(number / Math.Pow(10, 3));
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("THZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // THz is kept as parsed.
                    wl = (decimal)number;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("HZ") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // Plain HZ is divided by 10^12.
                    wl = (decimal)(number / Math.Pow(10, 12));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // A number without a unit is treated like Hz and divided by 10^12, e.g.
                    // "193100000000000" gives 193.1.
                    wl = (decimal)(number / Math.Pow(10, 12));
                }
                else
                {
                    return false;
                }
            }

            // The value is scaled by mul, clamped to the long range, then truncated at the cast.
            wl = wl * mul;
            if (wl > long.MaxValue)
            {
                wl = long.MaxValue;
            }
            else if (wl < long.MinValue)
            {
                wl = long.MinValue;
            }

            param.RemoveAt(0);
            param.Insert(0, (long)wl);
            return true;
        }

        //2014/03/17 放送デジタル検査対応
        /// <summary>
        /// 光ファイバ唯一のデジベル[dB]値表記をDouble型に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Db(ref ArrayList param, DocMsg msg)
        {
            // Non-Execute messages succeed without conversion.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return true;
            }
            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();

            // 指定が無いときのデフォルト処理
            string data;
            double number;
            data = param[0].ToString();
            // DBM is tested before DB because "DB" is also found inside "DBM". Both are cut from
            // the end of the string.
            if (data.IndexOf("DBM") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (!Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    return false;
                }
            }
            else if (data.IndexOf("DB") >= 0)
            {
                // A DB suffix drops two characters, e.g. "-3.5DB" parses as -3.5.
                data = data.Substring(0, data.Length - 2);
                if (!Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    return false;
                }
            }
            else
            {
                // A number with no unit is parsed whole.
                data = data.Substring(0, data.Length);
                if (!Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    return false;
                }
            }
            // Unlike the other converters, no multiplier or clamp is applied, and param[0] becomes
            // a boxed double holding the parsed value.
            param.RemoveAt(0);
            param.Insert(0, number);
            return true;
        }

        /// <summary>
        /// 時間単位[s]値を[100nsec]単位値に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Sec(ref ArrayList param, DocMsg msg)
        {
            // Non-Execute messages succeed without conversion.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return true;
            }
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            data = param[0].ToString();

            // MS, US and NS are tested before S because each contains "S". The result is first
            // brought to a microsecond scale.
            if (data.IndexOf("MS") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // MS is multiplied by 1000, e.g. "2MS" gives 2000, which becomes 200000 after
                    // the final multiplication by 100.
                    wl = (decimal)(number * 1000);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("US") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // US is kept as parsed.
                    wl = (decimal)number;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("NS") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // NS is divided by 1000, e.g. "500NS" gives 0.5, which becomes 50 after the
                    // final multiplication.
                    wl = (decimal)(number / 1000);
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("S") >= 0)
            {
                // Any remaining "S" is taken as a one-character suffix.
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // S is multiplied by 10^6, e.g. "1S" gives 1000000, which becomes 100000000 in
                    // the end.
                    wl = (decimal)(number * Math.Pow(10, 6));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // A bare number is treated like seconds and multiplied by 10^6.
                    wl = (decimal)(number * Math.Pow(10, 6));
                }
                else
                {
                    return false;
                }
            }

            // The fixed factor 100 always applies here; this converter has no multiplier
            // parameter. The result is then clamped to the long range and truncated at the cast.
            wl = wl * 100;
            if (wl > long.MaxValue)
            {
                wl = long.MaxValue;
            }
            else if (wl < long.MinValue)
            {
                wl = long.MinValue;
            }

            param.RemoveAt(0);
            param.Insert(0, (long)wl);
            return true;
        }

        /// <summary>
        /// 長さ単位[m]をnm単位値に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Meter(ref ArrayList param, DocMsg msg)
        {
            // The default multiplier is 10. For example, "1.5UM" becomes 1500 and then 15000.
            return SCPI_check_Unit_Meter(ref param, msg, 10);
        }

        //2014/07/24 OPTトレース動作試験対応
        /// <summary>
        /// 長さ単位[m]をnm単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_Unit_Meter(ref ArrayList param, DocMsg msg, long mul)
        {
            // Non-Execute messages succeed without conversion.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return true;
            }
            string data;
            double number;
            decimal dist;
            dist = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            data = param[0].ToString();

            // UM, NM and PM are tested before M, and "A" before M, so the one-letter units only
            // catch what is left.
            if (data.IndexOf("UM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // UM is multiplied by 1000 in decimal.
                    dist = (decimal)number * 1000;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("NM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    dist = (decimal)number;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("PM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // PM is divided by 1000, e.g. "1550000PM" gives 1550.
                    dist = (decimal)number / 1000;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("A") >= 0)
            {
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // The number is divided by 10^9. For example, "10A" gives 0.00000001, which
                    // truncates to 0 after the multiplier.
                    dist = (decimal)number / 1000000000;
                }
                else
                {
                    return false;
                }
            }
            else if (data.IndexOf("M") >= 0)
            {
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // M is multiplied by 10^6, so "0.00155M" gives 1550.
                    dist = (decimal)(number * Math.Pow(10, 6));
                }
                else
                {
                    return false;
                }
            }
            else
            {
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // A bare number is multiplied by 10^9, e.g. "0.0000015" gives 1500.
                    dist = (decimal)(number * Math.Pow(10, 9));
                }
                else
                {
                    return false;
                }
            }

            // A multiplier of 0 skips scaling instead of zeroing the value, so the converted
            // magnitude is stored as is.
            if (mul != 0)
            {
                dist = dist * mul;
            }
            // The value is clamped before the cast to avoid OverflowException, then truncated
            // toward zero.
            if (dist > long.MaxValue)
            {
                dist = long.MaxValue;
            }
            else if (dist < long.MinValue)
            {
                dist = long.MinValue;
            }

            // param[0] is replaced by a boxed long.
            param.RemoveAt(0);
            param.Insert(0, (long)dist);
            return true;

        }

        /// <summary>
        /// NoCheck型で数値が入力された場合はDouble判定を行う
        /// </summary>
        /// <param name="cmd">リモートコマンドの文字列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <returns>成功失敗フラグ</returns>
        private bool SCPI_check_NoCheck_Number(string cmd, DocMsg msg, ArrayList param)
        {
            // Only Execute messages are checked. Every other kind returns true.
            if (msg.SaDocMsgKind == DocMsgKind.Execute)
            {
                string data;
                double number;
                // The parameter to test is chosen by the parse ID in m_OnParseID. IDs without a
                // case here pass without any check.
                switch (m_OnParseID)
                {
                    // 波長スイープ
                    // 片端波長設定値必須
                    case 10019:
                        // For ID 10019, a command string containing "SWE" tests the first
                        // parameter. That test is made first, so it wins when both substrings are
                        // present.
                        if (m_ScpiCmdString.IndexOf("SWE") != -1)
                        {
                            data = param[0].ToString();
                        }
                        else if (m_ScpiCmdString.IndexOf("TRAC") != -1)
                        {
                            // Otherwise, if the command string contains "TRAC", the second
                            // parameter is tested, so param must hold at least two elements.
                            data = param[1].ToString();
                        }
                        else
                        {
                            // For ID 10019, a command string with neither substring passes
                            // unchecked.
                            return true;
                        }
                        break;

                    // 先頭パラメータの数値判定
                    case 10122:
                    // IDs 10122 to 10125 share one path that tests only the first parameter.
                    case 10123:
                    case 10124:
                    case 10125:
                        // param[0] must exist for these IDs.
                        data = param[0].ToString();
                        break;

                    default:
                        // Unlisted IDs pass without any parsing.
                        return true;
                }
                // Only parseability is checked. param is not modified, and the parsed value is
                // discarded.
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Non-Execute messages succeed without inspection.
            return true;
        }
        #endregion
        #region 以下独自定義 (2014/07/24 OPTトレース動作試験対応)
        //コンバート時の独自定義に合わせる
        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>変換後のパラメータ配列</returns>
        private ArrayList SCPI_check_Unit_Hz_Type1_S(ArrayList param, DocMsg msg)
        {
            // This variant returns the list instead of a flag. For non-Execute messages that is
            // the same list, unchanged.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return param;
            }
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            // The suffix order and branch arithmetic match SCPI_check_Unit_Hz_Type1. The
            // differences are that no multiplier or clamp is applied and the result is stored as
            // text.
            data = param[0].ToString();

            if (data.IndexOf("THZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)docParam.ConvertFreqToWl(number);
                }
                else
                {
                    // On a parse failure the list comes back unmodified. A caller can only tell
                    // failure from success because param[0] still holds the original text.
                    return param;
                }
            }
            else if (data.IndexOf("GHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / 1000);
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("MHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 6));
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("KHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 9));
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("HZ") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 12));
                    wl = (decimal)docParam.ConvertFreqToWl((double)wl);
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("A") >= 0)
            {
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 9));
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("PM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / 1000);
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("NM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number;
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("UM") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number * 1000);
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("M") >= 0)
            {
                data = data.Substring(0, data.Length - 1);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number * Math.Pow(10, 6));
                }
                else
                {
                    return param;
                }
            }
            else
            {
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number * Math.Pow(10, 9));
                }
                else
                {
                    return param;
                }
            }
            // param[0] is replaced in place, so the returned list is the same object the caller
            // passed.
            param.RemoveAt(0);
            // The result is stored as decimal text in the current culture. For example, "1550NM"
            // becomes "1550", and "193100GHZ" becomes the converter's result for 193.1.
            param.Insert(0, wl.ToString());
            return param;
        }
        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>変換後のパラメータ配列</returns>
        private ArrayList SCPI_check_Unit_Hz_Type2_2_S(ArrayList param, DocMsg msg)
        {
            // This forwards with a multiplier of 100, so "1KHZ" becomes the text "100000".
            return SCPI_check_Unit_Hz_Type2_S(param, msg, 100);
        }
        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>変換後のパラメータ配列</returns>
        private ArrayList SCPI_check_Unit_Hz_Type2_S(ArrayList param, DocMsg msg, int mul)
        {
            // Non-Execute messages return the list unchanged.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return param;
            }
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            data = param[0].ToString();

            if (data.IndexOf("KHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number * 1000;
                }
                else
                {
                    // Parse failures return the list unmodified, with param[0] still holding the
                    // original text.
                    return param;
                }
            }
            else if (data.IndexOf("MHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number * 1000 * 1000;
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("GHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number * 1000000000;
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("HZ") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number;
                }
                else
                {
                    return param;
                }
            }
            else
            {
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)number;
                }
                else
                {
                    return param;
                }
            }

            // The value is scaled by mul in decimal with no clamp to the long range, because the
            // result stays text.
            wl = wl * mul;
            param.RemoveAt(0);
            // The decimal result replaces param[0] as culture-formatted text. For example,
            // "1.5GHZ" with mul 100 gives "150000000000".
            param.Insert(0, wl.ToString());
            return param;

        }

        /// <summary>
        /// 周波数単位[Hz]をnm単位値に変換し、RESでの引数数値を調整し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>変換後のパラメータ配列</returns>
        private ArrayList SCPI_check_Unit_Hz_Type3_S(ArrayList param, DocMsg msg, int mul)
        {
            // Non-Execute messages return the list unchanged. The callers supply the multiplier,
            // since there is no default overload here.
            if (msg.SaDocMsgKind != DocMsgKind.Execute)
            {
                return param;
            }
            string data;
            double number;
            decimal wl;
            wl = 0;

            DocParamLib docParam;
            docParam = DocParamLib.GetInstance();
            data = param[0].ToString();

            // The suffix order and divisions match SCPI_check_Unit_Hz_Type3, bringing every
            // frequency to the THz scale.
            if (data.IndexOf("KHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 9));
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("MHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 6));
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("GHZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 3));
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("THZ") >= 0)
            {
                data = data.Substring(0, data.Length - 3);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // THz is kept as parsed, e.g. "193.1THZ" with mul 100 gives "19310.0".
                    wl = (decimal)number;
                }
                else
                {
                    return param;
                }
            }
            else if (data.IndexOf("HZ") >= 0)
            {
                data = data.Substring(0, data.Length - 2);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    wl = (decimal)(number / Math.Pow(10, 12));
                }
                else
                {
                    return param;
                }
            }
            else
            {
                data = data.Substring(0, data.Length);
                if (Double.TryParse(data, NumberStyles.Float, null, out number))
                {
                    // A number without a unit is kept as parsed. This differs from
                    // SCPI_check_Unit_Hz_Type3, which divides a bare number by 10^12.
                    wl = (decimal)number;
                }
                else
                {
                    return param;
                }
            }
            // The value is scaled by mul with no clamping before it is turned into text.
            wl = wl * mul;

            // param[0] is replaced in place, and the same list is returned.
            param.RemoveAt(0);
            param.Insert(0, wl.ToString());
            return param;
        }

        /// <summary>
        /// 光ファイバ唯一のデジベル[dB]値表記をDouble型に変換し、配列に格納する
        /// </summary>
        /// <param name="param">SCPIパラメータ配列</param>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>変換後のパラメータ配列</returns>
        private ArrayList SCPI_check_Unit_Db_S(ArrayList param, DocMsg msg)
        {
            // This forwards to the three-argument overload with 0 as its last argument.
            return SCPI_check_Unit_Db_S(param, msg, 0);
        }
        #endregion
    }
}
