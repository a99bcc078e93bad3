/*
 * Reads and writes raw FRAM memory for a debug command whose arguments arrive as strings in an
 * ArrayList: decimal kind, hex address, hex byte count and, for a write, hex data. SetARDBGFAM
 * validates them; a DOCUMENT_CONTROL message packs the data into 32-bit words and writes them
 * through measurement control, while any other kind of message reads the range back into the
 * m_nKind, m_unAddress, m_nDataSize and m_wordArray fields. GetQueryResultString runs that read
 * and formats the stored words as a hex byte string. Set, WaitingArDbgFramData and ResetSyncEvent
 * wrap one AutoResetEvent: reset, then signal, then wait up to a minute.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;

using Remlib;
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    public class ArDbgFramParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Result of the last read, stored by SetFRAMData and read back by GetQueryResultString.
        /// </summary>
        int m_nKind;
        uint m_unAddress;
        int m_nDataSize;
        // 1 word = 4bytes
        int[] m_wordArray;
        Platform m_Platform;

        /// <summary>
        /// Starts unsignaled; as an AutoResetEvent, one Set releases one wait and then resets
        /// itself.
        /// </summary>
        AutoResetEvent m_Event = new AutoResetEvent(false);

        public ArDbgFramParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            // COバージョン指定のため
            m_Platform = platform;
        }
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ReturnStatus status = ReturnStatus.SUCCESS;
            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.DOCUMENT_CONTROL:
                    status = MessageHandlerContorl(msg);
                    break;
                default:
                    break;
            }

            return status;
        }

        /// <summary>
        /// 制御メッセージの処理
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            ReturnStatus ret = ReturnStatus.SUCCESS;

            // event処理
            switch (msg.Type)
            {
                case DocMsgType.DBG_FRAM_DATA:
                    // 先頭データが文字列でない場合はエラーにする
                    object obj = msg.Obj;
                    // For a list, only its first element, the kind, must be a string here; the
                    // other fields are checked in SetARDBGFAM.
                    if (msg.Obj is System.Collections.ArrayList)
                    {
                        obj = ((ArrayList)msg.Obj)[0];
                    }
                    if (!(obj is string))
                    {
                        ret = ReturnStatus.ERROR_PARAM;
                        break;
                    }
                    ret = SetARDBGFAM(msg);
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 設定処理
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus SetARDBGFAM(DocMsg msg)
        {
            if (msg.SaDocMsgKind == DocMsgKind.DOCUMENT_CONTROL)
            {
                // A write needs four strings (kind, address, byte count, data); the read path
                // expects three.
                if (!(msg.Obj is ArrayList) || ((ArrayList)msg.Obj).Count != 4)
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }
            else
            {
                if (((ArrayList)msg.Obj).Count != 3)
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }

            string data0 = (string)((ArrayList)msg.Obj)[0];
            string data1 = (string)((ArrayList)msg.Obj)[1];
            string data2 = (string)((ArrayList)msg.Obj)[2];
            string data3 = "";
            if (msg.SaDocMsgKind == DocMsgKind.DOCUMENT_CONTROL)
            {
                data3 = (string)((ArrayList)msg.Obj)[3];
            }

            // A byte count that is not hex reports a block-length error; every other bad field
            // reports ERROR_2BYTE_REG_DATA.
            if (!IsHexString(data2))
            {
                m_OSADoc.SetError(OSA_ErrorCode.ERROR_BLOCKLENGTH);
                return ReturnStatus.ERROR_PARAM;
            }

            if (msg.SaDocMsgKind == DocMsgKind.DOCUMENT_CONTROL)
            {
                if ((!IsHexString(data3)) || (!IsHexString(data1)))
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }
            else
            {
                if (!IsHexString(data1))
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }

            if (!IsDecimalString(data0))
            {
                m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                return ReturnStatus.ERROR_PARAM;
            }
            // The kind is parsed as decimal while address and byte count are parsed as hex, so
            // "1", "10" and "8" mean kind 1, address 16 and 8 bytes.
            int nKind = Convert.ToInt32(data0, 10);
            uint unAddress = Convert.ToUInt32("0x" + data1, 16);
            int nDataSize = Convert.ToInt32("0x" + data2, 16);

            // Only kinds 0, 1 and 2 are accepted, and kind 2 is also refused unless the NF option
            // is present.
            if (nKind != 0 && nKind != 1 && nKind != 2)
            {
                m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                return ReturnStatus.ERROR_PARAM;
            }
            // COバージョンのチェック
            if (nKind == 2)
            {
                if (OSACommonDef.GetOptionStatus(m_Platform, OsaClassLibrary.OSAOption.NF_OPTION) == false)
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }

            // Kinds 0 and 2 span 8192 bytes and kind 1 spans 32768, and the whole range must fit:
            // address 0x1FF0 with count 0x10 ends exactly at 8192 and passes, while count 0x11
            // fails.
            if (nKind == 0 || nKind == 2)
            {
                if (unAddress >= 8192 || (unAddress + nDataSize > 8192))
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }
            else
            {
                if (unAddress >= 32768 || (unAddress + nDataSize > 32768))
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }
            }

            if (msg.SaDocMsgKind == DocMsgKind.DOCUMENT_CONTROL)
            {
                // The data must hold exactly two hex digits per byte, so count 0x2 needs four
                // digits.
                if (data3.Length != nDataSize * 2)
                {
                    m_OSADoc.SetError(OSA_ErrorCode.ERROR_2BYTE_REG_DATA);
                    return ReturnStatus.ERROR_PARAM;
                }

                // 16進文字列をワード配列に変換する
                int[] wordArray = new int[1];
                if (nDataSize > 0)
                {
                    int iDefNum = 8;
                    char[] data = data3.ToCharArray();

                    // One word per eight hex digits, rounded up: twelve digits give two words.
                    int iWordNum = (data.Length % iDefNum == 0) ? (data.Length / iDefNum) : (data.Length / iDefNum) + 1;

                    wordArray = new int[iWordNum];
                    // Each eight-digit chunk is rebuilt with its byte pairs in reverse order,
                    // padding past the end with '0', so the first byte in the string becomes the
                    // low byte: "11223344" becomes 0x44332211, and "ABCD" alone becomes
                    // 0x0000CDAB.
                    for (int i = 0; i < iWordNum * iDefNum; i += iDefNum)
                    {
                        char[] temparray = new char[iDefNum];
                        // j advances by two per pass because the body also increments it; each
                        // pass copies one digit pair into the mirrored slot.
                        for (int j = 0; j < iDefNum; ++j)
                        {
                            int jKazu = (i + iDefNum - 1) - j;
                            temparray[(j + 1)] = (jKazu >= data.Length) ? '0' : data[jKazu];
                            ++j;

                            jKazu = (i + iDefNum - 1) - j;
                            temparray[(j - 1)] = (jKazu >= data.Length) ? '0' : data[jKazu];
                        }

                        string str = new string(temparray);
                        wordArray[i / iDefNum] = Convert.ToInt32("0x" + str, 16);
                    }
                }

                m_MeasureCtrl.SetFRAMData(nKind, unAddress, nDataSize, wordArray);
            }
            else
            {
                // 1 word = 4byte
                int arrayLength = nDataSize / 4;
                // Rounds up so a partial last word gets its own slot; 6 bytes need 2 words.
                if (nDataSize % 4 != 0)
                    arrayLength++;
                int[] array = new int[arrayLength];
                m_MeasureCtrl.GetFRAMData(nKind, unAddress, nDataSize, array);

                // The read result is kept in the fields for GetQueryResultString rather than
                // returned.
                SetFRAMData(nKind, unAddress, nDataSize, array);
            }

            return ReturnStatus.SUCCESS;
        }

        private bool IsHexString(string buff)
        {
            // Case-insensitive, so lower-case hex digits pass; an empty string fails because at
            // least one digit is required.
            Regex reHex = new Regex("^[A-F0-9]+$", RegexOptions.IgnoreCase);
            return reHex.IsMatch(buff);
        }

        private bool IsDecimalString(string buff)
        {
            // Requires one or more decimal digits and nothing else, so signs and spaces are
            // refused.
            Regex reHex = new Regex("^[0-9]+$", RegexOptions.IgnoreCase);
            return reHex.IsMatch(buff);
        }

        public string GetQueryResultString(DocMsg msg)
        {
            string strResult = "";

            // The message goes through the same validation and read; on any failure an empty
            // string is returned.
            ReturnStatus status = SetARDBGFAM(msg);
            if (status != ReturnStatus.SUCCESS)
            {
                return strResult;
            }

            // 標準32bitシステム対応
            int nDefaultWord = 4;
            int nWordData = m_nDataSize / nDefaultWord;
            if (m_nDataSize % nDefaultWord != 0)
                nWordData++;
            for (int i = 0; i < nWordData; ++i)
            {
                // Each word becomes eight upper-case hex digits, with its low byte in the last
                // two.
                String strHexA = String.Format("{0:X8}", m_wordArray[i]);

                int count;
                // Full words emit four bytes, while the last partial word emits only the remaining
                // count: 6 bytes give 4 from word 0 and 2 from word 1.
                if (i < m_nDataSize / nDefaultWord)
                {
                    count = nDefaultWord;
                }
                else
                {
                    count = m_nDataSize - (i * nDefaultWord);
                }

                // Walking j down from 3 emits the low byte first, mirroring the write packing:
                // 0x44332211 prints as "11223344".
                int j = nDefaultWord - 1;
                for (int k = 0; k < count; ++k)
                {
                    strResult += strHexA[j * 2];
                    strResult += strHexA[(j * 2) + 1];
                    --j;
                }
            }
            return strResult;
        }


        void SetFRAMData(int nKind, uint unAddress, int nDataSize, int[] wordArray)
        {
            m_nKind = nKind;
            m_unAddress = unAddress;
            m_nDataSize = nDataSize;
            m_wordArray = wordArray;
        }

        /// <summary>
        /// Signals the event, releasing one thread blocked in WaitingArDbgFramData or letting the
        /// next wait return at once.
        /// </summary>
        public void Set()
        {
            m_Event.Set();
        }

        /// <summary>
        /// Blocks for up to 60000 ms; the result of WaitOne is not kept, so the method returns the
        /// same way whether the event was signaled or timed out.
        /// </summary>
        public void WaitingArDbgFramData()
        {
            // 1min待つ(WR_EERROM_DATA_LENGTHのタイムアウトは20s)
            m_Event.WaitOne(60000, false);
        }

        /// <summary>
        /// Clears a signal left from an earlier Set, so the next wait blocks until a new Set.
        /// </summary>
        public void ResetSyncEvent()
        {
            m_Event.Reset();
        }
    }
}
