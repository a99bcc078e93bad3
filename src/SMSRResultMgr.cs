/*
 * Turns a side-mode suppression result into two-marker settings on the main peak and the side-mode
 * peak. GetViewMsg stores the result and asks the base class whether analysis markers apply. If
 * so, it writes the wavelength markers and the log and linear level markers into ParamLib before
 * flagging the result valid; otherwise it only flags it invalid. The markers sit directly on the
 * two measured peaks, and all level values pass through the trace collection's GetGraphValue.
 * GetRemoteMsg returns whatever GetViewMsg stored last.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class SMSRResultMgr : OsaMeasureResultMgr
    {
        /// <summary>
        /// Single instance, created on the first GetInstance call.
        /// </summary>
        static private SMSRResultMgr m_Instance = null;

        /// <summary>
        /// Set by each GetViewMsg call, including to null when the argument is not a ResultSMSR;
        /// read by every marker setter and by GetRemoteMsg.
        /// </summary>
        ResultSMSR m_ResultSMSR;

        public static SMSRResultMgr GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new SMSRResultMgr();
            }
            return m_Instance;
        }

        public SMSRResultMgr()
        {
            
        }

        /// <summary>
        /// Returns false only for an argument of the wrong type. Any ResultSMSR yields true, with
        /// bValid carrying whether the markers were written.
        /// </summary>
        public override bool GetViewMsg(Object obj, ref ViewMsg viewMsg)
        {
            m_ResultSMSR = obj as ResultSMSR;
            if (m_ResultSMSR == null)
            {
                return false;
            }


            MarkerType markerType = MarkerType.Rel;
            // Marker parameters change only when this base-class check passes.
            if (SetErrorAnalysisMarkerValue(AnalTypeList.SMSR, m_ResultSMSR.SaveValid))
            {
                SetMarkerType((long)markerType);
                SetLambdaMarker();
                // Level setters act on the type read back through GetMarkerType.
                SetLevelMarkerLog(GetMarkerType());
                SetLevelMarkerLin(GetMarkerType());
                m_ResultSMSR.bValid = true;
            }
            else
            {
                m_ResultSMSR.bValid = false;
            }
            
            viewMsg.Obj = m_ResultSMSR;

            return true;
        }

        /// <summary>
        /// Returns false until GetViewMsg has stored a ResultSMSR.
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultSMSR == null)
            {
                return false;
            }
            obj = m_ResultSMSR;

            return true;
        }

        /// <summary>
        /// Puts marker A on the shorter of the two peak wavelengths and B on the longer; on a tie
        /// the side-mode peak goes to A. Values are written as doubles, without the 10000 scaling
        /// used for RMS. Example: main peak 1550.0 and side 1551.2 give A = 1550.0, B = 1551.2.
        /// </summary>
        private void SetLambdaMarker()
        {
            if(m_ResultSMSR.DoubleSideModePeakWave>m_ResultSMSR.DoubleMaxPeakWave)
            {
                ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_LAMBDA, m_ResultSMSR.DoubleMaxPeakWave);
                ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_LAMBDA, m_ResultSMSR.DoubleSideModePeakWave);
            }
            else
            {
                ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_LAMBDA, m_ResultSMSR.DoubleSideModePeakWave);
                ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_LAMBDA, m_ResultSMSR.DoubleMaxPeakWave);
            }                 
        }

        private void SetLevelMarkerLog(MarkerType type)
        {
            // Both levels are mapped through GetGraphValue once, and the same pair is written for
            // every marker type; only the target keys differ.
            TraceCollection graph = TraceCollection.GetInstance();
            double peak1 = graph.GetGraphValue(m_ResultSMSR.DoubleMaxPeakLevel);
            double peak2 = graph.GetGraphValue(m_ResultSMSR.DoubleSideModePeakLevel);
            // Types other than Abs, Rel and Normal write nothing.
            switch (type)
            {
                case MarkerType.Abs:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_LEVEL, peak1);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_LEVEL, peak2);
                    break;
                case MarkerType.Rel:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_RELATION_LEVEL, peak1);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_RELATION_LEVEL, peak2);
                    break;
                case MarkerType.Normal:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_ANALOG_LEVEL, peak1);
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_ANALOG_LEVEL, peak2);
                    break;
            }
        }

        private void SetLevelMarkerLin(MarkerType type)
        {
            // Each level is converted from log to linear before GetGraphValue maps it, for all
            // three marker types.
            TraceCollection graph = TraceCollection.GetInstance();
            double peak1 = m_ResultSMSR.DoubleMaxPeakLevel;
            double peak2 = m_ResultSMSR.DoubleSideModePeakLevel;
            double diff = m_ResultSMSR.DoubleDeltaLevel;
            switch (type)
            {
                case MarkerType.Abs:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_LEVEL_LIN, graph.GetGraphValue(ParamLib.ConvertLogToLin(peak1) ));
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_LEVEL_LIN, graph.GetGraphValue(ParamLib.ConvertLogToLin(peak2)));
                    break;
                case MarkerType.Rel:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_RELATION_LEVEL_LIN, graph.GetGraphValue(ParamLib.ConvertLogToLin(peak1)));
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_RELATION_LEVEL_LIN, graph.GetGraphValue(ParamLib.ConvertLogToLin(peak2)));
                    break;
                case MarkerType.Normal:
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_A_ANALOG_LEVEL_LIN, graph.GetGraphValue(ParamLib.ConvertLogToLin(peak1)));
                    ParamLib.SetParamDouble(ParamDef.PARAM_VAL_MKR_B_ANALOG_LEVEL_LIN, graph.GetGraphValue(ParamLib.ConvertLogToLin(peak2)));
                    break;
            }
        }
    }
}
