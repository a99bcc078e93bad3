/*
 * Turns an RMS analysis result into marker settings and hands it to the view. GetViewMsg stores
 * the result in a field and asks the base class whether analysis markers apply. If they do, it
 * writes both wavelength markers and the log and linear level markers into ParamLib parameters,
 * then flags the result valid. Every setter reads the stored field, so they work only after
 * GetViewMsg has assigned it. GetRemoteMsg later returns that same stored object.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class RMSResultMgr : OsaMeasureResultMgr
    {
        /// <summary>
        /// Single instance returned by GetInstance; it is built on the first call and reused
        /// afterwards.
        /// </summary>
        static private RMSResultMgr m_Instance = null;

        /// <summary>
        /// Last result passed to GetViewMsg; a failed cast there overwrites it with null.
        /// </summary>
        ResultRMS m_ResultRMS;

        public static RMSResultMgr GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new RMSResultMgr();
            }
            return m_Instance;
        }

        public RMSResultMgr()
        {
            
        }

        /// <summary>
        /// Returns false only when obj is not a ResultRMS. Otherwise it returns true, and bValid
        /// tells the view whether markers were set from this result.
        /// </summary>
        public override bool GetViewMsg(Object obj, ref ViewMsg viewMsg)
        {
            m_ResultRMS = obj as ResultRMS;
            if (m_ResultRMS == null)
            {
                return false;
            }


            MarkerType markerType = MarkerType.Rel;
            // Marker parameters are written only when this base-class check passes; otherwise they
            // are left untouched and the result is marked invalid.
            if (SetErrorAnalysisMarkerValue(AnalTypeList.RMS, m_ResultRMS.SaveValid))
            {
                SetMarkerType((long)markerType);
                SetLambdaMarkerA();
                SetLambdaMarkerB();
                // Level setters switch on the type read back through GetMarkerType; a value
                // outside Abs, Rel and Normal writes no level parameter.
                SetLevelMarkerLog(GetMarkerType());
                SetLevelMarkerLin(GetMarkerType());
                m_ResultRMS.bValid = true;
            }
            else
            {
                m_ResultRMS.bValid = false;
            }
            
            viewMsg.Obj = m_ResultRMS;

            return true;
        }

        /// <summary>
        /// Returns the result stored by the latest GetViewMsg, so it gives false until a ResultRMS
        /// has been received.
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultRMS == null)
            {
                return false;
            }
            obj = m_ResultRMS;

            return true;
        }

        private void SetLambdaMarkerA()
        {
            // Marker A sits half the KSigma width below the center, scaled by 10000 and truncated
            // to an integer; center 1550.5 and KSigma 0.25 give 1550.375 × 10000 = 15503750.
            Int64 lambda = (Int64)((m_ResultRMS.DoubleLambdaCenter - m_ResultRMS.DoubleKSigma / 2) * 10000);
            ParamLib.SetParamValue(ParamDef.PARAM_VAL_MKR_A_LAMBDA, lambda);
        }

        private void SetLambdaMarkerB()
        {
            // Mirror of marker A: center 1550.5 and KSigma 0.25 give 1550.625 × 10000 = 15506250,
            // so the two markers end up KSigma apart.
            Int64 lambda = (Int64)((m_ResultRMS.DoubleLambdaCenter + m_ResultRMS.DoubleKSigma / 2) * 10000);
            ParamLib.SetParamValue(ParamDef.PARAM_VAL_MKR_B_LAMBDA, lambda);
        }

        private void SetLevelMarkerLog(MarkerType type)
        {
            double peak = m_ResultRMS.DoubleMaxPeakLevel;
            // Marker B is placed this fixed amount below the peak: a peak of −10.0 puts B at
            // −13.01.
            double threshold = 3.01;
            // Each marker type writes its own pair of parameter keys; Normal first maps both
            // levels through the trace collection's normalization.
            switch (type)
            {
                case MarkerType.Abs:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_LEVEL, peak);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_LEVEL, peak - threshold);
                    break;
                case MarkerType.Rel:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_RELATION_LEVEL, peak);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_RELATION_LEVEL, peak - threshold);
                    break;
                case MarkerType.Normal:
                    TraceCollection graph = TraceCollection.GetInstance();
                    double nomal1 = graph.GetGraphNormalizeValue(peak);
                    double nomal2 = graph.GetGraphNormalizeValue(peak - threshold);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_ANALOG_LEVEL, nomal1);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_ANALOG_LEVEL, nomal2);
                    break;
            }
        }

        private void SetLevelMarkerLin(MarkerType type)
        {
            double peak = m_ResultRMS.DoubleMaxPeakLevel;
            // The offset is subtracted in the log domain before ConvertLogToLin, so B is the
            // linear value of peak − 3.01, not the linear peak minus 3.01.
            double threshold = 3.01;
            switch (type)
            {
                case MarkerType.Abs:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_LEVEL_LIN, ParamLib.ConvertLogToLin(peak));
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_LEVEL_LIN, ParamLib.ConvertLogToLin(peak - threshold));
                    break;
                case MarkerType.Rel:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_RELATION_LEVEL_LIN, ParamLib.ConvertLogToLin(peak));
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_RELATION_LEVEL_LIN, ParamLib.ConvertLogToLin(peak - threshold));
                    break;
                // Here both levels are converted to linear first and only then normalized.
                case MarkerType.Normal:
                    TraceCollection graph = TraceCollection.GetInstance();
                    double nomal1 = graph.GetGraphNormalizeValue(ParamLib.ConvertLogToLin(peak));
                    double nomal2 = graph.GetGraphNormalizeValue(ParamLib.ConvertLogToLin(peak - threshold));
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_ANALOG_LEVEL_LIN, nomal1);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_ANALOG_LEVEL_LIN, nomal2);
                    break;
            }
        }

    }
}
