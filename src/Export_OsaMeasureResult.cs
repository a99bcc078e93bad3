/*
 * Provides shared behaviour for the per-analysis result managers. Each manager caches the last
 * result handed to GetViewMsg, gates its validity through the display settings, and hands it back
 * to remote requests through GetRemoteMsg. SaveValid links those two calls: it records the
 * validity seen at view time so the remote path can restore it. Marker parameters are written
 * through the shared DocParamLib, and the marker kind (absolute, relative or normalised) picks
 * which of three parameter IDs receives each level. The base GetViewMsg, GetRemoteMsg, CheckResult
 * and ResultMessageSendToView only report success.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果クラス
    /// </summary>
    public class OsaMeasureResultMgr
    {
        public OsaMeasureResultMgr()
        {
            // The document and the parameter library both come from shared instances, so every
            // manager reads and writes the same parameter store.
            m_OSADoc = OSADocument.Instance();
            m_paramLib = DocParamLib.GetInstance();
            m_nSwitchParamID = 0;
            m_bSaveValid = false;
            m_ViewMsg = new ViewMsg();
        }

        //----------------------
        //		PUBLIC
        //----------------------
        public OSADocument OSADoc
        {
            get { return m_OSADoc; }
        }

        public long SwitchParamID
        {
            set { m_nSwitchParamID = value; }
            get { return m_nSwitchParamID; }
        }

        public bool SaveValid
        {
            get { return m_bSaveValid; }
            set { m_bSaveValid = value; }
        }

        public ViewMsg ViewMsg
        {
            get { return m_ViewMsg; }
            set { m_ViewMsg = value; }
        }

        public DocParamLib ParamLib
        {
            get { return m_paramLib; }
            set { m_paramLib = value; }
        }

        public virtual bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            return true;
        }

        public virtual bool GetRemoteMsg(ref object obj)
        {
            return true;
        }

        public virtual ReturnStatus CheckResult(object data)
        {
            return AppMainPlatform.ReturnStatus.NOERR;
        }

        /// <summary>
        /// Goes through the subclass's GetRemoteMsg, which in several subclasses first copies
        /// SaveValid into the cached result. The base GetRemoteMsg leaves obj null, so the type
        /// check fails and nothing is cleared.
        /// </summary>
        public virtual void CrearResult()
        {
            object obj = null;
            if (GetRemoteMsg(ref obj) && obj is ResultAnalysisBase)
            {
                ((ResultAnalysisBase)obj).SaveValid = false;
            }
        }

        // Viewに送るメッセージを作成して出力する。
        protected virtual ReturnStatus ResultMessageSendToView(object objResult)
        {
            return ReturnStatus.NOERR;
        }

        /// <summary>
        /// The values double as indexes into the three-element ID arrays in
        /// SetErrorAnalysisMarkerValue, whose entries are ordered ABS, REL, APL to match.
        /// </summary>
        protected enum MarkerType { Abs = 0, Rel, Normal }

        protected virtual void SetMarkerType(long nValue)
        {
            // Writes the same value to both the plain and the APL log/lin marker parameters. Value
            // 0 is used to switch markers off, and subclasses use 2 before placing result markers.
            m_paramLib.SetParamValue(ParamDef.MARKER_LOG_LIN, nValue);
            m_paramLib.SetParamValue(ParamDef.MARKER_LOG_LIN_APL, nValue);
        }

        protected virtual MarkerType GetMarkerType()
        {
            // The order of the checks matters. A LEVEL_SCALE of 0 yields Normal whatever the trace
            // type. Only otherwise does trace type 2 select Rel, and anything else gives Abs.
            if (m_paramLib.GetParamValue(ParamDef.LEVEL_SCALE) == 0) return MarkerType.Normal;
            if (m_paramLib.GetValueTraceType(TraceIndex.ACTIVE) == 2) return MarkerType.Rel;
            return MarkerType.Abs;
        }


        //@brief	エラー時のマーカレベル変更関数
        //@brief	計測エラー、波形消去、ピークホールド時に赤色マーカを作成することで計測値を表示する
        // 			赤色マーカは計測エラー、波形消去、ピークホールドのいずれかの時に作成され、これらが解除エラーする
        //@return	true：マーカ変更あり false：エラー解除
        protected virtual bool SetErrorAnalysisMarkerValue(AnalTypeList type, bool resultValid)
        {
            // Returns true only when the active trace's display setting is 0, its type is not 3
            // and the result is valid, and in that case it leaves the markers untouched so the
            // caller can place its own. Every other path first sets the marker type to 0, then
            // overwrites the markers with range-edge values and returns false.
            long nTraceType = m_paramLib.GetValueTraceType(TraceIndex.ACTIVE);
            long nDisplayTypeValue = m_paramLib.GetValueTraceDisplay(TraceIndex.ACTIVE);

            // ピークホールド以外で、波形表示設定かつ消去/Aのときは計測結果表示と関係無く、赤色マーカで計測値を表示
            if ((nDisplayTypeValue == 0) && (nTraceType != 3) && resultValid)
                return true;

            // 赤色マーカA←波長1
            // 赤色マーカB←波長2
            ParamDef[] id_SpecA = { ParamDef.MARKER_LEVEL_LOG_ABS_1, ParamDef.MARKER_LEVEL_LOG_REL_1, ParamDef.MARKER_LEVEL_LOG_1_APL };

            // 赤色マーカA-ΔL←波長1
            // 赤色マーカB-ΔL←波長2
            ParamDef[] id_SpecA_DEL = { ParamDef.MARKER_LEVEL_LOG_ABS_2, ParamDef.MARKER_LEVEL_LOG_REL_2, ParamDef.MARKER_LEVEL_LOG_2_APL };

            // 赤色V	 レベル（LIN)波形A
            ParamDef[] id_SpecA_lin = { ParamDef.MARKER_LEVEL_LIN_ABS_1, ParamDef.MARKER_LEVEL_LIN_REL_1, ParamDef.MARKER_LEVEL_LIN_1_APL };

            // 赤色V	 レベル（LIN)波形A - εpp
            ParamDef[] id_SpecA_lin_eps = { ParamDef.MARKER_LEVEL_LIN_ABS_2, ParamDef.MARKER_LEVEL_LIN_REL_2, ParamDef.MARKER_LEVEL_LIN_2_APL };

            long nLambda1 = 0;
            long nLambda2 = 0;
            ParamDef nLambda1Param;
            ParamDef nLambda2Param;

            // マーカ機能をOFFに
            SetMarkerType(0);

            // ゼロスパンかどうか
            if (m_paramLib.IsZeroSpan())
            {
                nLambda1Param = ParamDef.MARKER_WAVELENGTH_ZERO_SPAN;		// 波長1
                nLambda2Param = ParamDef.MARKER_VOLT_ZERO_SPAN;				// 波長2
                nLambda1 = 0;
                // Zero span uses the fixed pair 0 and 580 instead of the parameter limits.
                nLambda2 = 580;
            }
            else
            {
                nLambda1Param = ParamDef.MARKER_WAVELENGTH_1;
                nLambda2Param = ParamDef.MARKER_WAVELENGTH_2;
                // Otherwise marker 1 goes to the lowest allowed value of its parameter and marker
                // 2 to the highest allowed value of its own, spreading the two across the full
                // range.
                nLambda1 = ((DocParamNum)(this.m_paramLib.GetParameter(nLambda1Param))).Min;
                nLambda2 = ((DocParamNum)(this.m_paramLib.GetParameter(nLambda2Param))).Max;
            }

            // マーカ情報格納
            MarkerType markerType = GetMarkerType();

            double dLevel1 = 0;
            double dLevel2 = 0;
            // Fills dLevel1 and dLevel2 from the current scale. Level 1 goes to the first ID of
            // each pair and level 2 to the second.
            m_paramLib.GetScaleLevelMaxMin(ref dLevel1, ref dLevel2);
            switch (type)
            {
                case AnalTypeList.LD:	// LD
                case AnalTypeList.FABRY_PERROT_LASER:	// FP
                case AnalTypeList.DFB_LASER:	// DFB
                case AnalTypeList.LED:	// LED
                case AnalTypeList.OPT_AMP:	// OptAmp
                case AnalTypeList.ENVELOPE:	// Envelope
                case AnalTypeList.NDB_LOSS:	// NDB
                    m_paramLib.SetParamValue(nLambda1Param, nLambda1);
                    m_paramLib.SetParamValue(nLambda2Param, nLambda2);
                    // When GetMarkerType gives Rel (1), this writes MARKER_LEVEL_LOG_REL_1 and the
                    // other REL IDs. PMD and unlisted types skip every write.
                    m_paramLib.SetParamDouble(id_SpecA[(int)markerType], dLevel1);
                    m_paramLib.SetParamDouble(id_SpecA_DEL[(int)markerType], dLevel2);
                    m_paramLib.SetParamDouble(id_SpecA_lin[(int)markerType], dLevel1);
                    m_paramLib.SetParamDouble(id_SpecA_lin_eps[(int)markerType], dLevel2);
                    break;
                case AnalTypeList.PMD:	// 偏波モード分散
                    break;
            }

            return false;	// マーカに赤色を利用しない
        }

        /// <summary>
        ///  計測結果非表示及びマーカ非表示時の設定
        /// </summary>
        protected virtual bool SetErrorApplicationResultValue(AppTypeList type, bool resultValid)
        {
            long nTraceType = m_paramLib.GetValueTraceType(TraceIndex.ACTIVE);
            long nDisplayTypeValue = m_paramLib.GetValueTraceDisplay(TraceIndex.ACTIVE);

            // SaveValid keeps the unfiltered validity even when the return value hides the result,
            // so remote reads can restore it later.
            SaveValid = resultValid;

            // 波形表示設定の場合は「計測結果表示設定」に関係なく、計測結果が非表示の場合でも波形の消去/Aのときは表示する。
            if ((nDisplayTypeValue == 0) && (nTraceType != 3) && resultValid)
                return true;    // 計測結果表示する。
            else
                return false;   // 計測結果表示しない。
        }

        // メンバ変数
        private OSADocument m_OSADoc;
        private long m_nSwitchParamID;
        private bool m_bSaveValid;
        private ViewMsg m_ViewMsg;
        private DocParamLib m_paramLib;
    }
}
