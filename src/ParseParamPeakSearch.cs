/*
 * Turns a peak-search command into a control message and reports the type of the last search. In
 * non-GP-IB modes the search kind comes from the command text, not from arguments. The first of
 * NEXT, LEFT or RIGH found in the text selects code 2, 4 or 5, otherwise code 0, and the list is
 * replaced by that code. In GP-IB the single argument is used as given. The code is then mapped to
 * msg.ID, a long 1 is appended to the list, and the message is marked as a peak-search control
 * message.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using System.Collections;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>.</summary>
    internal class ParseParamPeakSearch : ParseBaseParam
    {
        // member variable
        protected ParamBaseDoc[] m_ParamArray;
        /// <summary>constructor.</summary>
        public ParseParamPeakSearch(long id)
            : base(id)
        {
            this.m_ParamArray = this.m_Osa.SaParamArray;
        }
        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus result = ReturnStatus.NG;
            
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }
            ArrayList aryList;
            if ((aryList = (msg.Obj as ArrayList)) == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            if (this.getLanguageMode() != RemoteLanguage.Mode.GP_IB)
            {
                string scpi = ((OsaRemote)this.m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                // The trailing empty string ends the scan. When no keyword matches, i stops at 3
                // and the default case below applies.
                string[] para = new string[] { "NEXT", "LEFT", "RIGH", ""};

                // At most one argument is allowed. Zero arguments also pass, because the list is
                // rebuilt from the command text.
                if (aryList.Count > 1)
                {
                    OutputError(ErrorCode.E17002);
                    return result;
                }
                int i;
                for (i = 0; i < para.Length; i++)
                {
                    if (para[i].Length == 0)
                    {
                        break;
                    }
                    // Keywords are tested in table order, so a command containing both NEXT and
                    // LEFT picks NEXT.
                    if (scpi.IndexOf(para[i]) != -1)
                    {
                        break;
                    }
                }
                // For example, a command containing "LEFT" gives i = 1, so code 4 is stored, which
                // later becomes msg.ID 6.
                switch (i)
                {
                    case 0:
                        aryList.Clear();
                        aryList.Add((long)2);
                        break;

                    case 1:
                        aryList.Clear();
                        aryList.Add((long)4);
                        break;

                    case 2:
                        aryList.Clear();
                        aryList.Add((long)5);
                        break;

                    // Reached when no keyword matched, and stores code 0.
                    default:         // pÚ
                        aryList.Clear();
                        aryList.Add((long)0);
                        break;
                }
                
            }
            else
            {
                    // GP-IB supplies the code directly and needs exactly one argument.
                    if (aryList.Count != 1)
                    {
                        OutputError(ErrorCode.E17002);
                        return result;
                    }
            }

            // The accepted codes are 0, 2, 3, 4 and 5. Code 1 and any other value fail with
            // E17001.
            long val = (long)aryList[0];
            // The code is read before the list grows, so after this line the list is [code, 1].
            aryList.Add((long)1);

            if (val == 0)
            {
                msg.ID = 2;
            }
            else if (val == 2)
            {
                msg.ID = 4;
            }
            else if (val == 3)
            {
                msg.ID = 5;
            }
            else if (val == 4)
            {
                msg.ID = 6;
            }
            else if (val == 5)
            {
                msg.ID = 7;
            }
            else
            {
                OutputError(ErrorCode.E17001);
                return result;
            }

            // The kind and type are set only once the code has mapped to an ID.
            msg.SaDocMsgKind = DocMsgKind.OSA_KIND_DOC_CONTROL_MSG;
            msg.Type = DocMsgType.PEAKSRCH;
            result = ReturnStatus.OK;
            return result;
        }

        /// <summary>QOîñæßº<see cref=""/> 
        /// <see cref="ParseBaseParam.GetQueryString"/> </summary>
        /// <param name="msg">QOîñæ¾Ìwb_Ììp</param>
        ///  <returns>Qîñâ</returns>
        /// <remarks>wèûæ¾ÌêÍstring.Emptyðèeè·é</remarks>
        public override string GetQueryString(ref DocMsg msg)
        {
            string value;
            // The index order is PEAK, LAST, NEXT, RIGHT, LEFT. For example, a stored type of 2
            // returns DocAnsi.NEXT.
            string[] strAryPeakSrchType = new string[] { DocAnsi.PEAK, DocAnsi.LAST, DocAnsi.NEXT, DocAnsi.RIGHT, DocAnsi.LEFT};
            value = DocAnsi.ERR;
            DocParamLib instance = DocParamLib.GetInstance();
            // Until LabelPeakSrchDone is 1 the reply stays DocAnsi.ERR.
            if (instance.GetParamValue(ParamDef.LabelPeakSrchDone) == 1)
            {
                long param = instance.GetParamValue(ParamDef.LabelPeakSrchType);
                // The stored type is used directly as an index into the table.
                value = strAryPeakSrchType[param];
            }
            return value;
        }
    }
}
