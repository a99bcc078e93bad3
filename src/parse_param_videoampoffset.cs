/*
 * Handles the video amplitude offset setting. PreProcess re-tags a non-null message as a Control
 * message of type TYPE_EVENT_VIDEO_AMPLITUDE_OFFSET and leaves its ID and payload untouched.
 * GetQueryString reports the stored PARAM_VIDEO_AMPLITUDE_OFFSET value as "0" or "1", and as "***"
 * for any other value.
 */
using System;
using AppMainPlatform;
using OSA;
using OsaClassLibrary;

namespace OsaDocument
{
    internal class ParseParamVideoAMPOffset : ParseBaseParam
    {
        protected ParamBaseDoc[] m_ParamArray = null;	//!<パラメータ配列
        public ParseParamVideoAMPOffset(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            if (msg == null)
            {
                // A null message is reported with the element-count error code.
                this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                return ReturnStatus.rsFAIL;
            }
            msg.SaDocMsgKind = DocMsgKind.Control;
            msg.Type = DocMsgType.TYPE_EVENT_VIDEO_AMPLITUDE_OFFSET;
            return ReturnStatus.rsCONTINUE;
        }

        public override string GetQueryString(ref DocMsg msg)
        {
            string recvStr;
            recvStr = "***";

            if (m_ParamArray == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                throw new System.Exception();
            }

            long aoffset_mode = ((DocParamList)m_ParamArray[(int)ParamDef.PARAM_VIDEO_AMPLITUDE_OFFSET]).Value;
            if (aoffset_mode == 0)//AUTO → 0
            {
                recvStr = "0";
            }
            else if (aoffset_mode == 1)//MAN → 1
            {
                recvStr = "1";
            }
            // Values other than 0 and 1 keep the "***" placeholder.
            return recvStr;
        }
    }
}
