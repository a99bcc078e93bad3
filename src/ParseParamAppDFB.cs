/*
 * Converts DFB command tokens into document messages and builds DFB query strings. PreProcess
 * first sends a three-element SRES or NDW command to its own helper. Otherwise it accepts a bare
 * command, which gives an empty payload, or a level keyword with two decimal values, which gives
 * three longs, both under message ID 101. The SRES and NDW helpers scale one value by a resolution
 * taken from DocParamLib and use IDs 144 and 145. GetQueryString mirrors the same shapes and,
 * unless the remote language mode is English, sends only the parameter text without the DFB
 * prefix.
 */
using System;
using System.Collections.Generic;
using AppMainPlatform;
using System.Collections;
using OsaClassLibrary;
using DCntlLibraryCs;
using ClassLibrary;
using AppMgrRemote;

namespace OsaDocument
{
    public class ParseParamAppDFB
    {
        /// <summary>設定パラメータ解析アプリの参照</summary>
        private ParseParamApp m_hParseParamApp;
        /// <summary>パラメータリストの配列</summary>
        private ParamBaseDoc[] m_ParamArray;
        /// <summary>コンストラクタ</summary>
        /// <param name="id"></param>
        /// <param name="app"></param>
        public ParseParamAppDFB(long id, ParseParamApp app)
        {
           
            this.m_hParseParamApp = app;
            this.m_ParamArray = app.ParamArray;
        }
        public ReturnStatus PreProcess(ref DocMsg msg)
        {

            ArrayList OutArray, InArray = new ArrayList();

            InArray = (ArrayList)msg.Obj;
            // Because of the && short-circuit, element 1 is cast and upper-cased only when exactly
            // three elements exist; a three-element list with any other keyword falls through and
            // fails the count check below.
            if (InArray.Count == 3 && ((string)InArray[1]).ToUpper() == "SRES")
            {
                return PreProcessSres(ref msg);
            }
            if (InArray.Count == 3 && ((string)InArray[1]).ToUpper() == "NDW")
            {
                return PreProcessNdBWidth(ref msg);
            }

            // After those two cases, only one element (bare DFB) or four (keyword plus two values)
            // are accepted.
            if (InArray.Count != 1 && InArray.Count != 4)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            if (InArray.Count == 4)
            {
                long UpLevel, _5RefreshPos, _5BottomPos;
                string Level;


                Level = (string)InArray[1];
                Level = Level.ToUpper();
                // The keyword is case-insensitive: 2NDPEAK, LEFT and RIGHT map to the TOP, LEFT
                // and RIGHT members of OSA_DOC_DFB_UPLEVEL, and it is checked before any number is
                // parsed.
                if (Level == "2NDPEAK")
                {
                    UpLevel = (long)OSA_DOC_DFB_UPLEVEL.OSA_DOC_5DB_TOP;
                }
                else if (Level == "LEFT")
                {
                    UpLevel = (long)OSA_DOC_DFB_UPLEVEL.OSA_DOC_5DB_LEFT;
                }
                else if (Level == "RIGHT")
                {
                    UpLevel = (long)OSA_DOC_DFB_UPLEVEL.OSA_DOC_5DB_RIGHT;
                }
                else
                {
                    this.m_hParseParamApp.OutputError(ErrorCode.IllegalInput);
                    return ReturnStatus.NG;
                }

                try
                {
                    // Element 2 is scaled by entry 324 and element 3 by entry 323, each truncated
                    // toward zero by the cast; a parse error or overflow becomes OutOfRange.
                    _5RefreshPos = (long)(decimal.Parse((string)InArray[2]) * ((DocParamNum)this.m_ParamArray[324]).Resolution);
                    _5BottomPos = (long)(decimal.Parse((string)InArray[3]) * ((DocParamNum)this.m_ParamArray[323]).Resolution);
                }
                catch
                {
                    this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                    return ReturnStatus.NG;
                }

                OutArray = new ArrayList();
                OutArray.Add(UpLevel);
                OutArray.Add(_5RefreshPos);
                OutArray.Add(_5BottomPos);
            }
            else
            {
                // A bare DFB command still produces message 101, with an empty list as its
                // payload.
                OutArray = new ArrayList();
            }


            //保存
            msg.Obj = OutArray;


            //ドキュメントメッセージID
            msg.ID = 101;

            //メッセージ種類
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;

            return ReturnStatus.OK;

        }
        /// <summary>設定前処理(SRES)</summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private ReturnStatus PreProcessSres(ref DocMsg msg)
        {
            ArrayList OutArray, InArray;

            InArray = (ArrayList)msg.Obj;
            if (InArray.Count != 3)
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }

            long Resolution;
            try
            {
                // The resolution comes from the DocParamLib singleton by ParamDef, not from
                // m_ParamArray.
                Resolution = (long)(decimal.Parse((string)InArray[2]) * DocParamLib.GetInstance().GetResolution(ParamDef.DFB_SRES));
            }
            catch
            {
                this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                return ReturnStatus.NG;
            }

            msg.ID = 144;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            OutArray = new ArrayList();
            OutArray.Add(Resolution);
            msg.Obj = OutArray;




            return ReturnStatus.OK;
        }
        /// <summary>
        /// Called by PreProcess only with three elements, so element 2 exists; it scales that value
        /// by the DFB_NDWIDTH resolution into a one-element payload under ID 145.
        /// </summary>
        private ReturnStatus PreProcessNdBWidth(ref DocMsg msg)
        {
            ArrayList OutArray;

            ArrayList InArray = (ArrayList)msg.Obj;

            long Resolution;
            try
            {
                Resolution = (long)(decimal.Parse((string)InArray[2]) * DocParamLib.GetInstance().GetResolution(ParamDef.DFB_NDWIDTH));
            }
            catch
            {
                this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                return ReturnStatus.NG;
            }

            msg.ID = 145;
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            OutArray = new ArrayList();
            OutArray.Add(Resolution);
            msg.Obj = OutArray;

            return ReturnStatus.OK;
        }
        public string GetQueryString(ref DocMsg msg)
        {
            string SendString;
            long[] ParamIDList;
            // The language mode is read once and decides the output shape of every branch.
            RemoteLanguage.Mode mode = this.m_hParseParamApp.getLanguageMode();
            ArrayList MsgArray = (ArrayList)msg.Obj;
            if (MsgArray.Count == 2 && ((string)MsgArray[1]).ToUpper() == "SRES")
            {
                SendString = "DFB,SRES";
                ParamIDList = new long[1];
                ParamIDList[0] = (long)ParamDef.DFB_SRES;
                // Outside English mode the first character of the parameter text is removed and
                // the "DFB,SRES" prefix is not sent; in English mode the prefix is kept and the
                // text is appended unchanged.
                if (mode != RemoteLanguage.Mode.English)
                {
                    SendString = this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
                    SendString = SendString.Remove(0, 1);
                }
                else
                {
                    SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
                }
                return SendString;
            }

            if (MsgArray.Count == 2 && ((string)MsgArray[1]).ToUpper() == "NDW")
            {
                SendString = "DFB,NDW";
                ParamIDList = new long[1];
                ParamIDList[0] = (long)ParamDef.DFB_NDWIDTH;
                if (mode != RemoteLanguage.Mode.English)
                {
                    SendString = this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
                    SendString = SendString.Remove(0, 1);
                }
                else
                {
                    SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
                }
                return SendString;
            }

            // Two elements with a keyword other than SRES or NDW, or three or more elements, throw
            // after IllegalInputNum.
            if (MsgArray.Count != 0 && MsgArray.Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                throw new System.Exception();
            }


            SendString = "DFB";
            // The default query covers the three values that PreProcess stores for a four-element
            // command, in the same order.
            ParamIDList = new long[3];
            ParamIDList[0] = (long)ParamDef.DFB_5DB_UPLEVEL;
            ParamIDList[1] = (long)ParamDef.DFB_5DB_REFRESHPOS;
            ParamIDList[2] = (long)ParamDef.DFB_5DB_BOTTOMPOS;
            if (mode != RemoteLanguage.Mode.English)
            {
                SendString = this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
                SendString = SendString.Remove(0, 1);
            }
            else
            {
                SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);
            }
            return SendString;
        }

    }
}
