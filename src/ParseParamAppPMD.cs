/*
 * Turns a PMD command into document message 104 and builds the matching PMD query. PreProcess
 * accepts a bare command, which gives an empty payload, or a wavelength and a mode, optionally
 * followed by a third value. A third payload item exists only when the mode is 1. GetQueryString
 * asks for the three PMD parameters in payload order.
 */
using System;
using AppMainPlatform;
using System.Collections;
using OsaClassLibrary;
using DCntlLibraryCs;

namespace OsaDocument
{
    /// <summary>設定パラメータ生成クラス</summary>
    public class ParseParamAppPMD
    {
        /// <summary>設定パラメータ解析アプリの参照</summary>
        private ParseParamApp m_hParseParamApp;
        /// <summary>パラメータリストの配列</summary>
        private ParamBaseDoc[] m_ParamArray;
        
        /// <summary>コンストラクタ</summary>
        /// <param name="id"></param>
        /// <param name="app"></param>
        public ParseParamAppPMD(long id, ParseParamApp app)
        {
            this.m_hParseParamApp = app;
            this.m_ParamArray = app.ParamArray;
        }
        public ReturnStatus PreProcess(ref DocMsg msg)
        {
            ArrayList OutArray, InArray = new ArrayList();

            //入力引数チェック。
            InArray = (ArrayList)msg.Obj;
            // The valid counts are 1, 3 and 4; two elements are rejected here with
            // IllegalInputNum.
            if (InArray.Count != 1 && InArray.Count != 3 && InArray.Count != 4)
            {
                this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                return ReturnStatus.NG;
            }


            //パラメータチェック
            try
            {
                if (InArray.Count != 1)
                {
                    //補正中心波長					
                    long  CentWl = (long)(decimal.Parse((string)InArray[1]) * ((DocParamNum)this.m_ParamArray[332]).Resolution);
                    // Element 1 is scaled by entry 332 and truncated; element 2 must be a whole
                    // number, so "1.0" throws and becomes OutOfRange.
                    long  PmdMode = long.Parse((string)InArray[2]);
                    OutArray = new ArrayList();
                    OutArray.Add(CentWl);
                    OutArray.Add(PmdMode);
                    // Only mode 1 adds a third payload item; for any other mode a fourth input
                    // element is ignored and the payload holds two longs.
                    if (PmdMode == 1)
                    {

                        long PolOrderDim;
                        if (InArray.Count == 3)
                        {
                            // With no fourth element, the current Value of entry 333 is copied as
                            // is, without multiplying by its Resolution.
                            PolOrderDim = ((DocParamNum)this.m_ParamArray[333]).Value;
                        }
                        else if (InArray.Count == 4)
                        {
                            // Given a fourth element, it is scaled by the Resolution of entry 333;
                            // with a Resolution of 1, "3" gives 3 and "3.9" gives 3.
                            PolOrderDim = (long)(decimal.Parse((string)InArray[3]) * ((DocParamNum)this.m_ParamArray[333]).Resolution);
                        }
                        else
                        {
                            this.m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                            return ReturnStatus.NG;

                        }
                        OutArray.Add(PolOrderDim);




                    }

                }
                else
                {
                    OutArray = new ArrayList();
                }



            }
            catch
            {
                this.m_hParseParamApp.OutputError(ErrorCode.OutOfRange);
                return ReturnStatus.NG;
            }

            //保存
            msg.Obj = OutArray;

            //ドキュメントメッセージID
            msg.ID = 104;

            //メッセージ種類
            msg.SaDocMsgKind = DocMsgKind.OTHERPROT;
            return ReturnStatus.OK;
        }

        public string GetQueryString(ref DocMsg msg)
        {
            string SendString;
            long[] ParamIDList;

            ArrayList MsgArray = (ArrayList)msg.Obj;
            // The query reads no arguments; zero or one element is accepted, and more throw after
            // IllegalInputNum.
            if (MsgArray.Count != 0 && MsgArray.Count != 1)
            {
                m_hParseParamApp.OutputError(ErrorCode.IllegalInputNum);
                throw new System.Exception();
            }

            SendString = "PMD";
            ParamIDList = new long[3];
            ParamIDList[0] = (long)ParamDef.PMD_AMPLI_CORING_WL;
            ParamIDList[1] = (long)ParamDef.PMD_POL_CANCEL_MODE;
            ParamIDList[2] = (long)ParamDef.PMD_POLORDER_DIM;
            SendString += this.m_hParseParamApp.GetQueryStringFromParamIDList(ParamIDList);

            return SendString;
        }
    }
}
