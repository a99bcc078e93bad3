/*
 * Places markers for an envelope analysis result. GetViewMsg asks SetErrorAnalysisMarkerValue
 * whether result markers are allowed. If so, it sets marker type 2, puts the wavelength markers
 * half of DeltaLambda on either side of LambdaCenter, and writes log and linear level markers at
 * the peak level and at the peak minus the log reference level. If not, the base has already moved
 * the markers to the range edges and bValid is cleared. GetRemoteMsg hands back the cached result
 * as it stands.
 */
using AppMainPlatform;
using OsaClassLibrary;


namespace OsaDocument
{
    /// <summary>
    /// OSA計測結果 Envelope
    /// </summary>
    public class EnvelopeResultMgr : OsaMeasureResultMgr
    {
        public EnvelopeResultMgr() { }

        public override bool GetViewMsg(object obj, ref ViewMsg viewMsg)
        {
            m_ResultEnvelope = obj as ResultEnvelope;
            if (m_ResultEnvelope == null)
                return false;

            // The gate reads the result's SaveValid flag. The base method returns true only for
            // display setting 0, a trace type other than 3 and a valid flag.
            if (SetErrorAnalysisMarkerValue(AnalTypeList.ENVELOPE, m_ResultEnvelope.SaveValid))
            {
                SetMarkerType(2);
                SetLambdaMarkerA();
                SetLambdaMarkerB();
                // GetMarkerType is read separately for each call, but both calls see the same
                // parameters, so the log and linear markers use the same kind.
                SetLevelMarkerLog(GetMarkerType());
                SetLevelMarkerLin(GetMarkerType());
                m_ResultEnvelope.bValid = true;
            }
            else
                m_ResultEnvelope.bValid = false;

            //View
            viewMsg.Obj = m_ResultEnvelope;

            return true;
        }

        // モード切替直後に送信する。成功時はtrueを返し、失敗時falseを返す。
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultEnvelope == null)
                return false;

            obj = m_ResultEnvelope;

            return true;
        }

        private void SetLambdaMarkerA()
        {
            // Example: LambdaCenter 13100 and DeltaLambda 40 give marker A at 13080 and marker B
            // at 13120. Integer division drops the half unit of an odd width.
            long nValue = m_ResultEnvelope.LambdaCenter - (m_ResultEnvelope.DeltaLambda / 2);
            ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_1, nValue);
        }

        private void SetLambdaMarkerB()
        {
            long nValue = m_ResultEnvelope.LambdaCenter + (m_ResultEnvelope.DeltaLambda / 2);
            ParamLib.SetParamValue(ParamDef.MARKER_WAVELENGTH_2, nValue);
        }

        private void SetLevelMarkerLog(MarkerType type)
        {
            double dStdLevel = m_ResultEnvelope.DoubleMaxPeakLevel;
            // The offset here is the log reference level, so marker 2 is placed at the peak minus
            // that level. With a peak of 5.0 and a reference of 10.0 it lands at -5.0.
            double dHorizontalValue = ParamLib.GetParamDouble(ParamDef.GRAPH_LOG_REF_LVL);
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
                case MarkerType.Normal:
                    {
                        // Normalised mode routes both levels through TraceCollection's graph
                        // normalisation and writes only the APL IDs, leaving the ABS and REL IDs
                        // unchanged.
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
            double dStdLevel = m_ResultEnvelope.DoubleMaxPeakLevel;
            double dHorizontalValue = ParamLib.GetParamDouble(ParamDef.GRAPH_LOG_REF_LVL);
            switch (type)
            {
                case MarkerType.Abs:
                    // The log difference is formed first and then converted, so the second value
                    // is ConvertLogToLin(peak - reference).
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
        private static EnvelopeResultMgr m_Instance = null;
        private ResultEnvelope m_ResultEnvelope = null;

        public static EnvelopeResultMgr GetInstance()
        {
            if (m_Instance == null)
                m_Instance = new EnvelopeResultMgr();

            return m_Instance;
        }

    }
}
