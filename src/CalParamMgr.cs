/*
 * Coordinates the instrument's calibrations. Control messages become calibration requests to the
 * measurement controller, and optical-unit status reports later become phase resets, completion
 * notices and lock releases. Parameter-change notifications registered in SetDelegate turn edits
 * to measurement settings into buffered events for the measurement side. A flagged recalled
 * calibration result is reapplied on the next such change. A ten-minute timer, ExecAutoCal and
 * CheckAutoCal decide when automatic zero calibration runs relative to sweeps. These paths share
 * the saved measurement phase, the phase captured just before each phase change, and the
 * recalled-result flag.
 */
using AppMainPlatform;
using DCntlLibraryCs;
using OsaClassLibrary;
using System.Collections;
using System.Timers;

namespace OsaDocument
{

    /// <summary>
    /// パラメータ波長校正クラス
    /// 波長校正の制御と波長校正に関するパラメータ変更の反映を行う<br/>
    /// </summary>
    public class CalParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Set to the remote-lock state when a calibration or adjustment is started, and back to
        /// the normal state when a status report ends it or a cancel message arrives.
        /// </summary>
        private InterlockEvent m_eventLock;
        /// <summary>
        /// Phase to restore after system message 1 forces MACHINE_ERROR. ExecAutoCal and
        /// CheckAutoCal also overwrite it, which changes whether system messages 0, 2 and 5 restore
        /// anything.
        /// </summary>
        private long m_measPhaseBackup;
        /// <summary>
        /// Written by OnChangingMeasPhase before each phase change and read by OnChangeMeasPhase to
        /// tell whether a measurement has just ended.
        /// </summary>
        private long m_measPhaseBefore;
        /// <summary>
        /// Periodic auto-calibration timer. It is created disabled and only runs between
        /// AutoCalTimerStart and AutoCalTimerStop.
        /// </summary>
        private System.Timers.Timer m_autoCalTimer;
        /// <summary>
        /// Holds no data in this class; it only serves as the lock object that serializes
        /// OnAutoCalTimer callbacks.
        /// </summary>
        private ArrayList m_timerEventParam = new ArrayList();
        /// <summary>
        /// When true, the next OnChangeMeasureParam call outside a document recall reads the
        /// calibration data back from the measurement side, applies it, and clears this flag.
        /// </summary>
        private bool m_bCalResultRecalled;
        /// <summary>
        /// Lets other document code raise or inspect the recalled-result flag without touching the
        /// field directly.
        /// </summary>
        public bool CalResultRecalled { 
            get => m_bCalResultRecalled; 
            set => m_bCalResultRecalled = value;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="basedoc"> パラメータ管理クラスを保持するドキュメント</param>
        /// <param name="platform">プラットフォーム</param>
        public CalParamMgr(BaseDocument basedoc, Platform platform, int loopMax) : base(basedoc, platform, loopMax)
        {
            // The lock helper must exist before any message can start a calibration, because every
            // start and end path calls Set on it.
            m_eventLock = new InterlockEvent();
            // The timer is built here but left disabled; OnChangeMeasPhase starts it once a
            // measurement phase ends.
            AutoCalTimerInit();
        }

        /// <summary>
        /// パラメータ生成
        /// </summary>
        /// <param name="paramArray">パラメータ配列</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            /// パラメータの生成
            DocParamDef.CreateCalibrationParameter(paramArray);
        }

        /// <summary>
        /// Fills the calibration entries of the shared parameter array, as CreateParams does for
        /// the document-side parameters.
        /// </summary>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            /// ダブルプレシジョンの共通パラメータなどをセットする
            DocParamDef.SetCalibrationParameter(paramArray);
        }

        /// <summary>
        /// Entry point for document messages. Control messages go to MessageHandlerContorl,
        /// data-update messages go to MessageHandlerMeasUpdate, and any other kind returns NORMAL
        /// without any action.
        /// </summary>
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            ReturnStatus status = ReturnStatus.NORMAL;

            switch (msg.SaDocMsgKind)
            {
                case DocMsgKind.SA_DOC_MSG_CTRL:
                    status =  MessageHandlerContorl(msg);
                    break;
                case DocMsgKind.SA_DOC_MSG_DATA_UPDATA:
                    status = MessageHandlerMeasUpdate(msg);
                    break;
                default:
                    break;
            }

            return status;
        }

        /// <summary>
        /// Wires this manager to parameter changes. The measurement phase gets both a before and an
        /// after handler, so OnChangingMeasPhase can record the old phase that OnChangeMeasPhase
        /// compares against. Most measurement-condition parameters share OnChangeMeasureParam,
        /// which only acts when a recalled calibration result is pending.
        /// </summary>
        protected override void SetDelegate()
        {
            // 測定フェーズ変更
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_SYS_MEAS_PHASE]).AddBeforeNotification(OnChangingMeasPhase);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_SYS_MEAS_PHASE]).AddAfterNotification(OnChangeMeasPhase);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_SYS_AUTOCAL_SWITCH]).AddAfterNotification(OnChangeAutoCalSwitch);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TRACE_ACTIVE0]).AddAfterNotification(OnTraceActiveChange);

            //波長校正と測定条件パラメータ変更時の測定部設定
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_CENTER]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_SPAN]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_RESOLUTION]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_AUTOSENSE_ENABLE]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_HIGH_SENS]).AddAfterNotification(OnChangeMeasureParam);

            // The analog-output parameter is hooked only when that option is reported as enabled
            // for the platform.
            if (OSACommonDef.GetOptionStatus(SaPlatform, OSAOption.ANALOGOUT))
            {
                ((ParamBase)SaParamArray[(long)ParamDef.PARAM_ANALOGOUT]).AddAfterNotification(OnChangeMeasureParam);
            }

            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_MODE]).AddAfterNotification(OnChangeMeasureParam);
            
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_WAVE]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_POWER]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_MODULATION]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_DUTY]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_IN_SIDE_POSITION]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_CAL_INITIAL_SIDE_MODE_SUPPRESION_RATIO]).AddAfterNotification(OnChangeMeasureParam);

            // 倍加解除
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_MEAS_FAST_MODE]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_MEAS_SAMP_PTS]).AddAfterNotification(OnChangeMeasureParam);

            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_WAVE_EXTEND]).AddAfterNotification(OnChangeMeasureParam);

            // The option status is queried here, but the result is not used to register anything.
            OSACommonDef.GetOptionStatus(SaPlatform, OSAOption.INNER_TRIGGER);
                
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_AZ_DISABLE]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_MEAS_GAIN_OFFSET_UPDATE]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_MEAS_CHANGE_USER_AREA]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TRA_FILE_TYPE_ABC]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_AUTOCAL_INTERVAL]).AddAfterNotification(OnChangeMeasureParam);

            // The initial analysis gain parameter is hooked only when the ICCL option is enabled.
            if (OSACommonDef.GetOptionStatus(SaPlatform, OSAOption.ICCL))
            {
                ((ParamBase)SaParamArray[(long)ParamDef.PARAM_CAL_INITIAL_ANALYSIS_GAIN]).AddAfterNotification(OnChangeMeasureParam);
            }

            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_PRECISION_OPM_SWITCH]).AddAfterNotification(OnChangeMeasureParam);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_LAMBDA_STEP]).AddAfterNotification(OnChangeMeasureParam);
            
            // Adds SetMeasureParameter as a second handler. Several parameters registered above
            // (gain offset, user area, file type, auto-cal interval, precision switch, lambda
            // step) therefore run both handlers on each change.
            SetMeasureHard();
        }

        /// <summary>
        /// Handles two control-message types. EXEC starts, reinitializes or cancels a calibration.
        /// SYSTEM saves or restores the measurement phase around a machine error. Any other type
        /// returns NORMAL.
        /// </summary>
        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            OSADocMsgAppCtrl_Type Msg = (OSADocMsgAppCtrl_Type)msg.Type;
            OSADocCtrlMsg_ID MsgId = (OSADocCtrlMsg_ID)msg.ID;
            ReturnStatus ret = ReturnStatus.NORMAL;
            if (Msg == OSADocMsgAppCtrl_Type.OSA_DOC_MSG_CTRL_EXEC)
            {
                // OptionCheck has already raised the option error, so the request is simply
                // refused.
                if (!OptionCheck(msg.ID))
                    return ReturnStatus.ABNORMAL;

                //測定中なら止める
                long measPhase = m_ParamSys.GetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE);
                // The phase is read once, before any measurement is stopped. Every later check in
                // this branch, including the cancel cases that test for LEVEL_CAL, uses this
                // pre-stop value.
                switch (measPhase)
                {
                    case (long)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS:
                    case (long)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS:
                    case (long)PARAM_SYS_MEAS_PHASE_Discrimination.CAP_MEAS:
                    case (long)PARAM_SYS_MEAS_PHASE_Discrimination.FINE_MEAS:
                        // The running measurement is stopped before the refusal checks below, so a
                        // zero reset or refresh that is then rejected has still stopped the sweep.
                        m_OSADoc.SweepStatCtrl.StopMeasurement();
                        break;
                    default:
                        break;
                }

                // 校正中はゼロ点校正を受け付けない
                if (OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_EXEC == MsgId)
                {
                    // A zero reset is refused while a calibration is already in progress
                    // (LEVEL_CAL) or the unit is in MACHINE_ERROR, and a self-calibrating error is
                    // raised.
                    if ((measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL) || (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.MACHINE_ERROR))
                    {
                        m_OSADoc.SetError(OSA_ErrorCode.SELF_CALING);
                        return ReturnStatus.ABNORMAL;
                    }
                }
                // 校正中はリフレッシュを受け付けない
                if (OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_REFRESH_EXEC == MsgId)
                {
                    // The same refusal applies to a refresh calibration, using the same two phases
                    // and the same error.
                    if ((measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL) || (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.MACHINE_ERROR))
                    {
                        m_OSADoc.SetError(OSA_ErrorCode.SELF_CALING);
                        return ReturnStatus.ABNORMAL;
                    }
                }
                // オートキャリブ中は受付けない
                ZeroCalStat autoCalStat = m_ParamSys.GetAutoCalStat();
                // While auto-calibration is executing or waiting, every control request except a
                // zero-reset cancel is refused. This lets the cancel path below still reach an
                // auto-calibration in progress.
                if ((ZeroCalStat.EXEC == autoCalStat) || (ZeroCalStat.WAIT == autoCalStat))
                {
                    if (OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_CANCEL != MsgId)
                    {
                        m_OSADoc.SetError(OSA_ErrorCode.SELF_CALING);
                        return ReturnStatus.ABNORMAL;
                    }
                }
                // Runs on the document's calibration manager before dispatch. Through
                // OnChangeMeasureParam, this applies a pending recalled calibration result before
                // any new calibration is configured.
                m_OSADoc.CalPrmMgr.OnChangeMeasureControl();

                // Cases that end in break go on to set the phase to LEVEL_CAL below the switch.
                // Cases that return (reinitialize, cancel, unknown ID, failed start) leave the
                // phase unchanged.
                switch ((long)msg.ID) //!< メッセージTypeが"SA_DOC_MSG_CTRL_EXEC"・"SA_DOC_MSG_CTRL_CANCEL"の場合、値が入る
                {
                    // Level calibration. Setting MEAS_START to 1 makes ExecAutoCal stand aside.
                    // Writing CAL_DEF fires SetMeasureParameter, which buffers AUTO_SWEEP_END for
                    // this type. SetParamsToMeasure then pushes the buffer before a single sweep
                    // is started.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_WAVE_AMPLITUDE_CALIB:
                        m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_START, 1);
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.CalWaveLevel);
                        m_MeasureCtrl.SetParamsToMeasure(0);

                        ret = m_MeasureCtrl.SweepStart(SweepControlType.SINGLE_SWEEP);
                        // If the sweep cannot start, the CAL completion is sent as ABNORMAL and
                        // the method returns. The status, lock and phase stay as they were.
                        if (ret == ReturnStatus.ABNORMAL)
                        {
                            //波長校正に失敗
                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                        // Marks the calibration as in progress. The matching end arrives through
                        // OpticalUnitStatusUpdate with object ID 0.
                        m_ParamSys.SetWaveCalStat(WaveCalStat.WK_ING);

                        //確認用
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        break;

                    // Calibration from a loaded trace file. OptionCheck requires the
                    // OPMINTERCONECTION option for it, and its progress is tracked in the separate
                    // external wave-calibration status.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_TRACEA_LOADFILE:
                        m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_START, 1);
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.FileLoadWaveLevel);

                        // Under remote control the file type is taken from the message payload.
                        // Its first element must be a boxed long, or the unboxing cast throws.
                        if (SaPlatform.RemoteLocalStatus == RemoteLocalType.RC_REMOTE)
                        {
                            ArrayList param = (ArrayList)msg.Obj;
                            long fileType = (long)param[0];
                            // Writing the file type also fires SetMeasureParameter
                            // (REQUEST_CHANGED) and OnChangeMeasureParam through the registrations
                            // in SetDelegate and SetMeasureHard.
                            m_ParamSys.SetParamValue(ParamDef.PARAM_TRA_FILE_TYPE_ABC, fileType);
                        }
                        // REQUEST_CHANGED is buffered explicitly as well, so the request reaches
                        // the measurement side even when no file-type change notification fires.
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_TESTSIG, OSA_SET_PARAMS_EVENT.REQUEST_CHANGED);
                        m_MeasureCtrl.SetParamsToMeasure(0);

                        ret = m_MeasureCtrl.SweepStart(SweepControlType.SINGLE_SWEEP);
                        if (ret == ReturnStatus.ABNORMAL)
                        {
                            //波長校正に失敗
                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                        // The end of this calibration is reported through the FileLoadWaveLevel
                        // branch of OpticalUnitStatusUpdate.
                        m_ParamSys.SetExtWaveCalStat(WaveCalStat.WK_ING);

                        //確認用
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        break;
                    // Wavelength calibration. It follows the same path as the level calibration
                    // but with its own calibration type, and OptionCheck requires the ICCL option.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_WAVE_LABMDA_CALIB:
                        m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_START, 1);
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.CalWaveLambda);
                        m_MeasureCtrl.SetParamsToMeasure(0);

                        ret = m_MeasureCtrl.SweepStart(SweepControlType.SINGLE_SWEEP);
                        if (ret == ReturnStatus.ABNORMAL)
                        {
                            //波長校正に失敗
                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                        m_ParamSys.SetWaveCalStat(WaveCalStat.WK_ING);

                        //確認用   開始ロック
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        break;
                    // Reinitialization runs synchronously. CAL_DEF becomes CalCancel (which
                    // buffers AUTO_SWEEP_END through SetMeasureParameter), the result is reported
                    // at once, and neither the lock nor the phase is changed.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_AUTOCAL_INIT:
                        //オートキャリブ再調整
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.CalCancel);
                        ret = m_MeasureCtrl.ExecuteInitializeCalib();
                        m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ret);
                        return ret;
                    // Output adjustment check. MEAS_START is set to 2 here instead of 1, and a
                    // failed start is reported against the AUTOADJUST completion rather than CAL.
                    // Its end is reported through object ID 2.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_AUTO_ADJUST_CHECK:
                        //アナログ出力校正リクエスト
                        m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_START, 2);
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.CalAnalogOut);
                        m_MeasureCtrl.SetParamsToMeasure(0);

                        ret = m_MeasureCtrl.SweepStart(SweepControlType.SINGLE_SWEEP);
                        if (ret == ReturnStatus.ABNORMAL)
                        {
                            // 出力校正に失敗
                            m_OSADoc.SendCompleteStatus(CompleteStatList.AUTOADJUST, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                        m_ParamSys.SetAutoAlignStat(AutoAlignStat.EXEC);
                        // 確認用
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        break;
                    // Resets the adjusted axis synchronously and reports the result immediately,
                    // without changing the lock or the phase.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_AUTO_ADJUST_CHECK_INIT:
                        //出力校正再調整
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.AutoAdjustCancel);
                        ret = m_MeasureCtrl.ExecuteInitializeAdjustAxis();
                        m_OSADoc.SendCompleteStatus(CompleteStatList.AUTOADJUST, ret);
                        return ret;
                    // If the calibration had reached LEVEL_CAL, the sweep is stopped and the lock
                    // is left as it is. Otherwise the lock is returned to normal here. The CAL
                    // event status is marked ABNORMAL either way, and NORMAL is returned.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_CANCEL:
                        {
                            //取消
                            if (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL)
                            {
                                m_OSADoc.MeasureCtrl.SweepStop();
                            }
                            else
                            {
                                m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);
                            }

                            ((OsaRemote)SaPlatform.Remote).SetAsyncCmdESR(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                    // Same cancel handling as above, but the ABNORMAL event status is recorded
                    // under AUTOADJUST.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_AUTOADJUST_CAL_CANCEL:
                        {
                            if (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL)
                            {
                                m_OSADoc.MeasureCtrl.SweepStop();
                            }
                            else
                            {
                                m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);
                            }

                            ((OsaRemote)SaPlatform.Remote).SetAsyncCmdESR(CompleteStatList.AUTOADJUST, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                    // Resolution calibration runs through ExecuteResCal instead of a sweep, so
                    // MEAS_START and the measurement push are not touched. Its end arrives through
                    // object ID 1.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_RES:
                        //波長分解能校正
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.ResCalSet);
                        ret = m_MeasureCtrl.ExecuteResCal();
                        if (ret == ReturnStatus.ABNORMAL)
                        {
                            //波長分解能校正に失敗
                            m_OSADoc.SendCompleteStatus(CompleteStatList.RESCAL, ReturnStatus.ABNORMAL);
                            return ret;
                        }
                        m_ParamSys.SetResCalStat(ResCalStat.EXEC);
                        //解除ロック
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        break;
                    // Reinitializes resolution calibration. The parameter reset below runs
                    // whatever ExecuteInitializeResCal returned, and that return value is what
                    // gets reported.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_RES_INIT:
                        //波長分解能校正再調整
                        m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, (long)CalExecType.CalRes);

                        ret = m_MeasureCtrl.ExecuteInitializeResCal();
                        {
                            // The fixed value is written to both the current value and the default
                            // of the resolution calibration parameter, so restoring defaults gives
                            // the same value.
                            long val = 1000;
                            DocParamNum param = (DocParamNum)m_ParamSys.GetParameter(ParamDef.PARAM_RES_CALIB);
                            param.Value = val;
                            param.paramDefault = val;
                            // Re-derives resolution-dependent settings and clears the
                            // not-reflect-temperature flag, as CalibrationCorrect does after a
                            // real result.
                            m_OSADoc.RVAParamMgr.ActResCal();
                            m_ParamSys.SetParamValue(ParamDef.PARAM_NOT_REFLECT_TEMPERATURE, 0);
                        }
                        // Each resolution-related event is queued with parameter 0, and
                        // SetParamsToMeasure then sends the whole buffer to the measurement side
                        // in one call.
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESOLUTION, 0);
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RES_CALIB, 0);
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_EXT_RESOLUTION, 0);
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RES_POWER, 0);
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESW_CALIB, 0);
                        m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESW_HIGH, 0);

                        m_MeasureCtrl.SetParamsToMeasure(0);

                        m_ParamSys.SetResCalStat(ResCalStat.NOT_EXEC);
                        m_OSADoc.SendCompleteStatus(CompleteStatList.RESCAL, ret);

                        return ret;
                    // CancelResCal runs only if calibration had reached LEVEL_CAL. The lock
                    // release and the ABNORMAL completion happen in every case, and ret stays
                    // NORMAL unless the cancel ran.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_RES_CANCEL:
                        //波長分解能校正キャンセル
                        if (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL)
                        {
                            ret = m_MeasureCtrl.CancelResCal();
                        }
                        //解除ロック
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);

                        //コマンド完了通知
                        m_OSADoc.SendCompleteStatus(CompleteStatList.RESCAL, ReturnStatus.ABNORMAL);
                        return ret;
                    // Manual zero calibration. ExecZeroCal records the status as WAIT; a failed
                    // start has already sent an ABNORMAL completion.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_EXEC:
                        //ゼロ点校正
                        if (!ExecZeroCal((long)CalExecType.ManualZero))
                            return ReturnStatus.ABNORMAL;
                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        break;
                    // Refresh calibration. After a successful start, an operation log entry is
                    // written before the lock is taken.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_REFRESH_EXEC:
                        {
                            if (!ExecRefreshSweep((long)CalExecType.Refresh))
                                return ReturnStatus.ABNORMAL;
                            ((BaseSAObj)m_OSADoc).SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OPERATION, SaPlatform.AppInfo.ShortName, "REFRESH_CAL");
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_DOC_REMOTE);
                        }
                        break;
                    // In LEVEL_CAL the zero calibration is cancelled and an ABNORMAL CAL
                    // completion is sent. In MACHINE_ERROR it is cancelled with no completion. In
                    // other phases only the lock is reset.
                    case (long)OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_CAL_ZERO_RESET_CANCEL:
                        //ゼロ点校正キャンセル
                        if (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL)
                        {
                            ret = m_MeasureCtrl.CancelZeroCal();
                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                        }
                        else if (measPhase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.MACHINE_ERROR)
                        {
                            ret = m_MeasureCtrl.CancelZeroCal();
                        }

                        m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);
                        return ret;
                    // Unknown IDs return NORMAL. By this point a running measurement may already
                    // have been stopped and OnChangeMeasureControl has already run.
                    default:
                        return ret;
                }

                // 校正実行中フェーズに移行
                DocParamLib.GetInstance().SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.LEVEL_CAL);
            }
            else if (Msg == OSADocMsgAppCtrl_Type.OSA_DOC_MSG_CTRL_SYSTEM)
            {
                // System messages carry their code as a boxed int in Obj; any other boxed type
                // makes the cast throw.
                long measPhase = m_ParamSys.GetMeasurementPhase();
                switch ((int)msg.Obj)
                {
                    // Code 1 saves the current phase and forces MACHINE_ERROR. A repeated code 1
                    // overwrites the saved phase with MACHINE_ERROR.
                    case 1:
                        m_measPhaseBackup = measPhase;
                        m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (int)PARAM_SYS_MEAS_PHASE_Discrimination.MACHINE_ERROR);
                        break;
                    case 0:
                    case 2:
                    case 5:
                        // Codes 0, 2 and 5 restore the phase only if the saved one was a sweep,
                        // repeat or average measurement. For example, a saved SWEEP_MEAS is
                        // written back and auto-calibration is rearmed, while a saved NOW_MEAS
                        // leaves the phase as it is.
                        if (m_measPhaseBackup == (int)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS || m_measPhaseBackup == (int)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS || m_measPhaseBackup == (int)PARAM_SYS_MEAS_PHASE_Discrimination.AVG_MEAS)
                        {
                            // 測定フェーズ復帰
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, m_measPhaseBackup);
                            // Clearing the saved phase to NOW_MEAS stops a second recovery message
                            // from restoring and rearming again.
                            m_measPhaseBackup = (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS;                     // 測定状態をリセット
                            
                            // オートキャリブ
                            m_MeasureCtrl.AutoCalAfterSweepStart();
                        }
                        break;
                    case 6:
                        // Code 6 does not touch the phase. It only rearms auto-calibration when a
                        // sweep, repeat or average measurement is already running.
                        if (measPhase == (int)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS ||
                           measPhase == (int)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS ||
                           measPhase == (int)PARAM_SYS_MEAS_PHASE_Discrimination.AVG_MEAS)
                        {
                            m_MeasureCtrl.AutoCalAfterSweepStart();
                        }
                        break;
                    default:
                        break;
                }
            }

            return ret;
        }


        /// <summary>
        /// Only a measurement-result message and optical-unit status messages are handled; every
        /// other data update returns NORMAL.
        /// </summary>
        private ReturnStatus MessageHandlerMeasUpdate(DocMsg msg)
        {
            OSADocMsgData_Type Type = (OSADocMsgData_Type)msg.Type;
            OSADocMsgDataMsg_ID ID = (OSADocMsgDataMsg_ID)msg.ID;
            ReturnStatus ret = ReturnStatus.NORMAL;

            if (Type == OSADocMsgData_Type.OSA_DOC_MSG_DATA_MEAS && ID == OSADocMsgDataMsg_ID.OSA_DOC_MSG_DATA_MEAS_RESULT)
            {
                ret = MeasureResultUpdate(msg.Obj);
            }
            else if (Type == OSADocMsgData_Type.OSA_DOC_MSG_DATA_OPTICAL)
            {
                ret = OpticalUnitStatusUpdate(msg.Obj);
            }

            return ret;
        }

        /// <summary>
        /// 測定結果取得で、補正用データが更新された場合の処理を行う
        /// </summary>
        private ReturnStatus MeasureResultUpdate(object newvalue)
        {
            ReturnStatus ret = ReturnStatus.NORMAL;
            ArrayList param = (ArrayList)newvalue;
            // Only a calibration result in the first payload element is used. Any other payload is
            // ignored and the method still returns NORMAL.
            if (param[0] is MeasDocInterfaceWrapperOSA.OSA_CALIB_RESULT)
            {
                MeasDocInterfaceWrapperOSA.OSA_CALIB_RESULT calResult = (MeasDocInterfaceWrapperOSA.OSA_CALIB_RESULT)(param[0]);
                
                // The result is applied first, so the events CalibrationCorrect queues are
                // included when SetParamsToMeasure pushes the buffer.
                CalibrationCorrect(calResult.nTemperature, calResult.nPressure, calResult.nResCalibK2);
                m_MeasureCtrl.SetParamsToMeasure(0);
            }
            return ret;
        }

        /// <summary>
        /// Applies a calibration result. Temperature, pressure and the resolution value K2 are each
        /// stored as both value and default. The pressure goes into PARAM_CAL_HUMIDITY. The
        /// refractive index is then recomputed, and every dependent setting is queued for the
        /// measurement side. This method only buffers events; callers must call SetParamsToMeasure
        /// afterwards.
        /// </summary>
        private void CalibrationCorrect(int nTemperature, int nPressure, int nResCalibK2)
        {
            DocParamNum param;
            
            // 温度補正値
            param = (DocParamNum)m_ParamSys.GetParameter(ParamDef.PARAM_CAL_TEMP);
            param.Value = nTemperature;
            param.paramDefault = nTemperature;

            // 気圧補正値
            param = (DocParamNum)m_ParamSys.GetParameter(ParamDef.PARAM_CAL_HUMIDITY);
            param.Value = nPressure;
            param.paramDefault = nPressure;

            // D:K2(RES測定結果)
            param = (DocParamNum)m_ParamSys.GetParameter(ParamDef.PARAM_RES_CALIB);
            param.Value = nResCalibK2;
            param.paramDefault = nResCalibK2;

            // For temperature 250, pressure 1000 and K2 3, the log entry reads "[Cal Result] 250,
            // 1000, 3".
            string info = "[Cal Result] " + nTemperature.ToString() + ", " + nPressure.ToString() + ", " + nResCalibK2.ToString();
            ((BaseSAObj)m_OSADoc).SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OPERATION, SaPlatform.AppInfo.ShortName, info);
            
            // 屈折率セット
            m_MeasureCtrl.SetRefractiveIndex(m_ParamSys.CalcRefractiveIndex());

            // 波長校正だけ(波長分解能、トレースノイズ校正共通)
            m_OSADoc.RVAParamMgr.ActResCal();
            // ActResCal runs and the not-reflect flag is cleared before the events are queued, so
            // the resolution events describe the updated state.
            m_ParamSys.SetParamValue(ParamDef.PARAM_NOT_REFLECT_TEMPERATURE, 0);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_OPTION_DATA, 0);

            // The same resolution events queued by the resolution reinitialization are queued
            // here, plus RESW_POWER, the option data and the sweep detection mode.
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESOLUTION, 0);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RES_CALIB, 0);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_EXT_RESOLUTION, 0);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RES_POWER, 0);

            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESW_CALIB, 0);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESW_HIGH, 0);
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_RESW_POWER, 0);

            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_SWEEP_DETECTION_MODE, 0);


            // When the vacuum setting reads 1, an AIR_VACUUM event is also queued so the
            // measurement side gets the current air or vacuum choice.
            if (1 == m_ParamSys.GetValueValueinAirVacuum(TraceIndex.VAC))
            {
                // 測定条件に"空気中"真空中"の設定があったときは、真空中に設定を変更する
                m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_TESTSIG, OSA_SET_PARAMS_EVENT.AIR_VACUUM);
            }
        }

        /// <summary>
        /// 光部ステータス変更を行う
        /// </summary>
        private ReturnStatus OpticalUnitStatusUpdate(object newvalue)
        {
            // The payload must hold two boxed ints: an object ID (0 wavelength, 1 resolution, 2
            // axis, 3 auto-calibration, 4 zero point, 6 refresh) and a status. Other IDs are
            // ignored. For each object, a success status resets the phase to NOW_MEAS, sends
            // NORMAL and releases the lock; a failure stores the status and sends ABNORMAL.
            ReturnStatus ret = ReturnStatus.NORMAL;

            ArrayList param = (ArrayList)newvalue;
            int OpObjectID = (int)param[0];   //!< オブジェクトID
            int stat = (int)param[1];   //!< ステータス

            switch (OpObjectID)
            {
                case 0:     //!< 波長校正
                    {
                        // A wavelength report is routed by the current calibration type. A report
                        // that arrives while any other type is set is ignored.
                        long calType = m_ParamSys.GetCalType();
                        switch (calType)
                        {
                            case (long)CalExecType.CalWaveLevel:
                            case (long)CalExecType.CalWaveLambda:
                                {
                                    // 通常の波長校正
                                    switch (stat)
                                    {
                                        case (int)WaveCalStat.NOT_EXEC:
                                        // Status 100 is handled exactly like NOT_EXEC, as a
                                        // successful finish.
                                        case 100:
                                            m_ParamSys.SetWaveCalStat(WaveCalStat.NOT_EXEC);
                                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.NORMAL);
                                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                                            break;
                                        // UPDATE is treated as a failure here. It is stored as
                                        // reported and completes as ABNORMAL.
                                        case (int)WaveCalStat.ERROR:
                                        case (int)WaveCalStat.UPDATE:
                                            m_ParamSys.SetWaveCalStat((WaveCalStat)stat);
                                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }
                            case (long)CalExecType.FileLoadWaveLevel:
                                {
                                    // ファイル取込による校正
                                    switch (stat)
                                    {
                                        // Same rules as the normal wavelength branch, but the
                                        // external wave-calibration status is updated instead.
                                        case (int)WaveCalStat.NOT_EXEC:
                                        case 100:
                                            m_ParamSys.SetExtWaveCalStat(WaveCalStat.NOT_EXEC);
                                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.NORMAL);
                                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                                            break;
                                        case (int)WaveCalStat.ERROR:
                                        case (int)WaveCalStat.UPDATE:
                                            m_ParamSys.SetExtWaveCalStat((WaveCalStat)stat);
                                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                                            break;
                                        default:
                                            break;
                                    }
                                    break;
                                }

                            default:
                                break;
                        }
                        break;
                    }
                case 1:     //!< 波長分解能校正
                    switch (stat)
                    {
                        case (int)ResCalStat.ERROR:
                            m_ParamSys.SetResCalStat((ResCalStat)stat);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_OSADoc.SendCompleteStatus(CompleteStatList.RESCAL, ReturnStatus.ABNORMAL);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        // For resolution calibration, success is reported as OK or 100 and stored
                        // as OK, not as NOT_EXEC.
                        case (int)ResCalStat.OK:
                        case 100:
                            m_ParamSys.SetResCalStat(ResCalStat.OK);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_OSADoc.SendCompleteStatus(CompleteStatList.RESCAL, ReturnStatus.NORMAL);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        default:
                            break;
                    }
                    break;
                case 2:     //!< 軸校正
                    switch (stat)
                    {
                        // Axis adjustment follows the wavelength pattern, with NOT_EXEC or 100 as
                        // success and ERROR or UPDATE as failure, but completes under AUTOADJUST.
                        case (int)AutoAlignStat.NOT_EXEC:
                        case 100:
                            m_ParamSys.SetAutoAlignStat(AutoAlignStat.NOT_EXEC);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_OSADoc.SendCompleteStatus(CompleteStatList.AUTOADJUST, ReturnStatus.NORMAL);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        case (int)AutoAlignStat.ERROR:
                        case (int)AutoAlignStat.UPDATE:
                            m_ParamSys.SetAutoAlignStat((AutoAlignStat)stat);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_OSADoc.SendCompleteStatus(CompleteStatList.AUTOADJUST, ReturnStatus.ABNORMAL);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        default:
                            break;
                    }
                    break;
                // Auto-calibration reports never send a completion. ERROR keeps the phase, WAIT
                // only records the status, and UPDATE records NOT_EXEC without releasing the lock.
                // Only NOT_EXEC also resets the phase to NOW_MEAS.
                case 3:     //!< オートキャリブ
                    switch (stat)
                    {
                        case (int)ZeroCalStat.ERROR:
                            m_ParamSys.SetAutoCalStat((ZeroCalStat)stat);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        case (int)ZeroCalStat.WAIT:
                            m_ParamSys.SetAutoCalStat((ZeroCalStat)stat);
                            break;
                        case (int)ZeroCalStat.NOT_EXEC:
                            m_ParamSys.SetAutoCalStat(ZeroCalStat.NOT_EXEC);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        case (int)ZeroCalStat.SPIN_SLEEP:
                            // Spin sleep ends auto-calibration as NOT_EXEC and releases the lock,
                            // but leaves the phase unchanged.
                            m_ParamSys.SetAutoCalStat(ZeroCalStat.NOT_EXEC);            //光部のステータスがスピンスリープ中
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        case (int)ZeroCalStat.UPDATE:
                            m_ParamSys.SetAutoCalStat(ZeroCalStat.NOT_EXEC);
                            break;
                        default:
                            break;
                    }
                    break;
                case 4:     //!< ゼロ点校正
                    switch (stat)
                    {
                        case (int)ZeroCalStat.ERROR:
                            m_ParamSys.SetZeroCalStat((ZeroCalStat)stat);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        case (int)ZeroCalStat.NOT_EXEC:
                        // For the zero point, spin sleep counts as a normal finish, the same as
                        // NOT_EXEC.
                        case (int)ZeroCalStat.SPIN_SLEEP:
                            m_ParamSys.SetZeroCalStat(ZeroCalStat.NOT_EXEC);
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                            m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.NORMAL);
                            m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            break;
                        default:
                            break;
                    }
                    break;
                case 6:     //!< リフレッシュ測定前校正
                    // For refresh, each outcome is written to the event log, and OK and NOT_EXEC
                    // both finish normally. This switch has no default, so any other status is
                    // ignored.
                    switch (stat)
                    {
                        case (int)RefreshSweepCalStat.ERROR:
                            {
                                ((BaseSAObj)m_OSADoc).SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OPERATION, ((BaseSAObj)m_OSADoc).SaPlatform.AppInfo.ShortName, "[OpticalUnitStatusUpdate][REFRESH][ERR]");
                                m_ParamSys.SetRefreshSweepCalStat(RefreshSweepCalStat.ERROR);
                                m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                                m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                                m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック
                            }
                            break;
                        case (int)RefreshSweepCalStat.OK:
                        case (int)RefreshSweepCalStat.NOT_EXEC:
                            {
                                ((BaseSAObj)m_OSADoc).SaPlatform.OutputEventLog(LogWrapperPlatform.EventType.OPERATION, ((BaseSAObj)m_OSADoc).SaPlatform.AppInfo.ShortName, "[OpticalUnitStatusUpdate][REFRESH][DONE]");
                                m_ParamSys.SetRefreshSweepCalStat(RefreshSweepCalStat.NOT_EXEC);
                                m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                                m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.NORMAL);
                                m_eventLock.Set(OsaLockStat.OSA_LOCKSTATE_NORMAL);     //確認用   解除ロック

                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Adds a second set of notifications that translate parameter changes into
        /// measurement-buffer events through SetMeasureParameter.
        /// </summary>
        private void SetMeasureHard()
        {
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_CAL_DEF]).AddAfterNotification(SetMeasureParameter);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_MEAS_GAIN_OFFSET_UPDATE]).AddAfterNotification(SetMeasureParameter);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_MEAS_CHANGE_USER_AREA]).AddAfterNotification(SetMeasureParameter);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TRA_FILE_TYPE_ABC]).AddAfterNotification(SetMeasureParameter);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_AUTOCAL_INTERVAL]).AddAfterNotification(SetMeasureParameter);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_TESTSIG_PRECISION_OPM_SWITCH]).AddAfterNotification(SetMeasureParameter);
            ((ParamBase)SaParamArray[(long)ParamDef.PARAM_LAMBDA_STEP]).AddAfterNotification(SetMeasureParameter);
        }

        /// <summary>
        /// Always queues a SET_PARAMS_TESTSIG event. The event parameter depends on which parameter
        /// changed and stays 0 for unlisted IDs. For example, CAL_DEF set to CalWaveLevel queues
        /// AUTO_SWEEP_END, while CAL_DEF set to AutoCal (as ExecZeroCal does) queues parameter 0.
        /// </summary>
        private void SetMeasureParameter(long Id, object newvalue)
        {
            OSA_DOC_SET_PARAMS_EVENT eventid = 0;
            OSA_SET_PARAMS_EVENT eventparam = 0;

            eventid = OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_TESTSIG;
            switch (Id)
            {
                case (long)ParamDef.PARAM_CAL_DEF:
                    // newvalue must be a boxed long for these casts. Only cancel and the three
                    // sweep-based calibration types map to AUTO_SWEEP_END.
                    if (((long)newvalue == (long)CalExecType.CalCancel)
                        || ((long)newvalue == (long)CalExecType.CalWaveLevel)
                        || ((long)newvalue == (long)CalExecType.CalWaveLambda)
                        || ((long)newvalue == (long)CalExecType.FileLoadWaveLevel))
                    {
                        eventparam = OSA_SET_PARAMS_EVENT.AUTO_SWEEP_END;
                        break;
                    }
                    else
                    {
                        break;
                    }
                case (long)ParamDef.PARAM_MEAS_GAIN_OFFSET_UPDATE:
                    eventparam = OSA_SET_PARAMS_EVENT.OFFSET_GAIN_UPDATE;
                    break;
                case (long)ParamDef.PARAM_MEAS_CHANGE_USER_AREA:
                    eventparam = OSA_SET_PARAMS_EVENT.OFFSET_USER_AREA_CHANGE;
                    break;
                case (long)ParamDef.PARAM_AUTOCAL_INTERVAL:
                    eventparam = OSA_SET_PARAMS_EVENT.AUTOCAL_INTERVAL;
                    break;
                case (long)ParamDef.PARAM_TRA_FILE_TYPE_ABC:
                    eventparam = OSA_SET_PARAMS_EVENT.REQUEST_CHANGED;
                    break;
                case (long)ParamDef.PARAM_TESTSIG_PRECISION_OPM_SWITCH:
                    eventparam = OSA_SET_PARAMS_EVENT.TESTSIG_PRECISION;
                    break;
                case (long)ParamDef.PARAM_LAMBDA_STEP:
                    eventparam = OSA_SET_PARAMS_EVENT.LAMBDA_STEP;
                    break;

                default:
                    break;
            }
            // The event is only buffered here; it reaches the measurement side at the next
            // SetParamsToMeasure call.
            m_MeasureCtrl.SetParamsToBuffer(eventid, eventparam);
            
            
        }


        /// <summary>
        /// 校正完了を校正部に通知
        /// </summary>
        private void UpdateCalibrationStatus()
        {
            // CAL_END mirrors IsCalExec as ON or OFF. It is recomputed on every phase change,
            // through OnChangeMeasPhase.
            OnOffEnum val = (m_ParamSys.IsCalExec()) ? OnOffEnum.ON : OnOffEnum.OFF;
            m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_END, (long)val);
        }

        /// <summary>
        /// 測定フェーズ変更前の値を保持する
        /// </summary>
        private bool OnChangingMeasPhase(long Id, object newvalue)
        {
            // Stores the value currently held, which OnChangeMeasPhase then treats as the previous
            // phase. It always returns true.
            m_measPhaseBefore = m_ParamSys.GetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE);
            return true;
        }

        /// <summary>
        /// 測定フェーズ変更時にオートキャリブタイマーを制御する
        /// </summary>
        private void OnChangeMeasPhase(long Id, object newvalue)
        {
            // Phases are split into measuring (sweep, repeat, average, fine) and others. Entering
            // a measuring phase stops the timer. Leaving one for NOW_MEAS, WTF_MEAS or CAP_MEAS
            // restarts it. For example, SWEEP_MEAS to NOW_MEAS starts the timer, while SWEEP_MEAS
            // to LEVEL_CAL leaves it stopped.
            long measphase = (long)newvalue;

            UpdateCalibrationStatus();
            if (measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS ||   // 掃引測定
                measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS ||     // リピート測定
                measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.AVG_MEAS ||      // 平均測定
                measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.FINE_MEAS)        // ファインスイープ
            {
                // 測定開始時はオートキャリブタイマーを停止
                m_OSADoc.CalPrmMgr.AutoCalTimerStop();
            }
            else if(m_measPhaseBefore == (long)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS ||   // 掃引測定
                    m_measPhaseBefore == (long)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS ||     // リピート測定
                    m_measPhaseBefore == (long)PARAM_SYS_MEAS_PHASE_Discrimination.AVG_MEAS ||      // 平均測定
                    m_measPhaseBefore == (long)PARAM_SYS_MEAS_PHASE_Discrimination.FINE_MEAS)        // ファインスイープ
            {
                if (measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS ||   // 測定OFF
                    measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.WTF_MEAS ||
                    measphase == (long)PARAM_SYS_MEAS_PHASE_Discrimination.CAP_MEAS)
                {
                    // 測定終了時はオートキャリブタイマーを再開
                    m_OSADoc.CalPrmMgr.AutoCalTimerStart();
                }
            }
        }
        /// <summary>
        /// パラメータ更新で更新するtimerタイミングを変更する<br/>
        /// "PARAM_SYS_AUTOCAL_SWITCH"
        /// </summary>
        private void OnChangeAutoCalSwitch(long Id, object newvalue)
        {
            // Under remote control the change is ignored.
            long val;

            //リモート制御中は変更を許可しない
            if (SaPlatform.RemoteLocalStatus != RemoteLocalType.RC_LOCAL)
                return;

            val = (long)newvalue;

            // Copying the switch value into the interval parameter fires that parameter's own
            // notifications, which queue an AUTOCAL_INTERVAL event through SetMeasureParameter.
            m_ParamSys.SetParamValue(ParamDef.PARAM_AUTOCAL_INTERVAL, val);

        }
        /// <summary>
        /// トレースのアクティブ状態の変更が合った時
        /// 演算での表示/非表示の変更の為
        /// </summary>
        private void OnTraceActiveChange(long Id, object newvalue)
        {
            // Any change in trace A's active state queues the option data again.
            m_MeasureCtrl.SetParamsToBuffer(OSA_DOC_SET_PARAMS_EVENT.SET_PARAMS_OPTION_DATA, 0);
        }

        /// <summary>
        /// 呼出し後の校正データを反映する
        /// </summary>
        private void OnChangeMeasureParam(long Id, object newvalue)
        {
            // The ID and value are ignored, so OnChangeMeasureControl can call this with zero and
            // null. The three locals start at zero and are only used when the read succeeds.
            int nTemperature = 0;
            int nPressure = 0;
            int nK2CalWLdata = 0;

            // Nothing happens while the document is recalling. The flag stays set, so the first
            // change after the recall applies the data.
            if (!m_OSADoc.RecallFlg)
            {
                if (m_bCalResultRecalled)
                {
                    if (ReturnStatus.NORMAL == m_MeasureCtrl.ReadCalibrationDatas(ref nTemperature, ref nPressure, ref nK2CalWLdata))
                    {
                        CalibrationCorrect(nTemperature, nPressure, nK2CalWLdata);
                    }
                    // The flag is cleared even when the read fails, so each recall gets exactly
                    // one attempt.
                    m_bCalResultRecalled = false;
                }
            }
        }

        /// <summary>
        /// Decides how auto-calibration relates to the coming sweep. It returns NotExec when the
        /// switch is off, in remote mode, while MEAS_START is nonzero, or during a repeat
        /// measurement past its first sweep. It returns NotExecAfterSweep when auto-calibration is
        /// already executing or waiting. Otherwise it starts zero calibration and returns
        /// ExecAfterSweep.
        /// </summary>
        public AutoCalPattern ExecAutoCal()
        {
            long val = 0;

            // オートキャリブOFFなら動作しない
            val = m_ParamSys.GetParamValue(ParamDef.PARAM_SYS_AUTOCAL_SWITCH);
            if (val == (long)OnOffEnum.OFF)
                return AutoCalPattern.NotExec;

            // リモートモードの時は動かさない
            if (SaPlatform.RemoteLocalStatus == RemoteLocalType.RC_REMOTE)
                return AutoCalPattern.NotExec;

            // 実行コマンドを受け付けている間は動かさない
            val = m_ParamSys.GetParamValue(ParamDef.PARAM_SYS_MEAS_START);
            if (val != 0)
                return AutoCalPattern.NotExec;

            // 掃引1回目・測定開始直後は動作しない
            val = m_ParamSys.GetParamValue(ParamDef.PARAM_MEAS_TYPE);
            if (val == (long)PARAM_MEAS_TYPE_Discrimination.REPEAT &&
                 !m_OSADoc.SweepStatCtrl.IsAutoMeasFirstSweep)
                return AutoCalPattern.NotExec;

            val = (long)m_ParamSys.GetAutoCalStat();
            switch (val)
            {
                // 汎用実行中ならば実行なし
                case (long)ZeroCalStat.EXEC:
                    // The measurement type is compared with the auto-cal interval values to choose
                    // which measurement phase to set while calibration is already executing.
                    long calmode = m_ParamSys.GetParamValue(ParamDef.PARAM_MEAS_TYPE);
                    switch (calmode)
                    {
                        case (int)AUTOCAL_INTERVAL_Discrimination.SWEEP:    //掃引1回ごと
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS);
                            break;
                        case (int)AUTOCAL_INTERVAL_Discrimination.REPEAT:   //リピートごと
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS);
                            break;
                        case (int)AUTOCAL_INTERVAL_Discrimination.AVGPROC:  //平均処理終了ごと
                            m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.AVG_MEAS);
                            break;
                        default:
                            break;
                    }
                    return AutoCalPattern.NotExecAfterSweep;

                // 汎用実行待ちならば実行なし（ストップ中）
                case (long)ZeroCalStat.WAIT:
                    // While auto-calibration is waiting, the matching phase is stored as the saved
                    // phase instead, so a later system message 0, 2 or 5 restores it and rearms
                    // auto-calibration.
                    long ucalmode = m_ParamSys.GetParamValue(ParamDef.PARAM_MEAS_TYPE);
                    switch (ucalmode)
                    {
                        case (int)AUTOCAL_INTERVAL_Discrimination.SWEEP:    //掃引1回ごと
                            m_measPhaseBackup = (long)PARAM_SYS_MEAS_PHASE_Discrimination.SWEEP_MEAS;
                            break;
                        case (int)AUTOCAL_INTERVAL_Discrimination.REPEAT:   //リピートごと
                            m_measPhaseBackup = (long)PARAM_SYS_MEAS_PHASE_Discrimination.REPEAT_MEAS;
                            break;
                        case (int)AUTOCAL_INTERVAL_Discrimination.AVGPROC:  //平均処理終了ごと
                            m_measPhaseBackup = (long)PARAM_SYS_MEAS_PHASE_Discrimination.AVG_MEAS;
                            break;
                        default:
                            break;
                    }
                    return AutoCalPattern.NotExecAfterSweep;

                default:
                    break;
            }
            // A failed start has already sent an ABNORMAL CAL completion inside ExecZeroCal.
            if (!ExecZeroCal((long)CalExecType.AutoCal))
                return AutoCalPattern.NotExec;
            return AutoCalPattern.ExecAfterSweep;
        }

        /// <summary>
        /// ゼロ点校正を実行及び制御状態を変更る
        /// </summary>
        /// <returns>validation ok</returns>
        private bool ExecZeroCal(long calType)
        {
            // CAL_DEF is written first; its notification queues a test-signal event before the
            // hardware is asked to calibrate. A failed request sends an ABNORMAL completion and
            // leaves the status untouched. Success sets auto-calibration to EXEC or manual zero to
            // WAIT; any other type only changes CAL_DEF.
            m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, calType);
            if (ReturnStatus.ABNORMAL == m_MeasureCtrl.ExecuteZeroCal())
            {
                m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                return false;
            }
            if (calType == (long)CalExecType.AutoCal)
            {
                m_ParamSys.SetAutoCalStat(ZeroCalStat.EXEC);
            }
            else if (calType == (long)CalExecType.ManualZero)
            {
                m_ParamSys.SetZeroCalStat(ZeroCalStat.WAIT);
            }
            return true;
        }
        /// <summary>
        /// Same ordering as ExecZeroCal. The refresh status becomes EXEC only after the hardware
        /// accepts the request.
        /// </summary>
        private bool ExecRefreshSweep(long calType)
        {
            m_ParamSys.SetParamValue(ParamDef.PARAM_CAL_DEF, calType);
            if (ReturnStatus.ABNORMAL == m_MeasureCtrl.ExecuteRefreshSweepCal())
            {
                m_OSADoc.SendCompleteStatus(CompleteStatList.CAL, ReturnStatus.ABNORMAL);
                return false;
            }
            m_ParamSys.SetRefreshSweepCalStat(RefreshSweepCalStat.EXEC);
            return true;
        }

        /// <summary>
        /// オプションチェック
        /// </summary>
        /// <param name="id">メッセージ</param>
        /// <returns>true:オプション有効,false:オプション無効</returns>
        private bool OptionCheck(long id)
        {
            // Only wavelength calibration (ICCL) and file-load calibration (OPMINTERCONECTION)
            // need an option; every other ID passes. A missing option raises the option error and
            // returns false.
            bool ret = true;
            OSAOption option = OSAOption.NONE;
            switch ((OSADocCtrlMsg_ID)id)
            {
                case OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_WAVE_LABMDA_CALIB:
                    // 波長校正
                    option = OSAOption.ICCL;
                    break;
                case OSADocCtrlMsg_ID.OSA_DOC_MSG_CTRL_TRACEA_LOADFILE:
                    // ファイル取込による校正
                    option = OSAOption.OPMINTERCONECTION;
                    break;
                default:
                    break;
            }

            if (OSAOption.NONE != option)
            {
                ret = OSACommonDef.GetOptionStatus(SaPlatform, option);
                if (!ret)
                {
                    m_OSADoc.SetOptionError(option);
                }
            }

            return ret;
        }



        // オートキャリブタイマー 一定周期によるオートキャリブの実行
        private void AutoCalTimerInit()
        {
            // A new timer is created on each call, and the Elapsed handler is attached to that new
            // instance.
            m_autoCalTimer = null;
            m_autoCalTimer = new System.Timers.Timer();
            // AutoReset makes the timer fire again after each interval for as long as it stays
            // enabled.
            m_autoCalTimer.Interval = 600000;       // 10 min
            m_autoCalTimer.AutoReset = true;
            m_autoCalTimer.Enabled = false;

            m_autoCalTimer.Elapsed += new ElapsedEventHandler(OnAutoCalTimer);
        }

        public void AutoCalTimerStart()
        {
            // The timer is rebuilt if it is missing, so starting never touches a null field.
            if (null == m_autoCalTimer)
            {
                AutoCalTimerInit();
            }
            m_autoCalTimer.Enabled = true;
        }

        public void AutoCalTimerStop()
        {
            // Disabling stops further Elapsed callbacks; a callback already running finishes on
            // its own thread.
            if (m_autoCalTimer.Enabled == true)
            {
                m_autoCalTimer.Enabled = false;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so overlapping ticks can
        /// occur. The lock runs them one at a time. Unlike ExecAutoCal, this checks the
        /// zero-calibration status instead of the auto-calibration status.
        /// </summary>
        private void OnAutoCalTimer(object sender, ElapsedEventArgs eArg)
        {
            lock (m_timerEventParam)
            {
                long val = 0;
                val = m_ParamSys.GetParamValue(ParamDef.PARAM_SYS_AUTOCAL_SWITCH);
                if (val == (long)OnOffEnum.OFF)     //  オートキャリブOFFなら動作しない
                    return;

                if (SaPlatform.RemoteLocalStatus == RemoteLocalType.RC_REMOTE)     // リモートモードの時は動かさない
                    return;

                val = (long)m_ParamSys.GetZeroCalStat();
                if (val == (long)ZeroCalStat.EXEC || val == (long)ZeroCalStat.WAIT)     // 汎用実行中ならばタイマー実行なし
                    return;

                // POWER MONITORは自動校正実行しない
                if (!m_ParamSys.IsPowerMonOnlyCalib())
                {
                    ExecZeroCal((long)CalExecType.AutoCal);
                }
            }
        }


        /// <summary>
        /// Both active states return ExecAfterSweep. With EXEC the phase is reset to NOW_MEAS,
        /// except during a re-sweep. With WAIT or SLEEP the saved phase is cleared, so a later
        /// system message 0, 2 or 5 restores nothing. Every other state returns NotExec.
        /// </summary>
        public AutoCalPattern CheckAutoCal()
        {
            AutoCalPattern output = AutoCalPattern.NotExec;
            ZeroCalStat val = m_ParamSys.GetAutoCalStat();
         
            if (val == ZeroCalStat.EXEC)          // 汎用実行中ならば実行
            {
                output = AutoCalPattern.ExecAfterSweep;
                // 再掃引のときは、算出目標タイミングも指定しない
                if (!m_OSADoc.SweepStatCtrl.ReSweep)
                {
                    m_ParamSys.SetParamValue(ParamDef.PARAM_SYS_MEAS_PHASE, (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS);
                }
            }
            else if (val == ZeroCalStat.WAIT || val == ZeroCalStat.SLEEP) 
            { // 汎用実行待ち＆スリープ中（ストップ中）ならば実行の準備
                output = AutoCalPattern.ExecAfterSweep;
                m_measPhaseBackup = (long)PARAM_SYS_MEAS_PHASE_Discrimination.NOW_MEAS;
            }
            return output;
        }
        /// <summary>
        /// チャンネラーで制御モードを変更時の通知
        /// </summary>
        public void OnChangeMeasureControl()
        {
            // Lets the measurement-control path apply a pending recalled calibration result
            // without a real parameter change, reusing OnChangeMeasureParam.
            OnChangeMeasureParam(0,null);
        }
    }
}
