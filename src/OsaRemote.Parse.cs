/*
 * Checks and rewrites SCPI remote commands after the base parser has turned them into a document
 * message. For many message IDs it checks units and parameter counts, turns values into the scaled
 * integers or unit strings the message expects, and can move the message to another ID or turn a
 * query into a set. OnParse calls the base parser and records the command. Only in SCPI mode does
 * it dispatch on the ID captured before any rewriting. Some commands only update fields that
 * persist across calls (m_ScpiSweepMode, m_ScpiPKCauto, m_ScpiPKLauto, m_MemoryReal) and set the
 * result to 7, and later commands read those fields to choose their message. The SCPI_check_*
 * helpers do the unit work: some return a bool and rewrite the list passed by ref, others return a
 * replacement list, and the method returns the base parser's result unless a case overrides it or
 * returns early.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using AppMainPlatform;

using OsaClassLibrary;

namespace OsaDocument
{
    public partial class OsaRemote : BaseRemote
    {
        /// <summary>
        /// Works on the header text and its parameter list. Edits written as param[i] reach the
        /// caller's list because param refers to the same ArrayList. The ref helpers receive only
        /// this method's local variable, so if one of them swaps in a new list, the caller still
        /// holds the old one.
        /// </summary>
        protected override int OnParse(string cmd,ArrayList param, out DocMsg msg, out RemoteCommandTable cmdTbl)
        {   
            // ret starts as the base parser's result and is what the final return gives back
            // unless a case assigns it. Every early return below bypasses ret entirely and reports
            // its own code instead.
            int ret = base.OnParse(cmd, param, out msg, out cmdTbl);

            // Cleared before anything else so that, when the base parser produces no message, the
            // stored ID is 0 and not the ID left over from the previous command.
            m_OnParseID = 0;

            // ------------------------------------------------------------------------
            //  check param and make message  --------------------------------  [begin]
            if(msg != null )
            {
                // Stored in a field, so the switch below dispatches on the ID the base parser
                // chose, even after a case has written a different value into msg.ID.
                m_OnParseID = msg.ID;
            }
            
            // Called before any SCPI adjustment, with the header and the list exactly as the base
            // parser left them. Conversions made further down happen after this call.
            SetLastCmdPrm(cmd, param);

            // language mode         -start-
            if (m_ParseBaseParam.getLanguageMode() == RemoteLanguage.Mode.SCPI && msg != null)
            {

                // Reached only in SCPI language mode with a non-null msg. Every other mode, and
                // any command for which the base parser built no message, skips all checks and
                // returns the base result.
                m_OnParseID = msg.ID;
                
                // Kept in a field because the cases for 10010, 10030 and 10031 test
                // m_ScpiCmdString instead of cmd. Within one call both hold the same header text,
                // so either test sees the same fragments.
                m_ScpiCmdString = cmd;

                // When the generic check fails, parsing ends here with 1. No ID-specific case runs
                // and none of the persistent fields changes.
                if (!SCPI_check_NoCheck_Number(cmd, msg, param))
                {
                    return 1;
                }
            
                // Dispatches on the captured ID, not on msg.ID. A case that moves msg.ID to
                // another value does not also run that value's case in the same call. A message ID
                // with no case here passes through untouched with the base result.
                switch (m_OnParseID)
                {
                    // ------------------------------------------------------------------------
                    //  param check and assemble message     ------------------ [begin]
                    case 10001:
                    case 10002:
                    case 10079:
                        // Frequency commands. The helper checks the unit and may rewrite param
                        // through ref, and any value it rejects ends parsing with 3. This runs for
                        // every message kind, because these IDs do not test SaDocMsgKind.
                        if (!SCPI_check_Unit_Hz_Type1(ref param, msg))
                        {
                            return 3;
                        }
                        break;
                    case 10003:
                    case 10004:
                        // Same frequency check as the three IDs above. The only difference in this
                        // call is the extra argument 10 handed to the helper.
                        if (!SCPI_check_Unit_Hz_Type1(ref param, msg, 10))
                        {
                            return 3;
                        }
                        break;

                    case 10006:
                        // Only sets are inspected for this ID. Queries, and any other kind, go out
                        // with the base result and unchanged parameters.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // Each fragment is searched on its own, so the test needs all five pieces
                        // somewhere in the header, in any order. CALC:MARK:MAX:SCEN:AUTO matches,
                        // and a header missing any one of the fragments falls through unchanged.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":MAX") != -1
                            && cmd.IndexOf(":SCEN") != -1
                            && cmd.IndexOf(":AUTO") != -1)
                        {
                            string sindex1 = (string)param[0];

                            // ret becomes 7 only when the header matches. A value outside the
                            // accepted spellings returns 3 before m_ScpiPKCauto is touched, so the
                            // stored flag keeps its previous setting.
                            ret = 7;
                            // The string switch is exact and case-sensitive, so ON, 1, OFF and 0
                            // are the only accepted values. Spellings such as on or TRUE reach the
                            // default branch. The cast expects param[0] to hold a string.
                            switch (sindex1)
                            {
                                case "ON":
                                case "1":
                                    m_ScpiPKCauto = 1;
                                    break;
                                case "OFF":
                                case "0":
                                    m_ScpiPKCauto = 0;
                                    break;
                                default:
                                    // Any other value is refused with 3.
                                    return 3;
                            }
                            break;
                        }
                        break;

                    // One ID covers several headers, told apart by fragments. For sets these are
                    // vertical division, vertical spacing and power unit; for queries they are
                    // spacing or power. Some of them move the message to 10010 or 10007, and a set
                    // header matching none of the three forms passes unchanged.
                    case 10008:
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                        {
                            if (cmd.IndexOf("DISP") != -1
                                && cmd.IndexOf(":TRAC") != -1
                                && cmd.IndexOf(":Y") != -1
                                && cmd.IndexOf(":PDIV") != -1)
                            {
                                // The dB helper must leave a double in param[0], because the next
                                // line unboxes it as double. Unboxing any other type there would
                                // throw InvalidCastException.
                                if (!SCPI_check_Unit_Db(ref param, msg))
                                {
                                    return 3;
                                }
                                // Scales dB by 10 and truncates toward zero in the long cast: 2.5
                                // becomes 25, 0.05 becomes 0 and -1.25 becomes -12.
                                param[0] = (long)((double)param[0] * 10d);
                            }
                            else if (cmd.IndexOf("DISP") != -1
                                && cmd.IndexOf(":TRAC") != -1
                                && cmd.IndexOf(":Y") != -1
                                && cmd.IndexOf(":SPAC") != -1)
                            {
                                // Compared after ToString, so a boxed number 1 and the text 1 both
                                // match. 1, LIN and LINEAR become LIN and move the message to
                                // 10010, while the two other listed spellings become LOG and keep
                                // 10008. Anything else, including LOG itself, passes unchanged.
                                switch (param[0].ToString())
                                {
                                    case "1":
                                    case "LIN":
                                    case "LINEAR":
                                        param[0] = "LIN";
                                        msg.ID = 10010;
                                        break;
                                    case "LOGARITHMIC":
                                    case "LINear":
                                        param[0] = "LOG";
                                        break;
                                }
                            }
                            else if (cmd.IndexOf("UNIT") != -1
                                && cmd.IndexOf(":POW") != -1)
                            {
                                // Only the exact text W moves the power-unit set to 10010. Every
                                // other unit keeps 10008.
                                if (param[0].ToString() == "W")
                                {
                                    msg.ID = 10010;
                                }
                            }
                        }
                        else if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET
                            && (cmd.IndexOf("SPAC") >= 0 || cmd.IndexOf("POW") >= 0))
                        {
                            // Spacing and power queries are sent as 10007, and other queries with
                            // this ID keep 10008.
                            msg.ID = 10007;
                        }
                        break;

                    case 10009:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // Same dB check as the division set in 10008, but applied to every set
                        // with this ID whatever the header. A rejected value returns 3.
                        if (!SCPI_check_Unit_Db(ref param, msg))
                        {
                            return 3;
                        }
                        double dbValue = (double)param[0];
                        // Multiplied by 10 and truncated by the long cast, as in 10008: 2.5 dB is
                        // sent as 25 and 0.05 dB as 0.
                        dbValue *= 10d;
                        param[0] = (long)dbValue;
                        break;

                    // Three paths share this ID. The base-level set is rescaled into a power
                    // string. Any other set turns OFF or 0 into 10008. The linear-scale query
                    // moves to 10007.
                    case 10010:
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                        {
                            // The base-level branch only applies to sets whose header contains
                            // DISP, :TRAC and :BLEV.
                            if (cmd.IndexOf("DISP") != -1
                                && cmd.IndexOf(":TRAC") != -1
                                && cmd.IndexOf(":BLEV") != -1)
                            {
                                // level scale check
                                if (DocParamLib.GetInstance().GetLevelScaleKind() != LevelScaleKind.LINEAR)
                                {
                                    // A base level is refused with 3 unless the level scale kind
                                    // is LINEAR. A value written with PCT is also refused, since
                                    // only absolute power is handled here.
                                    return 3;
                                }

                                string blev = param[0].ToString();
                                if (blev.IndexOf("PCT") != -1)
                                {
                                    return 3;
                                }

                                // The helper takes and returns a list, so the value is wrapped in
                                // a one-item list and the helper's first item is read back. Mode 1
                                // is passed to it.
                                ArrayList prmLevel = new ArrayList();
                                prmLevel.Add((string)param[0]);
                                prmLevel = SCPI_check_Unit_Lin_S(prmLevel, msg, 1);
                                // Removing MW leaves only the number. From here the number is
                                // treated as milliwatts, which is why unit starts as MW.
                                string levelStr = prmLevel[0].ToString().Replace("MW", "");

                                decimal level;
                                try
                                {
                                    // NumberStyles.Float allows a sign, a decimal point, an
                                    // exponent and surrounding spaces, but not thousands
                                    // separators, and the current culture supplies the decimal
                                    // separator. Any parse failure returns 3.
                                    level = decimal.Parse(levelStr, System.Globalization.NumberStyles.Float);
                                }
                                catch
                                {
                                    return 3;
                                }

                                string unit = "MW";
                                // Rescales so the number lands at 1 or above where it can. Each
                                // step below 1 multiplies by 1000 and moves down one unit,
                                // stopping at PW. 0.0025 becomes 2.5000UW, because decimal
                                // multiplication keeps the operand's scale. 0.0000005 passes
                                // through UW and NW to 500.0000000PW. Zero or negative values
                                // never reach 1, so 0 becomes 0PW.
                                if (level < 1m)
                                {
                                    level *= 1000m;
                                    unit = "UW";
                                    if (level < 1m)
                                    {
                                        level *= 1000m;
                                        unit = "NW";
                                        if (level < 1m)
                                        {
                                            level *= 1000m;
                                            unit = "PW";
                                        }
                                    }
                                }
                                else if (level >= 1000m)
                                {
                                    // Values of 1000 mW and more are divided once and labelled W,
                                    // so 2500 becomes 2.5W. There is no unit above W, so 2500000
                                    // becomes 2500W.
                                    level /= 1000m;
                                    unit = "W";
                                }
                                // The rescaled string, such as 2.5W, replaces the first parameter.
                                // The message keeps ID 10010.
                                param[0] = level.ToString() + unit;
                            }
                            else
                            {
                                // Outside the base-level header, a set of OFF or 0 is sent as
                                // 10008 instead. Any other value keeps 10010.
                                string sindex1 = param[0].ToString();
                                if (sindex1 == "OFF" || sindex1 == "0")
                                {
                                    msg.ID = 10008;
                                }
                            }
                        }
                        else if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET
                            && m_ScpiCmdString.IndexOf("DISP") != -1
                            && m_ScpiCmdString.IndexOf(":TRAC") != -1
                            && m_ScpiCmdString.IndexOf(":Y") != -1
                            && m_ScpiCmdString.IndexOf(":SCAL") != -1
                            && m_ScpiCmdString.IndexOf(":LIN") != -1)
                        {
                            // Only the DISP:TRAC:Y:SCAL:LIN query moves to 10007. Other queries
                            // with this ID pass unchanged.
                            msg.ID = 10007;
                        }
                        break;

                    // Mirrors 10006 for the header with the :SRL fragment. The choice is stored in
                    // m_ScpiPKLauto instead of m_ScpiPKCauto, with the same accepted spellings and
                    // the same result 7 or 3.
                    case 10011:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":MAX") != -1
                            && cmd.IndexOf(":SRL") != -1
                            && cmd.IndexOf(":AUTO") != -1)
                        {
                            string sindex1 = (string)param[0];

                            ret = 7;
                            switch (sindex1)
                            {
                                case "ON":
                                case "1":
                                    m_ScpiPKLauto = 1;
                                    break;
                                case "OFF":
                                case "0":
                                    m_ScpiPKLauto = 0;
                                    break;
                                default:
                                    return 3;

                            }
                            break;
                        }
                        break;

                    case 10012:
                        // Length check with the scale argument 100L. It runs for sets and queries
                        // alike, since this case does not test the message kind, and a rejected
                        // value returns 3.
                        if (!SCPI_check_Unit_Meter(ref param, msg, 100L))
                        {
                            return 3;
                        }
                        break;

                    case 10015:
                        string sensCmd = cmd;
                        // The leading colon is dropped before splitting, so :SENS:SENS and
                        // SENS:SENS both give two nodes. cmd must not be empty here, because its
                        // first character is read.
                        if (sensCmd[0] == ':')
                        {
                            sensCmd = sensCmd.Remove(0, 1);
                        }
                        string[] sensNodes = sensCmd.Split(':');
                        // A header of exactly two nodes that both contain SENS skips the frequency
                        // check and keeps its parameters as they are.
                        if (sensNodes.Length == 2
                            && sensNodes[0].IndexOf("SENS") != -1
                            && sensNodes[1].IndexOf("SENS") != -1)
                        {
                            break;
                        }

                        // Every other header with this ID, set or query, goes through the second
                        // frequency helper and returns 3 when it is rejected.
                        if (!SCPI_check_Unit_Hz_Type2(ref param, msg))
                        {
                            return 3;
                        }

                        // Video bandwidth sets, written with BAND or BWID plus :VID, are then
                        // divided by 100 with integer division, so 12345 becomes 123. The unboxing
                        // expects the helper to have left a long in param[0].
                        if (((cmd.IndexOf("BAND") != -1 && cmd.IndexOf(":VID") != -1)
                            || (cmd.IndexOf("BWID") != -1 && cmd.IndexOf(":VID") != -1))
                            && msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                        {
                            long vbw = (long)param[0];
                            vbw /= 100;
                            param[0] = vbw;
                        }
                        break;

                    case 10020:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // Turning the chopper on with ON or 1 is refused with 3. OFF, 0 or any
                        // other value passes to the document unchanged.
                        if (cmd.IndexOf("CHOPPER") != -1)
                        {
                            string str = (string)param[0];
                            if (str == "ON" || str == "1")
                            {
                                return 3;
                            }
                        }
                        break;

                    case 10022:
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET)
                        {
                            // Queries with LIN in the header are sent as 10007, and other queries
                            // keep 10022. Either way the query leaves the case here.
                            if (cmd.IndexOf("LIN") >= 0)
                            {
                                msg.ID = 10007;
                            }
                            break;
                        }

                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // INIT:CONT stores sweep mode 1 for ON or 1 and 0 for OFF or 0, and
                        // returns 7. Other values set ret to 3, which the final return passes on.
                        // The stored mode persists and decides which message a later bare INIT
                        // produces.
                        if (cmd.IndexOf("INIT") != -1
                            && cmd.IndexOf(":CONT") != -1)
                        {
                            ret = 7;
                            string cont = (string)param[0];
                            if (cont == "ON" || cont == "1")
                            {
                                m_ScpiSweepMode = 1;
                            }
                            else if (cont == "OFF" || cont == "0")
                            {
                                m_ScpiSweepMode = 0;
                            }
                            else
                            {
                                ret = 3;
                            }
                        }
                        else if (cmd.IndexOf("INIT") != -1
                            && cmd.IndexOf(":SMOD") != -1)
                        {
                            string smode = (string)param[0];
                            ret = 7;
                            // INIT:SMOD accepts word or number spellings: single gives 0, repeat
                            // gives 1 and auto gives 2. CONT is tested first, so a header
                            // containing both fragments takes the CONT path.
                            if (smode == "SING" || smode == "SINGLE" || smode == "1")
                            {
                                m_ScpiSweepMode = 0;
                            }
                            else if (smode == "REP" || smode == "REPEAT" || smode == "2")
                            {
                                m_ScpiSweepMode = 1;
                            }
                            else if (smode == "AUTO" || smode == "3")
                            {
                                m_ScpiSweepMode = 2;
                            }
                            else
                            {
                                ret = 3;
                            }
                        }
                        else if (cmd.IndexOf("INIT") != -1)
                        {
                            // A plain INIT becomes 10021, 10022 or 10024 according to the stored
                            // sweep mode. For example, INIT:SMOD AUTO followed by INIT sends
                            // 10024. Any other stored value leaves the ID at 10022.
                            switch (m_ScpiSweepMode)
                            {
                                case 0:
                                    msg.ID = 10021;
                                    break;
                                case 1:
                                    msg.ID = 10022;
                                    break;
                                case 2:
                                    msg.ID = 10024;
                                    break;
                            }
                        }
                        break;

                    case 10023:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                        {
                            break;
                        }

                        // An abort is redirected while a wavelength calibration is executing (to
                        // 10095) or an auto alignment is executing (to 10096). Calibration is
                        // checked first, so it wins if both report executing. Otherwise the abort
                        // keeps 10023.
                        if (cmd.IndexOf("ABOR") != -1)
                        {
                            DocParamLib lp = DocParamLib.GetInstance();
                            if (lp.GetWaveCalStat() == WaveCalStat.WAVE_CALC_EXECUTING)
                            {
                                msg.ID = 10095;
                                break;
                            }
                            else if (lp.GetAutoAlignStat() == AutoAlignStat.AUTO_ALIGN_EXECUTING)
                            {
                                msg.ID = 10096;
                                break;
                            }
                        }
                        break;

                    case 10026:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // Only the sweep-interval set is converted. After the seconds check, a
                        // rejected unit returns 3, and other headers with this ID pass unchanged.
                        if (cmd.IndexOf("SENS") != -1
                            && cmd.IndexOf(":SWE") != -1
                            && cmd.IndexOf(":TIME") != -1
                            && cmd.IndexOf(":INT") != -1)
                        {
                            if (SCPI_check_Unit_Sec(ref param, msg))
                            {
                                Int64 value = (Int64)param[0];
                                if (value > 0L)
                                {
                                    // A positive interval is divided by 100000000 with integer
                                    // division, so 250000000 becomes 2 and 99999999 becomes 0.
                                    // Zero or negative values are kept. Either way the value is
                                    // written back as a string, not a number.
                                    value /= 100000000;
                                }
                                param[0] = value.ToString();
                                break;
                            }
                            else
                            {
                                return 3;
                            }                            
                        }
                        break;

                    case 10028:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // The seconds check runs on every set with this ID before the header is
                        // inspected. Any rejected value returns 3, even when the header is not
                        // TRIG:DEL.
                        if (!SCPI_check_Unit_Sec(ref param, msg))
                        {
                            return 3;
                        }

                        if (cmd.IndexOf("TRIG") != -1
                            && cmd.IndexOf(":DEL") != -1)
                        {
                            // Trigger delays are divided by 100 with integer division when
                            // positive, so 1234 becomes 12 and 99 becomes 0. The unboxing expects
                            // the seconds helper to have left a long.
                            long delay = (long)param[0];
                            if (delay > 0L)
                            {
                                delay /= 100;
                            }
                            param[0] = delay;
                        }
                        break;

                    // Marker position sets and queries. A value's unit must agree with whether
                    // markers sit on a frequency or a wavelength axis, and several forms are
                    // refused with 6 when the level scale does not suit them.
                    case 10030:
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                        {
                            // The data set for the TMK marker is tested first. It is accepted only
                            // when the scale is logarithmic or the level scale kind is LINEAR, and
                            // is refused with 6 otherwise; the same rule recurs throughout this
                            // case and 10031.
                            if (cmd.IndexOf("CALC") != -1
                                && cmd.IndexOf(":MARK") != -1
                                && cmd.IndexOf(":TMK") != -1
                                && cmd.IndexOf(":DATA") != -1)
                            {
                                // level scale check
                                if (!DocParamLib.GetInstance().IsLogScale()
                                    && DocParamLib.GetInstance().GetLevelScaleKind() != LevelScaleKind.LINEAR)
                                {
                                    return 6;
                                }

                                string str = (string)param[0];
                                // Unit text must match the marker axis. HZ, which also matches GHZ
                                // and THZ, is refused on a wavelength axis. An M without MHZ, as
                                // in 1550NM, is refused on a frequency axis. Both return 3 before
                                // any conversion.
                                if (str.IndexOf("HZ") != -1 &&
                                    !m_lib.IsMarkerFreq())
                                {
                                    return 3;
                                }
                                if (str.IndexOf("M") != -1 &&
                                    str.IndexOf("MHZ") == -1 &&
                                    m_lib.IsMarkerFreq())
                                {
                                    return 3;
                                }

                                // Frequencies go through the third Hz helper and wavelengths
                                // through the length helper, both with the scale argument 100000.
                                // A rejected value returns 3.
                                if (m_lib.IsMarkerFreq())
                                {
                                    if (!SCPI_check_Unit_Hz_Type3(ref param, msg, 100000))
                                    {
                                        return 3;
                                    }
                                }
                                else
                                {
                                    if (!SCPI_check_Unit_Meter(ref param, msg, 100000L))
                                    {
                                        return 3;
                                    }
                                }
                            }
                            else if (m_ScpiCmdString.IndexOf("FREQ") != -1)
                            {
                                string str = (string)param[0];
                                // A FREQ header converts its value only when markers are on a
                                // frequency axis and returns 1 otherwise. Unlike the TMK and X
                                // branches, it skips the unit-text checks.
                                if (m_lib.IsMarkerFreq())
                                {
                                    if (!SCPI_check_Unit_Hz_Type3(ref param, msg, 100000))
                                    {
                                        return 3;
                                    }
                                }
                                else
                                {
                                    return 1;
                                }

                            }
                            else if (m_ScpiCmdString.IndexOf(":X:WAV") != -1)
                            {
                                string str = (string)param[0];
                                // The :X:WAV branch is tested before the plain :X branch because
                                // every :X:WAV header also contains :X. On a frequency axis it
                                // returns 1 instead of converting.
                                if (m_lib.IsMarkerFreq())
                                {
                                    return 1;
                                }
                                else
                                {
                                    if (!SCPI_check_Unit_Meter(ref param, msg, 100000L))
                                    {
                                        return 3;
                                    }
                                }

                            }
                            else if (m_ScpiCmdString.IndexOf(":X") != -1)
                            {
                                // Other :X headers repeat the unit-text and axis checks of the TMK
                                // branch, but without its scale test.
                                string str = (string)param[0];
                                if (str.IndexOf("HZ") != -1 &&
                                    !m_lib.IsMarkerFreq())
                                {
                                    return 3;
                                }
                                if (str.IndexOf("M") != -1 &&
                                    str.IndexOf("MHZ") == -1 &&
                                    m_lib.IsMarkerFreq())
                                {
                                    return 3;
                                }

                                if (m_lib.IsMarkerFreq())
                                {
                                    if (!SCPI_check_Unit_Hz_Type3(ref param, msg, 100000))
                                    {
                                        return 3;
                                    }
                                }
                                else
                                {
                                    if (!SCPI_check_Unit_Meter(ref param, msg, 100000L))
                                    {
                                        return 3;
                                    }
                                }
                            }
                            else
                            {
                                // Any other marker set becomes 10036 when its value is OFF or 0,
                                // and keeps 10030 otherwise.
                                string sindex1 = param[0].ToString();
                                if (sindex1 != "OFF" && sindex1 != "0")
                                {
                                    break;
                                }

                                msg.ID = 10036;
                            }
                            break;
                        }

                        // Sets have already left this case above. Only queries reach the checks
                        // below, and every other kind passes unchanged.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_GET)
                        {
                            break;
                        }

                        // The query branches are first-match. A TMK data query needs a logarithmic
                        // or LINEAR scale, or it returns 6.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":TMK") != -1
                            && cmd.IndexOf(":DATA") != -1)
                        {
                            // level scale check
                            if (DocParamLib.GetInstance().IsLogScale()
                                || DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.LINEAR)
                            {
                                break;
                            }
                            else
                            {
                                return 6;
                            }
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":DATA") != -1
                            && cmd.IndexOf(":X") != -1
                            && cmd.IndexOf(":REF") != -1)
                        {
                            // The X reference query passes without any check. It is tested ahead
                            // of the general :X branches, which it would otherwise also match.
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":DATA") != -1
                            && cmd.IndexOf(":Y") != -1
                            && cmd.IndexOf(":REF") != -1)
                        {
                            // level scale check
                            if (DocParamLib.GetInstance().IsLogScale()
                                || DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.LINEAR)
                            {
                                break;
                            }
                            else
                            {
                                return 6;
                            }
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":X") != -1
                            && cmd.IndexOf(":FREQ") != -1)
                        {
                            // An X frequency query needs a frequency axis, and an X wavelength
                            // query needs a wavelength axis. A mismatch returns 6, while other :X
                            // queries pass.
                            if (!m_lib.IsMarkerFreq())
                            {
                                return 6;
                            }
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":X") != -1)
                        {
                            // Only wavelength queries are tested here. Frequency queries were
                            // taken by the branch above.
                            if (cmd.IndexOf(":WAV") != -1  && m_lib.IsMarkerFreq())
                            {
                                return 6;
                            }
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":Y") != -1)
                        {
                            // level scale check
                            if (DocParamLib.GetInstance().IsLogScale()
                                || DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.LINEAR)
                            {
                                break;
                            }
                            else
                            {
                                return 6;
                            }
                        }
                        break;

                    // Delta marker positions and offsets. It is built like 10030, with the same
                    // scale and axis rules and the same codes.
                    case 10031:
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                        {
                            // The XY set is tested first because a DELT:XY header also contains
                            // DELT:X and would otherwise take the delta-X path. It gets the same
                            // scale and axis checks as the TMK data set in 10030.
                            if (cmd.IndexOf("CALC") != -1
                                && cmd.IndexOf(":MARK") != -1
                                && cmd.IndexOf(":FUNC") != -1
                                && cmd.IndexOf(":DELT") != -1
                                && cmd.IndexOf(":XY") != -1)
                            {
                                // level scale check
                                if (!DocParamLib.GetInstance().IsLogScale()
                                    && DocParamLib.GetInstance().GetLevelScaleKind() != LevelScaleKind.LINEAR)
                                {
                                    return 6;
                                }
                                
                                string wlstr = (string)param[0];
                                if (wlstr.IndexOf("HZ") != -1 &&
                                    !m_lib.IsMarkerFreq())
                                {
                                    return 3;
                                }
                                if (wlstr.IndexOf("M") != -1 &&
                                    wlstr.IndexOf("MHZ") == -1 &&
                                    m_lib.IsMarkerFreq())
                                {
                                    return 3;
                                }

                                if (m_lib.IsMarkerFreq())
                                {
                                    if (!SCPI_check_Unit_Hz_Type3(ref param, msg, 100000))
                                    {
                                        return 3;
                                    }
                                }
                                else
                                {
                                    if (!SCPI_check_Unit_Meter(ref param, msg, 100000L))
                                    {
                                        return 3;
                                    }
                                }
                            }
                            else if (m_ScpiCmdString.IndexOf("DELTA:X") == -1
                                && m_ScpiCmdString.IndexOf("DELT:X") == -1
                                && m_ScpiCmdString.IndexOf("DELTA:Y") == -1
                                && m_ScpiCmdString.IndexOf("DELT:Y") == -1)
                            {
                                if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                                {
                                    break;
                                }

                                // Headers containing none of the four delta X or Y spellings treat
                                // OFF or 0 as a switch-off and are sent as 10036. Other values
                                // keep 10031.
                                string sindex1 = param[0].ToString();
                                if (sindex1 != "OFF" && sindex1 != "0")
                                {
                                    break;
                                }

                                msg.ID = 10036;
                            }
                            else
                            {
                                // Delta X or Y sets. :FREQ needs a frequency axis and :WAV a
                                // wavelength axis, and each returns 1 on a mismatch.
                                if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                                    break;

                                if (cmd.IndexOf(":FREQ") != -1)
                                {
                                    string wlstr = (string)param[0];
                                    if (m_lib.IsMarkerFreq())
                                    {
                                        if (!SCPI_check_Unit_Hz_Type3(ref param, msg, 100000))
                                        {
                                            return 3;
                                        }
                                    }
                                    else return 1;
                                }
                                else if (cmd.IndexOf(":WAV") != -1)
                                {
                                    string wlstr = (string)param[0];
                                    if (!(m_lib.IsMarkerFreq()))
                                    {
                                        if (!SCPI_check_Unit_Meter(ref param, msg, 100000L))
                                        {
                                            return 3;
                                        }
                                    }
                                    else return 1;
                                }
                                else if (m_ScpiCmdString.IndexOf(":X") != -1)
                                {
                                    // Other :X values go through the unit-text and axis checks. A
                                    // DELT:Y set without :FREQ, :WAV or :X passes unchanged.
                                    string wlstr = (string)param[0];
                                    if (wlstr.IndexOf("HZ") != -1 &&
                                        !m_lib.IsMarkerFreq())
                                    {
                                        return 3;
                                    }
                                    if (wlstr.IndexOf("M") != -1 &&
                                        wlstr.IndexOf("MHZ") == -1 &&
                                        m_lib.IsMarkerFreq())
                                    {
                                        return 3;
                                    }

                                    if (m_lib.IsMarkerFreq())
                                    {
                                        if (!SCPI_check_Unit_Hz_Type3(ref param, msg, 100000))
                                        {
                                            return 3;
                                        }
                                    }
                                    else
                                    {
                                        if (!SCPI_check_Unit_Meter(ref param, msg, 100000L))
                                        {
                                            return 3;
                                        }
                                    }
                                }
                            }
                            break;
                        }

                        // From here only queries are checked, and other kinds pass unchanged.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_GET)
                        {
                            break;
                        }

                        // Delta queries for XY and the Y offset need a logarithmic or LINEAR
                        // scale, and return 6 otherwise.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":DELT") != -1
                            && cmd.IndexOf(":XY") != -1)
                        {
                            // level scale check
                            if (DocParamLib.GetInstance().IsLogScale()
                                || DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.LINEAR)
                            {
                                break;
                            }
                            else
                            {
                                return 6;
                            }
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":DELT") != -1
                            && cmd.IndexOf(":Y") != -1
                            && cmd.IndexOf(":OFF") != -1)
                        {
                            // level scale check
                            if (DocParamLib.GetInstance().IsLogScale()
                                || DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.LINEAR)
                            {
                                break;
                            }
                            else
                            {
                                return 6;
                            }
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":DELT") != -1
                            && cmd.IndexOf(":X:OFFS") != -1
                            && cmd.IndexOf(":WAV") != -1
                            && m_lib.IsMarkerFreq())
                        {
                            // A delta X-offset query on the wavelength axis is refused with 6
                            // while markers are on a frequency axis. Other delta queries pass.
                            return 6;
                        }
                        break;

                    case 10032:
                        // Line marker X. A first parameter of MKB or 2 moves the message to 10033
                        // before the kind is tested, so sets and queries both get the new ID.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":LMAR") != -1
                            && cmd.IndexOf(":X") != -1)
                        {
                            string str = (string)param[0];
                            if (str == "MKB" || str == "2")
                            {
                                msg.ID = 10033;
                            }

                            // Queries stop here with only the possible ID change. Sets go on to
                            // convert their position.
                            if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                                break;

                            // Only the second parameter is a position. It is wrapped in a one-item
                            // list for the ref helper and copied back only after the check
                            // succeeds.
                            ArrayList prm6 = new ArrayList();
                            prm6.Add((string)param[1]);

                            // The axis test here reads DocParamLib directly, not m_lib. Frequency
                            // and wavelength values use the same scale argument 100000 as the
                            // marker cases.
                            if (DocParamLib.GetInstance().IsMarkerFreq())
                            {
                                if (!SCPI_check_Unit_Hz_Type3(ref prm6, msg, 100000))
                                {
                                    return 3;
                                }
                            }
                            else
                            {
                                if (!SCPI_check_Unit_Meter(ref prm6, msg, 100000L))
                                {
                                    return 3;
                                }
                            }
                            param[1] = prm6[0];

                            break;
                        }
                        break;

                    case 10034:
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":LMAR") != -1
                            && cmd.IndexOf(":Y") != -1)
                        {
                            // Line marker Y. Both sets and queries are refused while the level
                            // scale kind is Linear_PCT, sets with 3 and queries with 6. A first
                            // parameter of MKD or 4 moves either one to 10035.
                            if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                            {
                                // level scale check
                                if (DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.Linear_PCT)
                                {
                                    return 3;
                                }

                                // A value written with PCT is refused with 3 whatever the scale
                                // kind.
                                string param1 = param[1].ToString();
                                // level scale(PCT) check
                                if (param1.IndexOf("PCT") != -1)
                                {
                                    return 3;
                                }

                                // All work up to storing the level sits in a try. Any exception
                                // from the casts or helpers returns 3 instead of leaving the
                                // method.
                                try
                                {
                                    string sindex1 = (string)param[0];

                                    if (sindex1 == "MKD" || sindex1 == "4")
                                    {
                                        msg.ID = 10035;
                                    }

                                    ArrayList prm7 = new ArrayList();
                                    prm7.Add((string)param[1]);

                                    // On a logarithmic scale the dB helper runs on the level with
                                    // mode 1 or 2, chosen by the level scale kind. Its result then
                                    // runs through mode 1 once more.
                                    if (DocParamLib.GetInstance().IsLogScale())
                                    {
                                        // 相対値時
                                        if (DocParamLib.GetInstance().GetLevelScaleKind() != LevelScaleKind.Linear_PCT)
                                        { // dBmと仮定
                                            prm7 = SCPI_check_Unit_Db_S(prm7, msg, 1);
                                        }
                                        else
                                        { // 相対値表示では%
                                            prm7 = SCPI_check_Unit_Db_S(prm7, msg, 2);
                                        }
                                        prm7 = SCPI_check_Unit_Db_S(prm7, msg, 1);
                                    }
                                    else
                                    {
                                        // On a linear scale, exponent forms are converted by
                                        // covertExpToFloat. They are then suffixed with the text
                                        // isWat returned through str2 when isWat accepts the
                                        // value, or with W otherwise.
                                        string str1 = param[1].ToString();
                                        string str2 = "";
                                        if (isExp(str1))
                                        {
                                            if (isWat(str1, ref str2))
                                            {
                                                prm7 = covertExpToFloat(prm7, msg, str2);
                                                prm7[0] = prm7[0].ToString() + str2;
                                            }
                                            else
                                            {
                                                prm7 = covertExpToFloat(prm7, msg, str2);
                                                prm7[0] = prm7[0].ToString() + "W";
                                            }
                                        }
                                        // "W"は必須
                                        else if (!isWat(str1, ref str2))
                                        {
                                            // A plain number that isWat rejects has W appended, so
                                            // 0.5 would become 0.5W. A value isWat accepts is kept
                                            // as written.
                                            prm7[0] = param[1].ToString() + "W";
                                        }
                                    }
                                    // Whichever branch ran, the first item of the working list
                                    // becomes the stored level string in param[1].
                                    param[1] = (object)prm7[0].ToString();

                                }
                                catch
                                {
                                    return 3;
                                }
                            }
                            else if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET)
                            {
                                // level scale check
                                if (DocParamLib.GetInstance().GetLevelScaleKind() == LevelScaleKind.Linear_PCT)
                                {
                                    return 6;
                                }

                                string sindex1 = (string)param[0];

                                if (sindex1 == "MKD" || sindex1 == "4")
                                {
                                    msg.ID = 10035;
                                }
                            }
                        }
                        break;

                    case 10039:
                        // Analysis result and category handling. Queries are treated first; sets
                        // follow.
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET)
                        {
                            if (cmd.IndexOf("CALC") != -1
                                && (cmd.IndexOf(":FWHM") != -1 || cmd.IndexOf(":TPOW") != -1)
                                && cmd.IndexOf("STAT") == -1)
                            {
                                // FWHM and TPOW result queries without STAT are turned into sets,
                                // so the document receives them as set messages under this ID.
                                msg.SaDocMsgKind = DocMsgKind.PARAM_SET;
                                break;
                            }

                            // A category query moves to 10073 when the analysis mode read from the
                            // parameter array is nonzero, unless the header names SWEN, :SWPK or
                            // :SWTH.
                            if (cmd.IndexOf("CALC") != -1
                                && cmd.IndexOf(":CAT") != -1
                                && cmd.IndexOf("SWEN") == -1
                                && cmd.IndexOf(":SWPK") == -1
                                && cmd.IndexOf(":SWTH") == -1
                                && ((DocParamList)OSADocument.Instance().SaParamArray[(long)ParamDef.DPARAM_ANALYSIS_MODE]).Value != 0)
                            {
                                msg.ID = 10073;
                            }
                            break;
                        }

                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // Threshold and level values of the sweep analyses each go through the dB
                        // helper. These list-returning helpers give no success flag, so these
                        // branches have no unit-failure return of their own.
                        if (cmd.IndexOf("CALC") != -1 
                            && cmd.IndexOf(":PAR") != -1 
                            && cmd.IndexOf(":SWEN") != -1 
                            && cmd.IndexOf(":TH1") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();

                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":SWPK") != -1
                            && cmd.IndexOf(":TH") != -1)
                        {
                            // :SWPK:TH is tested before the bare :SWPK branch. That branch would
                            // also match it and would demand two parameters.
                            ArrayList prm2 = new ArrayList();
                            prm2.Add((string)param[0]);
                            prm2 = SCPI_check_Unit_Db_S(prm2, msg);
                            param[0] = prm2[0].ToString();

                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":SWTH") != -1
                            && cmd.IndexOf(":TH") != -1)
                        {
                            ArrayList prm3 = new ArrayList();
                            prm3.Add((string)param[0]);
                            prm3 = SCPI_check_Unit_Db_S(prm3, msg);
                            param[0] = prm3[0].ToString();

                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NDB") != -1)
                        {
                            ArrayList prm4 = new ArrayList();
                            // NDB takes exactly one value. Any other count returns 2 before
                            // anything is converted.
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm4.Add((string)param[0]);
                            prm4 = SCPI_check_Unit_Db_S(prm4, msg);
                            param[0] = prm4[0].ToString();

                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":SWPK") != -1)
                        {
                            ArrayList prm5 = new ArrayList();
                            ArrayList prm6 = new ArrayList();
                            // The bare RMS peak set takes exactly two dB values, and both are
                            // converted.
                            if (param.Count != 2)
                            {
                                return 2;
                            }
                            prm5.Add((string)param[0]);
                            prm6.Add((string)param[1]);
                            prm5 = SCPI_check_Unit_Db_S(prm5, msg);
                            prm6 = SCPI_check_Unit_Db_S(prm6, msg);
                            param[0] = prm5[0].ToString();
                            param[1] = prm6[0].ToString();

                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":CAT") != -1)
                        {
                            // Category names become the document's tokens and choose the message.
                            // Device categories and OFF go to 10073, and the sweep-based ones stay
                            // at 10039.
                            string sindex1 = (string)param[0];

                            if (param.Count != 1)
                            {
                                return 2;
                            }

                            // DFBLD, DFBL or 5 become DFB with 10073. SWTH or 0 become THR with
                            // 10039. Any name not listed returns 3, and more than one parameter
                            // returns 2.
                            switch (sindex1)
                            {
                                case "NF":
                                case "12":
                                    msg.ID = 10073;
                                    param[0] = (object)"AMP2";
                                    break;
                                case "DFBLD":
                                case "DFBL":
                                case "5":
                                    msg.ID = 10073;
                                    param[0] = (object)"DFB";
                                    break;
                                case "FPLD":
                                case "6":
                                    msg.ID = 10073;
                                    param[0] = (object)"FP";
                                    break;
                                case "LED":
                                case "7":
                                    msg.ID = 10073;
                                    param[0] = (object)"LED";
                                    break;
                                case "WDM":
                                case "11":
                                    msg.ID = 10073;
                                    param[0] = (object)"WDM";
                                    break;
                                case "WFPEAK":
                                case "WFP":
                                case "15":
                                    msg.ID = 10073;
                                    param[0] = (object)"WFIL";
                                    break;
                                case "AMP":
                                case "22":
                                    msg.ID = 10073;
                                    param[0] = (object)"AMP";
                                    break;
                                case "LD":
                                case "23":
                                    msg.ID = 10073;
                                    param[0] = (object)"LD";
                                    break;
                                case "PMD":
                                case "24":
                                    msg.ID = 10073;
                                    param[0] = (object)"PMD";
                                    break;

                                // Sweep-based categories keep this case's ID, so they reach the
                                // document as 10039 with the short token.
                                case "SWENVELOPE":
                                case "SWEN":
                                case "1":
                                    param[0] = (object)"ENV";
                                    msg.ID = 10039;
                                    break;
                                case "SWTHRESH":
                                case "SWTH":
                                case "0":
                                    msg.ID = 10039;
                                    param[0] = (object)"THR";
                                    break;
                                case "SWPKRMS":
                                case "SWPK":
                                case "3":
                                    msg.ID = 10039;
                                    param[0] = (object)"RMS";
                                    break;
                                case "POWER":
                                case "POW":
                                case "9":
                                    msg.ID = 10039;
                                    param[0] = (object)"PWR";
                                    break;
                                case "NDB":
                                case "20":
                                    msg.ID = 10039;
                                    param[0] = (object)"NDB";
                                    break;
                                case "SMSR":
                                case "21":
                                    msg.ID = 10039;
                                    param[0] = (object)"SMSR";
                                    break;

                                // OFF, in word form only, goes to 10073 and keeps OFF as its
                                // token.
                                case "OFF":
                                    msg.ID = 10073;
                                    param[0] = (object)"OFF";
                                    break;

                                default:
                                    return 3;
                            }

                            break;
                        }
                        break;

                    case 10040:
                        // Only queries are handled for this ID, and other kinds pass unchanged.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_GET)
                            break;

                        string calcCmd = cmd;
                        // The leading colon is dropped so that :CALC:DATA and CALC:DATA both split
                        // into two nodes. cmd must not be empty here.
                        if (calcCmd[0] == ':')
                        {
                            calcCmd = calcCmd.Remove(0, 1);
                        }
                        string[] calcNodes = calcCmd.Split(':');
                        if (calcNodes.Length == 2
                            && calcNodes[0].IndexOf("CALC") != -1
                            && calcNodes[1].IndexOf("DATA") != -1)
                        {
                            // The bare two-node data query becomes 10074 when the analysis mode is
                            // nonzero. Longer CALC:DATA forms fall through to the checks below.
                            if (DocParamLib.GetInstance().GetParamValue(ParamDef.DPARAM_ANALYSIS_MODE) != 0)
                            {
                                msg.ID = 10074;
                            }
                            break;
                        }

                        // FWHM queries record in m_ParseBaseParam whether the spectrum width
                        // algorithm is 1.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":FWHM") != -1)
                        {
                            if (DocParamLib.GetInstance().GetParamValue(ParamDef.DPARAM_SPEC_WIDTH_ALGO) == 1)
                            {
                                m_ParseBaseParam.setStatusANA_THR(1);
                            }
                            else
                            {
                                m_ParseBaseParam.setStatusANA_THR(0);
                                // When the algorithm differs, the query is also turned into a set,
                                // as 10039 does for the same header.
                                msg.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            }
                            break;

                        }
                        else if (cmd.IndexOf(":TPOW") != -1
                            && cmd.IndexOf("STAT") == -1)
                        {
                            // TPOW queries without STAT do the same for algorithm 7, using the
                            // power status flag.
                            if (DocParamLib.GetInstance().GetParamValue(ParamDef.DPARAM_SPEC_WIDTH_ALGO) == 7)
                            {
                                m_ParseBaseParam.setStatusANA_PWR(1);
                            }
                            else
                            {
                                m_ParseBaseParam.setStatusANA_PWR(0);
                                msg.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            }
                            break;
                        }

                        break;

                    case 10042:
                        // Only the TRAC:FEED:CONT query moves to 10088, and everything else with
                        // this ID passes.
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET
                            && cmd.IndexOf("TRAC") != -1
                            && cmd.IndexOf(":FEED") != -1
                            && cmd.IndexOf(":CONT") != -1)
                        {
                            msg.ID = 10088;
                        }
                        break;

                    case 10053:
                        if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                        {
                            // FORM sets choose the trace data format and return 7. The choice
                            // stays in m_MemoryReal and decides the IDs of later trace queries.
                            // Sets whose header lacks FORM pass with the base result.
                            if (cmd.IndexOf("FORM") == -1)
                                break;

                            string form = (string)param[0];
                            ret = 7;
                            if (form == "REAL")
                            {
                                // For REAL, two parameters with anything but 64 give 3, three or
                                // more give 2, and a single parameter is accepted as is.
                                if (param.Count == 2)
                                {
                                    if ((string)param[1] != "64")
                                    {
                                        ret = 3;
                                        break;
                                    }
                                }
                                else if (param.Count > 2)
                                {
                                    ret = 2;
                                    break;
                                }
                                m_MemoryReal = 1;
                            }
                            else if (form == "ASC" || form == "ASCII")
                            {
                                // ASC or ASCII must come alone, or the result is 2. An unknown
                                // format gives 3.
                                if (param.Count != 1)
                                {
                                    ret = 2;
                                    break;
                                }
                                m_MemoryReal = 0;
                            }
                            else
                            {
                                ret = 3;
                            }
                        }
                        else if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET
                            && cmd.IndexOf("TRAC") != -1)
                        {
                            // Trace queries accept a three-character name starting with TR, or a
                            // bare letter. TRC is trimmed to C.
                            string traceName = (string)param[0];
                            if (traceName != null && traceName.Length == 3 && traceName.StartsWith("TR"))
                            {
                                traceName = traceName.Substring(2);
                            }

                            // The letter's position in A to J gives an offset from 0 to 9. Names
                            // not in the list, including lowercase letters, keep the ID.
                            int traceIndex = Array.IndexOf(new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" }, traceName);
                            if (traceIndex >= 0)
                            {
                                // Ten consecutive IDs are based at 10063 after FORM REAL and at
                                // 10053 otherwise. TRC gives 10055 in ASCII and 10065 in REAL.
                                msg.ID = (m_MemoryReal == 1 ? 10063L : 10053L) + traceIndex;
                            }
                        }
                        break;

                    case 10073:
                        // Analysis parameter sets are matched against fragment sets in order, and
                        // the first match wins. More specific patterns therefore sit before
                        // general ones, such as DFBL:SRES before DFBL, with the bare THR and PEXC
                        // branches last. Each branch checks the count, wraps each value in a
                        // one-item list, runs the dB or length helper and writes the result back
                        // as a string.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        // Source offset takes one dB value, and any other count returns 2.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":OFFS") != -1
                            && cmd.IndexOf(":SOUR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":SOUR") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":BWID") != -1
                            && cmd.IndexOf(":NDB") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":SOUR") != -1
                            && cmd.IndexOf(":FUNC") != -1
                            && cmd.IndexOf(":BAND") != -1
                            && cmd.IndexOf(":NDB") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":OFFS") != -1
                            && cmd.IndexOf(":AMPL") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":AMP:PAR") != -1)
                        {
                            ArrayList prm5 = new ArrayList();
                            ArrayList prm6 = new ArrayList();
                            ArrayList prm7 = new ArrayList();
                            ArrayList prm8 = new ArrayList();
                            ArrayList prm9 = new ArrayList();
                            ArrayList prm10 = new ArrayList();
                            ArrayList prm11 = new ArrayList();
                            ArrayList prm12 = new ArrayList();
                            // The amplifier parameter set needs exactly eleven values. The first
                            // three pass through; positions 3, 4 and 9 are converted as lengths
                            // with scale argument 0L, and the rest as dB.
                            if (param.Count != 11)
                            {
                                return 2;
                            }
                            prm5.Add((string)param[3]);
                            prm6.Add((string)param[4]);
                            prm7.Add((string)param[5]);
                            prm8.Add((string)param[6]);
                            prm9.Add((string)param[7]);
                            prm10.Add((string)param[8]);
                            prm11.Add((string)param[9]);
                            prm12.Add((string)param[10]);

                            // Lengths here and in the other branches of this case use the scale
                            // argument 0L, while the dB helper is called without a mode.
                            prm5 = SCPI_check_Unit_Meter_S(prm5, msg, 0L);
                            prm6 = SCPI_check_Unit_Meter_S(prm6, msg, 0L);
                            prm7 = SCPI_check_Unit_Db_S(prm7, msg);
                            prm8 = SCPI_check_Unit_Db_S(prm8, msg);
                            prm9 = SCPI_check_Unit_Db_S(prm9, msg);
                            prm10 = SCPI_check_Unit_Db_S(prm10, msg);
                            prm11 = SCPI_check_Unit_Meter_S(prm11, msg, 0L);
                            prm12 = SCPI_check_Unit_Db_S(prm12, msg);

                            param[3] = prm5[0].ToString();
                            param[4] = prm6[0].ToString();
                            param[5] = prm7[0].ToString();
                            param[6] = prm8[0].ToString();
                            param[7] = prm9[0].ToString();
                            param[8] = prm10[0].ToString();
                            param[9] = prm11[0].ToString();
                            param[10] = prm12[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":AREA") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();
                            if (param.Count != 2)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm2.Add((string)param[1]);

                            // CENTER is kept as a keyword instead of being converted as a length.
                            // The second area value is always converted.
                            if (param[0].ToString() != "CENTER")
                            {
                                prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            }

                            prm2 = SCPI_check_Unit_Meter_S(prm2, msg, 0L);
                            param[0] = prm1[0].ToString();
                            param[1] = prm2[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":OBPF") != -1)
                        {
                            // OBPF takes a dB value followed by a length, and exactly two values.
                            if (param.Count != 2)
                            {
                                return 2;
                            }

                            ArrayList prm17 = new ArrayList();
                            ArrayList prm18 = new ArrayList();

                            prm17.Add((string)param[0]);
                            prm18.Add((string)param[1]);
                            prm17 = SCPI_check_Unit_Db_S(prm17, msg);
                            prm18 = SCPI_check_Unit_Meter_S(prm18, msg, 0L);
                            param[0] = prm17[0].ToString();
                            param[1] = prm18[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF:PAR") != -1)
                        {
                            ArrayList prm5 = new ArrayList();
                            ArrayList prm6 = new ArrayList();
                            ArrayList prm7 = new ArrayList();
                            // The NF:PAR set needs seven values and converts only positions 2 to 4
                            // as dB.
                            if (param.Count != 7)
                            {
                                return 2;
                            }
                            prm5.Add((string)param[2]);
                            prm6.Add((string)param[3]);
                            prm7.Add((string)param[4]);

                            prm5 = SCPI_check_Unit_Db_S(prm5, msg);
                            prm6 = SCPI_check_Unit_Db_S(prm6, msg);
                            prm7 = SCPI_check_Unit_Db_S(prm7, msg);
                            param[2] = prm5[0].ToString();
                            param[3] = prm6[0].ToString();
                            param[4] = prm7[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":WDET") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            // One or two values are allowed. With one, the command passes
                            // unchanged; with two, the second is converted as dB.
                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);

                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":DFBL") != -1
                            && cmd.IndexOf(":SRES") != -1)
                        {
                            // Like the other one-value dB branches, the DFBL resolution set
                            // returns 2 for any count but one.
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":NDBW") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":NNOR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            // The LD normalisation value is a length.
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":NACH") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();

                            if (param.Count != 2)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[0]);
                            prm2.Add((string)param[1]);

                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            prm2 = SCPI_check_Unit_Meter_S(prm2, msg, 0L);
                            param[0] = prm1[0].ToString();
                            param[1] = prm2[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":NAUS") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();
                            ArrayList prm3 = new ArrayList();
                            ArrayList prm4 = new ArrayList();

                            // Four lengths, each converted separately and written back in the same
                            // positions.
                            if (param.Count != 4)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[0]);
                            prm2.Add((string)param[1]);
                            prm3.Add((string)param[2]);
                            prm4.Add((string)param[3]);

                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            prm2 = SCPI_check_Unit_Meter_S(prm2, msg, 0L);
                            prm3 = SCPI_check_Unit_Meter_S(prm3, msg, 0L);
                            prm4 = SCPI_check_Unit_Meter_S(prm4, msg, 0L);

                            param[0] = prm1[0].ToString();
                            param[1] = prm2[0].ToString();
                            param[2] = prm3[0].ToString();
                            param[3] = prm4[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":POIN") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            // LD:POIN takes two or three values. Only the second is converted, and
                            // only when it is not OFF, so a third value is never touched.
                            if (param.Count != 2 && param.Count != 3)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[1]);

                            if (param[1].ToString() != "OFF")
                            {
                                prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                                param[1] = prm1[0].ToString();
                            }
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":NPOS") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[0]);

                            // The OFF keyword skips conversion. param[0] is rewritten from the
                            // list either way, which leaves OFF as it was.
                            if (param[0].ToString() != "OFF")
                            {
                                prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            }
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":SGL") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            // SGL allows one or two values. A single value passes unchanged.
                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            // With two values the first must be INTG, or the command returns 2.
                            // The second value is then converted as a length.
                            if (param[0].ToString() != "INTG")
                            {
                                return 2;
                            }

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":SGW") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":SRES") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LD") != -1
                            && cmd.IndexOf(":THR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":NNOR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":NACH") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();

                            if (param.Count != 2)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[0]);
                            prm2.Add((string)param[1]);

                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            prm2 = SCPI_check_Unit_Meter_S(prm2, msg, 0L);
                            param[0] = prm1[0].ToString();
                            param[1] = prm2[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":NAUS") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();
                            ArrayList prm3 = new ArrayList();
                            ArrayList prm4 = new ArrayList();

                            if (param.Count != 4)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[0]);
                            prm2.Add((string)param[1]);
                            prm3.Add((string)param[2]);
                            prm4.Add((string)param[3]);

                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            prm2 = SCPI_check_Unit_Meter_S(prm2, msg, 0L);
                            prm3 = SCPI_check_Unit_Meter_S(prm3, msg, 0L);
                            prm4 = SCPI_check_Unit_Meter_S(prm4, msg, 0L);

                            param[0] = prm1[0].ToString();
                            param[1] = prm2[0].ToString();
                            param[2] = prm3[0].ToString();
                            param[3] = prm4[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":POIN") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            // WDM:POIN accepts zero, one or two values. Only the two-value form
                            // converts its second value, and only when that value is not OFF.
                            if (param.Count != 0 && param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);

                            if (param[1].ToString() != "OFF")
                            {
                                prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                                param[1] = prm1[0].ToString();
                            }
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":SGL") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            if (param[0].ToString() != "INTG")
                            {
                                return 2;
                            }

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":SGW") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":SLIC") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":PEXC") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":SLIC") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":PEXC") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":SGW") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":TCL") != -1)
                        {
                            ArrayList prm8 = new ArrayList();
                            ArrayList prm9 = new ArrayList();

                            if (param.Count != 2)
                            {
                                return 2;
                            }

                            prm8.Add((string)param[0]);
                            prm9.Add((string)param[1]);

                            prm8 = SCPI_check_Unit_Db_S(prm8, msg);
                            prm9 = SCPI_check_Unit_Db_S(prm9, msg);
                            param[0] = prm8[0].ToString();
                            param[1] = prm9[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":BAND") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();
                            ArrayList prm3 = new ArrayList();

                            // WFIL:BAND takes three or four values. Positions 1 and 2 are
                            // converted as dB, and position 0 passes through.
                            if (param.Count != 3 && param.Count != 4)
                            {
                                return 2;
                            }

                            prm1.Add((string)param[1]);
                            prm2.Add((string)param[2]);

                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            prm2 = SCPI_check_Unit_Db_S(prm2, msg);
                            param[1] = prm1[0].ToString();
                            param[2] = prm2[0].ToString();

                            // A fourth value, when present, is converted as a length.
                            if (param.Count != 4)
                                break;

                            prm3.Add((string)param[3]);
                            prm3 = SCPI_check_Unit_Meter_S(prm3, msg, 0L);
                            param[3] = prm3[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":SGL") != -1)
                        {
                            ArrayList prm1 = new ArrayList();

                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }

                            if (param.Count != 2)
                                break;

                            prm1.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[1] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WFIL") != -1
                            && cmd.IndexOf(":RIPP") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":AALG") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            // AALG allows one or two values, and a single value passes unchanged.
                            if (param.Count != 1 && param.Count != 2)
                            {
                                return 2;
                            }
                            if (param.Count != 2)
                                break;

                            // With two values the first must be NPOSITION or NPOS, and the second
                            // is converted as a length. Any other first value returns 2.
                            if ((string)param[0] == "NPOSITION" || (string)param[0] == "NPOS")
                            {
                                prm1.Add((string)param[1]);
                                prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                                param[1] = prm1[0].ToString();
                                break;
                            }

                            return 2;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":FAR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);

                            // As in the area set, CENTER stays a keyword and any other value is
                            // converted as a length.
                            if (param[0].ToString() != "CENTER")
                            {
                                prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            }
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":IOFF") != -1)
                        {
                            ArrayList prm18 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm18.Add((string)param[0]);
                            prm18 = SCPI_check_Unit_Db_S(prm18, msg);
                            param[0] = prm18[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":MAR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":MDIF") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":OOFF") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":NF") != -1
                            && cmd.IndexOf(":TH") != -1)
                        {
                            // :NF:TH sits after the other NF branches, so those take their headers
                            // first.
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":MAR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":NAR") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":NBW") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":WDM") != -1
                            && cmd.IndexOf(":TH") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":DFBL") != -1)
                        {
                            ArrayList prm5 = new ArrayList();
                            ArrayList prm6 = new ArrayList();

                            // The DFBL set needs three values and converts positions 1 and 2 as
                            // dB. Position 0 passes through.
                            if (param.Count != 3)
                            {
                                return 2;
                            }

                            prm5.Add((string)param[1]);
                            prm6.Add((string)param[2]);

                            prm5 = SCPI_check_Unit_Db_S(prm5, msg);
                            prm6 = SCPI_check_Unit_Db_S(prm6, msg);
                            param[1] = prm5[0].ToString();
                            param[2] = prm6[0].ToString();
                            break;
                        }

                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":FP") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":LED") != -1)
                        {
                            ArrayList p1 = new ArrayList();
                            ArrayList p2 = new ArrayList();
                            ArrayList p3 = new ArrayList();

                            if (param.Count != 3)
                            {
                                return 2;
                            }

                            p1.Add((string)param[0]);
                            p2.Add((string)param[1]);
                            p3.Add((string)param[2]);
                            p1 = SCPI_check_Unit_Db_S(p1, msg);
                            p2 = SCPI_check_Unit_Db_S(p2, msg);
                            p3 = SCPI_check_Unit_Db_S(p3, msg);
                            param[0] = p1[0].ToString();
                            param[1] = p2[0].ToString();
                            param[2] = p3[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":PMD") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            // PMD accepts two or three values, but only the first is converted.
                            if (param.Count != 2 && param.Count != 3)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":THR") != -1)
                        {
                            // The general THR and PEXC branches catch any remaining CALC header
                            // with those fragments, after the WDM, WFIL and LD forms above.
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PEXC") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            if (param.Count != 1)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);

                            param[0] = prm1[0].ToString();
                            break;
                        }
                        break;

                    case 10074:
                        // Only queries are handled here, and other kinds pass unchanged.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_GET)
                            break;

                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":SIGM") != -1
                            && cmd.IndexOf(":STAT") == -1)
                        {
                            // SIGM and CENT queries without STAT set the LED status flag to 1 when
                            // the analysis mode is 3. Otherwise they set it to 0 and the query is
                            // turned into a set.
                            if (DocParamLib.GetInstance().GetParamValue(ParamDef.DPARAM_ANALYSIS_MODE) == 3)
                            {
                                m_ParseBaseParam.setStatusAP_LED(1);
                            }
                            else
                            {
                                m_ParseBaseParam.setStatusAP_LED(0);
                                msg.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            }
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":CSNR") != -1
                            && cmd.IndexOf(":STAT") == -1)
                        {
                            // CSNR queries without STAT do the same with the WDM flag and analysis
                            // mode 6.
                            if (DocParamLib.GetInstance().GetParamValue(ParamDef.DPARAM_ANALYSIS_MODE) == 6)
                            {
                                m_ParseBaseParam.setStatusAP_WDM(1);
                            }
                            else
                            {
                                m_ParseBaseParam.setStatusAP_WDM(0);
                                msg.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            }
                            break;
                        }
                        else if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":CENT") != -1
                            && cmd.IndexOf(":STAT") == -1)
                        {
                            if (DocParamLib.GetInstance().GetParamValue(ParamDef.DPARAM_ANALYSIS_MODE) == 3)
                            {
                                m_ParseBaseParam.setStatusAP_LED(1);
                            }
                            else
                            {
                                m_ParseBaseParam.setStatusAP_LED(0);
                                msg.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            }
                            break;
                        }
                        break;

                    case 10077:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":ZONE") != -1
                            && cmd.IndexOf(":WAV") != -1)
                        {
                            // Marker zone wavelengths take exactly two length values.
                            ArrayList prm1 = new ArrayList();
                            ArrayList prm2 = new ArrayList();
                            if (param.Count != 2)
                            {
                                return 2;
                            }
                            prm1.Add((string)param[0]);
                            prm2.Add((string)param[1]);
                            prm1 = SCPI_check_Unit_Meter_S(prm1, msg, 0L);
                            prm2 = SCPI_check_Unit_Meter_S(prm2, msg, 0L);
                            param[0] = prm1[0].ToString();
                            param[1] = prm2[0].ToString();
                            break;
                        }
                        break;

                    case 10080:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                            break;

                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":PAR") != -1
                            && cmd.IndexOf(":POW") != -1
                            && cmd.IndexOf(":OFFS") != -1)
                        {
                            // Power offset and level shift sets each convert one dB value in
                            // param[0], with no count check.
                            ArrayList prm1 = new ArrayList();
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        else if (cmd.IndexOf(":LEV") != -1
                            && cmd.IndexOf(":SHIF") != -1)
                        {
                            ArrayList prm1 = new ArrayList();
                            prm1.Add((string)param[0]);
                            prm1 = SCPI_check_Unit_Db_S(prm1, msg);
                            param[0] = prm1[0].ToString();
                            break;
                        }
                        break;

                    case 10081:
                        // The name is upper-cased using the current culture and compared with the
                        // exact quoted name, single quotes included. This applies to sets and
                        // queries alike, and any other name returns 3.
                        string wname = (string)param[0];
                        wname = wname.ToUpper();

                        if (wname != "'EELED1550'") // デバイス側で固定なので変更不可能とする
                        {
                            return 3;
                        }
                        break;

                    case 10087:
                        // Range sets other than SPAN:FULL convert the second and third values as
                        // lengths, and param[0] passes through.
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET
                            || cmd.IndexOf("SPAN:FULL") != -1)
                            break;

                        ArrayList prmRange1 = new ArrayList();
                        ArrayList prmRange2 = new ArrayList();
                        prmRange1.Add(param[1]);
                        if (!SCPI_check_Unit_Meter(ref prmRange1, msg))
                        {
                            return 3;
                        }
                        prmRange2.Add(param[2]);
                        if (!SCPI_check_Unit_Meter(ref prmRange2, msg))
                        {
                            return 3;
                        }
                        // Both values are checked before either is written back. If the third
                        // fails, param still holds its original second value as well.
                        param[1] = prmRange1[0];
                        param[2] = prmRange2[0];
                        break;

                    case 10090:
                        // && binds tighter than ||, so this is true when the header has CALC and
                        // any one of the three MATH fragments.
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MATH:TRC") != -1
                            || cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MATH:TRF") != -1
                            || cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MATH:TRG") != -1)
                        {
                            // Only sets act here, and queries pass unchanged.
                            if (msg.SaDocMsgKind != DocMsgKind.PARAM_SET)
                                break;

                            // The trace number follows the letter in the header: C gives 2, F
                            // gives 5 and G gives 6. These are the same zero-based positions the
                            // trace query in 10053 uses for A to J.
                            long trace;

                            // 縦軸にデータ演算を行う条件の確定
                            if (cmd.IndexOf(":TRC") != -1)
                                trace = 2;
                            else if (cmd.IndexOf(":TRF") != -1)
                                trace = 5;
                            else 
                                trace = 6;

                            // 縦軸LOG or LINに設定
                            OSADocument lib = OSADocument.Instance();
                            // A separate message, built from scratch, sets the vertical scale
                            // before the trace data is requested.
                            ArrayList prmtemp = new ArrayList();
                            DocMsg msgtmp = new DocMsg();
                            string stry = (string)param[0];

                            // A value containing LOG sends 10008 with 1L. One containing LIN sends
                            // 10010 with 100PCT or 1MW, according to the linear reference. LOG is
                            // checked first, so it wins if both appear. Any other value returns 2
                            // before anything is sent.
                            if (stry.IndexOf("LOG") != -1)
                            {
                                msgtmp.ID = 10008;
                                prmtemp.Add(1L);
                            }
                            else if (stry.IndexOf("LIN") != -1)
                            {
                                DocParamLib docprm = DocParamLib.GetInstance();

                                // The 100 percent and WDM centre-power references both send
                                // 100PCT, and the 1 mW reference sends 1MW.
                                if (docprm.GetRefIDLinear() == ParamDef.DPARAM_REF_LINEAR_100PCT)
                                {
                                    msgtmp.ID = 10010;
                                    prmtemp.Add("100PCT");
                                }
                                else if (docprm.GetRefIDLinear() == ParamDef.DPARAM_REF_WDM_CENTER_POWER)
                                {
                                    msgtmp.ID = 10010;
                                    prmtemp.Add("100PCT");
                                }
                                else if (docprm.GetRefIDLinear() == ParamDef.DPARAM_REF_LINEAR_1MW)
                                {
                                    msgtmp.ID = 10010;
                                    prmtemp.Add("1MW");
                                }
                            }
                            else
                            {
                                return 2;
                            }

                            // Both extra messages are analysis sets sent asynchronously, with the
                            // standard remote sender named.
                            msgtmp.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            msgtmp.Type = DocMsgType.ANALYSIS;
                            msgtmp.Sync = false;
                            msgtmp.Obj = prmtemp;
                            msgtmp.Sender = SenderName.REMOTE_STD;
                            lib.SendMessageToDocument(msgtmp);

                            // 指定トレースのデータ生成
                            ArrayList prmdata = new ArrayList();
                            // The data message carries the trace number followed by a fixed 2, and
                            // is sent as 10088 after the scale message.
                            prmdata.Add(trace);
                            prmdata.Add((Int64)2);  // 固定

                            DocMsg msg1 = new DocMsg();
                            msg1.ID = 10088;
                            msg1.SaDocMsgKind = DocMsgKind.PARAM_SET;
                            msg1.Type = DocMsgType.ANALYSIS;
                            msg1.Sync = false;
                            msg1.Obj = prmdata;
                            msg1.Sender = SenderName.REMOTE_STD;

                            // The original msg and ret are left as they were, so the command
                            // itself still goes on with the base result.
                            lib.SendMessageToDocument(msg1);

                            break;
                        }
                        break;

                    case 10117:
                        if (cmd.IndexOf("CALC") != -1
                            && cmd.IndexOf(":MARK") != -1
                            && cmd.IndexOf(":PEX") != -1)
                        {
                            if (msg.SaDocMsgKind == DocMsgKind.PARAM_SET)
                            {
                                if (!SCPI_check_Unit_Db(ref param, msg))
                                {
                                    return 3;
                                }
                                // Scales dB by 100 and truncates in the long cast: 3.5 becomes 350
                                // and 0.125 becomes 12.
                                long pexValue = (long)((double)param[0] * 100d);
                                param[0] = pexValue;
                            }
                            else if (msg.SaDocMsgKind == DocMsgKind.PARAM_GET)
                            {
                                // Peak excursion queries go out as 10118.
                                msg.ID = 10118;
                            }
                        }
                        break;

                    case 10119:
                        if (msg.SaDocMsgKind != DocMsgKind.PARAM_GET)
                            break;

                        // Queries are refused with 6 unless the scale is logarithmic or the level
                        // scale kind is LINEAR. Other kinds pass unchanged.
                        if (DocParamLib.GetInstance().IsLogScale())
                            break;
                        if (DocParamLib.GetInstance().GetLevelScaleKind() != LevelScaleKind.LINEAR)
                        {
                            return 6;
                        }
                        break;

                    case 10121:
                        // These five IDs are renumbered for every message kind and header, with no
                        // parameter checks.
                        msg.ID = 0;
                        break;
                    case 10122:
                        msg.ID = 19;
                        break;
                    case 10123:
                        msg.ID = 15;
                        break;
                    case 10124:
                        msg.ID = 20;
                        break;
                    case 10125:
                        msg.ID = 16;
                        break;

                    case 10261:
                        // 10261 is renumbered to 10039 for every kind. Because the switch used the
                        // captured ID, case 10039 does not run for it in this call.
                        msg.ID = 10039;
                        break;

                } // switch (m_OnParseID)
                //  param check and assemble message     ------------------ [end]
                //  ------------------------------------------------------------------------
            }   // language mode end
            //       -end-


            return ret;
        }


    }
}
