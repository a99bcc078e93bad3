/*
 * Builds the table that maps numeric parse ids to parser objects and returns it to the caller. The
 * constructor reads the OSADocument singleton and keeps its platform, parameter array and trace
 * collection in fields. It then calls the virtual Create, which allocates one array covering ids
 * 10000 to 10261 and stores each handler at index id minus 10000. Some handlers are built with
 * their own id, others with a different number, a message kind and type, a trace index, or a
 * DocParamList taken from the document's parameter array, so that array has to be filled before
 * this class is constructed.
 */
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
	//Parse
	public class CreateParseParameter
	{
		/// <summary>
		/// Assigned from the singleton in the constructor before Create runs, so Create and any
		/// override can read it.
		/// </summary>
		private OSADocument m_OSADoc;
		private Platform m_Platform;
		/// <summary>
		/// Parameter array of the document, read by Create through fixed indices; the highest index
		/// read is 583, so the array needs at least 584 elements when Create runs.
		/// </summary>
		private ParamBaseDoc[] m_ParamArray;
		private TraceCollection m_TraceCollection;

		/// <summary>
		/// The table is built during construction and leaves only through the out parameter; no
		/// field keeps a reference to it.
		/// </summary>
		public CreateParseParameter(out ParseBaseParam[] parse)
		{
			// Every field is filled from this one instance, so all of them reflect the document's
			// state at the moment of construction.
			m_OSADoc = OSADocument.Instance();
			m_Platform = m_OSADoc.SaPlatform;
			m_ParamArray = m_OSADoc.SaParamArray;
			m_TraceCollection = m_OSADoc.TraceDatas;
			// Create is virtual and is called from this base constructor, so an override runs
			// before the body of a derived class's constructor; it can rely on the four fields set
			// above but not on anything a derived constructor sets.
			this.Create(out parse);
		}

		/// <summary>
		/// Fills the table slot by slot. Each slot is written at most once, so the order of the
		/// assignments below does not matter; several are out of numeric order, such as 10015
		/// before 10012.
		/// </summary>
		public virtual void Create(out ParseBaseParam[] parse)
		{
			// dMin is the id stored at index 0 and dMax is one past the last id; they fix both the
			// array length and the id-to-index offset.
			long dMin = 10000;
			long dMax = 10262;

			// Length is 10262 - 10000 = 262, so valid indices are 0 to 261 and ids 10000 to 10261.
			// Slots never assigned below stay null: id 10000, id 10261, and the ranges
			// 10122-10132, 10140-10146, 10154-10160 and 10168-10174. An id below 10000 or above
			// 10261 gives an index outside the array.
			parse = new ParseBaseParam[dMax - dMin];			
			// Worked example: id 10001 gives index 10001 - 10000 = 1. Numeric handlers such as
			// this one receive a number other than their own id.
			parse[10001 - dMin] = new ParseParamNum(101);
			parse[10002 - dMin] = new ParseParamNum(112, 10);
			parse[10003 - dMin] = new ParseParamWavelength(123);
			parse[10004 - dMin] = new ParseParamWavelength(134);
			// List queries are bound to one element of the parameter array; the cast throws if
			// that element is not a DocParamList, while a null element passes the cast as null.
			parse[10005 - dMin] = new ParseParamListQuery(10005, (DocParamList)m_ParamArray[145]);
			// Slots 10006 and 10011 both build a wave data request and differ only in the first
			// argument, 0 or 1.
			parse[10006 - dMin] = new ParseParamExec(0, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_WAVEDATA);
			parse[10007 - dMin] = new ParseParamListQuery(10007, (DocParamList)m_ParamArray[159]);
			parse[10008 - dMin] = new ParseParamLogScale(10008);
			parse[10009 - dMin] = new ParseParamRefLevel(10009);
			parse[10010 - dMin] = new ParseParamLinearScale(10010);
			parse[10011 - dMin] = new ParseParamExec(1, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_WAVEDATA);
			parse[10013 - dMin] = new ParseParamListQuery(10013, (DocParamList)m_ParamArray[189]);
			parse[10014 - dMin] = new ParseParamNum(190);
			parse[10015 - dMin] = new ParseParamVBWFast(10015, (DocParamList)m_ParamArray[201]);
			parse[10012 - dMin] = new ParseParamListQuery(10012, (DocParamList)m_ParamArray[178]);
			parse[10016 - dMin] = new ParseParamPointAverage(10016);
			parse[10017 - dMin] = new ParseParamNum(234);
			parse[10018 - dMin] = new ParseParamListQuery(10018, (DocParamList)m_ParamArray[245]);
			parse[10020 - dMin] = new ParseParamListQuery(10020, (DocParamList)m_ParamArray[378]);
			parse[10019 - dMin] = new ParseParamListQuery(10019, (DocParamList)m_ParamArray[256]);
			// Slots 10021 and 10022 share the same number and start message and differ only in the
			// sweep type passed, SINGLE or RPT.
			parse[10021 - dMin] = new ParseParamExecSweep(487, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_START, SweepTypeList.SINGLE);
			parse[10022 - dMin] = new ParseParamExecSweep(487, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_START, SweepTypeList.RPT);
			// The stop request takes no sweep type, unlike the start entries just above.
			parse[10023 - dMin] = new ParseParamExec(0, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_STOP);
			// Uses the same number as the two sweep entries but sends the auto measure message
			// with sweep type PRE.
			parse[10024 - dMin] = new ParseParamAutoMeasure(487, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_AUTOMEASURE, SweepTypeList.PRE);
			parse[10025 - dMin] = new ParseParamMeasMode(10025);
			parse[10026 - dMin] = new ParseParamIntervalTime(10026);
			parse[10027 - dMin] = new ParseParamListQuery(10027, (DocParamList)m_ParamArray[389]);
			parse[10028 - dMin] = new ParseParamExtTriggerDelayTime(10028);
			parse[10029 - dMin] = new ParseParamSpectrum(10029);
			parse[10030 - dMin] = new ParseParamTraceMarker(10030);
			parse[10031 - dMin] = new ParseParamDeltaMarker(10031);
			parse[10032 - dMin] = new ParseParamWavelengthMarker(10032);
			parse[10033 - dMin] = new ParseParamWavelengthMarker(10033);
			parse[10034 - dMin] = new ParseParamLevelMarker(10034);
			parse[10035 - dMin] = new ParseParamLevelMarker(10035);
			parse[10036 - dMin] = new ParseParamExec(0, DocMsgKind.REQ_RSP,
				DocMsgType.M_MEAS_WAVEDATASTEP);
			parse[10037 - dMin] = new ParseParamPeakSearch(10037);
			parse[10038 - dMin] = new ParseParamDipSearch(10038);
			parse[10039 - dMin] = new ParseParamAnalysis(10039);
			parse[10040 - dMin] = new ParseParamAnalysisResult(10040);
			parse[10041 - dMin] = new ParseParamDispMode(10041);
			// Index 270 of the parameter array is also given to the trace feed control entry at id
			// 10259, so both handlers receive the same element.
			parse[10042 - dMin] = new ParseParamListQuery(10042, (DocParamList)m_ParamArray[270]);
			// Ids 10043 to 10052 map in order to traces TRA to TRJ, so the trace is the id minus
			// 10043 counted from TRA; for example, 10047 gives TRE. The DQ, DB and DC blocks below
			// follow the same pattern from their own first ids.
			parse[10043 - dMin] = new ParseParamMemoryDM(10043, TraceIndex.TRA);
			parse[10044 - dMin] = new ParseParamMemoryDM(10044, TraceIndex.TRB);
			parse[10045 - dMin] = new ParseParamMemoryDM(10045, TraceIndex.TRC);

			parse[10046 - dMin] = new ParseParamMemoryDM(10046, TraceIndex.TRD);
			parse[10047 - dMin] = new ParseParamMemoryDM(10047, TraceIndex.TRE);
			parse[10048 - dMin] = new ParseParamMemoryDM(10048, TraceIndex.TRF);
			parse[10049 - dMin] = new ParseParamMemoryDM(10049, TraceIndex.TRG);
			parse[10050 - dMin] = new ParseParamMemoryDM(10050, TraceIndex.TRH);
			parse[10051 - dMin] = new ParseParamMemoryDM(10051, TraceIndex.TRI);
			parse[10052 - dMin] = new ParseParamMemoryDM(10052, TraceIndex.TRJ);
			parse[10053 - dMin] = new ParseParamMemoryDQ(10053, TraceIndex.TRA);
			parse[10054 - dMin] = new ParseParamMemoryDQ(10054, TraceIndex.TRB);
			parse[10055 - dMin] = new ParseParamMemoryDQ(10055, TraceIndex.TRC);
			parse[10056 - dMin] = new ParseParamMemoryDQ(10056, TraceIndex.TRD);
			parse[10057 - dMin] = new ParseParamMemoryDQ(10057, TraceIndex.TRE);
			parse[10058 - dMin] = new ParseParamMemoryDQ(10058, TraceIndex.TRF);
			parse[10059 - dMin] = new ParseParamMemoryDQ(10059, TraceIndex.TRG);
			parse[10060 - dMin] = new ParseParamMemoryDQ(10060, TraceIndex.TRH);
			parse[10061 - dMin] = new ParseParamMemoryDQ(10061, TraceIndex.TRI);
			parse[10062 - dMin] = new ParseParamMemoryDQ(10062, TraceIndex.TRJ);
			parse[10063 - dMin] = new ParseParamMemoryDB(10063, TraceIndex.TRA);
			parse[10064 - dMin] = new ParseParamMemoryDB(10064, TraceIndex.TRB);
			parse[10065 - dMin] = new ParseParamMemoryDB(10065, TraceIndex.TRC);
			parse[10066 - dMin] = new ParseParamMemoryDB(10066, TraceIndex.TRD);
			parse[10067 - dMin] = new ParseParamMemoryDB(10067, TraceIndex.TRE);

			parse[10068 - dMin] = new ParseParamMemoryDB(10068, TraceIndex.TRF);
			parse[10069 - dMin] = new ParseParamMemoryDB(10069, TraceIndex.TRG);
			parse[10070 - dMin] = new ParseParamMemoryDB(10070, TraceIndex.TRH);
			parse[10071 - dMin] = new ParseParamMemoryDB(10071, TraceIndex.TRI);
			parse[10072 - dMin] = new ParseParamMemoryDB(10072, TraceIndex.TRJ);

			// The DC block sits at 10104 to 10113, after ids that are assigned further down (10073
			// onward), so the ids are not filled in numeric order.
			parse[10104 - dMin] = new ParseParamMemoryDC(10104, TraceIndex.TRA);
			parse[10105 - dMin] = new ParseParamMemoryDC(10105, TraceIndex.TRB);
			parse[10106 - dMin] = new ParseParamMemoryDC(10106, TraceIndex.TRC);
			parse[10107 - dMin] = new ParseParamMemoryDC(10107, TraceIndex.TRD);
			parse[10108 - dMin] = new ParseParamMemoryDC(10108, TraceIndex.TRE);

			parse[10109 - dMin] = new ParseParamMemoryDC(10109, TraceIndex.TRF);
			parse[10110 - dMin] = new ParseParamMemoryDC(10110, TraceIndex.TRG);
			parse[10111 - dMin] = new ParseParamMemoryDC(10111, TraceIndex.TRH);
			parse[10112 - dMin] = new ParseParamMemoryDC(10112, TraceIndex.TRI);
			parse[10113 - dMin] = new ParseParamMemoryDC(10113, TraceIndex.TRJ);
			parse[10073 - dMin] = new ParseParamApp(10073);
			parse[10074 - dMin] = new ParseParamAppResult(10074);
			parse[10075 - dMin] = new ParseParamPowerMonitor(10075, (DocParamList)m_ParamArray[433]);
			parse[10076 - dMin] = new ParseParamPowerMonitorResult(10076); 
			parse[10077 - dMin] = new ParseParamZoneMarker(10077);
			parse[10078 - dMin] = new ParseParamTitleErase(10078);
			// Id 10121 is the highest id below the first unassigned range, which starts at 10122.
			parse[10121 - dMin] = new ParseParamTitleChange(10121);
			parse[10079 - dMin] = new ParseParamNum(437);
			parse[10080 - dMin] = new ParseParamNum(438);
			parse[10081 - dMin] = new ParseParamListQuery(10081, (DocParamList)m_ParamArray[492]);
			parse[10082 - dMin] = new ParseParamListQuery(10082, (DocParamList)m_ParamArray[167]);
			parse[10083 - dMin] = new ParseParamVideoAMPOffset(10083);
			parse[10084 - dMin] = new ParseParamWavelengthCal3(10084);
			parse[10085 - dMin] = new ParseParamListQuery(10085, (DocParamList)m_ParamArray[445]);
			parse[10086 - dMin] = new ParseParamResolutionCal(10086);
			parse[10087 - dMin] = new ParseParamWavelength2(10087);
			parse[10088 - dMin] = new ParseParamTraceType(10088);
			parse[10089 - dMin] = new ParseParamStorageMode(10089);
			parse[10090 - dMin] = new ParseParamFormula(10090);
			parse[10091 - dMin] = new ParseParamDisplay(10091);
			parse[10092 - dMin] = new ParseParamGetHardCopyData(10092);
			// Ids 10093 and 10094 share the name "WaveData" and extension ".csv" and differ only
			// in the first number, 10 or 11; id 10260 below uses another class with 10 and the
			// same two strings.
			parse[10093 - dMin] = new ParseParamSvcsvwave(10, "WaveData", ".csv");
			parse[10094 - dMin] = new ParseParamSvcsvwave(11, "WaveData", ".csv");
			parse[10095 - dMin] = new ParseParamWavelengthCal(10095);
			parse[10096 - dMin] = new ParseParamAutoAlignment(10096);
			parse[10097 - dMin] = new ParseParamZeroCal(10097);
			parse[10098 - dMin] = new ParseParamRefreshSweep(10098);
			parse[10099 - dMin] = new ParseParamListQuery(10099, (DocParamList)m_ParamArray[422]);
			parse[10100 - dMin] = new ParseParamListQuery(10100, (DocParamList)m_ParamArray[576]);
			// The entries at 10102 and 10103 each pair a small number with a REQ_RSP message kind
			// and their own message type, instead of passing the id.
			parse[10102 - dMin] = new ParseParamArDbgFram(31, DocMsgKind.REQ_RSP,
				DocMsgType.M_ARDBG_FRAMESIZE);
			parse[10114 - dMin] = new ParseParamHead(10114);
			parse[10115 - dMin] = new ParseParamMemorySelect(10115);
			// Index 440 of the parameter array is also given to the list query at id 10258, so
			// both handlers receive the same element.
			parse[10101 - dMin] = new ParseParamListQuery(10101, (DocParamList)m_ParamArray[440]);
			parse[10116 - dMin] = new ParseParamListQuery(10116, (DocParamList)m_ParamArray[582]);
			parse[10117 - dMin] = new ParseParamListQuery(10117, (DocParamList)m_ParamArray[583]);
			parse[10118 - dMin] = new ParseParamPPVal(584);
			parse[10119 - dMin] = new ParseParamPP(10119);
			// Ids 10182 to 10188 form a block of seven handlers of one class, each given its own
			// id; the blocks that follow up to 10217 use the same layout.
			parse[10182 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10182);
			parse[10183 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10183);
			parse[10184 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10184);
			parse[10185 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10185);
			parse[10186 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10186);
			parse[10187 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10187);
			parse[10188 - dMin] = new ParseParam_SCPI_CALCulateSourceData(10188);

			parse[10190 - dMin] = new ParseParam_SCPI_CALCulateMathState(10190);
			parse[10191 - dMin] = new ParseParam_SCPI_CALCulateMathState(10191);
			parse[10192 - dMin] = new ParseParam_SCPI_CALCulateMathState(10192);
			parse[10193 - dMin] = new ParseParam_SCPI_CALCulateMathState(10193);
			parse[10194 - dMin] = new ParseParam_SCPI_CALCulateMathState(10194);
			parse[10195 - dMin] = new ParseParam_SCPI_CALCulateMathState(10195);
			parse[10196 - dMin] = new ParseParam_SCPI_CALCulateMathState(10196);

			parse[10197 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10197);
			parse[10198 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10198);
			parse[10199 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10199);
			parse[10200 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10200);
			parse[10201 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10201);
			parse[10202 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10202);
			parse[10203 - dMin] = new ParseParam_SCPI_CALCulateMaximumState(10203);
			parse[10204 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10204);
			parse[10205 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10205);
			parse[10206 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10206);
			parse[10207 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10207);
			parse[10208 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10208);
			parse[10209 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10209);
			parse[10210 - dMin] = new ParseParam_SCPI_CALCulateMinimumState(10210);

			parse[10211 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10211);
			parse[10212 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10212);
			parse[10213 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10213);
			parse[10214 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10214);
			parse[10215 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10215);
			parse[10216 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10216);
			parse[10217 - dMin] = new ParseParam_SCPI_CALCulateAverageState(10217);
			// Ids 10218 to 10224 are all built with 234 instead of their own id. That is the same
			// number used for the numeric entry at 10017 and for the block at 10236 to 10246.
			parse[10218 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);
			parse[10219 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);
			parse[10220 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);
			parse[10221 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);
			parse[10222 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);
			parse[10223 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);
			parse[10224 - dMin] = new ParseParam_SCPI_CALCulateAverageCount(234);

			// This block covers eleven ids, 10225 to 10235, each passed as its own argument; the
			// two blocks after it are also eleven ids long.
			parse[10225 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10225);
			parse[10226 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10226);
			parse[10227 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10227);
			parse[10228 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10228);
			parse[10229 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10229);
			parse[10230 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10230);
			parse[10231 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10231);
			parse[10232 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10232);
			parse[10233 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10233);
			parse[10234 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10234);
			parse[10235 - dMin] = new ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(10235);

			// All eleven entries from 10236 to 10246 receive 234, not their id.
			parse[10236 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10237 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10238 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10239 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10240 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10241 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10242 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10243 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10244 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10245 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);
			parse[10246 - dMin] = new ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(234);

			parse[10247 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10247);
			parse[10248 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10248);
			parse[10249 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10249);
			parse[10250 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10250);
			parse[10251 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10251);
			parse[10252 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10252);
			parse[10253 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10253);
			parse[10254 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10254);
			parse[10255 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10255);
			parse[10256 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10256);
			parse[10257 - dMin] = new ParseParam_SCPI_TraceStateTRA_TRJ_A_J(10257);

			// Also takes parameter array element 270.
			parse[10259 - dMin] = new ParseParam_SCPI_Trace_Feed_Control(10259, (DocParamList)m_ParamArray[270]);
			parse[10260 - dMin] = new ParseParam_SCPI_MMEMory_STORe_TRACe(10, "WaveData", ".csv");
			// Assigned after 10259 and 10260, which has no effect on the result because each slot
			// is written once.
			parse[10258 - dMin] = new ParseParamListQuery(10258, (DocParamList)m_ParamArray[440]);

			// Placed here out of numeric order; slot 10103 sits between the DbgFram entry at 10102
			// and the DC block that starts at 10104.
			parse[10103 - dMin] = new ParseParamQcnt(32, DocMsgKind.REQ_RSP,
				DocMsgType.M_ARDBG_MCNT);
			parse[10120 - dMin] = new ParseParamEraseOverlap(10120);

			// Each block of seven starts with TraceIndex.NUM and then runs TRA to TRF. This block
			// covers 10133 to 10139, and the next three start at 10147, 10161 and 10175, with
			// unassigned gaps of seven ids between them.
			parse[10133 - dMin] = new ParseParamCalcApStateSCPI(10133, TraceIndex.NUM);
			parse[10134 - dMin] = new ParseParamCalcApStateSCPI(10134, TraceIndex.TRA);
			parse[10135 - dMin] = new ParseParamCalcApStateSCPI(10135, TraceIndex.TRB);
			parse[10136 - dMin] = new ParseParamCalcApStateSCPI(10136, TraceIndex.TRC);
			parse[10137 - dMin] = new ParseParamCalcApStateSCPI(10137, TraceIndex.TRD);
			parse[10138 - dMin] = new ParseParamCalcApStateSCPI(10138, TraceIndex.TRE);
			parse[10139 - dMin] = new ParseParamCalcApStateSCPI(10139, TraceIndex.TRF);

			parse[10147 - dMin] = new ParseParamCalcAnaStateSCPI(10147, TraceIndex.NUM);
			parse[10148 - dMin] = new ParseParamCalcAnaStateSCPI(10148, TraceIndex.TRA);
			parse[10149 - dMin] = new ParseParamCalcAnaStateSCPI(10149, TraceIndex.TRB);
			parse[10150 - dMin] = new ParseParamCalcAnaStateSCPI(10150, TraceIndex.TRC);
			parse[10151 - dMin] = new ParseParamCalcAnaStateSCPI(10151, TraceIndex.TRD);
			parse[10152 - dMin] = new ParseParamCalcAnaStateSCPI(10152, TraceIndex.TRE);
			parse[10153 - dMin] = new ParseParamCalcAnaStateSCPI(10153, TraceIndex.TRF);

			// Same class and trace sequence as the block at 10133, on ids 10161 to 10167.
			parse[10161 - dMin] = new ParseParamCalcApStateSCPI(10161, TraceIndex.NUM);
			parse[10162 - dMin] = new ParseParamCalcApStateSCPI(10162, TraceIndex.TRA);
			parse[10163 - dMin] = new ParseParamCalcApStateSCPI(10163, TraceIndex.TRB);
			parse[10164 - dMin] = new ParseParamCalcApStateSCPI(10164, TraceIndex.TRC);
			parse[10165 - dMin] = new ParseParamCalcApStateSCPI(10165, TraceIndex.TRD);
			parse[10166 - dMin] = new ParseParamCalcApStateSCPI(10166, TraceIndex.TRE);
			parse[10167 - dMin] = new ParseParamCalcApStateSCPI(10167, TraceIndex.TRF);

			// Same class and trace sequence as the block at 10147, on ids 10175 to 10181.
			parse[10175 - dMin] = new ParseParamCalcAnaStateSCPI(10175, TraceIndex.NUM);
			parse[10176 - dMin] = new ParseParamCalcAnaStateSCPI(10176, TraceIndex.TRA);
			parse[10177 - dMin] = new ParseParamCalcAnaStateSCPI(10177, TraceIndex.TRB);
			parse[10178 - dMin] = new ParseParamCalcAnaStateSCPI(10178, TraceIndex.TRC);
			parse[10179 - dMin] = new ParseParamCalcAnaStateSCPI(10179, TraceIndex.TRD);
			parse[10180 - dMin] = new ParseParamCalcAnaStateSCPI(10180, TraceIndex.TRE);
			parse[10181 - dMin] = new ParseParamCalcAnaStateSCPI(10181, TraceIndex.TRF);


			// Id 10189 lies between the source data block, which ends at 10188, and the math state
			// block, which starts at 10190.
			parse[10189 - dMin] = new ParseParamInitImmSeqSCPI(10189);
		}
	}
}
