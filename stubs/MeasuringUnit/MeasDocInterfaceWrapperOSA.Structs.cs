// Stand-in for the measuring unit (measurement module interface MeasDocInterfaceWrapperOSA):
// the setting, trace, search and calibration structures exchanged with the document.
using System;

namespace OsaClassLibrary
{
    public partial class MeasDocInterfaceWrapperOSA
    {
        /// <summary>Measurement status detail bits reported with a sweep notice.</summary>
        [Flags]
        public enum OSA_MEAS_STATUS_DETAIL
        {
            MEAS_STAT_CONTINUE = 0x0001
        }

        /// <summary>One point of a swept trace: linear level in mW.</summary>
        public struct OSA_TRACE_DATA
        {
            public double dTraceData;
            public bool bTraceDataValid;
        }

        /// <summary>Peak (or dip) list of the last sweep: point indices sorted by level and by wavelength.</summary>
        public struct OSA_SEARCH_RESULT
        {
            public int nPeakCount;
            public int nWaveStartIndex;
            public int[] nLevelIndex;
            public int[] nWaveIndex;
        }

        /// <summary>Correction data measured by a calibration.</summary>
        public struct OSA_CALIB_RESULT
        {
            public int nTemperature;
            public int nPressure;
            public int nResCalibK2;
        }

        public struct OSA_WAVE_PARAMS_1PM
        {
            public int lStartWavelength;
            public int lStopWavelength;
            public int lCenterWave;
            public int lSpanWavelength;
        }

        public struct OSA_WAVE_PARAMS_10PM
        {
            public int lStartWavelength;
            public int lStopWavelength;
            public int lCenterWave;
            public int lSpanWavelength;
        }

        public struct OSA_LEVEL_PARAMS
        {
            public int nOptAtt;
        }

        public struct OSA_SWEEP_PARAMS
        {
            public int nPoints;
            public int nRes;
            public int nVBW;
            public int nPointAverage;
            public int nSweepAverage;
            public int nSmoothing;
            public int nPeakSearchLv;
        }

        public struct OSA_SPECT_PARAMS
        {
            public int nDynamicRange;
            public int nExternalTriggerDelayMode;
            public int nExternalTriggerDelay;
            public int nOptAmpPulseMethod;
        }

        public struct OSA_POWER_MONI_PARAMS
        {
            public int nPowerMonitor;
            public int nWavelengthRange;
            public int nAttenuetor;
        }

        public struct OSA_CALIB_PARAMS
        {
            public int nCalibrationType;
            public int nWlOffset;
            public int nLevelOffset;
            public int nAutoLevelSetting;
            public int nExternalWavelength;
            public int nSldLight;
            public int nMultiMode;
            public int nAutoOffset;
            public int nAutoAlignWithCAL;
        }

        public struct OSA_SET_PARAMS
        {
            public int nMeasureMethod;
            public int nMeasureType;
            public OSA_WAVE_PARAMS_1PM Wave;
            public OSA_LEVEL_PARAMS Level;
            public OSA_SWEEP_PARAMS VideoBand;
            public OSA_SPECT_PARAMS Spect;
            public OSA_POWER_MONI_PARAMS Power;
            public OSA_CALIB_PARAMS Calib;
        }

        public struct OSA_TRACE_PARAMS
        {
            public int nActiveTrace;
            public int nNormalize;
            public int[] nTraceType;
            public int[] nStrageMode;
            public int[] nCalculateTrace1;
            public int[] nCalculateTrace2;
            public int[] lStartWavelength;
            public int[] lStopWavelength;
            public int[] nPoints;
            public int[] nRes;
            public int[] nVBW;
            public int[] nPointAverage;
            public int[] nSweepAverage;
            public int[] nOptAtt;
        }

        public struct OSA_ANAL_THRESHOLD_PARAMS
        {
            public int nCutLevel;
        }

        public struct OSA_ANAL_NDB_LOSS_PARAMS
        {
            public int nNdbLossLevel;
        }

        public struct OSA_ANAL_SMSR_PARAMS
        {
            public int nSideMode;
        }

        public struct OSA_ANAL_ENVELOPE_PARAMS
        {
            public int nCutLevel;
        }

        public struct OSA_ANAL_RMS_PARAMS
        {
            public int nKSigma;
            public int nSliceLevel;
        }

        public struct OSA_ANAL_SPECTRUMPOWER_PARAMS
        {
            public int nActualResolution;
        }

        public struct OSA_ANAL_PARAMS
        {
            public int nAnalysisType;
            public OSA_ANAL_THRESHOLD_PARAMS Threshold;
            public OSA_ANAL_NDB_LOSS_PARAMS NdbLoss;
            public OSA_ANAL_SMSR_PARAMS SMSR;
            public OSA_ANAL_ENVELOPE_PARAMS Envelope;
            public OSA_ANAL_RMS_PARAMS RMS;
            public OSA_ANAL_SPECTRUMPOWER_PARAMS SpectrumPower;
        }

        public struct OSA_TEST_DFB_LD_PARAMS
        {
            public int nKSigma;
            public int nSliceLevel;
            public int nSideMode;
            public int nPeakSearchLv;
            public int nNdBWidth;
        }

        public struct OSA_TEST_FP_LD_PARAMS
        {
            public int nModeCutLevel;
            public int nMethod;
        }

        public struct OSA_TEST_LED_PARAMS
        {
            public int nKSigma;
            public int nNdbWidth;
            public int nPowerCal;
            public int nResCalibK2;
        }

        public struct OSA_TEST_PMD_PARAMS
        {
            public int nMode;
            public int nModeCplFactor;
            public int nPeakCount;
            public int nLambdaA;
            public int nLambdaB;
        }

        public struct OSA_TEST_OPT_AMP_PARAMS
        {
            public int nMethod;
            public int nWrite;
            public int nPin;
            public int nPout;
            public int nPase;
            public int nNFSelect;
            public int nASEFitting;
            public int nFittingSpan;
            public int nMaskedSpan;
            public int nPinLoss;
            public int nPoutLoss;
            public int nPolLoss;
            public int nNFCal;
            public int nOBPFLevelCal;
            public int nOBPFBW;
            public int nResCalibK2;
            public double dRefractiveIndex;
        }

        public struct OSA_TEST_OPT_AMP_MULTI_PARAMS
        {
            public int nPeakType;
            public int nPeakThresholdCutLevel;
            public int nMethod;
            public int nDetectType;
            public int nPointMode;
            public int nPoint;
            public int nFittingSpanMode;
            public int nFittingSpan;
            public int nMaskedSpan;
            public int nFittingCurve;
            public int nNFSelect;
            public int nActReso;
            public int nSliceLevel;
            public int nSearchThreshold;
            public int nNFCal;
            public int nPinLoss;
            public int nPoutLoss;
            public int nOBPFLevelCal;
            public int nOBPFBW;
            public int nWrite;
            public int nPin;
            public int nPout;
            public int nResCalibK2;
            public double dRefractiveIndex;
        }

        public struct OSA_TEST_WDM_PARAMS
        {
            public int nPeakType;
            public int nPeakSliceLevel;
            public int nSearchThreshold;
            public int nPeakThresholdCutLevel;
            public int nNoisePosition;
            public int nNoiseDistance;
            public int nDipType;
            public int nDipResNormalize;
            public int nResCalibK2;
            public int nSignalLvType;
            public int nSignalBW;
            public int nNoiseBW;
            public int nFittingType;
            public int nAreaType;
            public int nFittingSpan;
            public int nMaskedSpan;
            public int nLeftNoisePosition;
            public int nLeftBandWidth;
            public int nRightNoisePosition;
            public int nRightBandWidth;
            public int nNoiseFlag;
            public int nIncNoise;
            public double dRefractiveIndex;
        }

        public struct OSA_TEST_WDM_FLT_PARAMS
        {
            public int nSliceLevel;
            public int nSearchThreshold;
            public int nChDetectType;
            public int nChDetectCutLevel;
            public int nThWavCutLevelA;
            public int nThWavCutLevelB;
            public int nBWAnalysisType;
            public int nBWPassBandCutLevelA;
            public int nBWPassBandCutLevelB;
            public int nPassBandgSpan;
            public int nLvDetectType;
            public int nSignalSpan;
            public int nRippleSpan;
            public int nResCalibK2;
            public double dRefractiveIndex;
        }

        public struct OSA_TEST_LD_PARAMS
        {
            public int nSliceLevel;
            public int nSideMode;
            public int nNoiseType;
            public int nNoiseDistance;
            public int nNoisePosition;
            public int nKSigma;
            public int nResCalibK2;
            public int nPeakType;
            public int nPeakThresholdCutLevel;
            public int nSignalLvType;
            public int nSignalBW;
            public int nNoiseBW;
            public int nFittingType;
            public int nAreaType;
            public int nFittingSpan;
            public int nMaskedSpan;
            public int nLeftNoisePosition;
            public int nLeftBandWidth;
            public int nRightNoisePosition;
            public int nRightBandWidth;
            public int nNoiseFlag;
            public int nIncNoise;
            public int nPeakSearchLv;
            public int nNdbWidth;
            public double dRefractiveIndex;
        }

        public struct OSA_TEST_PARAMS
        {
            public int nApplicationType;
            public OSA_TEST_DFB_LD_PARAMS DFB_LD;
            public OSA_TEST_FP_LD_PARAMS FP_LD;
            public OSA_TEST_LED_PARAMS LED;
            public OSA_TEST_PMD_PARAMS PMD;
            public OSA_TEST_OPT_AMP_PARAMS OptAmp;
            public OSA_TEST_OPT_AMP_MULTI_PARAMS OptAmpMulti;
            public OSA_TEST_WDM_PARAMS WDM;
            public OSA_TEST_WDM_FLT_PARAMS WDM_FLT;
            public OSA_TEST_LD_PARAMS LD;
        }

        public struct OSA_ZONEMARKER_PARAMS
        {
            public int lZoneCenterWave;
            public int lZoneSpanWavelength;
            public bool bZoneDisplayFlag;
        }

        public struct OSA_GRAPH_PARAMS
        {
            public OSA_WAVE_PARAMS_10PM Wave;
            public OSA_ZONEMARKER_PARAMS Zonemarker;
            public double dRefractiveIndex;
            public int nAirVacMode;
            public int[] nTraceAirVacMode;
        }
    }
}
