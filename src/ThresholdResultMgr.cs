/*
 * Turns a threshold analysis result into marker settings and passes it to the view. GetViewMsg
 * stores the result and asks the base class whether analysis markers apply. If so, it writes
 * wavelength markers around the center and level markers at the peak and at the peak minus the
 * PARAM_VAL_OPT_THRESH setting, then flags the result valid. The flow matches the RMS manager,
 * except that the level offset comes from that parameter and the wavelengths are not scaled. All
 * setters read the stored result, so they depend on GetViewMsg assigning it first.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    public class ThresholdResultMgr : OsaMeasureResultMgr
    {
        static private ThresholdResultMgr m_Instance = null;

        /// <summary>
        /// Replaced on every GetViewMsg call, including with null when the argument has the wrong
        /// type.
        /// </summary>
        ResultThreshold m_ResultThreshold;

        public static ThresholdResultMgr GetInstance()
        {
            if (m_Instance == null)
            {
                m_Instance = new ThresholdResultMgr();
            }
            return m_Instance;
        }

        public ThresholdResultMgr()
        {
            
        }

        /// <summary>
        /// Returns false only for an argument that is not a ResultThreshold; otherwise true, with
        /// bValid recording whether markers were set.
        /// </summary>
        public override bool GetViewMsg(Object obj, ref ViewMsg viewMsg)
        {
            m_ResultThreshold = obj as ResultThreshold;
            if (m_ResultThreshold == null)
            {
                return false;
            }

            MarkerType markerType = MarkerType.Rel;
            // When this base-class check fails, no marker parameters are written.
            if (SetErrorAnalysisMarkerValue(AnalTypeList.Threshold, m_ResultThreshold.SaveValid))
            {
                SetMarkerType((long)markerType);
                SetLambdaMarkerA();
                SetLambdaMarkerB();
                // The level setters switch on the type read back via GetMarkerType and write
                // nothing for a type outside Abs, Rel and Normal.
                SetLevelMarkerLog(GetMarkerType());
                SetLevelMarkerLin(GetMarkerType());
                m_ResultThreshold.bValid = true;
            }
            else
            {
                m_ResultThreshold.bValid = false;
            }

            viewMsg.Obj = m_ResultThreshold;

            return true;
        }

        /// <summary>
        /// Returns false until GetViewMsg has stored a ResultThreshold.
        /// </summary>
        public override bool GetRemoteMsg(ref object obj)
        {
            if (m_ResultThreshold == null)
            {
                return false;
            }
            obj = m_ResultThreshold;

            return true;
        }


        private void SetLambdaMarkerA()
        {
            // Marker A is half of DeltaLambda below the center, with no scaling before the integer
            // cast, which drops any fraction; center 1000 and DeltaLambda 4 give 998.
            Int64 lambda = (Int64)((m_ResultThreshold.LambdaCenter - m_ResultThreshold.DeltaLambda / 2));
            ParamLib.SetParamValue(ParamDef.PARAM_VAL_MKR_A_LAMBDA, lambda);
        }

        private void SetLambdaMarkerB()
        {
            // Marker B mirrors A: center 1000 and DeltaLambda 4 give 1002.
            Int64 lambda = (Int64)((m_ResultThreshold.LambdaCenter + m_ResultThreshold.DeltaLambda / 2));
            ParamLib.SetParamValue(ParamDef.PARAM_VAL_MKR_B_LAMBDA, lambda);
        }

        private void SetLevelMarkerLog(MarkerType type)
        {
            double peak = m_ResultThreshold.DoubleMaxPeakLevel;
            // The offset is read from the parameter store on every call, so a changed setting
            // takes effect the next time a result is shown. A setting of 20 with a peak of −5.0
            // puts B at −25.0.
            double threshold = ParamLib.GetParamDouble(ParamDef.PARAM_VAL_OPT_THRESH);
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
            double peak = m_ResultThreshold.DoubleMaxPeakLevel;
            // The subtraction happens in the log domain before ConvertLogToLin, so marker B's
            // linear level is the conversion of peak − threshold.
            double threshold = ParamLib.GetParamDouble(ParamDef.PARAM_VAL_OPT_THRESH);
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
                // Normal converts to linear first and then normalizes through the trace
                // collection.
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
