/*
 * Manages the measure-mode and spectrum-measurement parameters of an OSA document by attaching
 * before- and after-change callbacks to entries of SaParamArray. Before-callbacks may refuse a
 * change by posting an error and returning false. After-callbacks copy condition values into their
 * trace-side parameters, queue parameter events for the measure controller, and start or stop the
 * power-monitor sweep. SetDelegate does all of the registration and finishes with SetMeasureHard,
 * which indexes SaParamArray by ParamDef value, so those entries must exist when it runs. The
 * m_bPwrMonESRSet flag links the LMELM_SW and OPTICALATT_SW_HIGH callbacks to MessageHandler,
 * which raises the completion ESR once per re-arm when a power-monitor data update arrives.
 */
using System;
using AppMainPlatform;

using ParamDef = OsaClassLibrary.ParamDef;
using OSA_DOC_SET_PARAMS_EVENT = OsaClassLibrary.OSA_DOC_SET_PARAMS_EVENT;
using OSA_SET_PARAMS_EVENT = OsaClassLibrary.OSA_SET_PARAMS_EVENT;
using OSA_ErrorCode = OsaClassLibrary.OSA_ErrorCode;
using SweepControlType = OsaClassLibrary.SweepControlType;
using OSADocMsgDataMsg_ID = OsaClassLibrary.OSADocMsgDataMsg_ID;
using CompleteStatList = OsaClassLibrary.CompleteStatList;
using OSANotify = OsaClassLibrary.OSANotify;

namespace OsaDocument
{
	/*------------------------------------------------------------------------------*/
	/* クラス名     ：MeasureModeParamMgr											*/
	/* 機能概要     ：Measure Mode controlのパラメーターを管理するクラスです				*/
	/* 備考         ：なし                                                           */
	/*------------------------------------------------------------------------------*/
	public class MeasureModeParamMgr : OsaParamMgrBase
	{
		/// <summary>
		/// Kept for SetCommonParameter, which passes it to the default-value setup of the
		/// measure-mode parameters.
		/// </summary>
		private Platform m_platform;

		/// <summary>
		/// Read once in the constructor and never updated; when true, OnCheckOptNoMMMode refuses
		/// every MM_MODE change.
		/// </summary>
		private bool m_bNoMMModeOption;

		/// <summary>
		/// Builds the view messages that fill or clear the power-monitor result list. It is
		/// obtained from PowerMonitorResultMgr.GetInstance in the constructor.
		/// </summary>
		private PowerMonitorResultMgr m_PwrMtrRltMgr;

		/// <summary>
		/// 波長モニタ測定開始時のESRセット有効フラグ
		/// </summary>
		private bool m_bPwrMonESRSet = true;

		/// <summary>
		/// コンストラクタです
		/// </summary>
		/// <param name="basedoc">継承先のドキュメント</param>
		/// <param name="platform">継承先のプラットフォーム</param>
		/// <param name="loopMax">サポートしているレシーバーの数</param>
		public MeasureModeParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
			: base(basedoc, platform, loopMax)
		{
			m_platform = platform;
			m_PwrMtrRltMgr = PowerMonitorResultMgr.GetInstance();
			// No MM Mode オプションステータス取得
			m_bNoMMModeOption = OsaClassLibrary.OSACommonDef.GetOptionStatus(platform, OsaClassLibrary.OSAOption.OPT_NOMAINMOD);

		}

		/// <summary>
		/// AMPMとかに対応する関数、このクラスでは、パラメータの初期化のみです
		/// </summary>
		/// <param name="paramArray">パラメータリスト</param>
		public override void CreateParams(ParamBaseDoc[] paramArray)
		{
			// Measure Mode関連パラメータ作成
			OsaClassLibrary.DocParamDef.CreateMeasureModeParameter(paramArray);

			//Spectrum Mode関連パラメータ作成
			OsaClassLibrary.DocParamDef.CreateSpectrumMeasParameter(paramArray);
		}

		/// <summary>
		/// AMPMとかに対応する関数、このクラスでは、パラメータの初期化のみです
		/// </summary>
		/// <param name="paramArray">パラメータリスト</param>
		public override void SetCommonParameter(ParamBase[] paramArray)
		{
			// Measure Mode関連パラメータデフォルト値設定
			OsaClassLibrary.DocParamDef.SetMeasureModeParameter(m_platform, paramArray);

			// Spectrum Measurement Mode関連パラメータデフォルト値設定
			OsaClassLibrary.DocParamDef.SetSpectrumMeasParameter(paramArray);
		}

		/// <summary>
		/// OSAビューからのメッセージを受ける処理
		/// </summary>
		/// <param name="msg">メッセージ</param>
		/// <returns>実行結果</returns>
		public override ReturnStatus MessageHandler(DocMsg msg)
		{
			ReturnStatus retStatus = ReturnStatus.NO_ERROR;
			DocMsgKind docMsgKind = msg.SaDocMsgKind;
			// Only DATA_REQUEST messages are processed. Any other kind falls through and returns
			// NO_ERROR without doing anything.
			switch (docMsgKind)
			{
				//測定結果アップデートのメッセージ
				case DocMsgKind.DATA_REQUEST:
					retStatus = MessageHandlerMeasUpdata(msg);
					break;
				default:
					break;
			}
			return retStatus;
		}
		
		/// <summary>
		/// Delegateの設定
		/// </summary>
		protected override void SetDelegate()
		{
			// 波長モニタ測定制御
			SaParamArray[(long)ParamDef.LMELM_SW].AddBeforeNotification(
				OnCheckAppllicationOn);

			// 波長モニタ波長設定時 (PWR)
			SaParamArray[(long)ParamDef.SpecBandTotalPwr].AddBeforeNotification(
				OnSetPowerMonitorWl);

			// Spectral Analysis 分解能切替時
			SaParamArray[(long)ParamDef.SPECTERRANGE].AddAfterNotification(
				OnChangeSpectDRange);

			// Spectral Analysis 分解能設定モード切替時
			SaParamArray[(long)ParamDef.SPECTEXTMODE].AddAfterNotification(
				OnChangeSpectExtMode);

			// Spectral Analysis 分解能設定時間切替時
			SaParamArray[(long)ParamDef.SPECTEXTTIME].AddAfterNotification(
				OnChangeSpectExtTime);

			// インターバルタイム切替時
			SaParamArray[(long)ParamDef.INTERTIME_SET].AddAfterNotification(
				OnChangeSpectInterTime);

			//波長モニタ測定制御
			SaParamArray[(long)ParamDef.LMELM_SW].AddAfterNotification(
				OnChangeMonitorSw);

			// 波長モニタ測定開始時のESRセットの有効フラグコントロール
			SaParamArray[(long)ParamDef.LMELM_SW].AddAfterNotification(
				OnChangePwrMonEsrCond);
			// Changing OPTICALATT_SW_HIGH also re-arms the ESR flag, so the next power-monitor
			// update reports completion again.
			SaParamArray[(long)ParamDef.OPTICALATT_SW_HIGH].AddAfterNotification(
				OnChangePwrMonEsrCond);

			// 表示トレース設定
			SaParamArray[(long)ParamDef.MEASURE_PHASE].AddAfterNotification(
				OnChangeMeasurePhase);

			// MMモードの場合の表示トレース設定
			SaParamArray[(long)ParamDef.MM_MODE].AddAfterNotification(
				OnChangeMMMode);

			// This before-check refuses MM_MODE changes while the no-MM-mode option is installed.
			SaParamArray[(long)ParamDef.MM_MODE].AddBeforeNotification(
				OnCheckOptNoMMMode);
			// 測定系の制御
			SetMeasureHard();
		}

		/// <summary>
		/// メッセージハンドラで測定結果の更新のメッセージを受け取る関数
		/// </summary>
		/// <param name="msg">メッセージ</param>
		/// <returns>結果</returns>
		private ReturnStatus MessageHandlerMeasUpdata(DocMsg msg)
		{
			DocMsgType docMsgType = msg.Type;
			// Only an update-request message whose ID is OSA_DOC_POWER_MONITOR_MEASUREMENT does
			// work. Other DATA_REQUEST messages return NO_ERROR unchanged.
			OSADocMsgDataMsg_ID id = (OSADocMsgDataMsg_ID)msg.ID;
			ReturnStatus retStatus = ReturnStatus.NO_ERROR;
			// 要求メッセージの場合、それに応じて結果集を更新する
			if (docMsgType == DocMsgType.OSA_DATA_REQ_UPDATA_MSG
				&& id == OSADocMsgDataMsg_ID.OSA_DOC_POWER_MONITOR_MEASUREMENT)
			{
				// RFC3195対応
				ViewMsg vlistdispmsg = new ViewMsg();
				vlistdispmsg.SaViewMsgType = ViewMsgType.WINDOW_REQ_MSG;
				vlistdispmsg.ID = (long)ViewMsgKind.MESSAGE_LIST;
				// The result manager fills the MESSAGE_LIST window request from msg.Obj before the
				// request is sent to the view.
				m_PwrMtrRltMgr.GetViewMsg(msg.Obj, ref vlistdispmsg);
				m_OSADoc.SaPlatform.SendToView(vlistdispmsg);

				// ESRをセットする
				if (m_bPwrMonESRSet)
				{
					// The ESR is raised only on the first power-monitor update after the flag was
					// re-armed. Clearing the flag keeps later continuous-sweep updates from
					// raising it again until LMELM_SW or OPTICALATT_SW_HIGH changes.
					m_OSADoc.SetESR(CompleteStatList.OSA_ES_COMPLETE_MEASUREMENT, retStatus);
					m_bPwrMonESRSet = false;
				}
			}
			return retStatus;
		}

		/// <summary>
		/// 測定系の設定
		/// </summary>
		private void SetMeasureHard()
		{

			// Spectral Analysis 分解能切替時
			SaParamArray[(long)ParamDef.SPECTERRANGE].AddAfterNotification(
				SetMeasureParameter);

			// Spectral Analysis 分解能設定モード切替時
			SaParamArray[(long)ParamDef.SPECTEXTMODE].AddAfterNotification(
				SetMeasureParameter);

			// Spectral Analysis 分解能設定時間切替時
			SaParamArray[(long)ParamDef.SPECTEXTTIME].AddAfterNotification(
				SetMeasureParameter);

			//波長モニタ測定制御
			SaParamArray[(long)ParamDef.LMELM_SW].AddAfterNotification(
				SetPowerMoniMeasureParameter);

			// 波長モニタESR設定条件
			SaParamArray[(long)ParamDef.OPTICALATT_SW_HIGH].AddAfterNotification(
				SetMeasureParameter);

			// 補正機能切り替え (MAIN SENSITIVITYで使用)
			SaParamArray[(long)ParamDef.CAL_FUNC].AddAfterNotification(
				SetMeasureParameter);

			// ループ測定
			SaParamArray[(long)ParamDef.SWEEP_LOOP].AddAfterNotification(
				SetMeasureParameter);

			// MMモード
			SaParamArray[(long)ParamDef.MM_MODE].AddAfterNotification(
				SetMeasureParameter);
		}

		/// <summary>
		/// 測定系パラメータを設定する関数
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void SetMeasureParameter(long Id, object newvalue)
		{
			// eventMeas stays 0 for CAL_FUNC, SWEEP_LOOP and any unlisted Id, so in those cases
			// only the document-level event carries meaning.
			OSA_DOC_SET_PARAMS_EVENT eventDoc = 0;
			OSA_SET_PARAMS_EVENT eventMeas = 0;

			// パラメータテーブルイベントを設定する
			eventDoc = OSA_DOC_SET_PARAMS_EVENT.OSA_MEASCTRL;

			// Maps the changed parameter to an event pair. For example, SPECTEXTTIME yields
			// (OSA_MEASCTRL, OSA_SP_SECOND), while CAL_FUNC replaces the document event with
			// OSA_CALMODE and leaves the measure event at 0.
			switch (Id)
			{
				case (long)ParamDef.SPECTERRANGE:
					eventMeas = OSA_SET_PARAMS_EVENT.OSA_SP_RES;
					break;
				case (long)ParamDef.SPECTEXTMODE:
					eventMeas = OSA_SET_PARAMS_EVENT.OSA_SP_SET_MODE;
					break;
				case (long)ParamDef.SPECTEXTTIME:
					eventMeas = OSA_SET_PARAMS_EVENT.OSA_SP_SECOND;
					break;
				case (long)ParamDef.LMELM_SW:
					eventMeas = OSA_SET_PARAMS_EVENT.OSA_ELM_SW;
					break;
				case (long)ParamDef.OPTICALATT_SW_HIGH:
					eventMeas = OSA_SET_PARAMS_EVENT.OSA_SET_AOPT_LEVEL;
					break;
				case (long)ParamDef.CAL_FUNC:
					eventDoc = OSA_DOC_SET_PARAMS_EVENT.OSA_CALMODE;
					break;
				case (long)ParamDef.SWEEP_LOOP:
					eventDoc = OSA_DOC_SET_PARAMS_EVENT.OSA_ADB;
					break;
				case (long )ParamDef.MM_MODE:
					eventMeas = OSA_SET_PARAMS_EVENT.OSA_MAIN_MODE;
					break;
				default:
					break;
			}
			// パラメータテーブルイベントを設定する
			m_MeasureCtrl.SetParamsToBuffer(eventDoc, eventMeas);
		}

		/// <summary>
		/// 波長モニタ測定のモードに変更する場合
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void SetPowerMoniMeasureParameter(long Id, object newvalue)
		{
			// nErr starts at 0 and is replaced by StopMeasurement's result only when a
			// completed-measurement phase is active. Either value is then passed into
			// SetParamsToMeasure.
			ReturnStatus nErr = 0;
			long nMeasPhase = m_ParamSys.GetParamValue(ParamDef.MEASURE_PHASE);
			// Any of these four phases, including a running power-monitor sweep, is stopped before
			// the monitor settings are reapplied to the hardware.
			if (nMeasPhase == (long)OSANotify.OSA_NF_COMPLETE_MEAS
				|| nMeasPhase == (long)OSANotify.OSA_NF_STK_COMPLETE_MEAS
				|| nMeasPhase == (long)OSANotify.OSA_NF_CPR_COMPLETE_MEAS
				|| nMeasPhase == (long)OSANotify.OSA_PWMTR_COMPLETE_MEAS)
			{
				// 測定を強制的に中断する
				nErr = m_OSADoc.SweepStatCtrl.StopMeasurement(false);
			}
			// Max HoldとNormalizeのクリア
			m_OSADoc.CalPrmMgr.OnChangeMeasureControl();

			// 測定系のパラメータをセットする
			SetMeasureParameter(Id, newvalue);

			// 測定系のパラメータをハードにセットする
			nErr = m_MeasureCtrl.SetParamsToMeasure(nErr);

			// newvalue must be a boxed long, or the unboxing casts throw. Switching off still
			// reprograms the hardware but starts no sweep, and a hardware error also suppresses
			// the start. Once the sweep is started, MEASURE_PHASE is set to
			// OSA_PWMTR_COMPLETE_MEAS whatever SweepStart returned.
			if (nErr == ReturnStatus.NO_ERROR && (long)newvalue != (long)OFF_ON.SW_OFF)
			{
				// 測定を開始する
				nErr = m_MeasureCtrl.SweepStart(SweepControlType.PWMTR_CONT_SWEEP);
				// 測定フェーズを設定する
				m_ParamSys.SetParamValue(ParamDef.MEASURE_PHASE, (long)OSANotify.OSA_PWMTR_COMPLETE_MEAS);
			}
		}

		#region Delegateによって、process closeハンドラを登録する

		/// <summary>
		/// Spectral Analysisの分解能変更時
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeSpectDRange(long Id, object newvalue)
		{
			// Copies the current SPECTERRANGE condition into its trace-side counterpart
			// PTSPECTERRANGE. The extension-mode, MM-mode, time and interval handlers follow the
			// same copy pattern.
			m_ParamSys.CopyCondOneParamToTrace(
				ParamDef.SPECTERRANGE, ParamDef.PTSPECTERRANGE);
		}

		/// <summary>
		/// Spectral Analysisの分解能設定モード変更時
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeSpectExtMode(long Id, object newvalue)
		{
			m_ParamSys.CopyCondOneParamToTrace(
				ParamDef.SPECTEXTMODE, ParamDef.PTSPECTEXTMODE);
		}

		/// <summary>
		/// MM-mode
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeMMMode(long Id, object newvalue)
		{
			// Keeps PTMM_MODE in step with MM_MODE after each MM_MODE change that reaches this
			// after-notification.
			m_ParamSys.CopyCondOneParamToTrace(
				ParamDef.MM_MODE, ParamDef.PTMM_MODE);
		}

		/// <summary>
		/// Spectral Analysisの分解能設定時間変更時
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeSpectExtTime(long Id, object newvalue)
		{
			// OSAプールドキュメントもしくは、立ち上げ時もしくは、プリセット時は実行しない
			if (m_OSADoc.RecallFlg
				|| m_OSADoc.BootStart
				|| m_OSADoc.PresetFlag)
			{
				// During recall, boot start or preset the handler returns before touching
				// SPECTEXTMODE, so the copy of the time to PTSPECTEXTTIME is skipped as well.
				return;
			}
			m_ParamSys.SetParamValue(ParamDef.SPECTEXTMODE, 0);			// Manual時に自動でAutoモードへ切り替える
			// The time is copied to its trace parameter only after the mode has been reset.
			m_ParamSys.CopyCondOneParamToTrace(
				ParamDef.SPECTEXTTIME, ParamDef.PTSPECTEXTTIME);
		}

		/// <summary>
		/// インターバルタイム変更時
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeSpectInterTime(long Id, object newvalue)
		{
			// The copy runs before IntervalTimerChange, so the timer is reset only after INTERTIME
			// holds the new value.
			m_ParamSys.CopyCondOneParamToTrace(
				ParamDef.INTERTIME_SET, ParamDef.INTERTIME);
			// シーケンスドキュメントの場合、条件転送が主
			// 直打ちになるので、strChgキーがない為、
			// 再度インターバルタイマーを設定する
			m_OSADoc.SweepStatCtrl.IntervalTimer.IntervalTimerChange();
		}

		/// <summary>
		/// High Level Scaleの上限下限が変更のイベント
		/// </summary>
		/// <param name="id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangePwrMonEsrCond(long Id, object newvalue)
		{
			// ESRの上限または下限が変更されたら
			// 波長モニタ測定終了の測定完了イベントを表示させる
			m_bPwrMonESRSet = true;
		}

		/// <summary>
		/// 波長モニタ測定OFFの場合、
		/// リストボックスを消す
		/// </summary>
		/// <param name="id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeMonitorSw(long id, object newvalue)
		{
			// Only the switch-off transition does work here. The list-clear message is sent only
			// when GetViewClearMsg returns true, and the edge line and loop setting are reset in
			// either case.
			if ((long)newvalue == (long)OFF_ON.SW_OFF)
			{
				// RFC3195対応
				ViewMsg vlistdispmsg = new ViewMsg();
				vlistdispmsg.SaViewMsgType = ViewMsgType.WINDOW_REQ_MSG;
				vlistdispmsg.ID = (long)ViewMsgKind.MESSAGE_LIST;
				if (m_PwrMtrRltMgr.GetViewClearMsg(ref vlistdispmsg))
				{
					m_OSADoc.SaPlatform.SendToView(vlistdispmsg);
				}

				// Removes the vertical edge line from the graph before SWEEP_LOOP is forced to
				// LOOP_OFF.
				EraseOverlap();

				// ループ測定ストップされても、ループ測定ステータスを管理していない
				m_ParamSys.SetParamValue(ParamDef.SWEEP_LOOP, (long)LOOP_STATUS.LOOP_OFF);
			}
		}

		/// <summary>
		/// 測定開始制御
		/// </summary>
		/// <param name="id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		private void OnChangeMeasurePhase(long Id, object newvalue)
		{
			// オートオフセットの場合、MMモードの設定をグレーアウトする
			if (m_ParamSys.IsAutoMeasCal())
			{
				// MM_MODE is greyed out whenever IsAutoMeasCal reports true and re-enabled
				// otherwise. This is re-evaluated on each MEASURE_PHASE change.
				m_ParamSys.GetParameter(ParamDef.MM_MODE).Enabled = false;
			}
			else
			{
				m_ParamSys.GetParameter(ParamDef.MM_MODE).Enabled = true;
			}
		}

		/// <summary>
		/// 波長モニタ測定開始を制御する
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		/// <returns>可否</returns>
		private bool OnCheckAppllicationOn(long Id, object newvalue)
		{
			// トラブルシューティングSW ONの場合は実行できない
			if (m_ParamSys.IsApplicationOn())
			{
				// Any new LMELM_SW value, including off, is refused while an application is on.
				m_OSADoc.SetError(OSA_ErrorCode.OSA_NFPMON_APP_ALREADY_ON);
				return false;
			}
			return true;
		}

		/// <summary>
		/// 波長モニタ波長の設定で波長モニタ測定を開始する
		/// </summary>
		/// <param name="Id">パラメータのID</param>
		/// <param name="newvalue">新しい値</param>
		/// <returns>可否</returns>
		private bool OnSetPowerMonitorWl(long Id, object newvalue)
		{
			// Setting the monitor wavelength forces LMELM_SW to 1. True is returned whatever
			// happens to the switch, so this handler never refuses the wavelength change itself.
			m_ParamSys.SetParamValue(ParamDef.LMELM_SW, 1);
			return true;
		}

		/// <summary>
		/// オプション(NOMMMODE)有りの場合、モードの設定ができない
		/// </summary>
		/// <param name="id">パラメータID</param>
		/// <param name="newValue">新値</param>
		/// <returns>OSAコントローラに渡すか 否か</returns>
		private bool OnCheckOptNoMMMode(long id, Object newValue)
		{
			// m_bNoMMModeOption is fixed at construction, so while the option is present every
			// MM_MODE change is refused with OSA_OPTIONALLY_FIXED.
			if (m_bNoMMModeOption)
			{
				// エラー表示
				String strMessage = OsaClassLibrary.ErrorControl.GetErrorMessage(OSA_ErrorCode.OSA_OPTIONALLY_FIXED);
				strMessage = strMessage.Replace("**", "009");		// オプションが009
				m_OSADoc.SetError(strMessage, OSA_ErrorCode.OSA_OPTIONALLY_FIXED);
				return false;
			}
			return true;
		}

		/// <summary>
		/// AppType切り替え時Filterをクリアする
		/// </summary>
		private void EraseOverlap()
		{
			// Edge垂直線削除メッセージをグラフにビューに送る
			ViewMsg stViewMsg = new ViewMsg();
			stViewMsg.SaViewMsgType = ViewMsgType.GRAPHIC_OBJECT_ERASE;
			stViewMsg.ID = (long)ViewMsgKind.VERTICAL_EDGELINE;
			// The erase target is passed as the payload, boxed as Int64.
			stViewMsg.Obj = (object)(Int64)ViewGraphicMessage.EDGE_VERTICAL_LINE;
			m_OSADoc.SaPlatform.SendToView(stViewMsg);
		}
		#endregion
	}

}
