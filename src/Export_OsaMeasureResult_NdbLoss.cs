/*
 * Turns an n-dB loss result into marker positions. GetViewMsg lets SetErrorAnalysisMarkerValue
 * decide whether result markers may be shown. When they may, it sets the marker type to 2, places
 * the two wavelength markers symmetrically around the result's centre, and writes log and linear
 * level markers for the current marker kind. Otherwise the markers keep the range-edge values
 * written by the base class and bValid is cleared. GetRemoteMsg returns the cached result without
 * touching its validity.
 */
using AppMainPlatform;
using OsaClassLibrary;


namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 対Ndb
    /// </summary>
    public class NdbLossResultMgr : OsaMeasureResultMgr
    {
        public NdbLossResultMgr() { }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultNdbLoss = obj as ResultNdbLoss;
            if (m_ResultNdbLoss == null)
                return false;

            // Passes the result's SaveValid rather than bValid, so the gate depends on the flag
            // stored in the result object.
            if (SetErrorAnalysisMarkerValue(AnalTypeList.NDB_LOSS, m_ResultNdbLoss.SaveValid))
            {
                // The marker type is set before GetMarkerType is read, but GetMarkerType depends
                // only on LEVEL_SCALE and the trace type, not on this value.
                SetMarkerType(2);
                SetLambdaMarkerA();
                SetLambdaMarkerB();
                SetLevelMarkerLog(GetMarkerType());
                SetLevelMarkerLin(GetMarkerType());
                m_ResultNdbLoss.bValid = true;
            }
            else
                m_ResultNdbLoss.bValid = false;

            //View
            viewMsg.Obj = m_ResultNdbLoss;

            return true;
        }

        // モード切替直後に送信する。成功時はtrueを返し、失敗時falseを返す。
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultNdbLoss == null)
                return false;

            obj = m_ResultNdbLoss;

            return true;
        }

        private void SetLambdaMarkerA()
        {
            // Uses integer halving. LambdaCenter 15500 with DeltaLambda 21 gives 15500 - 10 =
            // 15490, and marker B gets 15510, so an odd width loses one unit.
            long nValue = m_ResultNdbLoss.LambdaCenter - (m_ResultNdbLoss.DeltaLambda / 2);
            ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_1, nValue);
        }

        private void SetLambdaMarkerB()
        {
            long nValue = m_ResultNdbLoss.LambdaCenter + (m_ResultNdbLoss.DeltaLambda / 2);
            ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_2, nValue);
        }

        private void SetLevelMarkerLog(MarkerType type)
        {
            double dStdLevel = m_ResultNdbLoss.DoubleMaxPeakLevel;
            // The linear reference level serves as the offset, and the second marker sits that far
            // below the peak. For example, a peak of -3.0 with an offset of 10.0 gives -13.0.
            double dHorizontalValue = ParamLib.GetParamDouble(ParamDef.GRAPH_LIN_REF_LVL);
            switch (type)
            {
                case MarkerType.Abs:
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LOG_ABS_1, dStdLevel);
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LOG_ABS_2, dStdLevel - dHorizontalValue);
                    break;
                case MarkerType.Rel:
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LOG_REL_1, dStdLevel);
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LOG_REL_2, dStdLevel - dHorizontalValue);
                    break;
                // Normal mode passes both levels through the trace collection's graph
                // normalisation and stores them in the APL parameters instead of the ABS or REL
                // ones.
                case MarkerType.Normal:
                    {
                        TraceCollection m_traceCollect = TraceCollection.GetInstance();
                        double nTempValue = m_traceCollect.GetGraphNormalizeValue(dStdLevel);
                        double nSubTempValue = m_traceCollect.GetGraphNormalizeValue(dStdLevel - dHorizontalValue);
                        ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LOG_1_APL, nTempValue);
                        ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LOG_2_APL, nSubTempValue);
                    }
                    break;
                default:
                    break;
            }
        }

        private void SetLevelMarkerLin(MarkerType type)
        {
            double dStdLevel = m_ResultNdbLoss.DoubleMaxPeakLevel;
            double dHorizontalValue = ParamLib.GetParamDouble(ParamDef.GRAPH_LIN_REF_LVL);
            switch (type)
            {
                case MarkerType.Abs:
                    // Same split as the log version, but both levels are converted from log to
                    // linear first. The offset is subtracted before the conversion, not after.
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LIN_ABS_1, ParamLib.ConvertLogToLin(dStdLevel));
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LIN_ABS_2, ParamLib.ConvertLogToLin(dStdLevel - dHorizontalValue));
                    break;
                case MarkerType.Rel:
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LIN_REL_1, ParamLib.ConvertLogToLin(dStdLevel));
                    ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LIN_REL_2, ParamLib.ConvertLogToLin(dStdLevel - dHorizontalValue));
                    break;
                case MarkerType.Normal:
                    {
                        TraceCollection m_traceCollect = TraceCollection.GetInstance();
                        double nTempValue = m_traceCollect.GetGraphNormalizeValue(ParamLib.ConvertLogToLin(dStdLevel));
                        double nSubTempValue = m_traceCollect.GetGraphNormalizeValue(ParamLib.ConvertLogToLin(dStdLevel - dHorizontalValue));
                        ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LIN_1_APL, nTempValue);
                        ParamLib.SetParamDouble(ParamDef.MARKER_LEVEL_LIN_2_APL, nSubTempValue);
                    }
                    break;
                default:
                    break;
            }
        }

        // ローカルな変数領域
        private static NdbLossResultMgr m_Instance = null;
        private ResultNdbLoss m_ResultNdbLoss = null;

        public static NdbLossResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new NdbLossResultMgr();

            return m_Instance;
        }
    }
}
