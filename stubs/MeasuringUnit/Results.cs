// Stand-in for the measuring unit (measurement module): the analysis and application result
// types it hands to the document. Filled by MeasurementAnalysis from the swept trace.
// Units: Double* wavelengths in nm, Double* levels in dBm/dB; integer wavelengths in pm
// (LambdaCenter, DeltaLambda in 0.1 pm), integer levels as the callers scale them (see fields).
using System;

namespace OsaClassLibrary
{
    /// <summary>Fields shared by the spectrum analysis results (threshold, ndB, SMSR, RMS, envelope, power).</summary>
    public class ResultAnalysisBase
    {
        public bool bValid;
        public bool SaveValid;
        /// <summary>Center wavelength in 0.1 pm.</summary>
        public int LambdaCenter;
        /// <summary>Width in 0.1 pm.</summary>
        public int DeltaLambda;
        public double DoubleLambdaCenter;
        public double DoubleDeltaLambda;
        public double DoubleMaxPeakLevel;
        public double DoubleMaxPeakWave;
        public double DoubleSideModePeakLevel;
        public double DoubleSideModePeakWave;
        public double DoubleDeltaLevel;
        public double DoubleKSigma;
        public double DoubleSigma;
        public double DoubleMeasurePower;
        public int SpectrumNumber;
    }

    public class ResultThreshold : ResultAnalysisBase { }
    public class ResultNdbLoss : ResultAnalysisBase { }
    public class ResultSMSR : ResultAnalysisBase { }
    public class ResultRMS : ResultAnalysisBase { }
    public class ResultEnvelope : ResultAnalysisBase { }
    public class ResultSpectPower : ResultAnalysisBase { }
    public class ResultAutoMeas : ResultAnalysisBase { }

    /// <summary>Fields shared by the light-source application results (LD, DFB-LD, FP-LD, LED).</summary>
    public class ResultSourceBase
    {
        public bool bValid;
        public bool SaveValid;
        public bool SMSRResultValid;
        public bool RMSResultValid;
        public bool SNRResultValid;
        /// <summary>Levels in 0.01 dBm (Int32.MinValue when absent).</summary>
        public int MainPeakLevel;
        public int SideModePeakLevel;
        public int TotalPower;
        public int PeakDens1nm;
        public int NdbLossModeCount;
        /// <summary>n dB width of the main mode in pm (Int32.MinValue when absent).</summary>
        public int MainNdBWidth;
        public double DoubleMainPeak;
        public double DoubleMainPeakWave;
        public double DoubleMainPeakLevel;
        public double DoubleSideModePeak;
        public double DoubleSideModePeakWave;
        public double DoubleSideModePeakLevel;
        public double DoubleSignalPeakWave;
        public double DoubleSignalPeakLevel;
        public double DoubleDeltaLevel;
        public double DoubleSMSR;
        public double DoubleCenterOffset;
        public double DoubleModeOffset;
        public double DoubleStopBand;
        public double DoubleKSigma;
        public double DoubleKSigmaWavelength;
        public double DoubleSigma;
        public double DoubleNdbWidth;
        public double DoubleOSNR;
        public double DoubleOSNRRes;
        public double DoubleFWHM;
        public double DoubleFWHM2p35Sigma;
        public double DoubleCutLevelWidth;
        public double DoubleMeanWave;
        public double DoubleModeSpacing;
    }

    public class ResultLD : ResultSourceBase { }
    public class ResultDFBLD : ResultSourceBase { }
    public class ResultFPLD : ResultSourceBase { }
    public class ResultLED : ResultSourceBase { }

    public class ResultPMD
    {
        public bool bValid;
        public bool SaveValid;
        public int PeakCount;
        /// <summary>Wavelengths of the first and last peak in pm.</summary>
        public int MainPeakWave;
        public int LastPeakWave;
        public double Double1stPeakWave;
        public double DoubleLastPeakWave;
        /// <summary>Differential group delay in ps.</summary>
        public double DoubleDiffGroupDelay;
    }

    public class ResultOptAmp
    {
        public bool bValid;
        public bool SaveValid;
        public bool InvalidMaskedSpan;
        public double DoubleSignalWave;
        public double DoublePinLevel;
        public double DoublePoutLevel;
        public double DoubleASELevelRes;
        public double DoubleRes;
        public double DoubleGain;
        public double DoubleNF;
    }

    public class ResultOptAmpMultiDetail
    {
        public bool bValid;
        public double DoubleWave;
        public double DoublePinLevel;
        public double DoublePoutLevel;
        public double DoubleASELevelRes;
        public double DoubleRes;
        public double DoubleGain;
        public double DoubleNF;
    }

    public class ResultOptAmpMulti
    {
        public bool bValid;
        public bool SaveValid;
        public int PeakCount;
        public double DoubleSliceLevel;
        public double DoubleGainSlope;
        public double DoubleGainVari;
        /// <summary>One entry per channel, index 0 = first channel.</summary>
        public ResultOptAmpMultiDetail[] DetailOut;
    }

    public class ResultWDMDetail
    {
        public bool bValid;
        /// <summary>Wavelength in pm, level in 0.001 dBm.</summary>
        public int Wave;
        public int Level;
        public double DoubleWave;
        public double DoubleLevel;
        public double DoubleSNR;
        /// <summary>Noise side used: 0 = left, 1 = right, 2 = both.</summary>
        public int MainPeakWave;
        /// <summary>0 = peak, 1 = dip, 2 = other.</summary>
        public int SearchType;
    }

    public class ResultWDMFLTDetail
    {
        public bool bValid;
        public double DblCHWl;
        public double DblCHLvl;
        public double DblPKWl;
        public double DblPKLvl;
        public double DblMdBWl;
        public double DblNdBWl;
        public double DblRipple;
        public double DblXdBBW;
        public double DblXdBBWLambda1;
        public double DblXdBBWLambda2;
        public double DblYdBBW;
        public double DblYdBBWLambda1;
        public double DblYdBBWLambda2;
    }

    public class ResultWDM
    {
        public bool bValid;
        public bool SaveValid;
        public int PeakCount;
        public double DoubleSliceLevel;
        /// <summary>Level spread of the channels in 0.001 dB, and in dB.</summary>
        public int GainVal;
        public double DoubleGainVal;
        /// <summary>One entry per channel, index 0 = first channel.</summary>
        public ResultWDMDetail[] Detail;
        public ResultWDMFLTDetail[] FltDetail;
    }

    public class ResultPowerMonitor
    {
        public bool bValid;
        public bool SaveValid;
        public bool TraceDataValid;
        /// <summary>Total power in W (the document reads it with ConvertLinToLog).</summary>
        public double TraceData;
    }
}
