/*
 * Keeps one shared lookup from numeric command ID to command object, and routes each incoming
 * document message to the object registered under its ID. Instance creates the single
 * CommandManager on first use, and its constructor fills the table through CreateTable. As a
 * result, every command object is built once, up front, and reused for every later message.
 * ExecuteCommand reads msg.ID and looks it up. For a registered ID it resets the measurement
 * calculate flag when sweeping is stopped, then hands the message to that command's
 * ReceiveFuncImpl. A message whose ID has no entry is ignored and reported as NOERROR.
 */
using System;
using System.Collections;
using AppMainPlatform;
using ClassLibrary;
using DCntlLibraryCs;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Every table entry is keyed by an Int64 taken from an IDOfOSADocCommands value. Each command
    /// object is constructed with that same key, so an object and the key it is stored under always
    /// agree.
    /// </summary>
    public class CommandManager
    {
        /// <summary>
        /// Assigned only inside Instance, and only while it is still null, so once created the same
        /// manager and table serve every caller.
        /// </summary>
        private static CommandManager m_Instance; // singleton
        /// <summary>
        /// Maps boxed Int64 command IDs to command objects. Hashtable matches keys with Equals on
        /// the boxed values, so a boxed int would not find an entry stored under a boxed long.
        /// ExecuteCommand copies msg.ID into an Int64 before the lookup, which keeps the boxed
        /// types the same. The whole table is replaced each time CreateTable runs.
        /// </summary>
        private Hashtable m_CommandTable;

        /// <summary>
        /// Returns the shared manager, creating it on the first call. That first call also builds
        /// the full command table, so it pays the cost of constructing every registered command
        /// object before any message is handled.
        /// </summary>
        public static CommandManager Instance()
        {
            if (m_Instance == null)
                m_Instance = new CommandManager();

            return m_Instance;
        }

        /// <summary>
        /// Private, so Instance is the only way to obtain a manager and only one is ever made.
        /// </summary>
        private CommandManager() //constructor
        {
            // The table has to exist before ExecuteCommand runs, because ExecuteCommand calls
            // ContainsKey on m_CommandTable without checking it for null.
            CreateTable();
        }

        // table에 command class를 생성시킨다
        // 새로 만들어진 command는 반드시 아래 table에 문서정보 ID와 같이 추가 시켜야 한다.
        public void CreateTable()
        {
            // A new Hashtable is assigned rather than the old one cleared. Calling CreateTable
            // again therefore discards all earlier command objects, and anything they held, and
            // registers freshly constructed ones.
            m_CommandTable = new Hashtable();


            // Reused for every registration. Each pair of lines sets it to one enum value, then
            // passes that same value both as the table key and as the command constructor's
            // argument.
            Int64 iKey;
            #region WDM

            // Hashtable.Add throws ArgumentException when the key is already present. A repeated
            // registration, or two enum members with the same numeric value, would make
            // CreateTable throw, and with it the constructor and the first call to Instance.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_DFB_TEST;
            m_CommandTable.Add(iKey, new CommandDFBTest(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_DFB_SRES_TEST;
            m_CommandTable.Add(iKey, new CommandDFBSResTest(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_DFB_NDW_TEST;
            m_CommandTable.Add(iKey, new CommandDFBNDWTest(iKey));

            // The FP, LED and PMD test classes are registered under OSA_CMD_DFB_* keys although
            // their class names carry no DFB part. ExecuteCommand matches only on the key, never
            // on the class name.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_DFB_FP_TEST;
            m_CommandTable.Add(iKey, new CommandFPTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_DFB_LED_TEST;
            m_CommandTable.Add(iKey, new CommandLEDTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_DFB_PMD_TEST;
            m_CommandTable.Add(iKey, new CommandPMDTest(iKey));


            // The Msl, Cal, Pin, Pout and Pase commands registered in this group select
            // AppTypeList.nOptAmp and use APP_SPAN_EVENT. This sets them apart from the MLT
            // commands registered further down.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MSL_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMslTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_CAL_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpCalTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_PRM_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpPrmTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_PIN_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpPinTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_POUT_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpPoutTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_PASE_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpPaseTest(iKey));


            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_SLV_TEST;
            m_CommandTable.Add(iKey, new CommandWDMSlvTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_MPK_TEST;
            m_CommandTable.Add(iKey, new CommandWDMMpkTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_SNR_TEST;
            m_CommandTable.Add(iKey, new CommandWDMSnrTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_REL_TEST;
            m_CommandTable.Add(iKey, new CommandWDMRelTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_TBL_TEST;
            m_CommandTable.Add(iKey, new CommandWDMTblTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PKT_TEST;
            m_CommandTable.Add(iKey, new CommandWDMPktTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_TCL_TEST;
            m_CommandTable.Add(iKey, new CommandWDMTclTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_STHR_TEST;
            m_CommandTable.Add(iKey, new CommandWDMSthrTest(iKey));

            // From here the WDM parameter keys are numbered PARAM_TEST to PARAM_7_TEST, while
            // their classes are named by content: signal wavelength, signal level, noise point,
            // noise area by channel, user and function, and noise unit. This pairing is what
            // decides which class handles each numbered ID, so keep key and class together when
            // editing.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_DISP;
            m_CommandTable.Add(iKey, new CommandWDMDisp(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_TEST;
            m_CommandTable.Add(iKey, new CommandWDMSignalWlTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_2_TEST;
            m_CommandTable.Add(iKey, new CommandWDMSignalLvTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_3_TEST;
            m_CommandTable.Add(iKey, new CommandWDMNoisePointTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_4_TEST;
            m_CommandTable.Add(iKey, new CommandWDMNoiseAreaChTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_5_TEST;
            m_CommandTable.Add(iKey, new CommandWDMNoiseAreaUserTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_6_TEST;
            m_CommandTable.Add(iKey, new CommandWDMNoiseAreaFuncTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WDM_PARAM_7_TEST;
            m_CommandTable.Add(iKey, new CommandWDMNoiseUnitTest(iKey));

            #endregion

            #region LD

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_LD_KDATA_TEST;
            m_CommandTable.Add(iKey, new CommandLDKTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_LD_THR_TEST;
            m_CommandTable.Add(iKey, new CommandLDThrTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_LD_SMSR_TEST;
            m_CommandTable.Add(iKey, new CommandLDSmsrTest(iKey));
            // OSA_CMD_LD_ND_TEST is paired with CommandLDNtTest. The key and class spellings
            // differ, and only the key is used for dispatch.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_LD_ND_TEST;
            m_CommandTable.Add(iKey, new CommandLDNtTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_LD_NP_TEST;
            m_CommandTable.Add(iKey, new CommandLDNpTest(iKey));


            // OSA_CMD_APPLY_TYPE sits inside the LD region but is registered like every other
            // entry. The #region markers only group lines and have no effect on lookup.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_APPLY_TYPE;
            m_CommandTable.Add(iKey, new CommandAppType(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_WL_TEST;
            m_CommandTable.Add(iKey, new CommandLDSignalWlTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_LVL_TEST;
            m_CommandTable.Add(iKey, new CommandLDSignalLvTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_INPUT_TEST;
            m_CommandTable.Add(iKey, new CommandLDSignalInTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_NOISE_POINT_TEST;
            m_CommandTable.Add(iKey, new CommandLDNoisePointTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_NOISE_AREA_CH_TEST;
            m_CommandTable.Add(iKey, new CommandLDNoiseAreaChTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_NOISE_AREA_USR_TEST;
            m_CommandTable.Add(iKey, new CommandLDNoiseAreaUserTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_NOISE_AREA_FUNC_TEST;
            m_CommandTable.Add(iKey, new CommandLDNoiseAreaFuncTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_NOISE_UNIT_TEST;
            m_CommandTable.Add(iKey, new CommandLDNoiseUnitTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_SRES_TEST;
            m_CommandTable.Add(iKey, new CommandLDSResTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_PARAM_LD_NDW_TEST;
            m_CommandTable.Add(iKey, new CommandLDNDWTest(iKey));


            // All of the MLT optical amplifier commands registered from here set
            // AppTypeList.nManualMLTPM and use MEASURECONDITION_EVENT. This differs from the
            // nOptAmp commands registered in the WDM region above.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_MSL_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltMslTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_PRM_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltPrmTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_PIN_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltPinTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_POUT_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltPoutTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_ASE_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltAseTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_ASE_POINT_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltAsePointTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_ASE_AREA_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltAseAreaTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_WL_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltWlTest(iKey));
            // The LVL and THR keys map to classes whose names carry an extra S (SLv, SThr).
            // Dispatch relies only on the key.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_LVL_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltSLvTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_THR_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltSThrTest(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OPTAMP_MLT_OBPF_TEST;
            m_CommandTable.Add(iKey, new CommandOptAmpMltOBPFTest(iKey));

            #endregion

            #region common

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_FORMULA;
            m_CommandTable.Add(iKey, new CommandFormula(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ZONE_MKR_WL;
            m_CommandTable.Add(iKey, new CommandZoneMkrWl(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ZONE_MKR_SPN;
            m_CommandTable.Add(iKey, new CommandZoneMkrSpn(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ZONE_MKR_ZOOM;
            m_CommandTable.Add(iKey, new CommandZoneMkrZoom(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_THRESHOLD;
            m_CommandTable.Add(iKey, new CommandAnalysisThreshold(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_NDBLOSS;
            m_CommandTable.Add(iKey, new CommandAnalysisNdBLoss(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_SMSR;
            m_CommandTable.Add(iKey, new CommandAnalysisSMSR(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_ENVELOPE;
            m_CommandTable.Add(iKey, new CommandAnalysisEnvelope(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_RMS;
            m_CommandTable.Add(iKey, new CommandAnalysisRMS(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_PWR;
            m_CommandTable.Add(iKey, new CommandAnalysisPWR(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_OSA_POWER_MONITOR;
            m_CommandTable.Add(iKey, new CommandPowerMonitor(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCALE_LINEAR;
            m_CommandTable.Add(iKey, new CommandLinearScale(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCALE_LOG;
            m_CommandTable.Add(iKey, new CommandLogScale(iKey));

            // MKR1 and MKR2 map to wave markers A and B, and MKR3 and MKR4 map to level markers C
            // and D, even though all four keys end in _WL.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_MKR1_WL;
            m_CommandTable.Add(iKey, new CommandWaveMarkerA(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_MKR2_WL;
            m_CommandTable.Add(iKey, new CommandWaveMarkerB(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_MKR3_WL;
            m_CommandTable.Add(iKey, new CommandLevelMarkerC(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ANALYSIS_MKR4_WL;
            m_CommandTable.Add(iKey, new CommandLevelMarkerD(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_MKR_MARKER;
            m_CommandTable.Add(iKey, new CommandTraceMarker(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_MKR_DELTA;
            m_CommandTable.Add(iKey, new CommandDeltaMarker(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_ERASE_OVERLAP_TRACE;
            m_CommandTable.Add(iKey, new CommandEraseOverlap(iKey));

            #endregion

            // These WFIL entries lie outside any #region, which changes nothing about how they are
            // stored or found.
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_DISP;
            m_CommandTable.Add(iKey, new CommandWFILDisp(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_UNIT;
            m_CommandTable.Add(iKey, new CommandWFILUnit(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_SLV;
            m_CommandTable.Add(iKey, new CommandWFILSlv(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_STHR;
            m_CommandTable.Add(iKey, new CommandWFILSthr(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_CHDT;
            m_CommandTable.Add(iKey, new CommandWFILChdt(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_TCL;
            m_CommandTable.Add(iKey, new CommandWFILTcl(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_BWCL;
            m_CommandTable.Add(iKey, new CommandWFILBwcl(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_LVL;
            m_CommandTable.Add(iKey, new CommandWFILLvl(iKey));
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_WFIL_RPS;
            m_CommandTable.Add(iKey, new CommandWFILRps(iKey));

            #region SCPI
            //SCPI CALCulate:AP
            iKey = (long)IDOfOSADocCommands.OSA_CMD_SCPI_CALC_A_STATE;
            // OSA_CMD_SCPI_CALC_A_STATE maps to CommandCalcApStateSCPI, and OSA_CMD_SCPI_CALC_A_ON
            // maps to CommandCalcAnsStateSCPI. The class names do not mirror the keys, so check
            // each pairing here before changing either one.
            m_CommandTable.Add(iKey, new CommandCalcApStateSCPI(iKey));

            iKey = (long)IDOfOSADocCommands.OSA_CMD_SCPI_CALC_A_ON;
            m_CommandTable.Add(iKey, new CommandCalcAnsStateSCPI(iKey));

            iKey = (long)IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_MATH_STATE;
            m_CommandTable.Add(iKey, new Command_SCPI_CALCulateMathState(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_MAXIMUM_STATE;
            m_CommandTable.Add(iKey, new Command_SCPI_CALCulateMaximumState(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_MINIMUM_STATE;
            m_CommandTable.Add(iKey, new Command_SCPI_CALCulateMinimumState(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_AVERAGE_STATE;
            m_CommandTable.Add(iKey, new Command_SCPI_CALCulateAverageState(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_CALC_AVERAGE_COUNT;
            m_CommandTable.Add(iKey, new Command_SCPI_CALCulateAverageCount(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_TRACE_ATTRIBUTE_TRA_TRJ_A_J;
            m_CommandTable.Add(iKey, new Command_SCPI_TraceAttributeTra_Trj_A_j(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_TRACE_ATTRIBUTE_RAVG_TRA_TRJ_A_J;
            m_CommandTable.Add(iKey, new Command_SCPI_TraceAttributeRavgTra_Trj_A_j(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_TRACE_STATE_TRA_TRJ_A_J;
            m_CommandTable.Add(iKey, new Command_SCPI_TraceStateTra_Trj_A_j(iKey));

            //OSA_FEED
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_OSA_CONTROL_FEED;
            m_CommandTable.Add(iKey, new Command_SCPI_TraceFeedControl(iKey));

            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_PARAM_OSA_CONTROL_MMEM_STORE_TRACE;
            m_CommandTable.Add(iKey, new Command_SCPI_MMEMory_STORe_TRACe(iKey));

            //SCPI INIT:IMM
            iKey = (long)OsaClassLibrary.IDOfOSADocCommands.OSA_CMD_SCPI_SWEEP_START;
            // The sweep-start command goes through the same table as every other command. It is
            // therefore subject to the same sweep-stop flag reset in ExecuteCommand before it
            // runs.
            m_CommandTable.Add(iKey, new CommandInitImmSeqSCPI(iKey));
            #endregion


        }

        // command 실행 함수
        public ReturnStatus ExecuteCommand(DocMsg msg)
        {
            // Returned unchanged when msg.ID is not registered, so a caller sees the same NOERROR
            // for an unknown ID as for a command that succeeded.
            ReturnStatus rsl = ReturnStatus.NOERROR;
            Int64 iKey = msg.ID;

            if (m_CommandTable.ContainsKey(iKey))
            {
                // The calculate flag is reset to CALC_FLG_0 only for registered IDs and only while
                // sweeping is stopped. During a sweep the flag is left as it is, and the command
                // runs with whatever value it already holds.
                if (DocParamLib.GetInstance().IsSweepStop())
                {
                    // param 채우는데 사용되는 flg 초기화
                    OSADocument.Instance().MeasureCtrl.SetCalculateFlg((int)EnumCalcFlg.CALC_FLG_0);
                }
                // The cast requires every table value to derive from OsaBaseCommand. Any value
                // that did not would throw InvalidCastException here, and this method has no catch
                // for it.
                OsaBaseCommand command = (OsaBaseCommand)(m_CommandTable[iKey]);
                // The same command object handles every message with this ID. Whatever state it
                // keeps therefore carries over from one call to the next until CreateTable
                // rebuilds the table.
                rsl = command.ReceiveFuncImpl(msg);
            }
            return rsl;
        }
    }
}
