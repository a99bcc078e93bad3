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
		public const int BUFFER_MIN = 26;

		public const int WORD_LENGTH = 8;

		public const int CODE_START = 2;

		public const int DATA_COUNT_START = 10;

		public const int ACK_START = 18;

		public const int DATA_START = 26;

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
				int num = (int)msg.Obj;
				uint unDataCode = 0u;
				int nDataSize = num;
				int num2 = num / 4;
				if (num % 4 != 0)
				{
					num2++;
				}
				int[] array = new int[num2];
				int protocolData = m_MeasureCtrl.GetProtocolData(ref unDataCode, ref nDataSize, array);
				if (protocolData != 0)
				{
					m_bDataExist = false;
					result = (ReturnStatus)1;
				}
				else
				{
					SetProtocolData(unDataCode, nDataSize, array);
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
			string value = strBuff.Substring(CODE_START, WORD_LENGTH);
			string value2 = strBuff.Substring(DATA_COUNT_START, WORD_LENGTH);
			string value3 = strBuff.Substring(ACK_START, WORD_LENGTH);
			string text = strBuff.Substring(DATA_START);
			if (!IsHexString(value) || !IsHexString(value2) || !IsHexString(value3) || (text != "" && !IsHexString(text)))
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			uint num = Convert.ToUInt32("0x" + value, 16);
			int num2 = Convert.ToInt32("0x" + value2, 16);
			int num3 = Convert.ToInt32("0x" + value3, 16);
			if (num3 != 0 && num3 != 1)
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			if (text.Length < num2)
			{
				m_OSADoc.SetError(OSA_ErrorCode.OSA_GRAMMAR_ERROR);
				return (ReturnStatus)1;
			}
			int[] array = new int[1];
			if (num2 > 0)
			{
				int num4 = WORD_LENGTH;
				char[] array2 = text.ToCharArray();
				int num5 = array2.Length / num4;
				if (array2.Length % num4 != 0)
				{
					num5++;
				}
				array = new int[num5];
				for (int i = 0; i < num5 * num4; i += num4)
				{
					char[] array3 = new char[num4];
					for (int j = 0; j < num4; j++)
					{
						int num6 = i + num4 - j - 1;
						array3[j + 1] = ((num6 >= array2.Length) ? '0' : array2[num6]);
						j++;
						num6 = i + num4 - j - 1;
						array3[j - 1] = ((num6 >= array2.Length) ? '0' : array2[num6]);
					}
					string value4 = new string(array3);
					array[i / num4] = Convert.ToInt32("0x" + value4, 16);
				}
			}
			m_OSADoc.MeasureCtrl.SetProtocolData(num, num2, array, num3);
			if (num3 == 0)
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
			if (!m_bDataExist || m_wordArray == null)
			{
				return INVALID_DATA;
			}
			int num = 4;
			if (m_wordArray.Length * num < m_nDataSize)
			{
				return INVALID_DATA;
			}
			string text = "#H" + $"{m_unDataCode:X8}" + $"{m_nDataSize:X8}" + $"{1:X8}";
			int num2 = m_nDataSize / num;
			if (m_nDataSize % num != 0)
			{
				num2++;
			}
			for (int i = 0; i < num2; i++)
			{
				string text2 = $"{m_wordArray[i]:X8}";
				int num3;
				if (i < m_nDataSize / num)
				{
					num3 = num;
				}
				else
				{
					num3 = m_nDataSize - i * num;
				}
				int num4 = num - 1;
				for (int j = 0; j < num3; j++)
				{
					text = text + text2[num4 * 2] + text2[num4 * 2 + 1];
					num4--;
				}
			}
			return text;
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
			m_Event.WaitOne(60000, false);
		}

		public void ResetSyncEvent()
		{
			m_Event.Reset();
		}
	}
}
