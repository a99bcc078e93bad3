/*
 * Translates the VBWList setting between remote command values and the list parameter passed to
 * the constructor. PreProcess tags the message with that parameter's id. Outside English mode it
 * also maps a number in hertz to a VBWList member, with negative values selecting the FAST
 * members. GetQueryString reverses this, giving list text in English mode and a signed hertz
 * number otherwise. Fast and ListValueWithoutFast split the stored value into a fast flag and its
 * plain counterpart.
 */
using System;
using System.Collections;
using System.Linq;

using AppMainPlatform;

namespace OsaDocument
{
    public class ParseParamVBWFast : ParseBaseParam
    {
        DocParamList m_ListParam;
        /// <summary>
        /// True only for _200_FAST and _1K_FAST.
        /// </summary>
        bool Fast
        {
            get
            {
                return m_ListParam.Value == (long)OsaClassLibrary.VBWList._200_FAST ||
                    m_ListParam.Value == (long)OsaClassLibrary.VBWList._1K_FAST;
            }
        }

        /// <summary>
        /// Maps each FAST member to its plain counterpart and returns every other value unchanged.
        /// </summary>
        long ListValueWithoutFast
        {
            get
            {
                switch ((OsaClassLibrary.VBWList)(int)m_ListParam.Value)
                {
                    case OsaClassLibrary.VBWList._1K_FAST:
                        return (long)OsaClassLibrary.VBWList._1K;
                    case OsaClassLibrary.VBWList._200_FAST:
                        return (long)OsaClassLibrary.VBWList._200;
                }

                return m_ListParam.Value;
            }
        }

        public ParseParamVBWFast(long id, DocParamList listParam) : base(id)
        {
            m_ListParam = listParam;
        }

        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            // msg.ID is set before the value is checked, so it changes even when the value is
            // rejected.
            msg.ID = m_ListParam.ID;

            ArrayList arEncode = (ArrayList)msg.Obj;
            // The first element must be a boxed long; any other boxed type throws
            // InvalidCastException on unboxing.
            long index = (long)(arEncode[0]);
            long retIndex;

            if (this.getLanguageMode() != RemoteLanguage.Mode.ENGLISH_MODE)
            {
                // For example, 200 selects _200 and -200 selects _200_FAST. An unlisted number is
                // reported as invalid, and English mode passes the value through as it is.
                switch (index)
                {
                    case 1000000: retIndex = (long)OsaClassLibrary.VBWList._1M; break;
                    case 100000: retIndex = (long)OsaClassLibrary.VBWList._100K; break;
                    case 10000: retIndex = (long)OsaClassLibrary.VBWList._10K; break;
                    case 2000: retIndex = (long)OsaClassLibrary.VBWList._2K; break;
                    case 1000: retIndex = (long)OsaClassLibrary.VBWList._1K; break;
                    case 200: retIndex = (long)OsaClassLibrary.VBWList._200; break;
                    case 100: retIndex = (long)OsaClassLibrary.VBWList._100; break;
                    case -200: retIndex = (long)OsaClassLibrary.VBWList._200_FAST; break;
                    case -1000: retIndex = (long)OsaClassLibrary.VBWList._1K_FAST; break;
                    case 10: retIndex = (long)OsaClassLibrary.VBWList._10; break;
                    default:
                        OutputError(ErrorCode.DocParserInvalidNumberStringError);
                        return ReturnStatus.NG;
                }
            }
            else
            {
                retIndex = index;
            }
            // The result is written back into the same list object that msg.Obj holds.
            arEncode[0] = retIndex;

            return ReturnStatus.OK;
        }


        public override string GetQueryString(ref DocMsg msg)
        {
            string strRet;

            strRet = this.GetQueryListString(m_ID, m_ListParam.Value.ToString());

            //日本語対応条件追加 テキストに変換するので、GPIBの時はない
            if (this.getLanguageMode() != RemoteLanguage.Mode.ENGLISH_MODE)
            {
                // A command without :VID gets an empty reply. Otherwise a trailing FAST becomes a
                // leading minus, matching PreProcess: list text of 200HZFAST would become -200HZ
                // and then -2.00000000E+002.
                if (((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":VID") == -1)
                {
                    return ("");
                }
                else
                {
                    if (strRet.EndsWith("FAST"))
                    {
                        return (ParseParamVBWFast.ConvertToHZ("-" + strRet.Replace("FAST", "")));
                    }
                    else
                    {
                        return(ParseParamVBWFast.ConvertToHZ(strRet));
                    }
                }
            }

            return strRet;
        }


        //日本語対応追加
        static private string ConvertToHZ(string strRet)
        {
            double dScale;

            // GHZ, MHZ and KHZ are tested before HZ because each contains it.
            if (strRet.Contains("GHZ"))
            {
                strRet = strRet.Replace("GHZ", "");

                dScale = 1e9;
            }
            else if (strRet.Contains("MHZ"))
            {
                strRet = strRet.Replace("MHZ", "");
                dScale = 1e6;
            }
            else if (strRet.Contains("KHZ"))
            {
                strRet = strRet.Replace("KHZ", "");
                dScale = 1e3;
            }
            else if (strRet.Contains("HZ"))
            {
                strRet = strRet.Replace("HZ", "");
                dScale = 1;
            }
            else
            {
                dScale = 1;
            }

            double dValue;
            // If the remainder does not parse, the text is returned with its suffix removed and no
            // scaling.
            if (double.TryParse(strRet, System.Globalization.NumberStyles.Float, null, out dValue))
            {
                dValue *= dScale;
                strRet = dValue.ToString("+0.00000000E+000;-0.00000000E+000");
            }

            return strRet;
        }


    }
}
