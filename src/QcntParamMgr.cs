/*
 * Exchanges hexadecimal protocol frames with the measurement controller and lets callers wait for
 * the reply. SetQCNT parses an outgoing "#H" frame of three 8-digit header fields plus hex data,
 * reorders the data bytes into words and hands them to MeasureCtrl.SetProtocolData. A
 * DATA_RECEIVED message reads the reply through GetProtocolData, caches it via SetProtocolData and
 * signals m_Event. GetQueryResultString formats that cache back into the same frame layout.
 * WaitingQcntData blocks on m_Event, and ResetSyncEvent clears it.
 */
using AppMainPlatform;
using OsaClassLibrary;
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;

namespace OsaDocument
{
	public class QcntParamMgr : OsaParamMgrBase
	{
		/// <summary>
		/// Frame layout: "#H", then data code, data size and acknowledge as 8 hex digits each. The
		/// header therefore ends at index 26, where the data starts, and a frame shorter than 26
		/// characters is rejected.
		/// </summary>
		public const int BUFFER_MIN = 26;

		public const int WORD_LENGTH = 8;

		public const int CODE_START = 2;

		public const int DATA_COUNT_START = 10;

		public const int ACK_START = 18;

		public const int DATA_START = 26;

		/// <summary>
		/// Auto-reset event released by SetQCNT when acknowledge is 0, and by Set after every
		/// DATA_RECEIVED message whether or not the read succeeded. Each release wakes one waiter.
		/// </summary>
		private AutoResetEvent m_Event = new AutoResetEvent(false);

		private bool m_bDataExist;

		private uint m_unDataCode;

		private int m_nDataSize;

		private int[] m_wordArray;

		private const string INVALID_DATA = "#HFFFFFFFF0000000000000000";

		public QcntParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc, platform, loopMax)
		{
		}

		public override ReturnStatus MessageHandler(DocMsg msg)
		{
			ReturnStatus result = 0;
			switch (msg.SaDocMsgKind)
			{
			case DocMsgKind.OSA_KIND_DOC_CONTROL_MSG:
				result = MessageHandlerContorl(msg);
				break;
			case DocMsgKind.OSA_KIND_DOC_DATA_MSG:
				result = MessageHandlerDataUpdate(msg);
				break;
			}
			return result;
		}

		private ReturnStatus MessageHandlerContorl(DocMsg msg)
		{
			ReturnStatus result = 0;
			if (msg.Type == DocMsgType.OSA_DOC_MSG_SEND_QCNT)
			{
				object paramValue = (msg.Obj is ArrayList) ? ((ArrayList)msg.Obj)[0] : msg.Obj;
				if (paramValue is string)
				{
					result = SetQCNT((string)paramValue);
				}
				else
				{
					result = (ReturnStatus)1;
				}
			}
			return result;
		}

		private ReturnStatus MessageHandlerDataUpdate(DocMsg msg)
		{
			ReturnStatus result = 0;
			if (msg.Type == DocMsgType.OSA_DOC_MSG_DATA_RECEIVED)
			{
				int nReceivedSize = (int)msg.Obj;
				uint unDataCode = 0u;
				int nDataSize = nReceivedSize;
				// The buffer length is the byte count rounded up to whole 4-byte words: 10 bytes
				// gives 3 words.
				int nWordCount = nReceivedSize / 4;
				if (nReceivedSize % 4 != 0)
				{
					nWordCount++;
				}
				int[] wordArray = new int[nWordCount];
				int nRet = m_MeasureCtrl.GetProtocolData(ref unDataCode, ref nDataSize, wordArray);
				if (nRet != 0)
				{
					m_bDataExist = false;
					result = (ReturnStatus)1;
				}
				else
				{
					SetProtocolData(unDataCode, nDataSize, wordArray);
				}
				Set();
			}
			return result;
		}

		private ReturnStatus SetQCNT(string strBuff)
		{
			if (strBuff.Length < BUFFER_MIN)
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			if (!strBuff.StartsWith("#H"))
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			string strDataCode = strBuff.Substring(CODE_START, WORD_LENGTH);
			string strDataSize = strBuff.Substring(DATA_COUNT_START, WORD_LENGTH);
			string strAck = strBuff.Substring(ACK_START, WORD_LENGTH);
			string strData = strBuff.Substring(DATA_START);
			// Empty data is allowed separately because the hex pattern needs at least one digit.
			if (!IsHexString(strDataCode) || !IsHexString(strDataSize) || !IsHexString(strAck) || (strData != "" && !IsHexString(strData)))
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			uint unDataCode = Convert.ToUInt32("0x" + strDataCode, 16);
			int nDataSize = Convert.ToInt32("0x" + strDataSize, 16);
			int nAck = Convert.ToInt32("0x" + strAck, 16);
			if (nAck != 0 && nAck != 1)
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			if (strData.Length < nDataSize)
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			int[] wordArray = new int[1];
			if (nDataSize > 0)
			{
				char[] dataChars = strData.ToCharArray();
				int nWordCount = dataChars.Length / WORD_LENGTH;
				if (dataChars.Length % WORD_LENGTH != 0)
				{
					nWordCount++;
				}
				wordArray = new int[nWordCount];
				// Each 8-digit group is byte-reversed, and missing digits at the end count as '0'.
				// So "11223344" becomes 0x44332211 and a trailing "1122" becomes 0x00002211.
				for (int i = 0; i < nWordCount * WORD_LENGTH; i += WORD_LENGTH)
				{
					char[] wordChars = new char[WORD_LENGTH];
					for (int j = 0; j < WORD_LENGTH; j++)
					{
						int nCharIndex = i + WORD_LENGTH - j - 1;
						wordChars[j + 1] = ((nCharIndex >= dataChars.Length) ? '0' : dataChars[nCharIndex]);
						j++;
						nCharIndex = i + WORD_LENGTH - j - 1;
						wordChars[j - 1] = ((nCharIndex >= dataChars.Length) ? '0' : dataChars[nCharIndex]);
					}
					string strWord = new string(wordChars);
					wordArray[i / WORD_LENGTH] = Convert.ToInt32("0x" + strWord, 16);
				}
			}
			m_OSADoc.MeasureCtrl.SetProtocolData(unDataCode, nDataSize, wordArray, nAck);
			// Acknowledge 0 releases a waiter at once; acknowledge 1 leaves the event untouched
			// here.
			if (nAck == 0)
			{
				m_Event.Set();
			}
			return 0;
		}

		private bool IsHexString(string buff)
		{
			Regex regex = new Regex("^[A-F0-9]+$", RegexOptions.IgnoreCase);
			return regex.IsMatch(buff);
		}

		public string GetQueryResultString()
		{
			// The cached words must cover m_nDataSize bytes, otherwise the fixed invalid frame is
			// returned. The header written below always reports acknowledge 1.
			if (!m_bDataExist || m_wordArray == null)
			{
				return INVALID_DATA;
			}
			int nWordBytes = 4;
			if (m_wordArray.Length * nWordBytes < m_nDataSize)
			{
				return INVALID_DATA;
			}
			string strResult = "#H" + $"{m_unDataCode:X8}" + $"{m_nDataSize:X8}" + $"{1:X8}";
			int nWordCount = m_nDataSize / nWordBytes;
			if (m_nDataSize % nWordBytes != 0)
			{
				nWordCount++;
			}
			// Bytes are emitted in reverse order within each word, undoing SetQCNT's reordering,
			// and the last word is cut to the remaining bytes. Size 6 with words 0x44332211 and
			// 0x00006655 yields "112233445566".
			for (int i = 0; i < nWordCount; i++)
			{
				string strWord = $"{m_wordArray[i]:X8}";
				int nBytes;
				if (i < m_nDataSize / nWordBytes)
				{
					nBytes = nWordBytes;
				}
				else
				{
					nBytes = m_nDataSize - i * nWordBytes;
				}
				int nByteIndex = nWordBytes - 1;
				for (int j = 0; j < nBytes; j++)
				{
					strResult = strResult + strWord[nByteIndex * 2] + strWord[nByteIndex * 2 + 1];
					nByteIndex--;
				}
			}
			return strResult;
		}

		public void SetProtocolData(uint unDataCode, int nDataSize, int[] wordArray)
		{
			m_unDataCode = unDataCode;
			m_nDataSize = nDataSize;
			m_wordArray = wordArray;
			m_bDataExist = true;
		}

		public void Set()
		{
			m_Event.Set();
		}

		public void WaitingQcntData()
		{
			// Returns after at most 60000 ms whether or not the event was signalled, since the
			// wait result is discarded.
			m_Event.WaitOne(60000, false);
		}

		public void ResetSyncEvent()
		{
			m_Event.Reset();
		}
	}
}
