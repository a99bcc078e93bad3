/*
 * Turns a single wavelength setting into a parameter message addressed to this instance's own ID,
 * and formats that parameter for queries. PreProcess multiplies the incoming value by 10. For a
 * remote command containing :SPAN:FULL it ignores the payload, first posts an asynchronous MENU_CF
 * update with 1750, and then uses 600 as the value. GetQueryString divides the stored value by the
 * parameter's resolution and, under remote control, rescales it by 10^-9 into E-notation.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OSA;
using OsaClassLibrary;

namespace OsaDocument
{
    internal class ParseParamWavelength : ParseBaseParam
    {
        protected ParamBaseDoc[] m_ParamArray = null;	//!<パラメータ配列
        public ParseParamWavelength(long id) : base(id)
        {
            m_ParamArray = m_Osa.SaParamArray;
        }

        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            System.Collections.ArrayList list;
            // 0 means local input, 1 a remote command with a value, and 2 a remote :SPAN:FULL
            // command.
            int mode = 0;

            if (msg == null)
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return ReturnStatus.rsFAIL;
            }

            RemoteLanguage.Mode language = this.getLanguageMode();

            if (language != RemoteLanguage.Mode.NO_REMOTE)
            {
                // SPAN:FULL
                if ((((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString.IndexOf(":SPAN:FULL") != -1))
                {
                    mode = 2;
                }
                else
                {
                    mode = 1;
                }
            }

            list = (System.Collections.ArrayList)msg.Obj;

            // A null payload is accepted only for SPAN:FULL, whose value is fixed in code.
            if ((list == null) && (mode != 2))
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                return ReturnStatus.rsFAIL;
            }

            long wl = 0;

            if ((language != RemoteLanguage.Mode.NO_REMOTE) && (mode != 1))
            {
                if (mode == 2) // SPAN FULL
                {
                    // 1750 is posted to MENU_CF as its own parameter-set message before this
                    // message is rewritten.
                    wl = 1750;
                    OSADocument sndDoc = OSADocument.Instance();
                    ArrayList arrayParam = new ArrayList();
                    arrayParam.Add(wl);
                    DocMsg sndmsg = new DocMsg();
                    sndmsg.ID = (long)ParamDef.MENU_CF;
                    sndmsg.SaDocMsgKind = DocMsgKind.MSG_KIND_DOC2DOC;
                    sndmsg.Type = DocMsgType.TYPE_EVENT_PARAM_SET;
                    sndmsg.Sync = false;
                    sndmsg.Obj = arrayParam;
                    sndmsg.Sender = SenderName.SENDER_DOC3;
                    // メッセージ送信
                    sndDoc.SendMessageToDocument(sndmsg);
                    // After scaling below, SPAN:FULL always sends 6000 to m_ID.
                    wl = 600;
                }
            }
            else
            {
                // Local and remote-with-value input must carry exactly one value.
                if (list.Count != 1)
                {
                    this.OutputError(ErrorCode.EC_NUM_OF_ELEMENTS_ERR);
                    return ReturnStatus.rsFAIL;
                }
                wl = (long)list[0];
            }
            // Example: 1550 becomes 15500. The payload is replaced with this single value.
            wl = wl * 10;

            ArrayList arrayParam_mod = new ArrayList();
            arrayParam_mod.Add(wl);
            msg.Obj = arrayParam_mod;
            // The message is readdressed to the ID this parser was constructed with.
            msg.ID = m_ID;
            return ReturnStatus.rsCONTINUE;
        }

        public override string GetQueryString(ref DocMsg msg)
        {
            string recvStr;
            long val,resol;
            // m_ID must be a valid index into the parameter array, otherwise the query throws
            // after reporting the error.
            if ((m_ID >= 0) && (m_ID < m_ParamArray.Length))
            {
                val = ((DocParamNum)m_ParamArray[m_ID]).Value;
                resol = ((DocParamNum)m_ParamArray[m_ID]).Resolution;
                // Example: value 155000 with resolution 100 gives "1550.00".
                recvStr = ((decimal)val / (decimal)resol).ToString("0.00");
            }
            else
            {
                this.OutputError(ErrorCode.EC_DATA_INVALID);
                throw new System.Exception();
            }

            if (getLanguageMode() != RemoteLanguage.Mode.NO_REMOTE)
            {
                string SCPI_str = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
                // TRACe:X:1~STARt
                if (
                    ((SCPI_str.IndexOf("DISP") != -1) && (SCPI_str.IndexOf(":TRAC") != -1) && (SCPI_str.IndexOf(":X") != -1) && (SCPI_str.IndexOf(":STAR") != -1))
                    || ((SCPI_str.IndexOf("DISP") != -1) && (SCPI_str.IndexOf(":TRAC") != -1) && (SCPI_str.IndexOf(":X") != -1) && (SCPI_str.IndexOf(":STOP") != -1))
                    )
                {
                    // Example: "1550.00" divided by 1000000000 formats as "+1.55000000E-006".
                    double dtemp = double.Parse(recvStr);
                    dtemp = dtemp / 1000000000;
                    recvStr = dtemp.ToString("+0.00000000E+000;-0.00000000E+000");
                }
                else
                {
                    // Other remote queries recompute from the stored value in decimal with the
                    // same 10^-9 scaling.
                    val = ((DocParamNum)m_ParamArray[m_ID]).Value;
                    resol = ((DocParamNum)m_ParamArray[m_ID]).Resolution;
                    recvStr = ((decimal)val / (decimal)resol / new decimal(1000000000)).ToString("+0.00000000E+000;-0.00000000E+000");
                    return recvStr;
                }
            }
            return recvStr;
        }
    }
}
