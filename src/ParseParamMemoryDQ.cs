/*
 * Answers a comma-separated trace query and, in SCPI, the data format query. In non-OSA modes,
 * PreProcess accepts a set command only when it carries exactly one scanned argument and that
 * argument is not 2. GetQueryString returns the format name when the command contains FORM, and
 * the trace values otherwise.
 */
using System;
using System.Collections;
using System.Text;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	/// <summary>Memoryからのシンプル文字列出力
	/// </summary>
	class ParseParamMemoryDQ : ParseParamMemory
	{
		/// <summary> コンストラクタ
		/// </summary>
		/// <param name="id">    パラメータID</param>
		/// <param name="trace">指定トレース</param>
		public ParseParamMemoryDQ(long id, TraceIndex trace) : base(id, trace)
		{
		}


		/// <summary>Scpiのみ　FORMat:DATAからのパラメータか
		/// </summary>
		/// <param name="msg">メッセージ情報</param>
		/// <returns>復帰値</returns>
		public override ReturnStatus PreProcess(ref DocMsg msg)
		{

			if (this.getLanguageMode() != RemoteLanguage.Mode.LangOSA)
			{
				if (msg == null)
				{
					this.OutputError(ErrorCode.EcNullReference);
					return ReturnStatus.RsNG;
				}

				if (msg.Obj == null)
				{
					this.OutputError(ErrorCode.EcNullReference);
					return ReturnStatus.RsNG;
				}
				ArrayList scandata = (ArrayList)msg.Obj;
				// Zero or several arguments are rejected as out of range.
				if (scandata.Count != 1)
				{
					this.OutputError(ErrorCode.EcDataRangeOut);
					return ReturnStatus.RsNG;
				}
				// A single argument equal to 2 is rejected as out of range; any other value
				// passes.
				if ((long)scandata[0] == 2L)
				{
					this.OutputError(ErrorCode.EcDataRangeOut);
					return ReturnStatus.RsNG;
				}
			}
			return ReturnStatus.RsOK;
		}


		/// <summary> クエリー文字列生成処理
		/// </summary>
		/// <param name="msg">メッセージ情報</param>
		/// <returns> クエリー文字列</returns>
		public override string GetQueryString(ref DocMsg msg)
		{
			// MEASを更新しない既知ゾーンのデータをMEMORYから取得できるようにする
			m_ParamLib.CheckCommitCharge(true);
			string strret = "***";
			double[] tracedata = null;
			long points = 0;

			if (getLanguageMode() != RemoteLanguage.Mode.LangOSA)
			{
				string cMsg = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
				if (cMsg.IndexOf("FORM") != -1)
				{
					// An m_MemoryReal of 0 reports the ASCII format; any other value reports REAL
					// with 64 bits.
					if (((OsaRemote)m_Osa.SaPlatform.Remote).m_MemoryReal == 0)
					{
						strret = "ASC,+0";
					}
					else
					{
						strret = "REAL,+64";
					}
					return strret;
				}
			}

			StringBuilder strb1 = new StringBuilder();
			if (this.GetTraceDatas(ref tracedata, ref points))
			{
				for (long i = 0; i < points; i++)
				{
					strb1.Append(this.GetTraceDataString(tracedata[i]));
					// Every value, including the last, is followed by a comma, so the reply ends
					// with one.
					strb1.Append(",");												// 区切り文字
				}
				strret = strb1.ToString();
			}


			// The reply is "***" when the trace data cannot be read.
			return strret;
		}
	}
}
