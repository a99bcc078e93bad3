/*
 * Builds the remote command table for OsaRemote, pairing each accepted command spelling with a
 * numeric id and with an array that describes its parameters. Everything happens in one method, in
 * three layers. Token lists (RemoteCommandString arrays) pair each accepted word or number with a
 * long value. Parameter arrays (RemoteCommandParam) point either at one of those token lists or at
 * a unit from GetCommonParamUnit. The returned RemoteCommandTable rows tie a short mnemonic or a
 * colon-separated SCPI path to an id and one parameter array. Each layer refers to locals declared
 * above it, so the declarations must keep this order.
 */
using AppMainPlatform;

namespace OsaDocument
{
    public partial class OsaRemote : BaseRemote
    {
        /// <summary>
        /// Allocates every token list, parameter array and row afresh on each call, with no
        /// caching, so two calls return distinct arrays. The only outside call is
        /// GetCommonParamUnit, made once for each parameter entry that carries a unit. Many
        /// parameter arrays are handed to more than one row as the same array reference. Editing
        /// one declaration, such as prmValue, prmOnOffState or prmAtt, therefore changes every row
        /// that names it, not just the one being looked at.
        /// </summary>
        private RemoteCommandTable[] CreateCommandTable()
        {
            // Two medium tokens, AIR valued 0 and VACUUM valued 1. The list feeds prmCount, which
            // only the WDP row uses. The SCPI medium rows on the same id 10005 use rmdAna4
            // instead, which also accepts VAC and the digits 0 and 1. So the short WDP form
            // accepts fewer spellings than the SCPI form of the same id.
            var rmdAir = new RemoteCommandString[] {
                new RemoteCommandString("AIR"           ,0L ),
                new RemoteCommandString("VACUUM"        ,1L ),
            };

            // LOG maps to 0 and LIN to 1. Only prmNum uses this list, and prmNum feeds the LVS
            // row. The same two words reappear with digit aliases in rmdAna3, which serves the
            // SCPI spacing rows. Changing one list does not change the other.
            var rmdLogLin = new RemoteCommandString[] {
                new RemoteCommandString("LOG"           ,0L ),
                new RemoteCommandString("LIN"           ,1L ),
            };

            // In this encoding ON is 0 and OFF is 1, and the digit aliases follow the words. "1"
            // maps to 0 like ON, and "0" maps to 1 like OFF, so ON or 1 both give the value 0.
            // rmdAna2 holds the same four pairs in a separate array, while rmdOnOff1 uses the
            // opposite encoding. Check which list a parameter points at before editing either.
            var rmdOnOff = new RemoteCommandString[] {
                new RemoteCommandString("ON"            ,0L ),
                new RemoteCommandString("OFF"           ,1L ),
                new RemoteCommandString("0"             ,1L ),
                new RemoteCommandString("1"             ,0L ),
            };

            // Several spellings share each value. "1.0", "1" and "1.00" all yield 0; "0.5" and
            // "0.50" yield 1; "0.2" and "0.20" yield 2; "0.1" and "0.10" yield 3. "0.07", "0.05"
            // and "0.03" each have a single spelling, for 4, 5 and 6. Twelve strings therefore
            // cover seven values, and a new spelling of an existing setting must repeat that
            // setting's value rather than take the next index. The list feeds prmResWl for the RES
            // row.
            var rmdResWl = new RemoteCommandString[] {
                new RemoteCommandString("1.0"           ,0L),
                new RemoteCommandString("1"             ,0L),
                new RemoteCommandString("1.00"          ,0L),
                new RemoteCommandString("0.5"           ,1L),
                new RemoteCommandString("0.50"          ,1L),
                new RemoteCommandString("0.2"           ,2L),
                new RemoteCommandString("0.20"          ,2L),
                new RemoteCommandString("0.1"           ,3L),
                new RemoteCommandString("0.10"          ,3L),
                new RemoteCommandString("0.07"          ,4L),
                new RemoteCommandString("0.05"          ,5L),
                new RemoteCommandString("0.03"          ,6L),
            };

            // Each value has two spellings, a unit-word form and a bare number: "1MHZ" and
            // "1000000" both yield 0, and "2KHZ" and "2000" both yield 6. Values do not follow
            // list position. Down the word half they run 0, 1, 2, 6, 3, 7, 4, 5, 8, 9, so 2KHZ
            // sits between 10KHZ and 1KHZ yet carries 6. Every entry passes CastType.Output and
            // false, unlike the two-argument tokens in most other lists. Only prmRes refers to
            // this list, and prmRes is attached to the VBW row.
            var rmdRes = new RemoteCommandString[] {
                new RemoteCommandString("1MHZ"          ,0L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("100KHZ"        ,1L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("10KHZ"         ,2L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("2KHZ"          ,6L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("1KHZ"          ,3L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("200HZ"         ,7L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("100HZ"         ,4L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("10HZ"          ,5L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("1KHZFAST"      ,8L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("200HZFAST"     ,9L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("1000000"       ,0L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("100000"        ,1L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("10000"         ,2L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("2000"          ,6L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("1000"          ,3L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("200"           ,7L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("100"           ,4L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("10"            ,5L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("1000FAST"      ,8L, RemoteCommandString.CastType.Output,false),
                new RemoteCommandString("200FAST"       ,9L, RemoteCommandString.CastType.Output,false),
            };

            // OFF is 0, and the odd numbers 3 through 11 map to 1 through 5 in order, so "7"
            // yields 3 and "11" yields 5. This list is used by prmSmooth, which serves the SMT row
            // and :SENSe:SETTing:SMOoth, both on id 10018. No other parameter array points at it.
            var rmdVbw = new RemoteCommandString[] {
                new RemoteCommandString("OFF"   ,0L ),
                new RemoteCommandString("3"     ,1L ),
                new RemoteCommandString("5"     ,2L ),
                new RemoteCommandString("7"     ,3L ),
                new RemoteCommandString("9"     ,4L ),
                new RemoteCommandString("11"    ,5L )
            };

            // Ten point-count tokens, "51" through "50001", valued 0 through 9 in list order, so
            // "2001" yields 5 and "50001" yields 9. All carry CastType.Output and false. Only
            // prmPoint refers to this list, for the MPT row on id 10019. The SCPI rows on that id
            // take prmValue, prmTracPoin or prmTraceSel instead, so they never pass through these
            // tokens.
            var rmdSmt = new RemoteCommandString[] {
                new RemoteCommandString("51"     ,0L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("101"    ,1L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("251"    ,2L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("501"    ,3L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("1001"   ,4L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("2001"   ,5L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("5001"   ,6L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("10001"  ,7L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("20001"  ,8L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("50001"  ,9L, RemoteCommandString.CastType.Output,false ),
            };

            // Six search tokens valued 0 to 5 in list order, so LEFT yields 4. prmPks and prmDps
            // both point at this one array, so PKS and DPS accept the same words. The SCPI marker
            // search rows on their ids, 10037 and 10038, carry no parameter array. They spell the
            // direction in the path instead, as in MAXimum:NEXT or MINimum:LEFT.
            var rmdMk = new RemoteCommandString[] {
                new RemoteCommandString("PEAK"  ,0L ),
                new RemoteCommandString("DIP"   ,1L ),
                new RemoteCommandString("NEXT"  ,2L ),
                new RemoteCommandString("LAST"  ,3L ),
                new RemoteCommandString("LEFT"  ,4L ),
                new RemoteCommandString("RIGHT" ,5L ),
            };

            // NRMZ is 0 and NRM is 1. The list is reached only through prmDsp, which serves the
            // DSP row and :CALCulate:MATH:TRX:NORMalize, both on id 10041.
            var rmdVbm = new RemoteCommandString[] {
                new RemoteCommandString("NRMZ"  ,0L ),
                new RemoteCommandString("NRM"   ,1L ),
            };

            // OFF plus seven named items, valued 0 to 7 in list order. prmExecAnalysis uses this
            // list twice: as the first entry of its group 0 and as the only token entry of its
            // group 1, both for the ANA row. The names from THR onward are copied by value into
            // rmdAnaCat, so an edit here does not carry over there.
            var rmdAna = new RemoteCommandString[] {
                new RemoteCommandString("OFF"   ,0L ),
                new RemoteCommandString("THR"   ,1L ),
                new RemoteCommandString("NDB"   ,2L ),
                new RemoteCommandString("SMSR"  ,3L ),
                new RemoteCommandString("ENV"   ,4L ),
                new RemoteCommandString("RMS"   ,5L ),
                new RemoteCommandString("RMSA"  ,6L ),
                new RemoteCommandString("PWR"   ,7L ),
            };

            // Single letters A through J valued 0 through 9, so "C" yields 2 and "J" yields 9.
            // This is one of the most widely shared lists. prmTsl, prmMsl and prmEov point at it,
            // and it supplies the leading letter entries of prmThresh, prmDrange2, prmFarea and
            // prmTmd. Adding or renumbering a letter here changes every one of those commands at
            // once.
            var rmdDsp = new RemoteCommandString[] {
                new RemoteCommandString("A"     ,0L ),
                new RemoteCommandString("B"     ,1L ),
                new RemoteCommandString("C"     ,2L ),
                new RemoteCommandString("D"     ,3L ),
                new RemoteCommandString("E"     ,4L ),
                new RemoteCommandString("F"     ,5L ),
                new RemoteCommandString("G"     ,6L ),
                new RemoteCommandString("H"     ,7L ),
                new RemoteCommandString("I"     ,8L ),
                new RemoteCommandString("J"     ,9L ),
            };

            // WRITE, FIX, CALC and BLANK, valued 0 to 3. The TSL row's own prmTsl does not use
            // this list; it points at rmdDsp. This list appears as the second entry of prmThresh,
            // which serves TTP, and of prmMathStat, which serves the seven
            // :CALCulate<n>:MATH:STATe rows.
            var rmdTsl = new RemoteCommandString[] {
                new RemoteCommandString("WRITE"  ,0L ),
                new RemoteCommandString("FIX"    ,1L ),
                new RemoteCommandString("CALC"   ,2L ),
                new RemoteCommandString("BLANK"  ,3L ),
            };

            // OFF, MAX, MIN, AVS and OVL, valued 0 to 4 in list order. It appears only as the
            // second entry of prmDrange2, which serves SMD and :TRACe:STORage, both on id 10089.
            var rmdDsm = new RemoteCommandString[] {
                new RemoteCommandString("OFF"   ,0L ),
                new RemoteCommandString("MAX"   ,1L ),
                new RemoteCommandString("MIN"   ,2L ),
                new RemoteCommandString("AVS"   ,3L ),
                new RemoteCommandString("OVL"   ,4L ),
            };

            // OFF plus nine names, valued 0 to 9. It heads both groups of prmExecAnalysis2, the
            // array of the AP row and of the seven :CALCulate<n>:SOURce:TEST rows. rmdAnaCat
            // repeats these ten pairs word for word and then adds the rmdAna names. Since the
            // pairs are copied and not referenced, an edit here must be repeated in rmdAnaCat to
            // keep the two in step.
            var rmdMem = new RemoteCommandString[] {
                new RemoteCommandString("OFF"   ,0L ),
                new RemoteCommandString("DFB"   ,1L ),
                new RemoteCommandString("FP"    ,2L ),
                new RemoteCommandString("LED"   ,3L ),
                new RemoteCommandString("PMD"   ,4L ),
                new RemoteCommandString("AMP"   ,5L ),
                new RemoteCommandString("WDM"   ,6L ),
                new RemoteCommandString("LD"    ,7L ),
                new RemoteCommandString("AMP2"  ,8L ),
                new RemoteCommandString("WFIL"  ,9L ),
            };

            // AUTO is 0 and MANUAL is 1. The list is reached only through prmSthrs on the STHRS
            // row. The neighbouring STHR row takes the unit-bearing prmWavelength instead.
            var rmdMks = new RemoteCommandString[] {
                new RemoteCommandString("AUTO"      ,0L ),
                new RemoteCommandString("MANUAL"    ,1L ),
            };

            // NORMAL is 0 and HIGH is 1, used by prmDrange on the DRG row, id 10020. The CHOP rows
            // and :SENSe:CHOPper share that id but take rmdOnOff1 and rmdSswt. So the same id
            // receives values drawn from three different token sets, and the value 1 can come from
            // HIGH, ON or SWITch depending on the spelling used.
            var rmdMd = new RemoteCommandString[] {
                new RemoteCommandString("NORMAL"  ,0L ),
                new RemoteCommandString("HIGH"    ,1L ),
            };
            // TRIGGER is 0 and NORMAL is 1, both with CastType.Output and false. The list is used
            // by prmMdm on the MDM row. The SCPI trigger source row on the same id 10027 uses
            // rmdLdRem, and :TRIGger[:SEQuence]:STATe on that id uses rmdAna2 through
            // prmOnOffState.
            var rmdSrc = new RemoteCommandString[] {
                new RemoteCommandString("TRIGGER"  ,0L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("NORMAL"   ,1L, RemoteCommandString.CastType.Output,false ),
            };
            // Most values have two spellings, with and without a trailing ".0". "850.0" and "850"
            // both yield 1, "1300.0" and "1300" yield 2, and "1550.0" and "1550" yield 3, while
            // "632.8" alone yields 0. All carry CastType.Output and false. The list is used
            // through prmItmWl by the PWR row and by :INITiate:POWer:WAVelength, both on id 10075.
            // The ITM row uses prmItm, which has no token list.
            var rmdItm = new RemoteCommandString[] {
                new RemoteCommandString("632.8"   ,0L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("850.0"   ,1L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("850"     ,1L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("1300.0"  ,2L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("1300"    ,2L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("1550.0"  ,3L, RemoteCommandString.CastType.Output,false ),
                new RemoteCommandString("1550"    ,3L, RemoteCommandString.CastType.Output,false ),
            };

            // WL is 0 and FREQ is 1, used by prmAlignPeak on the MKV row, id 10085. The SCPI
            // readout rows on that id use rmdWlRels, which spells 0 as WAV and adds TIME as 2.
            // :CALCulate:MARKer:UNIT on the same id uses rmdUnWlams, where the spellings are
            // WAVelength and FREQuency.
            var rmdSmd = new RemoteCommandString[] {
                new RemoteCommandString("WL"   ,0L ),
                new RemoteCommandString("FREQ" ,1L ),
            };

            // The digits "0" to "3", each valued as itself. The list feeds prmWcal on the WCAL
            // row. No token is listed beyond "3".
            var rmdNum4 = new RemoteCommandString[] {
                new RemoteCommandString("0"   ,0L ),
                new RemoteCommandString("1"   ,1L ),
                new RemoteCommandString("2"   ,2L ),
                new RemoteCommandString("3"   ,3L ),
            };
            // The digits "0" to "2", each valued as itself. The list feeds prmAutoAlm, used by
            // ALIN and by the five :CALibration:ALIGnment:MARKer rows with and without a digit
            // suffix.
            var rmdNum3 = new RemoteCommandString[] {
                new RemoteCommandString("0"   ,0L ),
                new RemoteCommandString("1"   ,1L ),
                new RemoteCommandString("2"   ,2L ),
            };
            // Only "1" and "2", each valued as itself, so no token yields 0. The list feeds
            // prmAutoZero for ZCAL and :CALibration:ZCAL, both on id 10097. Compare rmdSwtz, where
            // the same two digits yield 0 and 1.
            var rmdNum12 = new RemoteCommandString[] {
                new RemoteCommandString("1"   ,1L ),
                new RemoteCommandString("2"   ,2L ),
            };

            // AIR is 0, VAC and VACUUM are both 1, and the digits "0" and "1" alias those values.
            // The list is used by prmMedium for the two SCPI medium rows on id 10005. There a
            // client may send 0, AIR, 1, VAC or VACUUM, where the WDP row on the same id accepts
            // only the two words.
            var rmdAna4 = new RemoteCommandString[] {
                new RemoteCommandString("AIR"         ,0L ),
                new RemoteCommandString("VAC"         ,1L ),
                new RemoteCommandString("VACUUM"      ,1L ),
                new RemoteCommandString("0"           ,0L ),
                new RemoteCommandString("1"           ,1L ),
            };

            // LOG is 0 and LIN is 1, with "0" and "1" as aliases valued as themselves. The list is
            // used by prmScale for the nine :SPACing rows on id 10008. That id is shared with LOG
            // and the PDIVision rows, which take the unit-bearing prmLog, and with :UNITs:POWer,
            // which takes prmUnitPow.
            var rmdAna3 = new RemoteCommandString[] {
                new RemoteCommandString("LOG"           ,0L ),
                new RemoteCommandString("LIN"           ,1L ),
                new RemoteCommandString("0"             ,0L ),
                new RemoteCommandString("1"             ,1L ),
            };

            // The same four pairs as rmdOnOff: ON and "1" yield 0, OFF and "0" yield 1. It is a
            // separate array, so changing one does not change the other. Most SCPI state rows
            // reach this list through single-entry arrays such as prmInitCont, prmTpowStat,
            // prmPpStat, prmCalcStat, prmMarkStat and prmOnOffState.
            var rmdAna2 = new RemoteCommandString[] {
                new RemoteCommandString("ON"       ,0L ),
                new RemoteCommandString("OFF"      ,1L ),
                new RemoteCommandString("0"        ,1L ),
                new RemoteCommandString("1"        ,0L ),
            };

            // TRA to TRJ, valued 0 to 9 in order. It is used only by the group 1 entry of
            // prmMathStat. The lists that also accept bare letters are rmdTrs and rmdTrW.
            var rmdTr = new RemoteCommandString[] {
                new RemoteCommandString("TRA"  ,0L ),
                new RemoteCommandString("TRB"  ,1L ),
                new RemoteCommandString("TRC"  ,2L ),
                new RemoteCommandString("TRD"  ,3L ),
                new RemoteCommandString("TRE"  ,4L ),
                new RemoteCommandString("TRF"  ,5L ),
                new RemoteCommandString("TRG"  ,6L ),
                new RemoteCommandString("TRH"  ,7L ),
                new RemoteCommandString("TRI"  ,8L ),
                new RemoteCommandString("TRJ"  ,9L ),
            };

            // Trace names in two spellings. TRA to TRF are valued 0 to 5, and the single letters A
            // to J are valued 0 to 9, so "TRC" and "C" both yield 2. G through J can only be given
            // as letters, because TRG to TRJ are absent here. The list is the trace selector in
            // prmSetCsvT, prmTracPoin, prmMarkTrace, prmFeedCont, prmDispTrac, prmSsTop and
            // prmTracXRange.
            var rmdTrs = new RemoteCommandString[] {
                new RemoteCommandString("TRA"  ,0L ),
                new RemoteCommandString("TRB"  ,1L ),
                new RemoteCommandString("TRC"  ,2L ),
                new RemoteCommandString("TRD"  ,3L ),
                new RemoteCommandString("TRE"  ,4L ),
                new RemoteCommandString("TRF"  ,5L ),
                new RemoteCommandString("A"  ,0L ),
                new RemoteCommandString("B"  ,1L ),
                new RemoteCommandString("C"  ,2L ),
                new RemoteCommandString("D"  ,3L ),
                new RemoteCommandString("E"  ,4L ),
                new RemoteCommandString("F"  ,5L ),
                new RemoteCommandString("G"  ,6L ),
                new RemoteCommandString("H"  ,7L ),
                new RemoteCommandString("I"  ,8L ),
                new RemoteCommandString("J"  ,9L ),
            };

            // Like rmdTrs, except the prefixed form runs to TRG, valued 6, giving seventeen tokens
            // in all. TRH to TRJ still exist only as the letters H to J. The list is used by both
            // groups of prmTraceSel.
            var rmdTrW = new RemoteCommandString[] {
                new RemoteCommandString("TRA"  ,0L ),
                new RemoteCommandString("TRB"  ,1L ),
                new RemoteCommandString("TRC"  ,2L ),
                new RemoteCommandString("TRD"  ,3L ),
                new RemoteCommandString("TRE"  ,4L ),
                new RemoteCommandString("TRF"  ,5L ),
                new RemoteCommandString("TRG"  ,6L ),
                new RemoteCommandString("A"  ,0L ),
                new RemoteCommandString("B"  ,1L ),
                new RemoteCommandString("C"  ,2L ),
                new RemoteCommandString("D"  ,3L ),
                new RemoteCommandString("E"  ,4L ),
                new RemoteCommandString("F"  ,5L ),
                new RemoteCommandString("G"  ,6L ),
                new RemoteCommandString("H"  ,7L ),
                new RemoteCommandString("I"  ,8L ),
                new RemoteCommandString("J"  ,9L ),
            };

            // The reverse of rmdOnOff: ON and "1" yield 1, while OFF and "0" yield 0. Only prmChop
            // uses it, for the three CHOP rows on id 10020. Swapping it for rmdOnOff or rmdAna2
            // would flip the value those rows produce for the same input.
            var rmdOnOff1 = new RemoteCommandString[] {
                new RemoteCommandString("ON"        ,1L ),
                new RemoteCommandString("OFF"       ,0L ),
                new RemoteCommandString("1"         ,1L ),
                new RemoteCommandString("0"         ,0L )
            };

            // EXTernal is 0 and INTernal is 1, kept in the mixed-case spelling shown. The list is
            // used by prmTrigSour on :TRIGger[:SEQuence]:SOURce, id 10027.
            var rmdLdRem = new RemoteCommandString[] {
                new RemoteCommandString("EXTernal"          ,0L ),
                new RemoteCommandString("INTernal"          ,1L ),
            };

            // WAV, FREQ and TIME, valued 0 to 2. prmReadout uses it for the ten marker X readout
            // rows, plain and DELTa, all on id 10085.
            var rmdWlRels = new RemoteCommandString[] {
                new RemoteCommandString("WAV"   ,0L ),
                new RemoteCommandString("FREQ"  ,1L ),
                new RemoteCommandString("TIME"  ,2L ),
            };

            // ALW, NEV, CALC and BLANK, valued 0 to 3. It is the second entry of prmFeedCont for
            // :TRACe:FEED:CONTrol. CALC and BLANK carry the same values, 2 and 3, as in rmdTsl.
            var rmdZmk = new RemoteCommandString[] {
                new RemoteCommandString("ALW"     ,0L ),
                new RemoteCommandString("NEV"     ,1L ),
                new RemoteCommandString("CALC"    ,2L ),
                new RemoteCommandString("BLANK"   ,3L ),
            };

            // DBM is 0 and W is 1. prmUnitPow, used by :UNITs:POWer, and prmY1Unit, used by the Y1
            // UNIT rows, both point at this same array. The two parameter arrays differ only in
            // their last argument: 10L in prmUnitPow and 0L in prmY1Unit.
            var rmdUnit = new RemoteCommandString[] {
                new RemoteCommandString("DBM"     ,0L ),
                new RemoteCommandString("W"       ,1L ),
            };

            // The ten rmdMem pairs come first, then the rmdAna names from THR onward, so values
            // collide. "DFB" and "THR" both yield 1, "LD" and "PWR" both yield 7, and only "AMP2"
            // and "WFIL" own 8 and 9. OFF appears once, at 0. A resulting value alone therefore
            // does not show which name was given. The list serves both groups of prmCategory for
            // :CALCulate:CATegory, which shares id 10039 with the ANA row.
            var rmdAnaCat = new RemoteCommandString[] {
                new RemoteCommandString("OFF"     ,0L ),
                new RemoteCommandString("DFB"     ,1L ),
                new RemoteCommandString("FP"      ,2L ),
                new RemoteCommandString("LED"     ,3L ),
                new RemoteCommandString("PMD"     ,4L ),
                new RemoteCommandString("AMP"     ,5L ),
                new RemoteCommandString("WDM"     ,6L ),
                new RemoteCommandString("LD"      ,7L ),
                new RemoteCommandString("AMP2"    ,8L ),
                new RemoteCommandString("WFIL"    ,9L ),
                new RemoteCommandString("THR"     ,1L ),
                new RemoteCommandString("NDB"     ,2L ),
                new RemoteCommandString("SMSR"    ,3L ),
                new RemoteCommandString("ENV"     ,4L ),
                new RemoteCommandString("RMS"     ,5L ),
                new RemoteCommandString("RMSA"    ,6L ),
                new RemoteCommandString("PWR"     ,7L ),
            };

            // The digits "1" and "2", each valued as itself. The list heads both groups of
            // prmLmarX for :CALCulate:LMARker:X, id 10032, an id it shares with the MKA row.
            var rmdDmm1 = new RemoteCommandString[] {
                new RemoteCommandString("1"  ,1L ),
                new RemoteCommandString("2"  ,2L ),
            };

            // The digits "3" and "4", each valued as itself, so rmdDmm1 and rmdDmm2 together cover
            // 1 to 4 without overlap. The list heads both groups of prmLmarY for
            // :CALCulate:LMARker:Y, id 10034, an id it shares with MKC.
            var rmdDmm2 = new RemoteCommandString[] {
                new RemoteCommandString("3"  ,3L ),
                new RemoteCommandString("4"  ,4L ),
            };

            // WAVelength is 0 and FREQuency is 1, with "0" and "1" as aliases. The list is used by
            // prmMarkUnit on :CALCulate:MARKer:UNIT, id 10085.
            var rmdUnWlams = new RemoteCommandString[] {
                new RemoteCommandString("WAVelength"  ,0L ),
                new RemoteCommandString("FREQuency"   ,1L ),
                new RemoteCommandString("0"           ,0L ),
                new RemoteCommandString("1"           ,1L ),
            };

            // Five names valued 0 to 4 in list order, so MCENter yields 3 and NPOSition 4. It is
            // the first entry of prmAalg, the parameter array of the NF:AALGo row.
            var rmdCmcenter = new RemoteCommandString[] {
                new RemoteCommandString("AFIX"     ,0L ),
                new RemoteCommandString("ACENter"  ,1L ),
                new RemoteCommandString("MFIX"     ,2L ),
                new RemoteCommandString("MCENter"  ,3L ),
                new RemoteCommandString("NPOSition",4L ),
            };

            // The values skip 2: LINear is 0, GAUSs is 1, then 3RD, 4TH and 5TH carry 3, 4 and 5,
            // so the digit in each of those names equals its value. rmdCm holds the same five
            // pairs as a separate array. This list is used by prmFalg for NF:FALGo.
            var rmdCmdips = new RemoteCommandString[] {
                new RemoteCommandString("LINear"  ,0L ),
                new RemoteCommandString("GAUSs"   ,1L ),
                new RemoteCommandString("3RD"     ,3L ),
                new RemoteCommandString("4TH"     ,4L ),
                new RemoteCommandString("5TH"     ,5L ),
            };
            // MEASured is 0 and CAL is 1, with "0" and "1" as aliases. The list is used by prmRbw
            // on NF:RBWidth.
            var rmdZCal = new RemoteCommandString[] {
                new RemoteCommandString("MEASured"   ,0L ),
                new RemoteCommandString("CAL"        ,1L ),
                new RemoteCommandString("0"          ,0L ),
                new RemoteCommandString("1"          ,1L ),
            };
            // Five names valued 0 to 4 in list order, so SNR yields 4. It is the first entry of
            // prmDtype for WDM:DTYPe.
            var rmdFmd = new RemoteCommandString[] {
                new RemoteCommandString("ABSolute"   ,0L ),
                new RemoteCommandString("RELative"   ,1L ),
                new RemoteCommandString("TBL"        ,2L ),
                new RemoteCommandString("MPK"        ,3L ),
                new RemoteCommandString("SNR"        ,4L ),
            };
            // The same five pairs as rmdCmdips, including the gap at 2. It is used by prmWdmFalg
            // on WDM:FALGo, so the NF and WDM variants can be changed independently.
            var rmdCm = new RemoteCommandString[] {
                new RemoteCommandString("LINear"  ,0L ),
                new RemoteCommandString("GAUSs"   ,1L ),
                new RemoteCommandString("3RD"     ,3L ),
                new RemoteCommandString("4TH"     ,4L ),
                new RemoteCommandString("5TH"     ,5L ),
            };

            // PEAK is 0 and INTegral is 1, with the digits as aliases. The list is used by prmSpow
            // on WDM:SPOWer.
            var rmdIntd = new RemoteCommandString[] {
                new RemoteCommandString("PEAK"           ,0L ),
                new RemoteCommandString("INTegral"       ,1L ),
                new RemoteCommandString("0"              ,0L ),
                new RemoteCommandString("1"              ,1L ),
            };

            // Several spellings collapse to two values. "0" and OFF yield 0, while "1", "2", ON
            // and SWITch all yield 1, so "2" is accepted but gives no value of its own. The list
            // is used by prmChopper on :SENSe:CHOPper, id 10020.
            var rmdSswt = new RemoteCommandString[] {
                new RemoteCommandString("0"        ,0L ),
                new RemoteCommandString("2"        ,1L ),
                new RemoteCommandString("OFF"      ,0L ),
                new RemoteCommandString("SWITch"   ,1L ),
                new RemoteCommandString("ON"       ,1L ),
                new RemoteCommandString("1"        ,1L ),
            };

            // Eight trace attributes valued 0 to 7 in list order, so RAVG is 3 and BLANK is 7.
            // CALC is 2 as in rmdTsl, but BLANK here is 7 rather than 3. The list is used by
            // prmAttr on every :TRACe:ATTRibute row except the RAVG rows.
            var rmdTwd = new RemoteCommandString[] {
                new RemoteCommandString("WRITe"    ,0L ),
                new RemoteCommandString("FIX"      ,1L ),
                new RemoteCommandString("CALC"     ,2L ),
                new RemoteCommandString("RAVG"     ,3L ),
                new RemoteCommandString("MAX"      ,4L ),
                new RemoteCommandString("MIN"      ,5L ),
                new RemoteCommandString("OVL"      ,6L ),
                new RemoteCommandString("BLANK"    ,7L ),
            };

            // "1" yields 0 and "2" yields 1, an offset of one from the digit. The list is used by
            // prmSeq on the :INITiate:IMMediate:SEQuence row.
            var rmdSwtz = new RemoteCommandString[] {
                new RemoteCommandString("1"        ,0L ),
                new RemoteCommandString("2"        ,1L ),
            };

            // From here on, each RemoteCommandParam array describes the parameters of one or more
            // rows. The first argument is 0 or 1, and 0 entries always come first. The second
            // counts entries within each group from 0. The third is 0 where a token list is
            // passed, 1 where a GetCommonParamUnit result is passed, 2 only in prmText, and 4
            // elsewhere. prmLevel is one unit-bearing entry ending in 10L, shared by STA and STO.
            var prmLevel = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 10L) };
            // The same shape as prmLevel, but ending in 100L. It is used by CNT, SPN and STHR. The
            // SCPI center and span rows on ids 10001 and 10002 take the plain prmValue instead.
            var prmWavelength = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 100L) };
            // One token entry over rmdAir, for the WDP row.
            var prmCount = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAir, null, 0, 0L) };
            // One token entry over rmdLogLin, for the LVS row on id 10007. The Y1 UNIT rows share
            // that id but take prmY1Unit.
            var prmNum = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdLogLin, null, 0, 0L) };
            // A unit-bearing entry ending in 10L, held in its own array rather than shared with
            // prmLevel. It is used by LOG and by the nine PDIVision rows, all on id 10008.
            var prmLog = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 10L) };
            // A unit-bearing entry ending in 10L, used only by RLV. The nine SCPI RLEVel rows on
            // the same id 10009 use prmRefLevel2, which passes 4 and no unit.
            var prmRefLevel = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 10L) };
            // One plain entry, with 4 and neither list nor unit, used by LLV on id 10010. The
            // Y:SCALe:LINear rows on that id take prmLinScale and the BLEVel rows take prmValue.
            var prmLevelDp = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // One token entry over rmdResWl, for the RES row. The four SCPI resolution rows on id
            // 10012 use the plain prmBandRes, so they receive a free value rather than a matched
            // token.
            var prmResWl = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdResWl, null, 0, 0L) };
            // rmdOnOff for the ARES row on id 10013. :CALibration:ACTRes on the same id uses
            // prmActRes over rmdAna2, which holds the same values.
            var prmAres = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // One token entry over rmdRes, attached to the VBW row. The four SCPI video bandwidth
            // rows on id 10015 use the plain prmBandVid.
            var prmRes = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdRes, null, 0, 0L) };
            // One plain entry for AVT, id 10016. :SENSe:AVERage:COUNt on that id uses prmValue,
            // which has the same layout.
            var prmAvt = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // A unit-bearing entry ending in 1L. It is shared by AVS, the seven
            // :CALCulate<n>:AVERage:COUNt rows and every :TRACe:ATTRibute:RAVG row, so editing it
            // changes all of them.
            var prmTimes = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 1L) };
            // One token entry over rmdVbw, used by SMT and by :SENSe:SETTing:SMOoth.
            var prmSmooth = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdVbw, null, 0, 0L) };
            // One token entry over rmdSmt, used by MPT.
            var prmPoint = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdSmt, null, 0, 0L) };
            // One token entry over rmdMd, used by DRG.
            var prmDrange = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdMd, null, 0, 0L) };
            // One plain entry for ITM, id 10026. :SENSe:SWEep:TIME:INTerval on that id takes
            // prmValue.
            var prmItm = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // One token entry over rmdSrc, used by MDM.
            var prmMdm = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdSrc, null, 0, 0L) };
            // A unit-bearing entry ending in 1L, for TDL. :TRIGger[:SEQuence]:DELay on the same id
            // 10028 uses prmTrigDel, which also ends in 1L but passes no unit.
            var prmTime = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 1L) };
            // A unit-bearing entry ending in 100000L. It is used by TMK and the five
            // DELTa:X:REFerence rows, all on id 10030. Other rows on that id take prmMarkStat,
            // prmValue or no array at all.
            var prmTmk = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 100000L) };
            // The same shape as prmTmk, held in a separate array, used only by DMK.
            var prmDmk = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 100000L) };
            // The same shape again, shared by MKA and MKB, so one edit changes both rows.
            var prmMarkAB = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 100000L) };
            // One plain entry shared by MKC and MKD. The C and D marker rows therefore take no
            // unit, while the A and B rows do.
            var prmMarkCD = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // One token entry over rmdMk, used by PKS.
            var prmPks = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdMk, null, 0, 0L) };
            // A separate array from prmPks that points at the same rmdMk list, used by DPS.
            // Editing rmdMk affects both rows; editing this array affects only DPS.
            var prmDps = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdMk, null, 0, 0L) };
            // Group 0 has three entries: an rmdAna token followed by two plain values at indices 1
            // and 2. Group 1 has a single rmdAna token. The ANA row's fourth and sixth integers, 1
            // and 3, equal the number of group 1 entries and group 0 entries here.
            var prmExecAnalysis = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdAna, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdAna, null, 0, 0L),
            };
            // Only a group 1 plain entry, with no group 0. It is used by ANAR and
            // :CALCulate:DATA:ANAR, both on id 10040, whose rows pass 1 as the fourth integer.
            var prmGetAnalysis = new RemoteCommandParam[] { new RemoteCommandParam(1, 0, 4, null, null, 0, 0L) };
            // One token entry over rmdVbm, used by DSP and :CALCulate:MATH:TRX:NORMalize.
            var prmDsp = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdVbm, null, 0, 0L) };
            // Points at rmdDsp, not rmdTsl, and is used by TSL on id 10042. The marker TRACe rows
            // on that id use prmMarkTrace over rmdTrs, and :TRACe:ACTive uses prmTraceSel over
            // rmdTrW. The three spellings of one id thus accept different token sets.
            var prmTsl = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L) };
            // Group 0 holds thirteen entries, an rmdMem token followed by twelve plain values at
            // indices 1 to 12. Group 1 holds four entries, a token followed by three values. The
            // AP row passes 4, 1 and 13, matching those group sizes. The seven SOURce:TEST rows
            // reuse this same array with 0, 0, 1, 1.
            var prmExecAnalysis2 = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdMem, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 3, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 4, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 5, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 6, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 7, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 8, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 9, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 10, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 11, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 12, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdMem, null, 0, 0L),
                new RemoteCommandParam(1, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 3, 4, null, null, 0, 0L),
            };
            // Three plain group 1 entries and no group 0. It is used by APR, by
            // :CALibration:WAVelength:STATe and by every :CALCulate:DATA:APR row, each passing 3
            // as the fourth integer.
            var prmGetAnalysis3 = new RemoteCommandParam[] {
                new RemoteCommandParam(1, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 2, 4, null, null, 0, 0L),
            };
            // One token entry over rmdItm, used by PWR and :INITiate:POWer:WAVelength.
            var prmItmWl = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdItm, null, 0, 0L) };
            // Three plain group 0 values and one group 1 value. ZMK passes 1, 1, 1, 3. The five
            // :CALCulate:MARKer:ZONE rows reuse the same array with 0, 0, 0, 2.
            var prmZoomCenter = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 4, null, null, 0, 0L),
            };
            // A unit-bearing entry ending in 100L, for WOFS. The four SCPI offset rows on id 10079
            // use prmWavOffs, which has no unit but the same 100L.
            // :SENSe:CORRection:WAVelength:SHIFt uses prmValue.
            var prmWlOffs = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 100L) };
            // One token entry over rmdNum4, used by WCAL.
            var prmWcal = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdNum4, null, 0, 0L) };
            // One token entry over rmdNum3, used by ALIN and the five
            // :CALibration:ALIGnment:MARKer rows. The other alignment rows on id 10096 carry no
            // parameter array.
            var prmAutoAlm = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdNum3, null, 0, 0L) };
            // A unit-bearing entry ending in 100L, used by LOFS, POWer:OFFSet and
            // :SENSe:CORRection:LEVel:SHIFt, all on id 10080.
            var prmLoff = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 100L) };
            // One rmdOnOff entry, used only by OPT. :SOURce:STATe shares id 10081 but takes the
            // three-entry prmSourStat.
            var prmOpt = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // One rmdOnOff entry, shared by the ATT and PPC rows. :SENSe:ATT[:STATe] on ATT's id
            // 10082 uses prmPpStat over rmdAna2, which yields the same values for the same words.
            var prmAtt = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // A unit-bearing entry ending in 1000L, used only by WADJ.
            var prmCenterAlign = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 1000L) };
            // One token entry over rmdSmd, used by MKV.
            var prmAlignPeak = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdSmd, null, 0, 0L) };
            // The only entry built with ParamUnit.None rather than ParamUnit.Common, ending in 1L.
            // It is used by RCAL and :CALibration:RESCal, both on id 10086.
            var prmReso = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.None), 0, 1L) };
            // Two unit-bearing group 0 entries at indices 0 and 1, both ending in 10L. WSS passes
            // 2 and 2 for group 0. :TRACe[:DATA]:X[:WAVelength]:SSTop on the same id 10087 uses
            // prmSsTop, whose first entry is a trace selector.
            var prmStartStopWl = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 10L),
                new RemoteCommandParam(0, 1, 1, null, GetCommonParamUnit(ParamUnit.Common), 0, 10L),
            };
            // Group 0 holds an rmdDsp letter followed by an rmdTsl mode, and group 1 holds an
            // rmdDsp letter alone. TTP passes 1, 1, 2, 2. :TRACe:DELete shares id 10088 but takes
            // prmTraceSel.
            var prmThresh = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdTsl, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdDsp, null, 0, 0L),
            };
            // Group 0 holds an rmdDsp letter followed by an rmdDsm mode, and group 1 holds a
            // letter alone. It is shared by SMD and :TRACe:STORage, both passing 1, 1, 2, 2.
            var prmDrange2 = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdDsm, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdDsp, null, 0, 0L),
            };
            // Group 0 holds three rmdDsp letters around one plain value at index 2, and group 1
            // holds a single letter. FML, on id 10090, passes 4 and 4 for the four group 0
            // entries. The SCPI MATH rows on that id take a single prmValue.
            var prmFarea = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdDsp, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 3, 0, rmdDsp, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdDsp, null, 0, 0L),
            };
            // Group 0 holds an rmdDsp letter followed by an rmdOnOff switch, and group 1 holds a
            // letter. It is used by TMD on id 10091. The DISPlay TRACe STATe rows on that id use
            // prmDispTrac, whose tokens come from rmdTrs and rmdAna2.
            var prmTmd = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdOnOff, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdDsp, null, 0, 0L),
            };
            // Two plain group 1 entries and no group 0. GHC and :MMEMory:STORe:GRAPhics:BINary
            // both pass 2, 2 for group 1 and 0, 0 for group 0.
            var prmCountHead = new RemoteCommandParam[] {
                new RemoteCommandParam(1, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 1, 4, null, null, 0, 0L),
            };
            // Two plain group 0 entries whose sixth arguments are 34 and 1, where nearly every
            // other entry passes 0. It is used by SVCSV and SVCSVA, which pass 0 and 2 as the
            // group 0 integers.
            var prmSetCsvH = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 34, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 1, 0L),
            };
            // The two prmSetCsvH entries repeated as new objects, followed by an rmdTrs trace
            // selector at index 2. The :MMEMory:STORe:TRACe row passes 0 and 3 for group 0.
            // Editing prmSetCsvH does not change this array.
            var prmSetCsvT = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 34, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 1, 0L),
                new RemoteCommandParam(0, 2, 0, rmdTrs, null, 0, 0L),
            };
            // One token entry over rmdNum12, used by ZCAL and :CALibration:ZCAL.
            var prmAutoZero = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdNum12, null, 0, 0L) };
            // One rmdOnOff entry for MMM. :SENSe:SETTing:MMMode on id 10099 uses prmMmMode over
            // rmdAna2.
            var prmMemSw = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // One rmdOnOff entry for AOFS. :CALibration:ZERO[:AUTO] on id 10100 uses prmCalZero
            // over rmdAna2.
            var prmAmp = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // Four plain group 0 entries and three plain group 1 entries. ARDBG_FRAM passes 3, 3,
            // 4, 4, matching those group sizes.
            var prmArDbg = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 3, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 2, 4, null, null, 0, 0L),
            };
            // One rmdOnOff entry, used by HEAD.
            var prmHead = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // One rmdDsp letter, used by MSL.
            var prmMsl = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L) };
            // One token entry over rmdMks, used by STHRS.
            var prmSthrs = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdMks, null, 0, 0L) };
            // One plain entry, used by QCNT.
            var prmQcnt = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // One rmdDsp letter, used by EOV and :TRACe:DELete:EOV, both on id 10120.
            var prmEov = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdDsp, null, 0, 0L) };
            // The only entry whose third argument is 2, with 32 as its sixth. It is used by the
            // three DISPlay TEXT:DATA rows on id 10121.
            var prmText = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 2, null, null, 32, 0L) };
            // One token entry over rmdAna4, for the two SCPI medium rows.
            var prmMedium = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna4, null, 0, 0L) };
            // One token entry over rmdAna3, for the nine SPACing rows.
            var prmScale = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna3, null, 0, 0L) };
            // One rmdOnOff entry, used by the three Y:SCALe:LINear rows on id 10010.
            var prmLinScale = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff, null, 0, 0L) };
            // An rmdUnit token entry that also passes 10L last, the only token entry in this
            // method with a nonzero last argument. It is used by :UNITs:POWer.
            var prmUnitPow = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdUnit, null, 0, 10L) };
            // One plain entry ending in 10L, shared by all nine RLEVel rows.
            var prmRefLevel2 = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 10L) };
            // One plain entry, shared by the four resolution bandwidth rows on id 10012.
            var prmBandRes = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // One token entry over rmdAna2, used by :CALibration:ACTRes.
            var prmActRes = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One plain entry, shared by the four video bandwidth rows on id 10015.
            var prmBandVid = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // An rmdTrs trace selector followed by a plain value. :TRACe:POINts passes 2, 2 for
            // group 0.
            var prmTracPoin = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdTrs, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
            };
            // One token entry over rmdOnOff1, so ON yields 1 here. It is used by the three CHOP
            // rows.
            var prmChop = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdOnOff1, null, 0, 0L) };
            // One token entry over rmdAna2, used by :INITiate:CONTinuous on id 10022.
            var prmInitCont = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One token entry over rmdAna2, shared by the seven TPOWer:STATe rows, which have
            // their own ids, 10175 to 10181.
            var prmTpowStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One token entry over rmdLdRem, used by the trigger source row.
            var prmTrigSour = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdLdRem, null, 0, 0L) };
            // One plain entry ending in 1L, used by the trigger delay row.
            var prmTrigDel = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 1L) };
            // One token entry over rmdTrs, shared by the five MARKer TRACe rows.
            var prmMarkTrace = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdTrs, null, 0, 0L) };
            // One plain entry ending in 100L, shared by the four SCPI offset rows on id 10079.
            var prmWavOffs = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 100L) };
            // Group 0 holds a plain value followed by an rmdAna2 switch, and group 1 holds a plain
            // value. :SOURce:STATe passes 1, 1, 2, 2.
            var prmSourStat = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdAna2, null, 0, 0L),
                new RemoteCommandParam(1, 0, 4, null, null, 0, 0L),
            };
            // One token entry over rmdAna2, shared by :CALCulate:MARKer:PP[:STATe] and
            // :SENSe:ATT[:STATe].
            var prmPpStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // Group 0 holds an rmdAna2 switch followed by an rmdTsl mode, and group 1 holds an
            // rmdTr trace name. It is shared by the seven MATH:STATe rows, ids 10190 to 10196.
            var prmMathStat = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdTsl, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdTr, null, 0, 0L),
            };
            // Group 0 holds an rmdTrs trace followed by an rmdZmk mode, and group 1 holds an
            // rmdTrs trace. It is used by :TRACe:FEED:CONTrol with 1, 1, 2, 2.
            var prmFeedCont = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdTrs, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdZmk, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdTrs, null, 0, 0L),
            };
            // One token entry over rmdAna2, shared by the twenty-one MAXimum, MINimum and AVERage
            // STATe rows, ids 10197 to 10217.
            var prmCalcStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // Group 0 holds an rmdTrs trace followed by an rmdAna2 switch, and group 1 holds a
            // trace. It is used by the three DISPlay TRACe STATe rows.
            var prmDispTrac = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdTrs, null, 0, 0L),
                new RemoteCommandParam(0, 1, 0, rmdAna2, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdTrs, null, 0, 0L),
            };
            // One token entry over rmdAna2, used by :SENSe:SETTing:MMMode.
            var prmMmMode = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One token entry over rmdAna2, used by :CALibration:ZERO[:AUTO].
            var prmCalZero = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One plain entry, and the most reused array here. It is shared by SCPI rows on ids
            // 10001 to 10004, 10016, 10019, 10026, 10030, 10031, 10039, 10053, 10073, 10079, 10090
            // and 10117, so a change here reaches every one of them.
            var prmValue = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // Two plain group 0 values, used only by SWPKrms with 2, 2.
            var prmValue2 = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
            };
            // Three plain group 0 values. DFBLd and LED pass 3, 3 with this array, while PMD
            // passes 2, 3 with the same array.
            var prmValue3 = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
            };
            // One token entry over rmdAna2, shared by the five MARKer STATe rows.
            var prmMarkStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // An rmdTrs trace followed by two plain values. SSTop passes 3, 3 for group 0.
            var prmSsTop = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdTrs, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
            };
            // One token entry over rmdWlRels, shared by the ten X:READout rows.
            var prmReadout = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdWlRels, null, 0, 0L) };
            // One token entry over rmdAna2, shared by the five DELTa STATe rows on id 10031.
            var prmDeltStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One token entry over rmdAna2, shared by the seven FWHM:STATe rows, ids 10147 to
            // 10153.
            var prmFwhmStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One token entry over rmdAna2, shared by the three AUTO:MARKer rows on id 10036.
            var prmAutoMark = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // Thirteen plain group 0 values at indices 0 to 12. This matches the layout of
            // prmExecAnalysis2's group 0 but has no token entry. The long run of
            // :CALCulate:PARameter[:CATegory] AMP, NF, LD, WDM and WFIL rows passes 1, 13 with
            // this array.
            var prmCategoryParam = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 3, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 4, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 5, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 6, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 7, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 8, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 9, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 10, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 11, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 12, 4, null, null, 0, 0L),
            };
            // One token entry over rmdAna2, shared by the seven CENTermass:STATe rows, ids 10133
            // to 10139.
            var prmCenStat = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One plain entry with 255 as its sixth argument, shared by the two STATus CONDition
            // rows.
            var prmStatusCond = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 255, 0L) };
            // The same layout as prmStatusCond in a separate array, shared by the two STATus
            // ENABle rows.
            var prmStatusEnab = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 255, 0L) };
            // A single group 1 rmdTrs entry. X:STARt and X:STOP pass 1, 1 for group 1 and 0, 0 for
            // group 0.
            var prmTracXRange = new RemoteCommandParam[] { new RemoteCommandParam(1, 0, 0, rmdTrs, null, 0, 0L) };
            // Group 0 holds an rmdAnaCat token followed by twelve plain values, and group 1 holds
            // a token followed by three. This is the layout of prmExecAnalysis2 with rmdAnaCat in
            // place of rmdMem. :CALCulate:CATegory passes 0, 4, 1, 13.
            var prmCategory = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdAnaCat, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 3, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 4, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 5, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 6, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 7, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 8, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 9, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 10, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 11, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 12, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdAnaCat, null, 0, 0L),
                new RemoteCommandParam(1, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 3, 4, null, null, 0, 0L),
            };
            // Group 0 holds an rmdDmm1 digit followed by a plain value, and group 1 holds a digit.
            // It is used by LMARker:X, which accepts only 1 or 2.
            var prmLmarX = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdDmm1, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdDmm1, null, 0, 0L),
            };
            // The same layout as prmLmarX but over rmdDmm2, so only 3 or 4 are accepted. It is
            // used by LMARker:Y.
            var prmLmarY = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdDmm2, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdDmm2, null, 0, 0L),
            };
            // One token entry over rmdAna2. It is shared by SNOise, the two PDISplay rows,
            // NF:SNOise, every TRACe:STATe row, the trigger state row and ACAL, so an edit reaches
            // all of them.
            var prmOnOffState = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdAna2, null, 0, 0L) };
            // One token entry over rmdUnWlams, used by MARKer:UNIT.
            var prmMarkUnit = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdUnWlams, null, 0, 0L) };
            // An rmdCmcenter name followed by a plain value. NF:AALGo passes 1, 2, so the value
            // may be omitted.
            var prmAalg = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdCmcenter, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
            };
            // One token entry over rmdCmdips, used by NF:FALGo.
            var prmFalg = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdCmdips, null, 0, 0L) };
            // One token entry over rmdZCal, used by NF:RBWidth.
            var prmRbw = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdZCal, null, 0, 0L) };
            // Group 0 holds an rmdFmd name followed by three plain values, and group 1 holds one
            // plain value. WDM:DTYPe passes 0, 1, 1, 4.
            var prmDtype = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdFmd, null, 0, 0L),
                new RemoteCommandParam(0, 1, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 2, 4, null, null, 0, 0L),
                new RemoteCommandParam(0, 3, 4, null, null, 0, 0L),
                new RemoteCommandParam(1, 0, 4, null, null, 0, 0L),
            };
            // One token entry over rmdCm, used by WDM:FALGo.
            var prmWdmFalg = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdCm, null, 0, 0L) };
            // One token entry over rmdIntd, used by WDM:SPOWer.
            var prmSpow = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdIntd, null, 0, 0L) };
            // rmdUnit with 0L last, unlike prmUnitPow's 10L. It is shared by the two Y1 UNIT rows
            // on id 10007.
            var prmY1Unit = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdUnit, null, 0, 0L) };
            // One plain entry, used by :INITiate:SMODe on id 10022.
            var prmSmode = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 4, null, null, 0, 0L) };
            // One token entry over rmdSswt, used by :SENSe:CHOPper.
            var prmChopper = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdSswt, null, 0, 0L) };
            // One token entry over rmdTwd, shared by every plain :TRACe:ATTRibute row.
            var prmAttr = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdTwd, null, 0, 0L) };
            // One rmdTrW entry in each group. :TRACe[:DATA][:Y] and :TRACe[:DATA]:SNUMber pass 1,
            // 1, 1, 1 with it. :TRACe:ACTive and :TRACe:DELete pass 0, 0, 1, 1.
            var prmTraceSel = new RemoteCommandParam[] {
                new RemoteCommandParam(0, 0, 0, rmdTrW, null, 0, 0L),
                new RemoteCommandParam(1, 0, 0, rmdTrW, null, 0, 0L),
            };
            // One token entry over rmdSwtz, used by the :INITiate:IMMediate:SEQuence<[1]|2> row,
            // whose path string keeps the <[1]|2> form as written.
            var prmSeq = new RemoteCommandParam[] { new RemoteCommandParam(0, 0, 0, rmdSwtz, null, 0, 0L) };

            // Each row passes a mnemonic or an empty string, a SCPI path or an empty string, an
            // id, eight integers, and a parameter array or null. In every row the first two
            // integers match, taking 1, 2 or 3, and the last two are 0. Rows are not in id order:
            // DCA to DCJ, ids 10104 to 10113, follow DBJ at 10072. Ids repeat across spellings, so
            // RES and four resolution paths all carry 10012. SVCSVA and ACAL give both spellings
            // in one row.
            return new RemoteCommandTable[] {
                    new RemoteCommandTable( "CNT","",10001,             3, 3, 0, 0, 1, 1, 0, 0,  prmWavelength ) ,
                    new RemoteCommandTable( "SPN","",10002,             3, 3, 0, 0, 1, 1, 0, 0,  prmWavelength ) ,
                    new RemoteCommandTable( "STA","",10003,             3, 3, 0, 0, 1, 1, 0, 0,  prmLevel ) ,
                    new RemoteCommandTable( "STO","",10004,             3, 3, 0, 0, 1, 1, 0, 0,  prmLevel ) ,
                    new RemoteCommandTable( "WDP","",10005,             3, 3, 0, 0, 1, 1, 0, 0,  prmCount ) ,
                    new RemoteCommandTable( "PKC","",10006,             2, 2, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "LVS","",10007,             1, 1, 0, 0, 0, 0, 0, 0,  prmNum ) ,
                    new RemoteCommandTable( "LOG","",10008,             3, 3, 0, 0, 1, 1, 0, 0,  prmLog ) ,
                    new RemoteCommandTable( "RLV","",10009,             3, 3, 0, 0, 1, 1, 0, 0,  prmRefLevel ) ,
                    new RemoteCommandTable( "LLV","",10010,             3, 3, 0, 0, 1, 1, 0, 0,  prmLevelDp ) ,
                    new RemoteCommandTable( "PKL","",10011,             2, 2, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "RES","",10012,             3, 3, 0, 0, 1, 1, 0, 0,  prmResWl ),
                    new RemoteCommandTable( "ARES","",10013,            3, 3, 0, 0, 1, 1, 0, 0,  prmAres ),
                    new RemoteCommandTable( "ARED","",10014,            1, 1, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "VBW","",10015,             3, 3, 0, 0, 1, 1, 0, 0,  prmRes ),
                    new RemoteCommandTable( "AVT","",10016,             3, 3, 0, 0, 1, 1, 0, 0,  prmAvt ) ,
                    new RemoteCommandTable( "AVS","",10017,             3, 3, 0, 0, 1, 1, 0, 0,  prmTimes ) ,
                    new RemoteCommandTable( "SMT","",10018,             3, 3, 0, 0, 1, 1, 0, 0,  prmSmooth ) ,
                    new RemoteCommandTable( "MPT","",10019,             3, 3, 0, 0, 1, 1, 0, 0,  prmPoint ) ,
                    new RemoteCommandTable( "DRG","",10020,             3, 3, 0, 0, 1, 1, 0, 0,  prmDrange ) ,
                    new RemoteCommandTable( "SSI","",10021,             2, 2, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "SRT","",10022,             2, 2, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "SST","",10023,             2, 2, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "AUT","",10024,             3, 3, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "MOD","",10025,             1, 1, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "ITM","",10026,             3, 3, 0, 0, 1, 1, 0, 0,  prmItm ) ,
                    new RemoteCommandTable( "MDM","",10027,             3, 3, 0, 0, 1, 1, 0, 0,  prmMdm ) ,
                    new RemoteCommandTable( "TDL","",10028,             3, 3, 0, 0, 1, 1, 0, 0,  prmTime ) ,
                    new RemoteCommandTable( "SPC","",10029,             2, 2, 0, 0, 0, 0, 0, 0,  null ),
                    new RemoteCommandTable( "TMK","",10030,             3, 3, 0, 0, 1, 1, 0, 0,  prmTmk ) ,
                    new RemoteCommandTable( "DMK","",10031,             3, 3, 0, 0, 1, 1, 0, 0,  prmDmk ) ,
                    new RemoteCommandTable( "MKA","",10032,             3, 3, 0, 0, 1, 1, 0, 0,  prmMarkAB ) ,
                    new RemoteCommandTable( "MKB","",10033,             3, 3, 0, 0, 1, 1, 0, 0,  prmMarkAB ) ,
                    new RemoteCommandTable( "MKC","",10034,             3, 3, 0, 0, 1, 1, 0, 0,  prmMarkCD ) ,
                    new RemoteCommandTable( "MKD","",10035,             3, 3, 0, 0, 1, 1, 0, 0,  prmMarkCD ) ,
                    new RemoteCommandTable( "EMK","",10036,             2, 2, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "PKS","",10037,             3, 3, 0, 0, 1, 1, 0, 0,  prmPks ) ,
                    new RemoteCommandTable( "DPS","",10038,             3, 3, 0, 0, 1, 1, 0, 0,  prmDps ) ,
                    new RemoteCommandTable( "ANA","",10039,             3, 3, 0, 1, 1, 3, 0, 0,  prmExecAnalysis ) ,
                    new RemoteCommandTable( "ANAR","",10040,            1, 1, 0, 1, 0, 0, 0, 0,  prmGetAnalysis ) ,
                    new RemoteCommandTable( "DSP","",10041,             3, 3, 0, 0, 1, 1, 0, 0,  prmDsp ) ,
                    new RemoteCommandTable( "TSL","",10042,             3, 3, 0, 0, 1, 1, 0, 0,  prmTsl ) ,
                    new RemoteCommandTable( "DMA","",10043,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMB","",10044,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMC","",10045,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMD","",10046,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DME","",10047,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMF","",10048,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMG","",10049,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMH","",10050,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMI","",10051,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DMJ","",10052,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQA","",10053,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQB","",10054,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQC","",10055,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQD","",10056,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQE","",10057,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQF","",10058,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQG","",10059,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQH","",10060,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQI","",10061,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DQJ","",10062,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBA","",10063,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBB","",10064,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBC","",10065,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBD","",10066,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBE","",10067,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBF","",10068,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBG","",10069,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBH","",10070,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBI","",10071,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DBJ","",10072,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCA","",10104,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCB","",10105,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCC","",10106,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCD","",10107,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCE","",10108,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCF","",10109,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCG","",10110,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCH","",10111,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCI","",10112,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "DCJ","",10113,             1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "AP","",10073,              3, 3, 0, 4, 1, 13, 0, 0, prmExecAnalysis2 ) ,
                    new RemoteCommandTable( "APR","",10074,             1, 1, 0, 3, 0, 0, 0, 0,  prmGetAnalysis3 ) ,
                    new RemoteCommandTable( "PWR","",10075,             3, 3, 0, 0, 1, 1, 0, 0,  prmItmWl ) ,
                    new RemoteCommandTable( "PWRR","",10076,            1, 1, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "ZMK","",10077,             3, 3, 1, 1, 1, 3, 0, 0,  prmZoomCenter ) ,
                    new RemoteCommandTable( "TER","",10078,             2, 2, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "OPT","",10081,             3, 3, 0, 0, 1, 1, 0, 0,  prmOpt ) ,
                    new RemoteCommandTable( "ATT","",10082,             3, 3, 0, 0, 1, 1, 0, 0,  prmAtt ) ,
                    new RemoteCommandTable( "VOFS","",10083,            3, 3, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "WADJ","",10084,            3, 3, 0, 0, 1, 1, 0, 0,  prmCenterAlign ) ,
                    new RemoteCommandTable( "MKV","",10085,             3, 3, 0, 0, 1, 1, 0, 0,  prmAlignPeak ) ,
                    new RemoteCommandTable( "RCAL","",10086,            3, 3, 0, 0, 1, 1, 0, 0,  prmReso ) ,
                    new RemoteCommandTable( "WSS","",10087,             3, 3, 0, 0, 2, 2, 0, 0,  prmStartStopWl ) ,
                    new RemoteCommandTable( "TTP","",10088,             3, 3, 1, 1, 2, 2, 0, 0,  prmThresh ) ,
                    new RemoteCommandTable( "SMD","",10089,             3, 3, 1, 1, 2, 2, 0, 0,  prmDrange2 ) ,
                    new RemoteCommandTable( "FML","",10090,             3, 3, 1, 1, 4, 4, 0, 0,  prmFarea ) ,
                    new RemoteCommandTable( "TMD","",10091,             3, 3, 1, 1, 2, 2, 0, 0,  prmTmd ) ,
                    new RemoteCommandTable( "GHC","",10092,             1, 1, 2, 2, 0, 0, 0, 0,  prmCountHead ) ,
                    new RemoteCommandTable( "SVCSV","",10093,           2, 2, 0, 0, 0, 2, 0, 0,  prmSetCsvH ) ,
                    new RemoteCommandTable( "",":MMEMory:STORe:TRACe",10260,          2, 2, 0, 0, 0, 3, 0, 0,  prmSetCsvT ),
                    new RemoteCommandTable( "SVCSVA",":MMEMory:STORe:ATRace",10094,   2, 2, 0, 0, 0, 2, 0, 0,  prmSetCsvH ) ,
                    new RemoteCommandTable( "WOFS","",10079,            3, 3, 0, 0, 1, 1, 0, 0,  prmWlOffs ) ,
                    new RemoteCommandTable( "WCAL","",10095,            3, 3, 0, 0, 1, 1, 0, 0,  prmWcal ) ,
                    new RemoteCommandTable( "ALIN","",10096,            3, 3, 0, 0, 1, 1, 0, 0,  prmAutoAlm ) ,
                    new RemoteCommandTable( "LOFS","",10080,            3, 3, 0, 0, 1, 1, 0, 0,  prmLoff ) ,
                    new RemoteCommandTable( "ZCAL","",10097,            3, 3, 0, 0, 1, 1, 0, 0,  prmAutoZero ) ,
                    new RemoteCommandTable( "REFRESH","",10098,         3, 3, 0, 0, 0, 0, 0, 0,  null ) ,
                    new RemoteCommandTable( "MMM","",10099,             3, 3, 0, 0, 1, 1, 0, 0,  prmMemSw ) ,
                    new RemoteCommandTable( "AOFS","",10100,            3, 3, 0, 0, 1, 1, 0, 0,  prmAmp ) ,
                    new RemoteCommandTable( "ARDBG_FRAM","",10102,      3, 3, 3, 3, 4, 4, 0, 0,  prmArDbg ),
                    new RemoteCommandTable( "HEAD","",10114,            3, 3, 0, 0, 1, 1, 0, 0,  prmHead ) ,
                    new RemoteCommandTable( "MSL","",10115,             3, 3, 0, 0, 1, 1, 0, 0,  prmMsl ),
                    new RemoteCommandTable( "PPC","",10116,             3, 3, 0, 0, 1, 1, 0, 0,  prmAtt ),
                    new RemoteCommandTable( "STHRS","",10117,           3, 3, 0, 0, 1, 1, 0, 0,  prmSthrs ) ,
                    new RemoteCommandTable( "STHR","",10118,            3, 3, 0, 0, 1, 1, 0, 0,  prmWavelength ),
                    new RemoteCommandTable( "PPMK","",10119,            1, 1, 0, 0, 1, 1, 0, 0,  null ) ,
                    new RemoteCommandTable( "QCNT","",10103,            3, 3, 0, 0, 1, 1, 0, 0,  prmQcnt ),
                    new RemoteCommandTable( "EOV","",10120,             2, 2, 0, 0, 1, 1, 0, 0,  prmEov ),
                    new RemoteCommandTable("",":INITiate:CONTinuous",10022,                 3, 3, 0, 0, 1, 1, 0, 0, prmInitCont ),
                    new RemoteCommandTable("",":INITiate[:IMMediate]",10022,                2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":SENSe:BANDwidth[:RESolution]",10012,        3, 3, 0, 0, 1, 1, 0, 0, prmBandRes ) ,
                    new RemoteCommandTable("",":BANDwidth[:RESolution]",10012,              3, 3, 0, 0, 1, 1, 0, 0, prmBandRes ) ,
                    new RemoteCommandTable("",":SENSe:BWIDth[:RESolution]",10012,           3, 3, 0, 0, 1, 1, 0, 0, prmBandRes ) ,
                    new RemoteCommandTable("",":BWIDth[:RESolution]",10012,                 3, 3, 0, 0, 1, 1, 0, 0, prmBandRes ) ,
                    new RemoteCommandTable("",":SENSe:BANDwidth:VIDeo",10015,               3, 3, 0, 0, 1, 1, 0, 0, prmBandVid ) ,
                    new RemoteCommandTable("",":BANDwidth:VIDeo",10015,                     3, 3, 0, 0, 1, 1, 0, 0, prmBandVid ) ,
                    new RemoteCommandTable("",":SENSe:BWIDth:VIDeo",10015,                  3, 3, 0, 0, 1, 1, 0, 0, prmBandVid ) ,
                    new RemoteCommandTable("",":BWIDth:VIDeo",10015,                        3, 3, 0, 0, 1, 1, 0, 0, prmBandVid ) ,
                    new RemoteCommandTable("",":TRIGger[:SEQuence]:SOURce",10027,           3, 3, 0, 0, 1, 1, 0, 0, prmTrigSour ) ,
                    new RemoteCommandTable("",":TRIGger[:SEQuence]:DELay",10028,            3, 3, 0, 0, 1, 1, 0, 0, prmTrigDel ) ,
                    new RemoteCommandTable("",":DISPlay:TRACe:Y[:SCALe]:RLEVel",10009,            3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y[:SCALe]:RLEVel",10009,     3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y[:SCALe]:RLEVel",10009,    3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y1[:SCALe]:RLEVel",10009,           3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y1[:SCALe]:RLEVel",10009,    3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y1[:SCALe]:RLEVel",10009,   3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y2[:SCALe]:RLEVel",10009,           3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y2[:SCALe]:RLEVel",10009,    3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y2[:SCALe]:RLEVel",10009,   3, 3, 0, 0, 1, 1, 0, 0, prmRefLevel2 ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y[:SCALe]:PDIVision",10008,          3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y[:SCALe]:PDIVision",10008,   3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y[:SCALe]:PDIVision",10008,  3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y1[:SCALe]:PDIVision",10008,         3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y1[:SCALe]:PDIVision",10008,  3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y1[:SCALe]:PDIVision",10008, 3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y2[:SCALe]:PDIVision",10008,         3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y2[:SCALe]:PDIVision",10008,  3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y2[:SCALe]:PDIVision",10008, 3, 3, 0, 0, 1, 1, 0, 0, prmLog ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y[:SCALe]:SPACing",10008,            3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y[:SCALe]:SPACing",10008,     3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y[:SCALe]:SPACing",10008,    3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y1[:SCALe]:SPACing",10008,           3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y1[:SCALe]:SPACing",10008,    3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y1[:SCALe]:SPACing",10008,   3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y2[:SCALe]:SPACing",10008,           3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y2[:SCALe]:SPACing",10008,    3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y2[:SCALe]:SPACing",10008,   3, 3, 0, 0, 1, 1, 0, 0, prmScale ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum",10037,             2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MAXimum",10037,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MAXimum",10037,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MAXimum",10037,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MAXimum",10037,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:SRLevel",10011,             2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:SRLevel",10011,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:SRLevel",10011,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:SRLevel",10011,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:SRLevel",10011,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:TPOWer:STATe",10175,               3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":CALCulate1:TPOWer:STATe",10176,              3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":CALCulate2:TPOWer:STATe",10177,              3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":CALCulate3:TPOWer:STATe",10178,              3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":CALCulate4:TPOWer:STATe",10179,              3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":CALCulate5:TPOWer:STATe",10180,              3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":CALCulate6:TPOWer:STATe",10181,              3, 3, 0, 0, 1, 1, 0, 0, prmTpowStat ),
                    new RemoteCommandTable("",":UNITs:POWer",10008,                          3, 3, 0, 0, 1, 1, 0, 0, prmUnitPow ) ,
                    new RemoteCommandTable("",":CALibration:ZERO[:AUTO]",10100,              3, 3, 0, 0, 1, 1, 0, 0, prmCalZero ),
                    new RemoteCommandTable("",":SENSe:CHOP:STATe",10020,                     3, 3, 0, 0, 1, 1, 0, 0, prmChop ),
                    new RemoteCommandTable("",":CHOP:STATe",10020,                           3, 3, 0, 0, 1, 1, 0, 0, prmChop ),
                    new RemoteCommandTable("",":CHOP",10020,                                 3, 3, 0, 0, 1, 1, 0, 0, prmChop ),
                    new RemoteCommandTable("",":DISPlay:TRACe:Y:SCALe:LINear",10010,         3, 3, 0, 0, 1, 1, 0, 0, prmLinScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y:SCALe:LINear",10010,  3, 3, 0, 0, 1, 1, 0, 0, prmLinScale ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:Y:SCALe:LINear",10010, 3, 3, 0, 0, 1, 1, 0, 0, prmLinScale ),
                    new RemoteCommandTable("",":INSTrument:SELect",10073,                    3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALibration:ALIGnment",10096,                3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:ALIGnment:MARKer",10096,         3, 3, 0, 0, 1, 1, 0, 0, prmAutoAlm ),
                    new RemoteCommandTable("",":CALibration:ALIGnment:MARKer1",10096,        3, 3, 0, 0, 1, 1, 0, 0, prmAutoAlm ),
                    new RemoteCommandTable("",":CALibration:ALIGnment:MARKer2",10096,        3, 3, 0, 0, 1, 1, 0, 0, prmAutoAlm ),
                    new RemoteCommandTable("",":CALibration:ALIGnment:MARKer3",10096,        3, 3, 0, 0, 1, 1, 0, 0, prmAutoAlm ),
                    new RemoteCommandTable("",":CALibration:ALIGnment:MARKer4",10096,        3, 3, 0, 0, 1, 1, 0, 0, prmAutoAlm ),
                    new RemoteCommandTable("",":DISPlay:TRACe:ALL[:SCALe][:AUTO]",10024,          3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:ALL[:SCALe][:AUTO]",10024,   3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:ALL[:SCALe][:AUTO]",10024,  3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:PEXCursion[:PEAK]",10073,          3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:THReshold",10073,                  3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:SOURce:TEST",10161,                3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate1:SOURce:TEST",10162,               3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate2:SOURce:TEST",10163,               3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate3:SOURce:TEST",10164,               3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate4:SOURce:TEST",10165,               3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate5:SOURce:TEST",10166,               3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate6:SOURce:TEST",10167,               3, 3, 0, 0, 1, 1, 0, 0, prmExecAnalysis2 ),
                    new RemoteCommandTable("",":CALCulate:SOURce[:DATA]",10182,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate1:SOURce[:DATA]",10183,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate2:SOURce[:DATA]",10184,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate3:SOURce[:DATA]",10185,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate4:SOURce[:DATA]",10186,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate5:SOURce[:DATA]",10187,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate6:SOURce[:DATA]",10188,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:CENTermass[:DATA]",10126,          1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate1:CENTermass[:DATA]",10127,         1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate2:CENTermass[:DATA]",10128,         1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate3:CENTermass[:DATA]",10129,         1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate4:CENTermass[:DATA]",10130,         1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate5:CENTermass[:DATA]",10131,         1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate6:CENTermass[:DATA]",10132,         1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:FWHM[:DATA]",10140,                1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate1:FWHM[:DATA]",10141,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate2:FWHM[:DATA]",10142,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate3:FWHM[:DATA]",10143,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate4:FWHM[:DATA]",10144,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate5:FWHM[:DATA]",10145,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate6:FWHM[:DATA]",10146,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:FWHM:STATe",10147,                 3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate1:FWHM:STATe",10148,                3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate2:FWHM:STATe",10149,                3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate3:FWHM:STATe",10150,                3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate4:FWHM:STATe",10151,                3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate5:FWHM:STATe",10152,                3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate6:FWHM:STATe",10153,                3, 3, 0, 0, 1, 1, 0, 0, prmFwhmStat ),
                    new RemoteCommandTable("",":CALCulate:SIGMa[:DATA]",10154,               1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate1:SIGMa[:DATA]",10155,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate2:SIGMa[:DATA]",10156,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate3:SIGMa[:DATA]",10157,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate4:SIGMa[:DATA]",10158,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate5:SIGMa[:DATA]",10159,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate6:SIGMa[:DATA]",10160,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:DATA:CPOWers",10074,               1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:CGAin",10074,                 1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:CNF",10074,                   1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:CWAVelengths",10074,          1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:NCHannels",10074,             1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:OFFSet:AMPLifier",10073,           3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:OFFSet:SOURce",10073,              3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:SNOise",10073,                     3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":INITiate:IMMediate:SEQuence<[1]|2>",10189,   2, 2, 0, 0, 1, 1, 0, 0, prmSeq ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:CSNR",10074,                  1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:SOURce:FUNCtion:BANDwidth:NDB",10073, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:SOURce:FUNCtion:BWIDth:NDB",10073,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer[:STATe]",10030,             3, 3, 0, 0, 1, 1, 0, 0, prmMarkStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer1[:STATe]",10030,            3, 3, 0, 0, 1, 1, 0, 0, prmMarkStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer2[:STATe]",10030,            3, 3, 0, 0, 1, 1, 0, 0, prmMarkStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer3[:STATe]",10030,            3, 3, 0, 0, 1, 1, 0, 0, prmMarkStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer4[:STATe]",10030,            3, 3, 0, 0, 1, 1, 0, 0, prmMarkStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer:AOFF",10036,                2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:TRACe",10042,               3, 3, 0, 0, 1, 1, 0, 0, prmMarkTrace ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:TRACe",10042,              3, 3, 0, 0, 1, 1, 0, 0, prmMarkTrace ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:TRACe",10042,              3, 3, 0, 0, 1, 1, 0, 0, prmMarkTrace ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:TRACe",10042,              3, 3, 0, 0, 1, 1, 0, 0, prmMarkTrace ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:TRACe",10042,              3, 3, 0, 0, 1, 1, 0, 0, prmMarkTrace ),
                    new RemoteCommandTable("",":CALCulate:MARKer:X:READout",10085,           3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:X:READout",10085,          3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:X:READout",10085,          3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:X:READout",10085,          3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:X:READout",10085,          3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:X:READout",10085,  3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa:X:READout",10085, 3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa:X:READout",10085, 3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa:X:READout",10085, 3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa:X:READout",10085, 3, 3, 0, 0, 1, 1, 0, 0, prmReadout ),
                    new RemoteCommandTable("",":CALCulate:MARKer:PEXCursion[:PEAK]",10117,   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:PEXCursion[:PEAK]",10117,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:PEXCursion[:PEAK]",10117,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:PEXCursion[:PEAK]",10117,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:PEXCursion[:PEAK]",10117,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:PEXCursion:PIT",10117,      3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:PEXCursion:PIT",10117,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:PEXCursion:PIT",10117,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:PEXCursion:PIT",10117,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:PEXCursion:PIT",10117,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:NEXT",10037,        2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MAXimum:NEXT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MAXimum:NEXT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MAXimum:NEXT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MAXimum:NEXT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:LEFT",10037,        2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MAXimum:LEFT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MAXimum:LEFT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MAXimum:LEFT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MAXimum:LEFT",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:RIGHt",10037,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MAXimum:RIGHt",10037,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MAXimum:RIGHt",10037,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MAXimum:RIGHt",10037,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MAXimum:RIGHt",10037,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MINimum",10038,             2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MINimum",10038,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MINimum",10038,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MINimum",10038,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MINimum",10038,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MINimum:NEXT",10038,        2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MINimum:NEXT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MINimum:NEXT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MINimum:NEXT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MINimum:NEXT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MINimum:LEFT",10038,        2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MINimum:LEFT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MINimum:LEFT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MINimum:LEFT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MINimum:LEFT",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MINimum:RIGHt",10038,       2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:MINimum:RIGHt",10038,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:MINimum:RIGHt",10038,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:MINimum:RIGHt",10038,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:MINimum:RIGHt",10038,      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa[:STATe]",10031,  3, 3, 0, 0, 1, 1, 0, 0, prmDeltStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa[:STATe]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmDeltStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa[:STATe]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmDeltStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa[:STATe]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmDeltStat ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa[:STATe]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmDeltStat ),
                    new RemoteCommandTable("",":TRACe:FEED:CONTrol",10259,                   3, 3, 1, 1, 2, 2, 0, 0, prmFeedCont ),
                    new RemoteCommandTable("",":DISPlay:TRACe[:STATe]",10091,                3, 3, 1, 1, 2, 2, 0, 0, prmDispTrac ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe[:STATe]",10091,         3, 3, 1, 1, 2, 2, 0, 0, prmDispTrac ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe[:STATe]",10091,        3, 3, 1, 1, 2, 2, 0, 0, prmDispTrac ),
                    new RemoteCommandTable("",":CALCulate:MAXimum[:STATe]",10197,            3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate1:MAXimum[:STATe]",10198,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate2:MAXimum[:STATe]",10199,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate3:MAXimum[:STATe]",10200,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate4:MAXimum[:STATe]",10201,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate5:MAXimum[:STATe]",10202,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate6:MAXimum[:STATe]",10203,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate:MINimum[:STATe]",10204,            3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate1:MINimum[:STATe]",10205,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate2:MINimum[:STATe]",10206,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate3:MINimum[:STATe]",10207,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate4:MINimum[:STATe]",10208,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate5:MINimum[:STATe]",10209,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate6:MINimum[:STATe]",10210,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate:MATH:STATe",10190,                 3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate1:MATH:STATe",10191,                3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate2:MATH:STATe",10192,                3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate3:MATH:STATe",10193,                3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate4:MATH:STATe",10194,                3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate5:MATH:STATe",10195,                3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate6:MATH:STATe",10196,                3, 3, 0, 0, 1, 1, 0, 0, prmMathStat ),
                    new RemoteCommandTable("",":CALCulate:MATH[:EXPRession][:DEFine]",10090,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate1:MATH[:EXPRession][:DEFine]",10090, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate2:MATH[:EXPRession][:DEFine]",10090, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate3:MATH[:EXPRession][:DEFine]",10090, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate4:MATH[:EXPRession][:DEFine]",10090, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate5:MATH[:EXPRession][:DEFine]",10090, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate6:MATH[:EXPRession][:DEFine]",10090, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:AVERage[:STATe]",10211,            3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate1:AVERage[:STATe]",10212,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate2:AVERage[:STATe]",10213,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate3:AVERage[:STATe]",10214,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate4:AVERage[:STATe]",10215,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate5:AVERage[:STATe]",10216,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":CALCulate6:AVERage[:STATe]",10217,           3, 3, 0, 0, 1, 1, 0, 0, prmCalcStat ),
                    new RemoteCommandTable("",":SENSe:SWEep:POINts",10019,                   3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SWEep:POINts",10019,                         3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":TRACe[:DATA]:X:STARt",10003,                 3, 3, 1, 1, 0, 0, 0, 0, prmTracXRange ),
                    new RemoteCommandTable("",":TRACe[:DATA]:X:STOP",10004,                  3, 3, 1, 1, 0, 0, 0, 0, prmTracXRange ),
                    new RemoteCommandTable("",":TRACe[:DATA]:X[:WAVelength]:SSTop",10087,    3, 3, 0, 0, 3, 3, 0, 0, prmSsTop ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]",10053,                     1, 1, 1, 1, 0, 0, 0, 0, prmTraceSel ),
                    new RemoteCommandTable("",":TRACe:POINts",10019,                         3, 3, 0, 0, 2, 2, 0, 0, prmTracPoin ) ,
                    new RemoteCommandTable("",":SENSe:WAVelength:CENTer",10001,              3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":SENSe:CENTer",10001,                         3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":WAVelength:CENTer",10001,                    3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CENTer",10001,                               3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SENSe:WAVelength:SPAN",10002,                3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SENSe:SPAN",10002,                           3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":WAVelength:SPAN",10002,                      3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SPAN",10002,                                 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SENSe:WAVelength:STARt",10003,               3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SENSe:STARt",10003,                          3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":WAVelength:STARt",10003,                     3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":STARt",10003,                                3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SENSe:WAVelength:STOP",10004,                3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":SENSe:STOP",10004,                           3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":WAVelength:STOP",10004,                      3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":STOP",10004,                                 3, 3, 0, 0, 1, 1, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:MARKer:SCENter",10006,             3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer1:SCENter",10006,            3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer2:SCENter",10006,            3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer3:SCENter",10006,            3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer4:SCENter",10006,            3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:WAVelength:STATe",10095,         1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":SENSe:WAVelength:OFFSet",10079,              3, 3, 0, 0, 1, 1, 0, 0, prmWavOffs ) ,
                    new RemoteCommandTable("",":SENSe:OFFSet",10079,                         3, 3, 0, 0, 1, 1, 0, 0, prmWavOffs ) ,
                    new RemoteCommandTable("",":WAVelength:OFFSet",10079,                    3, 3, 0, 0, 1, 1, 0, 0, prmWavOffs ) ,
                    new RemoteCommandTable("",":OFFSet",10079,                               3, 3, 0, 0, 1, 1, 0, 0, prmWavOffs ) ,
                    new RemoteCommandTable("",":SENSe:CORRection:RVELocity:MEDium",10005,    3, 3, 0, 0, 1, 1, 0, 0, prmMedium ) ,
                    new RemoteCommandTable("",":CORRection:RVELocity:MEDium",10005,          3, 3, 0, 0, 1, 1, 0, 0, prmMedium ) ,
                    new RemoteCommandTable("",":SENSe:WAVelength:SPAN:FULL",10087,           2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":SENSe:SPAN:FULL",10087,                      2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":WAVelength:SPAN:FULL",10087,                 2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":SPAN:FULL",10087,                            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:TEXT:DATA",10121,                    3, 3, 0, 0, 1, 1, 0, 0, prmText ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TEXT:DATA",10121,             3, 3, 0, 0, 1, 1, 0, 0, prmText ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow1:TEXT:DATA",10121,            3, 3, 0, 0, 1, 1, 0, 0, prmText ) ,
                    new RemoteCommandTable("",":SOURce:STATe",10081,                         3, 3, 1, 1, 2, 2, 0, 0, prmSourStat ) ,
                    new RemoteCommandTable("",":CALibration:WAVelength[:EXTernal][:NORMal]",10095, 3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:WAVelength:INTernal[:NORMal]",10095,   3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:TRACe:ALL[:SCALe][:AUTO]:MARKer",10036,         3, 3, 0, 0, 1, 1, 0, 0, prmAutoMark ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:ALL[:SCALe][:AUTO]:MARKer",10036,  3, 3, 0, 0, 1, 1, 0, 0, prmAutoMark ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TRACe:ALL[:SCALe][:AUTO]:MARKer",10036, 3, 3, 0, 0, 1, 1, 0, 0, prmAutoMark ),
                    new RemoteCommandTable("",":CALibration:ALIGnment:PRESet",10096,         2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:PRESet",10096,                   3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:AVERage:COUNt",10218,              3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate1:AVERage:COUNt",10219,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate2:AVERage:COUNt",10220,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate3:AVERage:COUNt",10221,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate4:AVERage:COUNt",10222,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate5:AVERage:COUNt",10223,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate6:AVERage:COUNt",10224,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:Y",10030,                   1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:Y",10030,                  1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:Y",10030,                  1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:Y",10030,                  1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:Y",10030,                  1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:X:OFFSet[:WAVelength]",10031,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa:X:OFFSet[:WAVelength]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa:X:OFFSet[:WAVelength]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa:X:OFFSet[:WAVelength]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa:X:OFFSet[:WAVelength]",10031, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:X:OFFSet:FREQuency",10031,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa:X:OFFSet:FREQuency",10031,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa:X:OFFSet:FREQuency",10031,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa:X:OFFSet:FREQuency",10031,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa:X:OFFSet:FREQuency",10031,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:Y:REFerence",10030,   1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa:Y:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa:Y:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa:Y:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa:Y:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:X[:WAVelength]",10030,      3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:X[:WAVelength]",10030,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:X[:WAVelength]",10030,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:X[:WAVelength]",10030,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:X[:WAVelength]",10030,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:X:FREQuency",10030,         2, 2, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:X:FREQuency",10030,        2, 2, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:X:FREQuency",10030,        2, 2, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:X:FREQuency",10030,        2, 2, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:X:FREQuency",10030,        2, 2, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:Y:OFFSet",10031,   1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa:Y:OFFSet",10031,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa:Y:OFFSet",10031,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa:Y:OFFSet",10031,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa:Y:OFFSet",10031,  1, 1, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:TPOWer[:DATA]",10168,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate1:TPOWer[:DATA]",10169,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate2:TPOWer[:DATA]",10170,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate3:TPOWer[:DATA]",10171,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate4:TPOWer[:DATA]",10172,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate5:TPOWer[:DATA]",10173,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate6:TPOWer[:DATA]",10174,             1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:AMP:RESCalibrate",10073,   3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:AMP:MSELect",10073,        3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:AMP:PASE",10073,           3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:AMP:PIN",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:AMP:POUT",10073,           3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:AMP:PARameter",10073,      3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:ASE",10073,             3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:AREA",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:MSELect",10073,         3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:OBPF",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:POUT",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:PIN",10073,             3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:PARameter",10073,       3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:WDETect",10073,         3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:DFBLd:SRES",10073,         3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:K",10073,               3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NDBWidth",10073,        3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NNORmalize",10073,      3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NOISe",10073,           3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:AREA",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NACHannel",10073,       3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NAFunction",10073,      3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NAUSer",10073,          3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:POINt",10073,           3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:NPOSition",10073,       3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:SGLevel",10073,         3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:SGSelect",10073,        3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:SGWavelength",10073,    3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:SMSR",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:SRES",10073,            3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LD:THReshold",10073,       3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:NNORmalize",10073,     3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:NAFunction",10073,     3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:AREA",10073,           3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:NACHannel",10073,      3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:NAUSer",10073,         3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:POINt",10073,          3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:SGLevel",10073,        3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:SGWavelength",10073,   3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:SLICe",10073,          3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:PEXCursion",10073,     3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:SLICe",10073,         3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:PEXCursion",10073,    3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:SGWavelength",10073,  3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:TCL",10073,           3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:BANDwidth",10073,     3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:SGLevel",10073,       3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WFIL:RIPPle",10073,        3, 3, 0, 0, 1, 13, 0, 0, prmCategoryParam ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:ANAR",10040,                  1, 1, 0, 1, 0, 0, 0, 0, prmGetAnalysis ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR",10074,                   1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:AMTBl",10074,             1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:DFBNdw",10074,            1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:LDNDw",10074,             1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:LDSBco",10074,            1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:LDSNr",10074,             1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:MPKC",10074,              1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:WMPK",10074,              1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:WREL",10074,              1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:WSNR",10074,              1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:WSGAv",10074,             1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:DATA:APR:WTBL",10074,              1, 1, 0, 3, 0, 0, 0, 0, prmGetAnalysis3 ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:XY",10031,   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MATH:TRX:NORMalize",10041,         3, 3, 0, 0, 1, 1, 0, 0, prmDsp ),
                    new RemoteCommandTable("",":CALCulate:MARKer:PP[:STATe]",10116,          3, 3, 0, 0, 1, 1, 0, 0, prmPpStat ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:PP:DATA",10119,             1, 1, 0, 0, 1, 1, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:TMK:DATA",10030,            3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:ZONE",10077,                3, 3, 0, 0, 0, 2, 0, 0, prmZoomCenter ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:ZONE:ERACe",10077,          3, 3, 0, 0, 0, 2, 0, 0, prmZoomCenter ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:ZONE:SPAN",10077,           3, 3, 0, 0, 0, 2, 0, 0, prmZoomCenter ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:ZONE:WAVelength",10077,     3, 3, 0, 0, 0, 2, 0, 0, prmZoomCenter ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:ZONE:ZOOM",10077,           3, 3, 0, 0, 0, 2, 0, 0, prmZoomCenter ) ,
                    new RemoteCommandTable("",":CALibration:ACTRes",10013,                   3, 3, 0, 0, 1, 1, 0, 0, prmActRes ) ,
                    new RemoteCommandTable("",":CALibration:ACTRes:DATA",10014,              1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:RESCal",10086,                   3, 3, 0, 0, 1, 1, 0, 0, prmReso ) ,
                    new RemoteCommandTable("",":CALibration:ZCAL",10097,                     3, 3, 0, 0, 1, 1, 0, 0, prmAutoZero ) ,
                    new RemoteCommandTable("",":INITiate:SMODe",10022,                       3, 3, 0, 0, 1, 1, 0, 0, prmSmode ) ,
                    new RemoteCommandTable("",":INITiate:SMODe:STATe",10025,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":INITiate:POWer:WAVelength",10075,            3, 3, 0, 0, 1, 1, 0, 0, prmItmWl ) ,
                    new RemoteCommandTable("",":INITiate:POWer:OFF",10029,                   2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":INITiate:POWer:DATA",10076,                  1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":MMEMory:STORe:GRAPhics:BINary",10092,        1, 1, 2, 2, 0, 0, 0, 0, prmCountHead ) ,
                    new RemoteCommandTable("",":SENSe:ATT[:STATe]",10082,                    3, 3, 0, 0, 1, 1, 0, 0, prmPpStat ) ,
                    new RemoteCommandTable("",":SENSe:SETTing:MMMode",10099,                 3, 3, 0, 0, 1, 1, 0, 0, prmMmMode ) ,
                    new RemoteCommandTable("",":SENSe:SETTing:SMOoth",10018,                 3, 3, 0, 0, 1, 1, 0, 0, prmSmooth ) ,
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCA",10104,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCB",10105,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCC",10106,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCD",10107,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCE",10108,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCF",10109,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCG",10110,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCH",10111,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCI",10112,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DCJ",10113,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMA",10043,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMB",10044,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMC",10045,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMD",10046,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DME",10047,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMF",10048,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMG",10049,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMH",10050,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMI",10051,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe[:DATA][:Y]:DMJ",10052,                 1, 1, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":TRACe:DELete:EOV",10120,                     2, 2, 0, 0, 1, 1, 0, 0, prmEov ) ,
                    new RemoteCommandTable("",":STATus:EVENt:CONDition",10122,               1, 1, 0, 0, 1, 1, 0, 0, prmStatusCond ) ,
                    new RemoteCommandTable("",":STATus:EVENt:ENABle",10123,                  3, 3, 0, 0, 1, 1, 0, 0, prmStatusEnab ) ,
                    new RemoteCommandTable("",":STATus:EVENt:ERRor:CONDition",10124,         1, 1, 0, 0, 1, 1, 0, 0, prmStatusCond ) ,
                    new RemoteCommandTable("",":STATus:EVENt:ERRor:ENABle",10125,            3, 3, 0, 0, 1, 1, 0, 0, prmStatusEnab ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:FUNCtion:DELTa:X:REFerence",10030,   1, 1, 0, 0, 1, 1, 0, 0, prmTmk ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer1:FUNCtion:DELTa:X:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmTmk ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer2:FUNCtion:DELTa:X:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmTmk ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer3:FUNCtion:DELTa:X:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmTmk ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer4:FUNCtion:DELTa:X:REFerence",10030,  1, 1, 0, 0, 1, 1, 0, 0, prmTmk ) ,
                    new RemoteCommandTable("",":DISPlay:TEXT:CLEar",10078,                   2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:WINDow:TEXT:CLEar",10078,            2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:WINDow1:TEXT:CLEar",10078,           2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":FORMat[:DATA]",10053,                        3, 3, 0, 0, 1, 2, 0, 0, prmValue ),
                    new RemoteCommandTable("",":CALCulate:CENTermass:STATe",10133,           3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":CALCulate1:CENTermass:STATe",10134,          3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":CALCulate2:CENTermass:STATe",10135,          3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":CALCulate3:CENTermass:STATe",10136,          3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":CALCulate4:CENTermass:STATe",10137,          3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":CALCulate5:CENTermass:STATe",10138,          3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":CALCulate6:CENTermass:STATe",10139,          3, 3, 0, 0, 1, 1, 0, 0, prmCenStat ) ,
                    new RemoteCommandTable("",":ABORt",10023,                                2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:CATegory",10039,                   3, 3, 0, 4, 1, 13, 0, 0, prmCategory ) ,
                    new RemoteCommandTable("",":CALCulate:DATA",10040,                       1, 1, 0, 0, 0, 0, 0, 0, null ) ,
                    new RemoteCommandTable("",":CALCulate:LMARker:AOFF",10036,               2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:LMARker:X",10032,                  3, 3, 1, 1, 2, 2, 0, 0, prmLmarX ) ,
                    new RemoteCommandTable("",":CALCulate:LMARker:Y",10034,                  3, 3, 1, 1, 2, 2, 0, 0, prmLmarY ) ,
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:SCENter",10006,     2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:SRLevel",10011,     2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:SCENter:AUTO",10006,    3, 3, 0, 0, 1, 1, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:SRLevel:AUTO",10011,    3, 3, 0, 0, 1, 1, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:MAXimum:SZCenter",10006,    2, 2, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALCulate:MARKer:UNIT",10085,                3, 3, 0, 0, 1, 1, 0, 0, prmMarkUnit ) ,
                    new RemoteCommandTable("",":CALCulate:MATH:TRC",10090,                   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MATH:TRF",10090,                   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:MATH:TRG",10090,                   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:AALGo",10073,      3, 3, 0, 0, 1, 2, 0, 0, prmAalg ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:FALGo",10073,      3, 3, 0, 0, 1, 1, 0, 0, prmFalg ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:FARea",10073,      3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:IOFFset",10073,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:MARea",10073,      3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:MDIFf",10073,      3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:OOFFset",10073,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:PDISplay",10073,   3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:TH",10073,         3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:RBWidth",10073,    3, 3, 0, 0, 1, 1, 0, 0, prmRbw ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NF:SNOise",10073,     3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:POWer:OFFSet",10080,  3, 3, 0, 0, 1, 1, 0, 0, prmLoff ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:SWENvelope:TH1",10039, 3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:SWPKrms:TH",10039,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:SWTHresh:TH",10039,   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:DTYPe",10073,     3, 3, 0, 1, 1, 4, 0, 0, prmDtype ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:FALGo",10073,     3, 3, 0, 0, 1, 1, 0, 0, prmWdmFalg ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:MARea",10073,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:NARea",10073,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:NBW",10073,       3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:PDISplay",10073,  3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:SPOWer",10073,    3, 3, 0, 0, 1, 1, 0, 0, prmSpow ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:WDM:TH",10073,        3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALibration:ALIGn:IMMediate",10096,          3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:WAVelength:EXTernal[:IMMediate]",10095, 3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":CALibration:WAVelength:INTernal:IMMediate",10095,   3, 3, 0, 0, 0, 0, 0, 0, null ),
                    new RemoteCommandTable("",":DISPlay:TRACe:X[:SCALe]:CENTer",10001,          3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:X[:SCALe]:CENTer",10001,   3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:TRACe:X[:SCALe]:SPAN",10002,            3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:X[:SCALe]:SPAN",10002,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:TRACe:X[:SCALe]:STARt",10003,           3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:X[:SCALe]:STARt",10003,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:TRACe:X[:SCALe]:STOP",10004,            3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:X[:SCALe]:STOP",10004,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:TRACe:Y1[:SCALe]:BLEVel",10010,         3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y1[:SCALe]:BLEVel",10010,  3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":DISPlay:TRACe:Y1[:SCALe]:UNIT",10007,           3, 3, 0, 0, 1, 1, 0, 0, prmY1Unit ) ,
                    new RemoteCommandTable("",":DISPlay:WINDow:TRACe:Y1[:SCALe]:UNIT",10007,    3, 3, 0, 0, 1, 1, 0, 0, prmY1Unit ) ,
                    new RemoteCommandTable("",":SENSe:CHOPper",10020,                        3, 3, 0, 0, 1, 1, 0, 0, prmChopper ) ,
                    new RemoteCommandTable("",":SENSe:CORRection:LEVel:SHIFt",10080,         3, 3, 0, 0, 1, 1, 0, 0, prmLoff ) ,
                    new RemoteCommandTable("",":SENSe:CORRection:WAVelength:SHIFt",10079,    3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":SENSe:AVERage:COUNt",10016,                  3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":SENSe:SWEep:TIME:INTerval",10026,            3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":TRACe:ACTive",10042,                         3, 3, 0, 0, 1, 1, 0, 0, prmTraceSel ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute",10225,                      3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRA",10226,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRB",10227,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRC",10228,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRD",10229,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRE",10230,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRF",10231,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:TRG",10232,                  3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:A",10226,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:B",10227,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:C",10228,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:D",10229,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:E",10230,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:F",10231,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:G",10232,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:H",10233,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:I",10234,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:J",10235,                    3, 3, 0, 0, 1, 1, 0, 0, prmAttr ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG",10236,                 3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRA",10237,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRB",10238,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRC",10239,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRD",10240,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRE",10241,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRF",10242,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:TRG",10243,             3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:A",10237,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:B",10238,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:C",10239,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:D",10240,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:E",10241,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:F",10242,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:G",10243,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:H",10244,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:I",10245,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe:ATTRibute:RAVG:J",10246,               3, 3, 0, 0, 1, 1, 0, 0, prmTimes ) ,
                    new RemoteCommandTable("",":TRACe[:DATA]:SNUMber",10019,                 1, 1, 1, 1, 0, 0, 0, 0, prmTraceSel ) ,
                    new RemoteCommandTable("",":TRACe:DELete",10088,                         2, 2, 0, 0, 1, 1, 0, 0, prmTraceSel ) ,
                    new RemoteCommandTable("",":TRACe:STATe",10247,                          3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRA",10248,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRB",10249,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRC",10250,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRD",10251,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRE",10252,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRF",10253,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:TRG",10254,                      3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:A",10248,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:B",10249,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:C",10250,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:D",10251,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:E",10252,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:F",10253,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:G",10254,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:H",10255,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:I",10256,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STATe:J",10257,                        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRIGger[:SEQuence]:STATe",10027,             3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState ) ,
                    new RemoteCommandTable("",":TRACe:STORage",10089,                        3, 3, 1, 1, 2, 2, 0, 0, prmDrange2 ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:NDB",10039,      3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:SWPKrms",10039,  3, 3, 0, 0, 2, 2, 0, 0, prmValue2 ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:SMSR",10261,     3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:DFBLd",10073,    3, 3, 0, 0, 3, 3, 0, 0, prmValue3 ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:FP",10073,       3, 3, 0, 0, 1, 1, 0, 0, prmValue ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:LED",10073,      3, 3, 0, 0, 3, 3, 0, 0, prmValue3 ) ,
                    new RemoteCommandTable("",":CALCulate:PARameter[:CATegory]:PMD",10073,      3, 3, 0, 0, 2, 3, 0, 0, prmValue3 ) ,
                    new RemoteCommandTable("ACAL",":CALibration:AUToalign:ENABle",10258,        3, 3, 0, 0, 1, 1, 0, 0, prmOnOffState )
            };
        }
    }
}
