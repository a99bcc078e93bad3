/*
 * Converts trace-marker set requests into a document parameter message and formats trace-marker
 * query replies. PreProcess rejects zero-span mode and any payload that is not exactly one value.
 * For a bare remote :MARK command it replaces that value with the midpoint of the active trace's
 * wavelength range, then rescales it and readdresses the message to DOC_PARAM_TRMK_WL with the
 * unit mode attached. GetQueryString reads the remote command string to choose what to report: the
 * X position, the level, both, or the marker on/off state. It formats each part as plain text or
 * as E-notation depending on the remote mode. ConvertNormalizeLevel turns a level into a value
 * relative to the active trace's normalize-peak point.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using AppMainPlatform;
using OSA;
using OsaClassLibrary;

namespace OsaDocument
{
    public class ParseParamTraceMarker : ParseBaseParam
    {
        /// <summary>
        /// Serves as a ceiling in GetQueryString. A converted marker frequency equal to it is
        /// reported as "-1", and percentage levels at or above it become INVALID_PERCENT. It is
        /// also the divisor for milliwatt readings.
        /// </summary>
        const double PERCENT_MAX = 1000;
        const double INVALID_PERCENT = -1;

        /// <summary>
        /// Taken from m_Osa.SaParamArray in the constructor and indexed with ParamDef values cast
        /// to int.
        /// </summary>
        protected ParamBaseDoc[] m_ParamArray = null;	//!<パラメータ配列

        public ParseParamTraceMarker(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // The zero-span check runs before the message is even null-checked, so in that mode
            // the marker error is reported whatever the input.
            if (DocParamLib.GetInstance().IsZeroSpan() == true)
            {
                this.OutputError(OSA_ErrorCode.EC_TRACEMARKER_MODE_ERR);
                return ReturnStatus.rsFAIL;
            }
            if (msg == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return ReturnStatus.rsFAIL;
            }
            if (msg.Obj == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return ReturnStatus.rsFAIL;
            }

            // msg.Obj must be an ArrayList; the cast throws for any other type.
            ArrayList list = (ArrayList)msg.Obj;
            if (list.Count != 1)
            {
                this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                return ReturnStatus.rsFAIL;
            }

            long wl;
            long mode;

            if (getLanguageMode() != RemoteLanguage.Mode.NO_REMOTE)
            {
                // X,Y
                string SCPI_str = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                // Only a command that contains ":MARK" and none of ":X", ":Y", ":TMK" or ":TRAC"
                // gets its value replaced. Every other command keeps the value the caller sent.
                if ((SCPI_str.IndexOf(":X") == -1) && (SCPI_str.IndexOf(":Y") == -1) && (SCPI_str.IndexOf(":TMK") == -1) && (SCPI_str.IndexOf(":TRAC") == -1))
                {
                    if (SCPI_str.IndexOf(":MARK") != -1)
                    {
                        DocParamLib docLib = DocParamLib.GetInstance();
                        double val1 = 0;
                        double val2 = 0;

                        // The midpoint computed below is symmetric, so it does not matter which of
                        // the two outputs is the maximum.
                        docLib.GetActTraceWlMaxMin(ref val1, ref val2);
                        // PARAM_TRMK_UNIT value 1 selects frequency, so both ends are converted
                        // before averaging. Value 0 is handled as wavelength further down.
                        mode = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_TRMK_UNIT]).Value;
                        if(mode == 1)
                        {
                            // Frequency単位の場合は周波数に変換
                            val1 = docLib.ConvertWlToFreq(val1);
                            val2 = docLib.ConvertWlToFreq(val2);
                        }
                        // Example: ends of 1540 and 1560 give (3100)/2*100000 = 155000000, stored
                        // back as a long in list[0].
                        list[0] = (long)((val1 + val2) / 2 * 100000);
                    }
                }
                else
                {
                    wl = (long)list[0];
                }
            }

            // Whether or not it was replaced above, the single payload value is read here as a
            // long.
            wl = (long)list[0];
            mode = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_TRMK_UNIT]).Value;
            if (mode == 0) // WL単位　nm→0.1nm
            {
                // Integer division truncates, e.g. 155000000 becomes 15500000 and 155000009 also
                // becomes 15500000.
                wl = wl / 10;
            }

            // The outgoing payload is always [wl, mode], in that order, so the receiver gets the
            // unit mode alongside the value.
            ArrayList arrayParam = new ArrayList();
            arrayParam.Add(wl);
            arrayParam.Add(mode);
            msg.Obj = arrayParam;
            msg.SaDocMsgKind = DocMsgKind.MSG_KIND_REMOTE2DOC;
            // The message is readdressed to the trace-marker wavelength parameter whatever ID it
            // arrived with.
            msg.ID = (long)ParamDef.DOC_PARAM_TRMK_WL;
            return ReturnStatus.rsCONTINUE;
        }





        /// <summary>
        /// The reply is built in two parts: an X value chosen by the mode below, then, for modes 0
        /// and 1, a comma and a level. Mode 1 drops the X part and strips the leading comma at the
        /// end.
        /// </summary>
        public override string GetQueryString(ref DocMsg msg)
        {
            string recvStr;
            int mode = 0;

            RemoteLanguage.Mode language = this.getLanguageMode();
            if (language != RemoteLanguage.Mode.NO_REMOTE)
            {
                // The tests run in order and the first match wins. ":X:REF" must be tested before
                // ":X" because ":X" also matches it, and ":Y" beats every other test.
                string SCPI_str = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                // X,Y
                if (SCPI_str.IndexOf(":Y") != -1)
                {
                    mode = 1;
                }
                else if (SCPI_str.IndexOf(":FREQ") != -1)
                {
                    mode = 3;
                }
                else if (SCPI_str.IndexOf(":X:REF") != -1)
                {
                    mode = 2;
                }
                else if (SCPI_str.IndexOf(":X") != -1)
                {
                    mode = 4;
                }
                else if ((SCPI_str.IndexOf(":MARK") != -1) && (SCPI_str.IndexOf(":TRAC") == -1) && (SCPI_str.IndexOf(":TMK") == -1))
                {
                    // A bare :MARK query returns the marker toggle state at once. Any value other
                    // than SW_OFF counts as on.
                    long toggle;
                    DocParamLib docLib = DocParamLib.GetInstance();
                    toggle = docLib.GetParamValue(ParamDef.MENU_TRACE_MRK_TOGGLE);
                    if (toggle != (long)OnOffSwitch.SW_OFF)
                    {
                        recvStr = "1"; // ON
                    }
                    else
                    {
                        recvStr = "0"; // OFF
                    }
                    return recvStr;
                }
                else
                {
                    // Without remote control mode stays 0, so local queries always get the
                    // wavelength-plus-level form.
                    mode = 0;
                }
            }


            // If no branch overwrites this placeholder, it is what the caller gets back. Mode 1
            // falls to the default case and starts from an empty string instead.
            recvStr = "***";
            DocParamLib docPram = DocParamLib.GetInstance();
            switch (mode)
            {
                case 0: // WL
                case 2: // WL,Level,Waveref
                case 3: // Freq
                case 4: // X
                    {
                        double val = docPram.GetDoubleTraceWL();
                        // For modes 0, 2, 3 and 4 alike, IsMarkerFreq decides whether wavelength
                        // or frequency is reported, not the matched command.
                        if (docPram.IsMarkerFreq() == false)
                        {
                            if (language != RemoteLanguage.Mode.NO_REMOTE)
                            {
                                // Example: 1550.1234 divided by 1000000000 is 0.0000015501234,
                                // formatted as "+1.55012340E-006".
                                decimal tmpval = decimal.Parse(val.ToString("0.0000"));
                                tmpval = tmpval / 1000000000;
                                recvStr = tmpval.ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                recvStr = val.ToString("0.0000");
                            }
                        }
                        else
                        {
                            val = docPram.ConvertWlToFreq(val);
                            // A converted value equal to PERCENT_MAX (1000) is reported as "-1"
                            // instead of a frequency.
                            if (val != PERCENT_MAX)
                            {
                                if (language != RemoteLanguage.Mode.NO_REMOTE)
                                {
                                    // Example: 193.41449 times 1000000000000 is 193414490000000,
                                    // formatted as "+1.93414490E+014".
                                    decimal tmpval = decimal.Parse(val.ToString("0.00000"));
                                    tmpval = tmpval * 1000000000000;
                                    recvStr = tmpval.ToString("+0.00000000E+000;-0.00000000E+000");
                                }
                                else
                                {
                                    recvStr = val.ToString("0.00000");
                                }
                            }
                            else
                            {
                                recvStr = "-1";
                            }
                        }
                    }
                    break;
                default:
                    recvStr = "";
                    break;
            }
            // Only the plain-wavelength query (mode 0) and the level query (mode 1) carry a level.
            if ((mode == 0) || (mode == 1))
            {
                double val = docPram.GetDoubleTraceLevel();
                // A level reading at or below -999 is reported as ",-1" instead of a formatted
                // level.
                if (val > -999)
                {
                    LevelScaleKind scale;
                    scale = docPram.GetLevelScaleKind(TraceIndex.TRACE_INDEX_INVALID);
                    // Log scale has three cases: dBm, dB, and anything else, which is treated as
                    // normalized via ConvertNormalizeLevel. Non-log scales are W, percent, or
                    // normalized percent.
                    if (docPram.IsLogScale())
                    {
                        if (scale == LevelScaleKind.Log_DBM)
                        {
                            if (language != RemoteLanguage.Mode.NO_REMOTE)
                            {
                                decimal tmpval = decimal.Parse(val.ToString("0.00"));
                                recvStr += "," + tmpval.ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                recvStr += "," + val.ToString("0.00") + "DBM";
                            }
                        }
                        else if (scale == LevelScaleKind.Log_DB)
                        {
                            if (language != RemoteLanguage.Mode.NO_REMOTE)
                            {
                                decimal tmpval = decimal.Parse(val.ToString("0.00"));
                                recvStr += "," + tmpval.ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                recvStr += "," + val.ToString("0.00") + "DB";
                            }
                        }
                        else // NORM
                        {
                            // In log scale ConvertNormalizeLevel returns a difference from the
                            // reference point, so the unit suffix is DB.
                            val = ConvertNormalizeLevel(val);
                            if (language != RemoteLanguage.Mode.NO_REMOTE)
                            {
                                decimal tmpval = decimal.Parse(val.ToString("0.00"));
                                recvStr += "," + tmpval.ToString("+0.00000000E+000;-0.00000000E+000");
                            }
                            else
                            {
                                recvStr += "," + val.ToString("0.00") + "DB";
                            }
                        }
                    }
                    else if (scale == LevelScaleKind.Linear_W)
                    {
                        string unit = null;
                        if (language != RemoteLanguage.Mode.NO_REMOTE)
                        {
                            // Concatenating onto a null string gives just the appended text, so
                            // tempStr begins with the comma. Remove(0, 1) strips it again before
                            // parsing.
                            string tempStr = null;
                            tempStr += "," + OSACommonDef.GetDesignatedDispResoString(val, ref unit, 3);
                            unit = unit.Replace("µ", "u");
                            tempStr += unit.ToUpper() + "W";
                            tempStr = tempStr.Remove(0, 1);
                            double unitval;
                            // The unit is matched by IndexOf on the upper-cased suffix, so the
                            // prefixed units are tested before the plain "W" fallback. Each
                            // divisor converts the number back to watts.
                            if (tempStr.IndexOf("MW") != -1)
                            {
                                unitval = PERCENT_MAX;
                                tempStr = tempStr.Replace("MW", "");
                            }
                            else if (tempStr.IndexOf("UW") != -1)
                            {
                                unitval = 1000000.0;
                                tempStr = tempStr.Replace("UW", "");
                            }
                            else if (tempStr.IndexOf("NW") != -1)
                            {
                                unitval = 1000000000.0;
                                tempStr = tempStr.Replace("NW", "");
                            }
                            else if (tempStr.IndexOf("PW") != -1)
                            {
                                unitval = 1000000000000.0;
                                tempStr = tempStr.Replace("PW", "");
                            }
                            else if (tempStr.IndexOf("FW") != -1)
                            {
                                unitval = 1000000000000000.0;
                                tempStr = tempStr.Replace("FW", "");
                            }
                            else
                            {
                                unitval = 1;
                                tempStr = tempStr.Replace("W", "");
                            }
                            // If parsing fails, TryParse leaves tempVal at 0, and the reply
                            // becomes a zero level.
                            double.TryParse(tempStr, System.Globalization.NumberStyles.Float, null, out double tempVal);
                            tempVal = tempVal / unitval;
                            // Example: "1.234MW" strips to 1.234, which divided by 1000 gives
                            // 0.001234, formatted as "+1.23400000E-003".
                            tempStr = "," + tempVal.ToString("+0.00000000E+000;-0.00000000E+000");
                            recvStr += tempStr;
                        }
                        else
                        {
                            recvStr += "," + OSACommonDef.GetDesignatedDispResoString(val, ref unit, 3);
                            unit = unit.Replace("µ", "u");
                            recvStr += unit.ToUpper() + "W";
                        }
                    }
                    else if (scale == LevelScaleKind.Linear_PCT)
                    {
                        // Percentages of 1000 or more are shown as "-1.00PCT".
                        if (val >= PERCENT_MAX)
                        {
                            val = INVALID_PERCENT;
                        }
                        recvStr += "," + val.ToString("0.00") + "PCT";
                    }
                    else // NORM
                    {
                        // In linear scale ConvertNormalizeLevel returns a percentage of the
                        // reference point, so the same 1000 ceiling applies.
                        val = ConvertNormalizeLevel(val);
                        if (val >= PERCENT_MAX)
                        {
                            val = INVALID_PERCENT;
                        }
                        recvStr += "," + val.ToString("0.00") + "PCT";
                    }
                }
                else
                {
                    recvStr += ",-1";
                }
            }
            if (mode == 1)
            {
                // For mode 1 the reply began empty, so this removes the leading comma added by the
                // level step.
                recvStr = recvStr.Remove(0, 1);
            }

            return recvStr;
        }

        /// <summary>
        /// Looks up the active trace's normalize-peak index in TraceCollection.NormalizePeak and
        /// reads that trace's data at that index as the reference. In log scale it returns data
        /// minus the reference, e.g. -10 and -3 give -7. In linear scale it returns data divided by
        /// the reference times 100, e.g. 0.5 and 2 give 25.
        /// </summary>
        private double ConvertNormalizeLevel(double data)
        {
            // Arithmetic is done in decimal and converted back to double on return.
            decimal leveldata = (decimal)data;
            TraceCollection tc = TraceCollection.GetInstance();
            int[] ary = tc.NormalizePeak;
            DocParamLib Doc = DocParamLib.GetInstance();
            TraceIndex ActiveTrace = Doc.IsActiveTrace();
            // The TraceIndex value is used directly as the array index, so the peak array must
            // have an entry for every trace index.
            int normPeak = ary[(int)ActiveTrace];
            if (Doc.IsLogScale())
            {
                double refdata = tc.GetTraceData(ActiveTrace).GetLogDatas()[normPeak];
                leveldata = (decimal)data - (decimal)refdata;
            }
            else
            {
                double refdata = tc.GetTraceData(ActiveTrace).GetLinDatas()[normPeak];
                // A reference value of 0 makes the decimal division throw DivideByZeroException.
                leveldata = ((decimal)data / (decimal)refdata) * 100;
            }
            return (double)leveldata;
        }
    }
}
