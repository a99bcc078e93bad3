/*
 * Manages the multi-port optical amplifier application parameters by hooking callbacks onto
 * SaParamArray entries. After any of the listed measurement parameters changes,
 * SetMeasureParameter queues the single OSA_OPTIONMEAS document event for the measure controller.
 * Other after-callbacks lay out the ten trace display and fix flags from the Pin port, Pout port
 * and measurement phase, and stop each port list from offering the other's port. When the
 * application type enters or leaves OAM_AMP_MLT_APP, tracked in m_lLastAppType, they also stop,
 * lay out and clear traces. Before-callbacks refuse port or phase changes while sweeping, refuse
 * equal Pin and Pout ports, and CheckResult accepts only ResultOptAmpMulti data.
 */
using System;
using AppMainPlatform;
using ReturnStatus = AppMainPlatform.ReturnStatus;
using ParamDef = OsaClassLibrary.ParamDef;

namespace OsaDocument
{
	/*------------------------------------------------------------------------------*/
	/* クラス名     ：OAMPMLTAppliParamMgr											*/
	/* 機能概要     ：OAM&PMULTI  controlのパラメーターを管理するクラスです			*/
	/* 備考         ：なし															*/
	/*------------------------------------------------------------------------------*/
	public class OAMPMLTAppliParamMgr : AppliParamMgrBase
	{
		/// <summary>
		/// 最後の測定系のタイプ
		/// </summary>
		private long m_lLastAppType;

		/// <summary>
		/// コンストラクタです
		/// </summary>
		/// <param name="basedoc">継承先のドキュメント</param>
		/// <param name="platform">継承先のプラットフォーム</param>
		/// <param name="loopMax">サポートしているレシーバーの数</param>
		public OAMPMLTAppliParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc, platform, loopMax)
		{
			
		}

		/// <summary>
		/// AMPMとかに対応する関数、このクラスでは、パラメータの初期化のみです
		/// </summary>
		/// <param name="paramArray">パラメータリスト</param>
		public override void CreateParams(ParamBaseDoc[] paramArray)
		{
			// 多端子光部品測定関連のパラメータ
			OsaClassLibrary.DocParamDef.CreateOptAmpMulti_AppParameter(paramArray);

		}

		/// <summary>
		/// AMPMとかに対応する関数、このクラスでは、パラメータの初期化のみです
		/// </summary>
		/// <param name="paramArray">パラメータリスト</param>
		public override void SetCommonParameter(ParamBase[] paramArray)
		{
			// 多端子光部品測定
			OsaClassLibrary.DocParamDef.SetOptAmpMulti_AppParameter(paramArray);
		}

		/// <summary>
		/// 測定結果の型をチェックする
		/// </summary>
		protected override ReturnStatus CheckResult(Object data)
		{
			// Starts as APP_ERROR, so null or any other type is rejected. Only a ResultOptAmpMulti
			// instance yields NO_ERROR.
			ReturnStatus returnStatus = ReturnStatus.APP_ERROR;
			// ツキモノ以外かぢうか
			if (data is OsaClassLibrary.ResultOptAmpMulti)
			{
				returnStatus = ReturnStatus.NO_ERROR;
			}

			return returnStatus;
		}

		/// <summary>
		/// 測定系の設定
		/// </summary>
		protected override void SetMeasureHard()
		{
			// Hooks are attached by ParamDef offset: the entry just before OPTAMPMULTI_METHOD and
			// the three after OPTAMPMULTI_NF_PWR_PATH_CAL depend on the enum's ordering.
			// Renumbering ParamDef changes which parameters these offsets hook.
			SaParamArray[(long)ParamDef.OPTAMPMULTI_METHOD - 1].AddAfterNotification(
				SetMeasureParameter);
			// Gain/Noise Figure測定計算方法
			SaParamArray[(long)ParamDef.OPTAMPMULTI_METHOD].AddAfterNotification(
				SetMeasureParameter);
			// 測定フェーズ
			SaParamArray[(long)ParamDef.OPTAMPMULTI_MEAS_PHASE].AddAfterNotification(
				SetMeasureParameter);
			// Pin port
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PIN_PORT].AddAfterNotification(
				SetMeasureParameter);
			// Pout port
			SaParamArray[(long)ParamDef.OPTAMPMULTI_POUT_PORT].AddAfterNotification(
				SetMeasureParameter);
			// ポート切り替え動作
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PORT_SW_ACTION].AddAfterNotification(
				SetMeasureParameter);
			// Auto Level Offset機能
			SaParamArray[(long)ParamDef.OPTAMPMULTI_AUTO_LVL_OFFSET].AddAfterNotification(
				SetMeasureParameter);
			// Pin offset値
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PIN_OFFSET].AddAfterNotification(
				SetMeasureParameter);
			// Gain offset値
			SaParamArray[(long)ParamDef.OPTAMPMULTI_GAIN_OFFSET].AddAfterNotification(
				SetMeasureParameter);
			// NF offset値
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_OFFSET].AddAfterNotification(
				SetMeasureParameter);
			// Noise Floor 網羅測定方法
			SaParamArray[(long)ParamDef.OPTAMPMULTI_FINE_NF_SEARCH].AddAfterNotification(
				SetMeasureParameter);
			// 測定範囲
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_SEARCH_RNG].AddAfterNotification(
				SetMeasureParameter);
			// NF Marker Search Excursion機能
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_MARKER_SEARCH_EXCURSION].AddAfterNotification(
				SetMeasureParameter);
			// Input strength自動補正
			SaParamArray[(long)ParamDef.OPTAMPMULTI_AUTO_INPUT_LVL_OFFSET].AddAfterNotification(
				SetMeasureParameter);
			// Margin Gain
			SaParamArray[(long)ParamDef.OPTAMPMULTI_MARGIN_GAIN].AddAfterNotification(
				SetMeasureParameter);
			// Margin NF
			SaParamArray[(long)ParamDef.OPTAMPMULTI_MARGIN_NF].AddAfterNotification(
				SetMeasureParameter);
			// Max Holdの設定
			SaParamArray[(long)ParamDef.OPTAMPMULTI_MAX_HOLD].AddAfterNotification(
				SetMeasureParameter);
			// Relative 機能
			SaParamArray[(long)ParamDef.OPTAMPMULTI_RELATIVE].AddAfterNotification(
				SetMeasureParameter);
			// ノイズフロア補正 
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NOISE_FLOOR_CAL].AddAfterNotification(
				SetMeasureParameter);
			// ノイズフロア補正 
			SaParamArray[(long)ParamDef.OPTAMPMULTI_ALGORITHM_CAL].AddAfterNotification(
				SetMeasureParameter);
			// GAIN計算用パワーパス補正
			SaParamArray[(long)ParamDef.OPTAMPMULTI_GAIN_PWR_PATH_CAL].AddAfterNotification(
				SetMeasureParameter);
			// Noise Figure計算用パワーパス補正
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_PWR_PATH_CAL].AddAfterNotification(
				SetMeasureParameter);
			// Offsets +1 to +3 hook the three consecutive entries after
			// OPTAMPMULTI_NF_PWR_PATH_CAL.
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_PWR_PATH_CAL + 1].AddAfterNotification(
				SetMeasureParameter);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_PWR_PATH_CAL + 2].AddAfterNotification(
				SetMeasureParameter);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_NF_PWR_PATH_CAL + 3].AddAfterNotification(
				SetMeasureParameter);
		}

		/// <summary>
		/// Delegateの設定
		/// </summary>
		protected override void SetDelegate()
		{
			//  トレースの順
			SaParamArray[(long)ParamDef.APP_TYPE].AddAfterNotification(
				OnChangeAppType);

			// UpDateTraceTypes is attached to the phase and both port parameters it reads, and to
			// the method parameter as well. The trace layout is therefore recomputed after any of
			// them changes.
			SaParamArray[(long)ParamDef.OPTAMPMULTI_METHOD].AddAfterNotification(
				UpDateTraceTypes);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_MEAS_PHASE].AddAfterNotification(
				UpDateTraceTypes);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PIN_PORT].AddAfterNotification(
				UpDateTraceTypes);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_POUT_PORT].AddAfterNotification(
				UpDateTraceTypes);
			// PINとPOUTのポートの切り替えがPIN&POUTの時
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PIN_PORT].AddAfterNotification(
				OnPinPoutChanged);

			SaParamArray[(long)ParamDef.OPTAMPMULTI_POUT_PORT].AddAfterNotification(
				OnPinPoutChanged);

			// Gain/Noise Figure測定計算方法
			SaParamArray[(long)ParamDef.OPTAMPMULTI_METHOD].AddAfterNotification(
				OnChangeOptAmpMethod);

			// 内部制御用
			SaParamArray[(long)ParamDef.OPTAMPMULTI_MEAS_PHASE].AddBeforeNotification(
				OnCheckMeasPhase);
			// Pin and Pout each get two before-checks, the port-clash check and the sweeping
			// check. Either one returns false to stop the event.
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PIN_PORT].AddBeforeNotification(
				OnCheckPinPout);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_POUT_PORT].AddBeforeNotification(
				OnCheckPinPout);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_PIN_PORT].AddBeforeNotification(
				OnCheckMeasPhase);
			SaParamArray[(long)ParamDef.OPTAMPMULTI_POUT_PORT].AddBeforeNotification(
				OnCheckMeasPhase);
			base.SetDelegate();
		}

		/// <summary>
		/// 測定系パラメータを設定する関数
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void SetMeasureParameter(long Id, object newvalue)
		{
			// Every hooked parameter produces the same pair, OSA_OPTIONMEAS with a measure event
			// of 0. Id and newvalue are not consulted.
			OsaClassLibrary.OSA_DOC_SET_PARAMS_EVENT eventDoc = 0;
			OsaClassLibrary.OSA_SET_PARAMS_EVENT eventMeas = 0;

			// パラメータテーブルイベントを設定する
			eventDoc = OsaClassLibrary.OSA_DOC_SET_PARAMS_EVENT.OSA_OPTIONMEAS;

			// パラメータテーブルイベントを設定する
			m_MeasureCtrl.SetParamsToBuffer(eventDoc, eventMeas);
		}

		/// <summary>
		/// トレースを算出する関数
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void UpDateTraceTypes(long Id, Object newvalue)
		{
			// Does nothing unless APP_TYPE currently holds OAM_AMP_MLT_APP. When called from
			// OnChangeAppType, the check applies to whatever value APP_TYPE holds at that moment.
			if (m_ParamSys.GetParamValue(ParamDef.APP_TYPE) != (long)AnalysisAppKind.OAM_AMP_MLT_APP)
			{
				return;
			}

			// 測定モードを取得する
			long lMeasMeas = m_ParamSys.GetParamValue(ParamDef.OPTAMPMULTI_MEAS_PHASE);
			long lTraceAPortNo = m_ParamSys.GetParamValue(ParamDef.OPTAMPMULTI_PIN_PORT);
			long lTraceBPortNo = m_ParamSys.GetParamValue(ParamDef.OPTAMPMULTI_POUT_PORT);
			// Ports 0 to 9 map to trace parameters by adding the port to TRV1_DISP and TRV1_FIX,
			// so those ten entries must be consecutive. Example in AA_MEAS with Pin 2 and Pout 5:
			// MEAS_PORT becomes 2, and trace 2 gets DISP 0 and FIX 0. Trace 5 gets DISP 1 and FIX
			// 0, and the other eight get FIX 1 with DISP unchanged.
			if (lMeasMeas == (long)ApplicationMeasPhase.AA_MEAS)
			{
				// Pinポートを測定し、Poutポートのトレースを表示する
				for (long num = 0; num < 10; num++)
				{
					// Pin is tested before Pout, so the Pin branch would win if both held the same
					// port. A Pin port outside 0 to 9 leaves OPTAMPMULTI_MEAS_PORT unchanged.
					if (num == lTraceAPortNo)
					{
						m_ParamSys.SetParamValue(ParamDef.OPTAMPMULTI_MEAS_PORT, num);
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_DISP + num), 0);
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_FIX + num), 0);
					}
					else if (num == lTraceBPortNo)
					{
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_DISP + num), 1);
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_FIX + num), 0);
					}
					else
					{
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_FIX + num), 1);
					}
				}
			}
			else if (lMeasMeas == (long)ApplicationMeasPhase.POUT_MEAS)
			{
				// Poutポートを測定し、Pinポートのトレースを表示する
				for (long num = 0; num < 10; num++)
				{
					// POUT_MEAS mirrors the AA_MEAS case with the two ports' roles swapped. Any
					// other phase leaves every trace flag untouched.
					if (num == lTraceBPortNo)
					{
						m_ParamSys.SetParamValue(ParamDef.OPTAMPMULTI_MEAS_PORT, num);
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_DISP + num), 0);
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_FIX + num), 0);
					}
					else if (num == lTraceAPortNo)
					{
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_DISP + num), 1);
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_FIX + num), 0);
					}
					else
					{
						m_ParamSys.SetParamValue(((long)ParamDef.TRV1_FIX + num), 1);
					}
				}
			}
		}

		/// <summary>
		/// Gain/Noise Figure測定計算方法に変更したら、Pin port そして Pout port を
		/// (Convertible only): Convert/(Integralなら) Full Auto Measure or Auto Noise Floor
		/// のチェックを入れる
		/// </summary>
		/// <param name="Id">ポール</param>
		/// <param name="newvalue">新値</param>
		private void OnPinPoutChanged(long Id, Object newvalue)
		{
			// The opposite port list is edited: a Pin change edits the Pout list and a Pout change
			// edits the Pin list. Any other Id leaves tmpParam null and nothing happens.
			DocParamListUnique tmpParam = null;
			if (Id == (long)ParamDef.OPTAMPMULTI_PIN_PORT)
			{
				// INが変更した
				tmpParam = (DocParamListUnique)m_ParamSys.GetParameter(ParamDef.OPTAMPMULTI_POUT_PORT);
			}
			else if (Id == (long)ParamDef.OPTAMPMULTI_POUT_PORT)
			{
				// Outが変更した
				tmpParam = (DocParamListUnique)m_ParamSys.GetParameter(ParamDef.OPTAMPMULTI_PIN_PORT);
			}

			if (tmpParam != null)
			{
				// Rewrites the first ten items of the array from GetListItemEnable so that all are
				// enabled except the newly chosen port. The array must hold at least ten entries.
				// Example: Pin set to 3 leaves Pout items 0 to 9 enabled except 3.
				Boolean[] enableFlg = tmpParam.GetListItemEnable();
				for (long num = 0; num < 10; num++)
				{
					enableFlg[num] = true;
					if (num == (long)newvalue)
					{
						enableFlg[num] = false;
					}
				}
				tmpParam.SetListItemEnable(enableFlg);
			}
		}

		/// <summary>
		/// 計算方法を初期化する
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeOptAmpMethod(long Id, object newvalue)
		{
			// Resets the measure controller's calculate flag to 0 on each method change.
			m_OSADoc.MeasureCtrl.SetCalculateFlg(0);
			return;
		}

		/// <summary>
		/// アプリケーションタイプ変更時
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeAppType(long Id, object newvalue)
		{
			// APP_TYPEがOPTICAL AMPLIFIER MULTI以外に遷移する
			// or
			// APP_TYPEがOPTICAL AMPLIFIER MULTI以外 SweepFlgを初期化する
			if ((long)newvalue == (long)AnalysisAppKind.OAM_AMP_MLT_APP
				|| m_lLastAppType == (long)AnalysisAppKind.OAM_AMP_MLT_APP)
			{
				//スイープ途中の場合は、停止させる
				if (m_ParamSys.IsSweeping())
				{
					m_OSADoc.SweepStatCtrl.StopMeasurement(true);
				}
				// トレースを設定する
				UpDateTraceTypes(Id, newvalue);
				// アプリケーションが切り替わると、いくつかのデータを自動的にクリアしなければならない
				bool[] aflgary = m_ParamSys.GetTraceClearFlagVariantWaveParamsOptIn();
				// The clear flags are fetched a second time for the call below. Traces are cleared
				// only when at least one flag is set.
				if (!m_ParamSys.IsAllflagsfalse(aflgary))
				{
					// 指定されたトレースしか削除できない
					m_OSADoc.ClearTraceDatas(m_ParamSys.GetTraceClearFlagVariantWaveParamsOptIn(), true);
				}
			}
			// Recorded after the branch on every call, so the next change can tell it is leaving
			// OAM_AMP_MLT_APP. Example: a change from OAM to another type runs the stop and clear
			// because m_lLastAppType still holds OAM, while a change between two other types skips
			// it. The field holds 0 until the first change.
			m_lLastAppType = (long)newvalue;
			return;
		}

		/// <summary>
		/// OAMPMULTIのPin/Poutのポートをチェックするている
		/// </summary>
		/// <param name="Id">ポートID</param>
		/// <param name="newvalue">新値</param>
		/// <returns>イベントを次に送るか 否か</returns>
		private bool OnCheckPinPout(long Id, object newvalue)
		{
			bool retflg = true;
			long port = 0;
			// The new value is compared with the opposite port's current value. An Id other than
			// Pin or Pout is compared against port 0.
			if (Id == (long)ParamDef.OPTAMPMULTI_PIN_PORT)
			{
				// INが変更した
				port = m_ParamSys.GetParamValue(ParamDef.OPTAMPMULTI_POUT_PORT);
			}
			else if (Id == (long)ParamDef.OPTAMPMULTI_POUT_PORT)
			{
				// Outが変更した
				port = m_ParamSys.GetParamValue(ParamDef.OPTAMPMULTI_PIN_PORT);
			}
			// Equal ports post OSA_COMMON_PORT_WARNING1 and return false, so this check refuses
			// setting Pin and Pout to the same port.
			if (port == (long)newvalue)
			{
				// Inとout portの値が同時に設定はだめ
				m_OSADoc.SetError(OsaClassLibrary.OSA_ErrorCode.OSA_COMMON_PORT_WARNING1);
				retflg = false;
			}
			return retflg;
		}

		/// <summary>
		/// メージャーフェースがのパラメータを変更できるかどう
		/// </summary>
		/// <param name="Id">ポートID</param>
		/// <param name="newvalue">新値</param>
		/// <returns>イベントを次に送るか 否か</returns>
		private bool OnCheckMeasPhase(long Id, object newvalue)
		{
			// DCTRLスイープ途中の場合
			if (m_ParamSys.IsSweeping() == true)
			{
				// スイープ途中エラー
				m_OSADoc.SetError(OsaClassLibrary.OSA_ErrorCode.OSA_MEASURING_WARNING);
				// Registered on the phase and both port parameters, so each of them is refused
				// while IsSweeping reports true.
				return false;
			}
			return true;
		}

	}
}
