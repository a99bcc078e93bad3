/*
 * Checks remote SET commands against the instrument's current state before they run. The
 * constructor fills four tables of selection IDs. CheckRemoteCmd then checks, in a fixed order,
 * whether a power-monitor run, the auto-measure phase or a calculation is active; in each of these
 * states only IDs in the matching allow list pass. It last checks for zero span, where IDs in its
 * deny list are refused. A refusal records an error on the platform through SetError and makes the
 * check fail, while queries and other message kinds are always allowed.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>
	/// OsaRemoteControlクラス
	/// </summary>
	public class OsaRemoteControl
	{
		/// <summary>
		/// Param配列
		/// </summary>
		private ParamBaseDoc[] m_ParamArray;

		/// <summary>
		/// OSADocument
		/// </summary>
		private OSADocument m_OSADoc;

		/// <summary>
		/// Platform
		/// </summary>
		private Platform m_Platform;

		/// <summary>
		/// Power Monitor時のみ発行可能なコマンド選択ID
		/// </summary>
		private long[] m_PowerMonSelectionID;

		/// <summary>
		/// AutoMeasure静寂のみ発行可能なコマンド選択ID
		/// </summary>
		private long[] m_AutoMeasureSelectionID;

		/// <summary>
		/// Calculate時のみ発行可能なコマンド選択ID
		/// </summary>
		private long[] m_CalculateSelectionID;

		/// <summary>
		/// Zero Span時のみ発行できないコマンド選択ID
		/// </summary>
		private long[] m_ZeroSpanNotSelectionID;

		/// <summary>
		/// OsaRemoteControl コンストラクタ
		/// </summary>
		/// <param name="basedoc">basedoc</param>
		public OsaRemoteControl(OSADocument basedoc)
		{
			m_OSADoc = basedoc;
			m_ParamArray = m_OSADoc.SaParamArray;
			m_Platform = m_OSADoc.SaPlatform;

			// The IDs are used only for membership tests, so their order within each table has no
			// effect. IDs 13 to 20 appear in all three allow lists, and 10025 appears in both the
			// power-monitor and auto-measure lists.
			m_PowerMonSelectionID = new long[18];
			m_PowerMonSelectionID[0] = 0;
			m_PowerMonSelectionID[1] = 13;
			m_PowerMonSelectionID[2] = 14;
			m_PowerMonSelectionID[3] = 15;
			m_PowerMonSelectionID[4] = 16;
			m_PowerMonSelectionID[5] = 17;
			m_PowerMonSelectionID[6] = 18;
			m_PowerMonSelectionID[7] = 19;
			m_PowerMonSelectionID[8] = 20;
			m_PowerMonSelectionID[9] = 10025;
			m_PowerMonSelectionID[10] = 10029;
			m_PowerMonSelectionID[11] = 10075;
			m_PowerMonSelectionID[12] = 10076;
			m_PowerMonSelectionID[13] = 10078;
			m_PowerMonSelectionID[14] = 10081;
			m_PowerMonSelectionID[15] = 10082;
			m_PowerMonSelectionID[16] = 10099;
			m_PowerMonSelectionID[17] = 10121;

			m_AutoMeasureSelectionID = new long[13];
			m_AutoMeasureSelectionID[0] = 13;
			m_AutoMeasureSelectionID[1] = 14;
			m_AutoMeasureSelectionID[2] = 15;
			m_AutoMeasureSelectionID[3] = 16;
			m_AutoMeasureSelectionID[4] = 17;
			m_AutoMeasureSelectionID[5] = 18;
			m_AutoMeasureSelectionID[6] = 19;
			m_AutoMeasureSelectionID[7] = 20;
			m_AutoMeasureSelectionID[8] = 10021;
			m_AutoMeasureSelectionID[9] = 10022;
			m_AutoMeasureSelectionID[10] = 10023;
			m_AutoMeasureSelectionID[11] = 10024;
			m_AutoMeasureSelectionID[12] = 10025;

			m_CalculateSelectionID = new long[12];
			m_CalculateSelectionID[0] = 13;
			m_CalculateSelectionID[1] = 14;
			m_CalculateSelectionID[2] = 15;
			m_CalculateSelectionID[3] = 16;
			m_CalculateSelectionID[4] = 17;
			m_CalculateSelectionID[5] = 18;
			m_CalculateSelectionID[6] = 19;
			m_CalculateSelectionID[7] = 20;
			m_CalculateSelectionID[8] = 10095;
			m_CalculateSelectionID[9] = 10096;
			m_CalculateSelectionID[10] = 10097;
			m_CalculateSelectionID[11] = 10098;

			// Unlike the other three tables, this one lists IDs to refuse rather than IDs to
			// allow.
			m_ZeroSpanNotSelectionID = new long[2];
			m_ZeroSpanNotSelectionID[0] = 10006;
			m_ZeroSpanNotSelectionID[1] = 10077;
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Initialize()
		{
		}

		/// <summary>
		/// ChckRemoteCmd
		/// </summary>
		/// <param name="msg">DocMsg</param>
		/// <returns>許可される場合はTrue。</returns>
		public bool CheckRemoteCmd(DocMsg msg)
		{
			bool ret = true;


			switch (msg.SaDocMsgKind)
			{
				case DocMsgKind.SET:
					// The checks short-circuit, so the first failing one records its error and the
					// rest are skipped; at most one error is reported per command.
					if (IsPermitCmdOnPowerMonitor(msg.ID) == false ||
						IsPermitCmdOnAutoMeaseure(msg.ID) == false ||
						IsPermitCmdOnCalculate(msg.ID) == false ||
						IsPermitCmdOnZeroSpan(msg.ID) == false)
					{
						return false;
					}
					break;
				default:
					break;
			}

			return ret;
		}

		/// <summary>
		/// SetError
		/// </summary>
		/// <param name="code">エラーコード</param>
		private void SetError(OSA_ErrorCode code)
		{
			MessageInfo message = new MessageInfo(ErrorControl.GetErrorMessage(code));
			// The command string is added to the message only in remote mode, while the last error
			// and the SCPI event code are set either way.
			if (m_OSADoc.Remote)
			{
				message.strRemoteCommand = m_OSADoc.GetCommandString(code);
			}
			m_Platform.SetLastError(message, true);
			m_Platform.SetScpiErrorEventCode(ErrorControl.ToScpiErrorCode(code));
		}

		/// <summary>
		/// Power Monitor時のみ発行加盟応しているコマンド判定
		/// </summary>
		/// <returns>許可される場合はTrue。</returns>
		private bool IsPermitCmdOnPowerMonitor(long id)
		{
			bool ret = false;

			// Outside a power-monitor run every ID passes. During one, only IDs in
			// m_PowerMonSelectionID pass and any other ID records E_POWMETER; for example 10025
			// passes and 10021 does not.
			if (DocParamLib.GetInstance().IsPowerMonitorExec() == false)
			{
				return true;
			}

			if (m_PowerMonSelectionID == null)
			{
				SetError(OSA_ErrorCode.E_POWMETER);
				return ret;
			}

			foreach (long param in m_PowerMonSelectionID)
			{
				if (id == param)
				{
					return true;
				}
			}

			SetError(OSA_ErrorCode.E_POWMETER);
			return ret;
		}

		/// <summary>
		/// AutoMeaseure時のみ発行加盟応しているコマンド判定
		/// </summary>
		/// <returns>許可される場合はTrue。</returns>
		private bool IsPermitCmdOnAutoMeaseure(long id)
		{
			bool ret = false;

			// Only the auto-measure phase restricts commands; in that phase, for example, 10021
			// passes and 0 is refused with E_AUTOMEASURE.
			if (DocParamLib.GetInstance().GetMeasurementPhase() != OSA_ParamValue.EP_AUTOMEASURE_PHASE_AUTOMEASURE)
			{
				return true;
			}

			if (m_AutoMeasureSelectionID == null)
			{
				SetError(OSA_ErrorCode.E_AUTOMEASURE);
				return ret;
			}

			foreach (long param in m_AutoMeasureSelectionID)
			{
				if (id == param)
				{
					return true;
				}
			}

			SetError(OSA_ErrorCode.E_AUTOMEASURE);
			return ret;
		}

		/// <summary>
		/// Calculate時のみ発行可能なコマンド選択ID
		/// </summary>
		/// <returns>許可される場合はTrue。</returns>
		private bool IsPermitCmdOnCalculate(long id)
		{
			bool ret = false;

			// While a calculation runs, only 13 to 20 and 10095 to 10098 pass; any other ID
			// records E_CALCULATE.
			if (DocParamLib.GetInstance().IsCalExec() == false)
			{
				return true;
			}

			if (m_CalculateSelectionID == null)
			{
				SetError(OSA_ErrorCode.E_CALCULATE);
				return ret;
			}

			foreach (long param in m_CalculateSelectionID)
			{
				if (id == param)
				{
					return true;
				}
			}

			SetError(OSA_ErrorCode.E_CALCULATE);
			return ret;
		}

		/// <summary>
		/// Zero Span時のみ発行できないコマンド選択ID
		/// </summary>
		/// <returns>許可される場合はTrue。</returns>
		private bool IsPermitCmdOnZeroSpan(long id)
		{
			// ゼロスパンでない場合は常に有効
			if (DocParamLib.GetInstance().IsZeroSpan() == false)
			{
				return true;
			}

			// リストが作成できていなかった場合は常に無効
			if (m_ZeroSpanNotSelectionID == null)
			{
				SetError(OSA_ErrorCode.E_ZERO_SPAN);
				return false;
			}

			// ゼロスパン時は発行できないコマンドのリスト内であれば無効
			foreach (long param in m_ZeroSpanNotSelectionID)
			{
				if (id == param)
				{
					SetError(OSA_ErrorCode.E_ZERO_SPAN);
					return false;
				}
			}

			return true;
		}
	}
}
