/*
 * Keeps the level-scale settings consistent whenever the scale unit (log or linear), the
 * normalization state, a division step or the grid lines change. On such changes it converts the
 * reference level between its log and linear parameters, recomputes the level ranges of markers 1
 * and 10 from the division step and the graph's dot count, and switches many dependent parameters
 * on or off. SetDelegate attaches the private handlers as after-notifications and before-checks on
 * SaParamArray entries, so they run only through parameter changes. MessageHandler forwards
 * peak-level control messages to SignalSearchControl and stores the graph dot count in
 * m_lGraph_Y_Dot, which the range calculations divide by. The ATT option flag, read once at
 * construction, decides whether GPIB_MEASURE_MODE may change and whether its change queues 1 MHz
 * resolution events to the measurement buffer.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// SaParamArray, m_ParamSys, m_OSADoc and m_MeasureCtrl are not declared in this class, so they
    /// come from OsaParamMgrBase or its ancestors; every handler below reads and writes parameters
    /// only through them.
    /// </summary>
    public class LevelScaleParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// Set once in the constructor and never changed afterwards. It is the single gate for
        /// three behaviours: adding SetMeasureParameter in SetMeasureHard, enabling
        /// GPIB_MEASURE_MODE in OnChangeMeasPhase, and the accept or reject answer of
        /// OnCheckOptAttOff.
        /// </summary>
        private bool   m_bAttOption;
        /// <summary>
        /// Starts at 352 and is replaced by every GraphArea control message. It is the divisor in
        /// both SetLogLevelSetp and SetLinearLevelSetp; the Int64 is promoted to double there, so a
        /// value of 0 gives infinity or NaN instead of an exception.
        /// </summary>
        private Int64	m_lGraph_Y_Dot = 352; // 目盛(横)ドット数

        /// <summary>
        /// loopMax and both references go to the base constructor unchanged. The option flag is
        /// assigned only after that base constructor has returned, because field assignments in a
        /// constructor body follow the base call.
        /// </summary>
        public LevelScaleParamMgr(BaseDocument basedoc,Platform platform, int loopMax) : base(basedoc,platform, loopMax)
        {
            // Queried only here, so a later change in option status does not reach this instance.
            m_bAttOption = OsaClassLibrary.OSACommonDef.GetOptionStatus(platform, OSAOption.AttOption); // ATTオプション有無
        }
        // パラメータ生成テーブルをパラメータ管理クラスに登録する
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            // Hands the whole array to DocParamDef.CreateLevelScaleParameter; this class adds no
            // parameter definitions of its own.
            DocParamDef.CreateLevelScaleParameter(paramArray);
        }

        // タスク間共有パラメータをパラメータ管理クラスに登録する
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            // Same pattern for the shared parameters: the array passes straight to
            // DocParamDef.SetLevelScaleParameter.
            DocParamDef.SetLevelScaleParameter(paramArray);
        }

        // External ドキュメントメッセージを受信した場合の処理
        public override ReturnStatus MessageHandler(DocMsg msg)
        {
            // DOCMSG_OK is the default, so a message of any kind other than DocCtrlMsg is accepted
            // without any action.
            ReturnStatus ret = ReturnStatus.DOCMSG_OK;
            DocMsgKind kind = msg.SaDocMsgKind;
            switch (kind)
            {
                case DocMsgKind.DocCtrlMsg:
                    // Only control messages reach MessageHandlerContorl, and whatever status it
                    // returns becomes the result of this handler.
                    ret = MessageHandlerContorl(msg);
                    break;
                default:
                    break;
            }
            return ret;
        }

        // パラメータ設定時のデリゲート登録
        protected override void SetDelegate()
        {
            // 絶対値Log表示OFFセット分解能変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_ABS].AddAfterNotification(OnChangeLogLevelAbsSetp);
            // The NORM_ABS step shares the handler with LOG_ABS. The handler always recomputes the
            // LOG_ABS marker ranges, whichever of the two parameters changed.
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS].AddAfterNotification(OnChangeLogLevelAbsSetp);
            // 相対値Log表示OFFセット分解能変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_REL].AddAfterNotification(OnChangeLogLevelRelSetp);
            // Likewise, a change to either the LOG_REL or the LOG_NORM_REL step recomputes the
            // LOG_REL marker ranges.
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL].AddAfterNotification(OnChangeLogLevelRelSetp);
            // 規格化Log表示OFFセット分解能変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM].AddAfterNotification(OnChangeLogLevelNormalizeSetp);
            // Either normalize step, LOG_NORM or LOG_NORM_NORM, leads to the LOG_NORM marker range
            // calculation.
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM].AddAfterNotification(OnChangeLogLevelNormalizeSetp);
            // 絶対値Lin表示OFFセット分解能変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LIN_ABS].AddAfterNotification(OnChangeLinearLevelAbsSetp);
            // 相対値Lin表示OFFセット分解能変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LIN_REL].AddAfterNotification(OnChangeLinearLevelRelSetp);
            // 規格化Lin表示OFFセット分解能変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LIN_NORM].AddAfterNotification(OnChangeLinearLevelNormalizeSetp);
            // レベルスケール変更時の処理
            SaParamArray[(Int64)ParamDef.MEAS_SCALE_ALLDIV].AddAfterNotification(OnChangeScale);
            // MEAS_SCALE_ALLDIV gets four after-handlers, added in this order: reference-level
            // conversion (OnChangeScale), marker-range recalculation, enabling of the
            // normalize-dependent parameters, and enabling of the three LOG_NORM steps.
            SaParamArray[(Int64)ParamDef.MEAS_SCALE_ALLDIV].AddAfterNotification(OnChangeScaleSetp);
            SaParamArray[(Int64)ParamDef.MEAS_SCALE_ALLDIV].AddAfterNotification(OnChangeNormalize);
            SaParamArray[(Int64)ParamDef.MEAS_SCALE_ALLDIV].AddAfterNotification(OnChangeScaleUnit);
            // Both OnChangeNormalize and OnChangeScaleUnit test IsPowerMonAutoMeasCal, so an
            // auto-cal status change must rerun them. OnChangeMeasPhase, added next, updates
            // whether GPIB_MEASURE_MODE can be edited.
            SaParamArray[(Int64)ParamDef.BL_AUTOCAL_STATUS].AddAfterNotification(OnChangeNormalize);
            SaParamArray[(Int64)ParamDef.BL_AUTOCAL_STATUS].AddAfterNotification(OnChangeScaleUnit);
            SaParamArray[(Int64)ParamDef.BL_AUTOCAL_STATUS].AddAfterNotification(OnChangeMeasPhase);
            // 規格化表示切替変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_NORMALIZE].AddAfterNotification(OnChangeNormalize);
            // OnChangeScaleSetp re-reads the unit and the scale kind on every call, so the marker
            // ranges follow whatever kind applies after the normalize toggle.
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_NORMALIZE].AddAfterNotification(OnChangeScaleSetp);
            // Grid line changes also recompute marker ranges, using the current unit and kind, not
            // the value of the grid parameter.
            SaParamArray[(Int64)ParamDef.WDM_GRID_LINE_SCALE].AddAfterNotification(OnChangeScaleSetp);
            // Walks every ParamDef index from WDM_GRID_LINE_X1 to WDM_GRID_LINE_X10 inclusive.
            // This relies on their numeric order, so any entry placed between them in ParamDef
            // also gets the handler.
            for (Int64 loop = (Int64)ParamDef.WDM_GRID_LINE_X1; loop <= (Int64)ParamDef.WDM_GRID_LINE_X10; loop++)
            {
                SaParamArray[loop].AddAfterNotification(OnChangeScaleSetp);
            }
            // OnChangeNormalize reads this averaging value in its LOGSENSE test, so a change to it
            // must rerun that handler.
            SaParamArray[(Int64)ParamDef.BASIC_MEASURE_AVERAGE_NORMALIZE].AddAfterNotification(OnChangeNormalize);
            // Y軸レベルスケール変更時の処理
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_ABS].AddAfterNotification(OnChangeYScale);
            // All nine division-step parameters (log and linear; absolute, relative and
            // normalized) resend the automatic analysis result when they change.
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_REL].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LIN_ABS].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LIN_REL].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LIN_NORM].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL].AddAfterNotification(OnChangeYScale);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM].AddAfterNotification(OnChangeYScale);
            // Before-checks run OnCheckLinearScaleOn on the three LOG_NORM steps. It returns false
            // and raises an error while the unit is linear.
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS].AddBeforeNotification(OnCheckLinearScaleOn);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL].AddBeforeNotification(OnCheckLinearScaleOn);
            SaParamArray[(Int64)ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM].AddBeforeNotification(OnCheckLinearScaleOn);
            // This check is attached whether or not the option exists; without ATT it reports an
            // error and returns false on every attempted change.
            SaParamArray[(Int64)ParamDef.GPIB_MEASURE_MODE].AddBeforeNotification(OnCheckOptAttOff);
            // Called last, so the conditional after-handler on GPIB_MEASURE_MODE is added together
            // with the rest of the wiring and after the before-check above.
            SetMeasureHard();
        }

        // 画面操作を受信した場合の処理
        private ReturnStatus MessageHandlerContorl(DocMsg msg)
        {
            // Type and ID are plain casts of the message's raw fields. Combinations not matched
            // below fall through and return DOCMSG_OK.
            OSADocMsgAppCtrl_Type type = (OSADocMsgAppCtrl_Type)msg.Type;
            OSADocCtrlMsg_ID id = (OSADocCtrlMsg_ID)msg.ID;
            ReturnStatus retStatus = ReturnStatus.DOCMSG_OK;
            if (type == OSADocMsgAppCtrl_Type.LogScale)
            {
                switch (id)
                {
                    case OSADocCtrlMsg_ID.PEAKLEVEL_MSG:	// PEAKLEVEL
                        // This is the only case whose status replaces DOCMSG_OK. The search
                        // control's own result is passed back to MessageHandler.
                        retStatus = SignalSearchControl.Instance().ExecutePeakLevel();
                        break;
                    case OSADocCtrlMsg_ID.PEAKLEVEL_COMPLETE:
                        // msg.Obj must hold an OSA_SEARCH_RESULT. The explicit cast throws
                        // InvalidCastException if it holds another type.
                        MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT result =
                        (MeasDocInterfaceWrapperOSA.OSA_SEARCH_RESULT)msg.Obj;
                        SignalSearchControl.Instance().OnPeakLevelComplete(
                        result);
                        break;
                    case OSADocCtrlMsg_ID.PEAKLEVEL_ERROR:
                        // Error notice; no payload is read from the message.
                        SignalSearchControl.Instance().OnPeakError();
                        break;

                }
            }
            else if (type == OSADocMsgAppCtrl_Type.GraphArea)
            {
                // Unboxing needs exactly a boxed Int64; a boxed int would throw
                // InvalidCastException. The new count is used only by the next marker range
                // calculation, and existing ranges are not recomputed here.
                m_lGraph_Y_Dot = (Int64)msg.Obj; // 目盛(横)ドット数
            }
            return retStatus;
        }

        // Measソフト　IFオブジェクト　ハードウェアインスタンス設定
        private void SetMeasureHard()
        {
            // Without the ATT option, GPIB_MEASURE_MODE keeps only the OnCheckOptAttOff
            // before-check and gets no after-handler.
            if (m_bAttOption)
            {
                SaParamArray[(Int64)ParamDef.GPIB_MEASURE_MODE].AddAfterNotification(SetMeasureParameter);
            }
        }

        // 1MHz分解能オプションのパラメータ設定
        private void SetMeasureParameter(Int64 Id, Object newvalue)
        {
            //Doc --> Mods
            OSA_DOC_SET_PARAMS_EVENT oDocEvt = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_PARAMS_EVENT_NONE;
            // Both event variables start at NONE and are then overwritten unconditionally, so the
            // values sent never depend on the input.
            OSA_SET_PARAMS_EVENT oModsEvt = OSA_SET_PARAMS_EVENT.OSA_PARAMS_EVENT_NONE;
            oDocEvt = OSA_DOC_SET_PARAMS_EVENT.OSA_DOC_PARAMS_EVENT_RBW_1MHZ;
            oModsEvt = OSA_SET_PARAMS_EVENT.OSA_PARAMS_EVENT_RBW_1MHZ;
            // Id and newvalue are ignored: every completed change of GPIB_MEASURE_MODE queues the
            // same doc-side and measurement-side RBW_1MHZ pair into m_MeasureCtrl's buffer.
            m_MeasureCtrl.SetParamsToBuffer(oDocEvt, oModsEvt);
        }

        // Logスケール変更 スケール値⇒設定するリファレンスレベルの 変換処理呼び出し
        private void SetLogLevelSetp(ParamDef Id)
        {
            // Range per dot = step × 12 / dot count, computed in double. Example: a step of 10
            // with the default 352 dots gives 120 / 352 ≈ 0.341.
            double lRange = m_ParamSys.GetParamDouble(Id) * 12 / m_lGraph_Y_Dot ;

            double lMaxLevel = 0;
            double lMinLevel = 0;
            // Both bounds come back through ref parameters. The same min, max and range then go to
            // marker 1 and marker 10.
            m_ParamSys.GetScaleLevelMaxMin(ref lMaxLevel, ref lMinLevel);
            // マーカの最大最小は最終形を想像して刻み幅より実装
            MarkerParamMgr mkr = m_OSADoc.MkrParamMgr;
            // Only the three plain LOG ids are handled, and those are the only ids the callers
            // pass. Any other id still reads the range and bounds but changes nothing.
            switch (Id)
            {
                case ParamDef.LEVEL_SCALE_REL_DIV_LOG_ABS:
                    // Each case first notifies the marker manager of the kind, then sets the level
                    // parameters of marker 1 and marker 10 that belong to that same kind.
                    mkr.ChangeLogDivAbs();
                    m_ParamSys.SetMkrMaxMin(ParamDef.MARKER_1_LEVEL, lMinLevel, lMaxLevel, lRange);
                    m_ParamSys.SetMkrMaxMin(ParamDef.MARKER_10_LEVEL, lMinLevel, lMaxLevel, lRange);
                    break;
                case ParamDef.LEVEL_SCALE_REL_DIV_LOG_REL:
                    mkr.ChangeLogDivRel();
                    m_ParamSys.SetMkrMaxMin(ParamDef.MARKER_1_REL_LEVEL, lMinLevel, lMaxLevel, lRange);
                    m_ParamSys.SetMkrMaxMin(ParamDef.MARKER_10_REL_LEVEL, lMinLevel, lMaxLevel, lRange);
                    break;
                case ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM:
                    mkr.ChangeLogDivNormalize();
                    m_ParamSys.SetMkrMaxMin(ParamDef.MARKER_1_NORM_LEVEL, lMinLevel, lMaxLevel, lRange);
                    m_ParamSys.SetMkrMaxMin(ParamDef.MARKER_10_NORM_LEVEL, lMinLevel, lMaxLevel, lRange);
                    break;
                default:
                    break;
            }
        }

        // Linスケール変更 スケール値⇒設定するリファレンスレベルの 変換処理呼び出し
        private void SetLinearLevelSetp(ParamDef Id)
        {
            // The three locals stay unassigned until the switch. The default case returns, so C#
            // definite assignment holds for every path that reaches the range formula.
            ParamDef mkr1;
            ParamDef mkr2;
            double lvl;
            MarkerParamMgr mkr = m_OSADoc.MkrParamMgr;
            switch (Id)
            {
                case ParamDef.LEVEL_SCALE_REL_DIV_LIN_ABS:
                    mkr.ChangeLinearLevelAbs();
                    lvl = m_ParamSys.GetParamDouble(Id);
                    // The absolute step is scaled up by 10^12 here and scaled back at the next
                    // 10^12 division. Only the ABS case does this.
                    lvl *= Math.Pow(10, 12);
                    mkr1 = ParamDef.MARKER_1_LEVEL_LIN;
                    mkr2 = ParamDef.MARKER_10_LEVEL_LIN;
                    break;
                case ParamDef.LEVEL_SCALE_REL_DIV_LIN_REL:
                    mkr.ChangeLinearLevelRel();
                    lvl = m_ParamSys.GetParamDouble(Id);
                    mkr1 = ParamDef.MARKER_1_REL_LEVEL_LIN;
                    mkr2 = ParamDef.MARKER_10_REL_LEVEL_LIN;
                    break;
                case ParamDef.LEVEL_SCALE_REL_DIV_LIN_NORM:
                    mkr.ChangeLinearLevelNorm();
                    lvl = m_ParamSys.GetParamDouble(Id);
                    mkr1 = ParamDef.MARKER_1_NORM_LEVEL_LIN;
                    mkr2 = ParamDef.MARKER_10_NORM_LEVEL_LIN;
                    break;
                default:
                    return;
            }
            // range = (lvl + lvl/10×2) / dots, that is 1.2 × lvl / dots. Example: lvl 10 with 352
            // dots gives 12 / 352 ≈ 0.0341.
            double range = (lvl + (lvl / 10 * 2)) / m_lGraph_Y_Dot; // スケール目盛１区画あたりの値
            if (Id == ParamDef.LEVEL_SCALE_REL_DIV_LIN_ABS)
            {
                // Dividing by 10^12 cancels the earlier multiply, so ABS ends with the same 1.2 ×
                // step / dots as REL and NORM, apart from floating-point rounding.
                range  = range / Math.Pow(10, 12);
            }
            double lMaxLevel = 0;
            double lMinLevel = 0;
            // The bounds are fetched only after the range is known; both markers receive identical
            // limits and step.
            m_ParamSys.GetScaleLevelMaxMin(ref lMaxLevel, ref lMinLevel);
            // マーカの最大最小は最終形を想像して刻み幅より実装
            m_ParamSys.SetMkrMaxMin(mkr1, lMinLevel, lMaxLevel, range);
            m_ParamSys.SetMkrMaxMin(mkr2, lMinLevel, lMaxLevel, range);
        }

        // 分解能Logスケール変更のイベントハンドラ
        private void OnChangeLogDivLevel(Int64 Id, Object newvalue)
        {
        }
        // 分解能Linスケール変更のイベントハンドラ
        private void OnChangeLinearLevel(Int64 Id, Object newvalue)
        {
        }
        // リファレンスレベルのイベントハンドラ
        private void OnChangeScale(Int64 Id, Object newvalue)
        {
            // During recall, boot or preset the handler does nothing, so neither the normalize
            // trace reset nor the reference-level conversion happens.
            if (m_OSADoc.RecallFlg || m_OSADoc.BootStart || m_OSADoc.PresetFlag) return;

            // Runs before the SetUpID test, so the trace collection's SetNormalize is called even
            // when SetUpID is 0.
            if (m_ParamSys.IsNormalize()) // 規格化中 →　規格化痕消去
            {
                TraceCollection.GetInstance().SetNormalize();
            }
            // SetUpID 0 stops before the log/linear conversion and before any LOG_NORM step is
            // enabled or disabled.
            if (m_OSADoc.SetUpID == 0)
            {
                return;
            }

            // Reads the unit just chosen. The conversion goes from the unit left behind into this
            // one.
            LogLinList lScale = (LogLinList)m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV); // スケール単位
            // The scale-kind and trace-type queries in this class all pass (TraceIndex)(-1).
            LevelScaleKind kind = m_ParamSys.GetLevelScaleKind((TraceIndex)(-1));
            // The new unit is LOG: the linear reference value is the source and the log reference
            // value is the target.
            if (lScale == LogLinList.LOG) // ログスケール
            {
                if (kind == LevelScaleKind.ABS) // 絶対値
                {
                    // ABS uses ConvertLinToLog; any other kind is treated as a percentage and goes
                    // through ConvertPercentToLog.
                    this.LinearToLogAbsolute(m_ParamSys.GetRefIDLog(), m_ParamSys.GetRefIDLinear());
                }
                else
                {
                    this.LinearToLogRelative(m_ParamSys.GetRefIDLog(), m_ParamSys.GetRefIDLinear());
                }

                // In log units the three LOG_NORM steps become editable, matching their
                // OnCheckLinearScaleOn before-check.
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM).Enabled = true;
            }
            else // リニアスケール
            {
                // In the linear branch the absolute case is tested with POW, not ABS. Every other
                // kind takes the relative conversion.
                if (kind == LevelScaleKind.POW) // 絶対値
                {
                    this.LogToLinearAbsolute(m_ParamSys.GetRefIDLog(), m_ParamSys.GetRefIDLinear());
                }
                else
                {
                    this.LogToLinearRelative(m_ParamSys.GetRefIDLog(), m_ParamSys.GetRefIDLinear());
                }

                // Disabled in linear units; OnChangeScaleUnit sets the same three again, also
                // considering power-monitor auto-cal.
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM).Enabled = false;
            }
            return;
        }

        // リファレンスレベル値変換処理 (絶対値)
        //  リニア ⇒ ログ に変換
        private void LinearToLogAbsolute(ParamDef LogID, ParamDef LinID)
        {
            // 元となるパラメータ値
            double SourceVal = m_ParamSys.GetParamDouble(LinID);

            // Conversion is delegated to m_ParamSys. The result is written to the log reference
            // without clamping here.
            double dNewVale = m_ParamSys.ConvertLinToLog(SourceVal);

            m_ParamSys.SetParamDouble(LogID, dNewVale);
        }

        //  リファレンスレベル値変換処理 (相対値)
        //  リニア ⇒ ログ に変換
        private void LinearToLogRelative(ParamDef LogID, ParamDef LinID)
        {
            // 元となるパラメータ値
            double SourceVal = m_ParamSys.GetParamDouble(LinID);

            // The linear relative value goes through the percent-to-log conversion and is stored
            // on the log reference.
            double dNewVale = m_ParamSys.ConvertPercentToLog(SourceVal);

            m_ParamSys.SetParamDouble(LogID, dNewVale);
        }
        //  リファレンスレベル値変換処理 (絶対値)
        //  ログ ⇒ リニア に変換
        private void LogToLinearAbsolute(ParamDef LogID, ParamDef LinID)
        {
            // 元となるパラメータ値
            double dOldValue = m_ParamSys.GetParamDouble(LogID);
            // Dividing the log value by 10 gives the decade exponent used in 10^x below.
            dOldValue = dOldValue / 10;
            double dDevVal = Math.Pow(10, 9);            // 単位調整用

            // New = 10^(old/10) × 10^9 × 10. Example: -10 → 10^-1 × 10^10 = 10^9; 0 → 10^10; 20 →
            // 10^12.
            double dNewVale = Math.Pow(10, dOldValue) * dDevVal * 10;

            // The cast throws InvalidCastException if the linear reference parameter is not a
            // DocParamNum.
            DocParamNum paramNum = (DocParamNum)m_ParamSys.GetParameter(LinID);
            double dMax = paramNum.Max;
            double dMin = paramNum.Min;

            // The else-if order matters: Min and Max clamp first. The limits 1 and 10^13 apply
            // only to values already inside [Min, Max]. For example, with Min 0, a value of 0.5
            // becomes 1, while a value below a Min that is under 1 becomes Min.
            if (dNewVale < dMin)
            {
                dNewVale = dMin;
            }
            else if (dNewVale > dMax)
            {
                dNewVale = dMax;
            }
            else if (dNewVale < 1) // Graph設計依頼 0010のバグ対応
            {
                dNewVale = 1;
            }
            else if (dNewVale > 10000000000000) //	10^13
            {
                dNewVale = 10000000000000;
            }

            // Adding 0.5 before the truncating cast rounds positive values half up; the result is
            // stored as an integer through SetParamValue.
            Int64 lNewVal = (Int64)(dNewVale + 0.5);
            m_ParamSys.SetParamValue(LinID, lNewVal);
        }
        //  リファレンスレベル値変換処理 (相対値)
        //  ログ ⇒ リニア に変換
        private void LogToLinearRelative(ParamDef LogID, ParamDef LinID)
        {
            // 元となるパラメータ値
            double dOldValue = m_ParamSys.GetParamDouble(LogID);
            // As in the absolute case, the log value divided by 10 is the decade exponent.
            dOldValue = dOldValue / 10;

            // Percent = 10^(old/10) × 100, rounded half up. Examples: 0 → 100; -3 → 50.119 + 0.5 →
            // 50; 3 → 199.526 + 0.5 → 200.
            Int64 lNewVal = (Int64)(Math.Pow(10, dOldValue) * 100 + 0.5);

            DocParamNum paramNum = (DocParamNum)m_ParamSys.GetParameter(LinID);
            double dMax = paramNum.Max;
            double dMin = paramNum.Min;

            // The limits are converted into resolution steps and truncated. Example: Max 1000 and
            // Min 0.5 with Resolution 0.5 give lMax 2000 and lMin 1.
            Int64 lMax = (Int64)(dMax / paramNum.Resolution);
            Int64 lMin = (Int64)(dMin / paramNum.Resolution);

            // The clamp compares against these step counts, not against the raw Min and Max.
            if (lNewVal < lMin)
            {
                lNewVal = lMin;
            }
            else if (lNewVal > lMax)
            {
                lNewVal = lMax;
            }
            // The Int64 is passed where a double is expected and widens implicitly.
            m_ParamSys.SetParamDouble(LinID, lNewVal);
        }

        // NORMALIZEON/OFFのイベントハンドラ
        private void OnChangeNormalize(Int64 Id, Object newvalue)
        {
            // The averaging count is read before branching but used only in the LOGSENSE test of
            // the else branch.
            Int64 dAverNum = m_ParamSys.GetParamValue(ParamDef.BASIC_MEASURE_AVERAGE_NORMALIZE);
            Int64 lOldTraceType = m_ParamSys.GetValueTraceType((TraceIndex)(-1));

            // While normalized or during power-monitor auto-cal, the whole dependent list is
            // disabled, including BASIC_MEASURE_AVERAGE_NORMALIZE itself.
            if (m_ParamSys.IsNormalize() || m_ParamSys.IsPowerMonAutoMeasCal())
            {
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_NORMALIZE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.FACTORY_MEASURE_AVERAGE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_TSK).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_IDLE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_SENS_AVERAGE_MODE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_NORMALIZE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_OFFSET).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_MANUAL_OFFSET).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MEAN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MEAN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_PEAK_COUNT).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_DENSITY).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_THRESH).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_SLSR).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_WAIT).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MEAN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_PEAK_INDEX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_PEAK_COUNT).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_DENSITY).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_THRESH).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_SLSR).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.FL_MODE_ON).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.FL_LOSER).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.FL_DISPLAY_SCALE_LOSER).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.FL_DISPLAY_SCALE_Y_LEVEL).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_KIND).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_REDWAVELENGTH).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_SPREADMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_SPREADMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKLEVELMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKLEVELMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_DYNAMICRANGEMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_DYNAMICRANGEMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKCOUNTMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKCOUNTMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PSHPBYTHRESHMODE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PSNHBYTHRESHMODE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKTHRESHMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKTHRESHMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMIN).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMAX).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMODE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMODE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECIFICATION).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKWAVEDISP).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_WAVELENGTH_LIM_HI).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_WAVELENGTH_LIM_LO).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKDELTAWAV).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_DELTAWAV_LIM).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKPEAK).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_PEAK_LIM).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKSPECWIDTH).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECWIDTH_LIM_HI).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECWIDTH_LIM_LO).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKSRSL).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SLSR_LIM).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKDELTAWAV).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_CHROMATIC_DISPSYMBOL).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_CHROMATIC_AUTO).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_PMD_TRIGGER_TYPE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_PMD_LEVEL_OFFSET).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_AUTO_CAL).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_CURRENT).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_THERMALSENSOR).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAINSTBCYCLE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CURVE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_SCOPE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GPIB_ADDRESS).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_VOLTAGE).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CH_A).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CH_B).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_REFFIBER).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_TARGET).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_RES_PWR_E).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_RES_PWR_W).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAIN_E).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAIN_W).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_PWR_E).Enabled = false;
            }
            else
            {
                // Both remaining paths enable the normalize averaging parameter first, before the
                // LOGSENSE test picks between them.
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_NORMALIZE).Enabled = true;

                // LOGSENSE trace type with an averaging count of NUM_32 or NUM_1024 takes its own
                // mixed list: most entries stay disabled and the PMP save-header entries are
                // enabled.
                if (((lOldTraceType == (Int64)TraceType.LOGSENSE)) &&
                    ((dAverNum == (Int64)AverageList.NUM_32) || (dAverNum == (Int64)AverageList.NUM_1024)))
                {
                    m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.FACTORY_MEASURE_AVERAGE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_TSK).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_IDLE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.MEAS_SENS_AVERAGE_MODE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_NORMALIZE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_OFFSET).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_MANUAL_OFFSET).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MIN).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MEAN).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MAX).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MEAN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_PEAK_COUNT).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_DENSITY).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_THRESH).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_SLSR).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_WAIT).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MEAN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_PEAK_INDEX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_PEAK_COUNT).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_DENSITY).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_THRESH).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_SLSR).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.FL_MODE_ON).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.FL_LOSER).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.FL_DISPLAY_SCALE_LOSER).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.FL_DISPLAY_SCALE_Y_LEVEL).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_KIND).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_REDWAVELENGTH).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_SPREADMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_SPREADMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKLEVELMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKLEVELMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_DYNAMICRANGEMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_DYNAMICRANGEMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKCOUNTMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKCOUNTMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PSHPBYTHRESHMODE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PSNHBYTHRESHMODE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKTHRESHMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKTHRESHMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMIN).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMAX).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMODE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMODE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECIFICATION).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKWAVEDISP).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_WAVELENGTH_LIM_HI).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_WAVELENGTH_LIM_LO).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKDELTAWAV).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_DELTAWAV_LIM).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKPEAK).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_PEAK_LIM).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKSPECWIDTH).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECWIDTH_LIM_HI).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECWIDTH_LIM_LO).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKSRSL).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SLSR_LIM).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKDELTAWAV).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.MEAS_CHROMATIC_DISPSYMBOL).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.MEAS_CHROMATIC_AUTO).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_PMD_TRIGGER_TYPE).Enabled = false;
                    m_ParamSys.GetParameter(ParamDef.ANALISYS_PMD_LEVEL_OFFSET).Enabled = false;
                    // The PMP save-header entries are enabled here just as in the general branch.
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_AUTO_CAL).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_CURRENT).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_THERMALSENSOR).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAINSTBCYCLE).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CURVE).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_SCOPE).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GPIB_ADDRESS).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_VOLTAGE).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CH_A).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CH_B).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_REFFIBER).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_TARGET).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_RES_PWR_E).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_RES_PWR_W).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAIN_E).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAIN_W).Enabled = true;
                    m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_PWR_E).Enabled = true;
                    // The early return keeps the general enable list below from overriding this
                    // LOGSENSE setting.
                    return;
                }

                // General case: every entry is enabled except the few tied to the sweep state.
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.FACTORY_MEASURE_AVERAGE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_TSK).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_MEASURE_AVERAGE_IDLE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_SENS_AVERAGE_MODE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_NORMALIZE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_OFFSET).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_MANUAL_OFFSET).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_WDM_MEAN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MIN).Enabled = true;
                // These four DFB_LD entries follow the sweep state: disabled while IsSweeping is
                // true and enabled otherwise. The sweep state is queried separately for each
                // entry.
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_MEAN).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_PEAK_COUNT).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_DENSITY).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_THRESH).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_DFB_LD_SLSR).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_WAIT).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_MEAN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_PEAK_INDEX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_PEAK_COUNT).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_DENSITY).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_THRESH).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.BASIC_AVERAGING_ECMP_SLSR).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.FL_MODE_ON).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.FL_LOSER).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.FL_DISPLAY_SCALE_LOSER).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.FL_DISPLAY_SCALE_Y_LEVEL).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_KIND).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_REDWAVELENGTH).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_SPREADMIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_SPREADMAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKLEVELMIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKLEVELMAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_DYNAMICRANGEMIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_DYNAMICRANGEMAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKCOUNTMIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKCOUNTMAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PSHPBYTHRESHMODE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PSNHBYTHRESHMODE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKTHRESHMIN).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_PEAKTHRESHMAX).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMIN).Enabled = true;
                // The N2THRESHMAX and both MINXTHRESH bounds follow the same sweep rule as the
                // DFB_LD entries above.
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMAX).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMIN).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMAX).Enabled = !m_ParamSys.IsSweeping();
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_N2THRESHMODE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_BESTFIT_MINXTHRESHMODE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECIFICATION).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKWAVEDISP).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_WAVELENGTH_LIM_HI).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_WAVELENGTH_LIM_LO).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKDELTAWAV).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_DELTAWAV_LIM).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKPEAK).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_PEAK_LIM).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKSPECWIDTH).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECWIDTH_LIM_HI).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SPECWIDTH_LIM_LO).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKSRSL).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_SLSR_LIM).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_SPEC_CHKDELTAWAV).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_CHROMATIC_DISPSYMBOL).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_CHROMATIC_AUTO).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_PMD_TRIGGER_TYPE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.ANALISYS_PMD_LEVEL_OFFSET).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_AUTO_CAL).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_CURRENT).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_THERMALSENSOR).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAINSTBCYCLE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CURVE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_SCOPE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GPIB_ADDRESS).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_VOLTAGE).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CH_A).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_CH_B).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_REFFIBER).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_TARGET).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_RES_PWR_E).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_RES_PWR_W).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAIN_E).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_GAIN_W).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.MEAS_PMP_SAVE_HEADER_LD_PWR_E).Enabled = true;
            }

            return;
        }

        // レベルスケール単位変更時のイベントハンドラ
        private void OnChangeScaleUnit(Int64 Id, Object newvalue)
        {
            // Here 1 stands for the linear unit. The LOG_NORM steps are locked in linear units or
            // during power-monitor auto-cal, so they stay locked across an auto-cal status change.
            if (m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV) == 1 || m_ParamSys.IsPowerMonAutoMeasCal())
            {
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL).Enabled = false;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM).Enabled = false;
            }
            else
            {
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_ABS).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_REL).Enabled = true;
                m_ParamSys.GetParameter(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM_NORM).Enabled = true;
            }
        }

        /// <summary>
        /// GPIB_MEASURE_MODE is editable only when the ATT option exists and IsAutoMeasCal is
        /// false; either condition alone disables it.
        /// </summary>
        private void OnChangeMeasPhase(Int64 Id, Object newvalue)
        {
            if ((!m_bAttOption)||m_ParamSys.IsAutoMeasCal())
            {
                this.m_ParamSys.GetParameter(ParamDef.GPIB_MEASURE_MODE).Enabled = false;
            }
            else
            {
               this.m_ParamSys.GetParameter(ParamDef.GPIB_MEASURE_MODE).Enabled = true;
            }
        }

        // 絶対値Log表示OFF分解能ステップ変更のイベントハンドラ
        private void OnChangeLogLevelAbsSetp(Int64 Id, Object newvalue)
        {
            Boolean rNormalize = m_ParamSys.IsNormalize();
            Int64 rScale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            Int64 rType = m_ParamSys.GetValueTraceType((TraceIndex)(-1));
            // Acts only when not normalized, in log units (0) and with a trace type other than
            // LOGSENSE. Otherwise the new step is kept but the marker ranges stay as they were.
            if (!rNormalize && rScale == 0 && rType != (Int64)TraceType.LOGSENSE)
            {
                // Always uses the LOG_ABS id, whether LOG_ABS or LOG_NORM_ABS triggered the call.
                SetLogLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LOG_ABS);
            }
        }
        // 相対値Log表示OFF分解能ステップ変更のイベントハンドラ
        private void OnChangeLogLevelRelSetp(Int64 Id, Object newvalue)
        {
            Boolean rNormalize = m_ParamSys.IsNormalize();
            Int64 rScale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            Int64 rType = m_ParamSys.GetValueTraceType((TraceIndex)(-1));
            // Requires LOGSENSE, the opposite of the absolute handler's trace test, so at most one
            // of the two acts for a given trace type.
            if (!rNormalize && rScale == 0 && rType == (Int64)TraceType.LOGSENSE)
            {
                SetLogLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LOG_REL);
            }
        }
        // 規格化Log表示OFF分解能ステップ変更のイベントハンドラ
        private void OnChangeLogLevelNormalizeSetp(Int64 Id, Object newvalue)
        {
            Boolean rNormalize = m_ParamSys.IsNormalize();
            Int64 rScale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            // Needs normalization and log units; the trace type is not consulted.
            if (rNormalize && rScale == 0)
            {
                SetLogLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM);
            }
        }
        // 絶対値Lin表示OFF分解能ステップ変更のイベントハンドラ
        private void OnChangeLinearLevelAbsSetp(Int64 Id, Object newvalue)
        {
            Boolean rNormalize = m_ParamSys.IsNormalize();
            Int64 rScale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            Int64 rType = m_ParamSys.GetValueTraceType((TraceIndex)(-1));
            // Linear units (1), not normalized, trace type not LOGSENSE.
            if (!rNormalize && rScale == 1 && rType != (Int64)TraceType.LOGSENSE)
            {
                SetLinearLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LIN_ABS);
            }
        }
        // 相対値Lin表示OFF分解能ステップ変更のイベントハンドラ
        private void OnChangeLinearLevelRelSetp(Int64 Id, Object newvalue)
        {
            Boolean rNormalize = m_ParamSys.IsNormalize();
            Int64 rScale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            Int64 rType = m_ParamSys.GetValueTraceType((TraceIndex)(-1));
            // Linear units, not normalized, trace type LOGSENSE.
            if (!rNormalize && rScale == 1 && rType == (Int64)TraceType.LOGSENSE)
            {
                SetLinearLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LIN_REL);
            }
        }
        // 規格化Lin表示OFFの分解能ステップ変更のイベントハンドラ
        private void OnChangeLinearLevelNormalizeSetp(Int64 Id, Object newvalue)
        {
            Boolean rNormalize = m_ParamSys.IsNormalize();
            Int64 rScale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            Int64 rType = m_ParamSys.GetValueTraceType((TraceIndex)(-1));
            // The OR admits two cases: normalized with any unit, or linear with LOGSENSE. For
            // example, a normalized trace in log units still recomputes the linear-normalize
            // marker ranges.
            if (rNormalize || (rScale == 1 && rType == (Int64)TraceType.LOGSENSE))
            {
                SetLinearLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LIN_NORM);
            }
        }
        // レベルスケール表示変更のイベントハンドラ(分解能ステップ変更＋スケール範囲更新)
        private void OnChangeScaleSetp(Int64 Id, Object newvalue)
        {
            // 0 selects log and 1 selects linear; any other unit value leaves the ranges
            // untouched.
            Int64 scale = m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV);
            if (scale == 0) // Log
            {
                // Only ABS, REL and NORM are mapped. Any other kind, POW included, reaches the
                // default and changes nothing.
                switch (m_ParamSys.GetLevelScaleKind((TraceIndex)(-1)))
                {
                    case LevelScaleKind.ABS:
                        SetLogLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LOG_ABS);
                        break;
                    case LevelScaleKind.REL:
                        SetLogLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LOG_REL);
                        break;
                    case LevelScaleKind.NORM:
                        SetLogLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LOG_NORM);
                        break;
                    default:
                        break;
                }
            }
            else if (scale == 1) // Lin
            {
                // Same kind-to-step mapping as the log branch, using the linear step parameters.
                switch (m_ParamSys.GetLevelScaleKind((TraceIndex)(-1)))
                {
                    case LevelScaleKind.ABS:
                        SetLinearLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LIN_ABS);
                        break;
                    case LevelScaleKind.REL:
                        SetLinearLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LIN_REL);
                        break;
                    case LevelScaleKind.NORM:
                        SetLinearLevelSetp(ParamDef.LEVEL_SCALE_REL_DIV_LIN_NORM);
                        break;
                    default:
                        break;
                }
            }
        }
        // Y軸レベルスケール変更のイベントハンドラ
        private void OnChangeYScale(Int64 Id, Object newvalue)
        {
            // Triggered by a change to any of the nine division steps; the manager resends its
            // result, and nothing from this class is passed to it.
            m_OSADoc.AnalysisParamMgr.SendAnalysisResult(); // 解析結果のスケール変更が起きたら、自動解析結果を送る。
        }
        // リニアスケールの場合パラメータの設定不可
        private Boolean OnCheckLinearScaleOn(Int64 Id, Object newvalue)
        {
            // In linear units the change is refused: the document gets ERROR_SCALE_LINEAR and
            // false is returned. In log units it returns true with no side effects.
            if (m_ParamSys.GetParamValue(ParamDef.MEAS_SCALE_ALLDIV) == 1)
            {
                m_OSADoc.SetError(OsaClassLibrary.OSA_ErrorCode.ERROR_SCALE_LINEAR);
                return false;
            }
            return true;
        }

        private Boolean OnCheckOptAttOff(Int64 Id, Object newvalue)
        {
            // Without the option an error is set before refusing. The method returns the option
            // flag itself, so with ATT it returns true and does nothing else.
            if (!m_bAttOption) // ATTオプションが存在しない場合
            {
                string sErrorMsg = ErrorControl.GetErrorMessage(OSA_ErrorCode.ERROR_OPTION_REQUEST);
                // Replaces every "**" placeholder in the message text with the fixed string "051"
                // before the error is set.
                sErrorMsg = sErrorMsg.Replace("**", "051");
                m_OSADoc.SetError(sErrorMsg, OSA_ErrorCode.ERROR_OPTION_REQUEST);
            }
            return m_bAttOption;
        }
    }
}
