/*
 * Base for the document commands. The constructor takes the shared OSADocument instance and its
 * parameter array. ReceiveFuncImpl accepts only messages whose ID equals the command's own, runs
 * the overridable DoCommand and, on success, asks the view to redraw. Subclasses validate values
 * with CheckParam, which throws on rejection, and write them with SetParamNum or SetParamList,
 * each of which sets OSADoc.SetUpID to the written parameter's ID. They finish with
 * HardwareSetting, which passes the chosen event types to the measure control.
 */
using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OSA コマンド基底クラス
    /// </summary>
    public class OsaBaseCommand
    {
        #region メンバ変数

        /// <summary>
        /// ドキュメントID
        /// </summary>
        private long m_ID;

        /// <summary>
        /// ドキュメントメッセージタイプ
        /// </summary>
        private DocMsgType m_Type;

        /// <summary>
        /// OSA ドキュメント管理オブジェクト
        /// </summary>
        private OSADocument m_OSADoc;

        /// <summary>
        /// パラメータ管理オブジェクト
        /// </summary>
        private ParamBaseDoc[] m_ParamArray;

        /// <summary>
        /// 設定イベントタイプ
        /// </summary>
        private OSA_DOC_SET_PARAMS_EVENT m_SetDocParamEvent;

        /// <summary>
        /// 設定イベントタイプ
        /// </summary>
        private OSA_SET_PARAMS_EVENT m_SetParamEvent;

        /// <summary>
        /// 再描画メッセージを送信するかどうか
        /// </summary>
        private bool m_IsSendRedrawMessage;
        #endregion

        #region プロパティ

        /// <summary>
        /// ドキュメントID
        /// </summary>
        public long ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        /// <summary>
        /// OSA ドキュメント管理オブジェクト
        /// </summary>
        public OSADocument OSADoc
        {
            get
            {
                return m_OSADoc;
            }
        }

        /// <summary>
        /// 設定イベントタイプ
        /// </summary>
        public OSA_DOC_SET_PARAMS_EVENT SetDocParamEvent
        {
            get
            {
                return m_SetDocParamEvent;
            }
            set
            {
                m_SetDocParamEvent = value;
            }
        }

        /// <summary>
        /// 設定イベントタイプ
        /// </summary>
        protected OSA_SET_PARAMS_EVENT SetParamEvent
        {
            get
            {
                return m_SetParamEvent;
            }
            set
            {
                m_SetParamEvent = value;
            }
        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="paramID">SetUpID</param>
        public OsaBaseCommand(long paramID) : this(paramID, DocMsgType.COMMAND)
        {
        }

        /// <summary>
        /// オーバーロードコンストラクタ
        /// </summary>
        /// <param name="paramID">SetUpID</param>
        /// <param name="type">メッセージタイプ</param>
        public OsaBaseCommand(long paramID, DocMsgType type)
        {
            m_ID = paramID;
            m_Type = type;
            // Every command works on the single document object returned by OSADocument.Instance,
            // and the next line keeps its parameter array, which is indexed by parameter ID.
            m_OSADoc = OSADocument.Instance();
            m_ParamArray = m_OSADoc.SaParamArray;
            // Both event types start as NULL; subclasses that need one set SetDocParamEvent in
            // their constructors, and HardwareSetting passes both on.
            m_SetDocParamEvent = OSA_DOC_SET_PARAMS_EVENT.NULL;
            m_SetParamEvent = OSA_SET_PARAMS_EVENT.NULL;
            //再描画メッセージを送信
            m_IsSendRedrawMessage = true;
        }
        #endregion

        #region メソッド

        /// <summary>
        /// アプリケーションタイプ設定
        /// </summary>
        /// <param name="appType">アプリケーションタイプ</param>
        protected void SetApplicationType(AppTypeList appType)
        {
            // Writes the application mode straight to its DocParamList slot without CheckParam,
            // setting SetUpID first as the other setters do; the cast throws InvalidCastException
            // if that slot holds another parameter type.
            long lSetUpId = DocParamID.PID_APP_MODE;
            DocParamList sapDoc = (DocParamList)m_ParamArray[lSetUpId];
            m_OSADoc.SetUpID = lSetUpId;
            sapDoc.Value = (long)appType;
        }

        /// <summary>
        /// 解析タイプ設定
        /// </summary>
        /// <param name="analType">解析タイプ</param>
        protected void SetAnalysisType(AnalTypeList analType)
        {
            // Goes through SetParamList, so nothing is written if the analysis-mode slot is not a
            // DocParamList.
            SetParamList(ParamDef.PD_AnalysisMode, (int)analType);
        }

        /// <summary>
        /// 範囲判定を行う
        /// </summary>
        /// <param name="paramID">判定値</param>
        /// <param name="lValue">設定対象値</param>
        protected void CheckParam(ParamDef paramID, long lNewValue)
        {
            // There are two stages, both before any write: the parameter object's own
            // DoBeforeDelegates, then the document-wide range check. A slot that is null or
            // neither DocParamNum nor DocParamList also throws, and an ID outside the array bounds
            // throws IndexOutOfRangeException.
            long lSetUpId = (int)paramID;

            if (m_ParamArray[lSetUpId] is DocParamNum)
            {
                if (!((DocParamNum)m_ParamArray[lSetUpId]).DoBeforeDelegates(lNewValue))
                {
                    throw NewException();
                }
            }
            else if (m_ParamArray[lSetUpId] is DocParamList)
            {
                if (!((DocParamList)m_ParamArray[lSetUpId]).DoBeforeDelegates(lNewValue))
                {
                    throw NewException();
                }
            }
            else
            {
                throw NewException();
            }

            // The range check receives the parameter ID in ID and the candidate value in Obj; any
            // status other than OK becomes the exception from NewException.
            DocMsg objDoc = new DocMsg();
            objDoc.ID = lSetUpId;
            objDoc.Type = DocMsgType.PARAM_RANGE;
            objDoc.Obj = lNewValue;
            if (m_OSADoc.ParameterRangeCheck(objDoc) != ReturnStatus.OK)
            {
                throw NewException();
            }
        }

        /// <summary>
        /// NumまたはList判定付きのSetParamのラッパー
        /// </summary>
        /// <param name="paramId">SetUpID</param>
        /// <param name="lNewValue">設定値</param>
        protected void SetParamNumorList(ParamDef paramId, long lNewValue)
        {
            // Picks the setter by the slot's runtime type; a slot of neither type falls to
            // SetParamList, which then returns without writing.
            if (m_ParamArray[(int)paramId] is DocParamNum)
            {
                SetParamNum(paramId, lNewValue);
            }
            else
            {
                SetParamList(paramId, lNewValue);
            }
        }

        /// <summary>
        /// 数値の設定を行う
        /// </summary>
        /// <param name="paramID">SetUpID</param>
        /// <param name="lValue">設定値</param>
        protected void SetParamNum(ParamDef paramID, long lNewValue)
        {
            // A slot that is not a DocParamNum is skipped silently, leaving both its value and
            // SetUpID unchanged.
            long lSetUpId = (long)paramID;
            DocParamNum sapDoc = m_ParamArray[lSetUpId] as DocParamNum;
            if (sapDoc == null)
            {
                return;
            }

            // SetUpID is assigned before Value, so after any write it names the last parameter
            // written; callers that need the earlier SetUpID save and restore it around their
            // writes.
            m_OSADoc.SetUpID = lSetUpId;
            sapDoc.Value = lNewValue;
        }

        /// <summary>
        /// リストの設定を行う
        /// </summary>
        /// <param name="paramID">SetUpID</param>
        /// <param name="lValue">設定値</param>
        protected void SetParamList(ParamDef paramID, long lNewValue)
        {
            // Same pattern as SetParamNum for DocParamList slots: a slot of another type is
            // skipped and SetUpID stays as it was.
            long lSetUpId = (long)paramID;
            DocParamList sapDoc = m_ParamArray[lSetUpId] as DocParamList;
            if (sapDoc == null)
            {
                return;
            }

            m_OSADoc.SetUpID = lSetUpId;
            sapDoc.Value = lNewValue;
        }

        /// <summary>
        /// 関数の実装
        /// </summary>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功/失敗</returns>
        public virtual ReturnStatus ReceiveFuncImpl(DocMsg msg)
        {
            // A message meant for another ID is refused with Err before DoCommand runs.
            if (msg.ID != m_ID)
            {
                return ReturnStatus.Err;
            }

            // Only Err counts as failure here; any other status from DoCommand goes on to the
            // redraw and returns OK.
            if (DoCommand(msg) == ReturnStatus.Err)
            {
                return ReturnStatus.Err;
            }

            // Set true in the constructor and not reassigned anywhere in this class, so each
            // successful command sends a redraw notification.
            if (m_IsSendRedrawMessage)
            {
                //メッセージを送信する
                OSADoc.SendMsgToView(ViewMsgType.NOTIFY, ViewMsgSubType.REDRAW, null);

            }

            return ReturnStatus.OK;
        }

        /// <summary>
        /// 独自例外作成
        /// </summary>
        /// <returns></returns>
        public virtual Exception NewException()
        {
            // CheckParam throws whatever this returns, so overriding it changes the exception type
            // that CheckParam throws.
            return new Exception();
        }

        /// <summary>
        /// コマンドを実行
        /// </summary>
        /// <param name="msg">ドキュメントメッセージ</param>
        /// <returns>成功/失敗</returns>
        protected virtual ReturnStatus DoCommand(DocMsg msg)
        {
            // The default does nothing and succeeds; command classes override it with their own
            // handling.
            return ReturnStatus.OK;
        }

        /// <summary>
        /// ハードウェア設定
        /// </summary>
        /// <returns>成功/失敗</returns>
        protected virtual ReturnStatus HardwareSetting()
        {
            ReturnStatus retVal = ReturnStatus.OK;
            MeasureControl measObj = m_OSADoc.MeasureCtrl;
            // Buffers the pending parameters using the two event types, then hands that status to
            // SetParamsToMeasure; the method returns the second call's status.
            retVal = measObj.SetParamsToBuffer(m_SetDocParamEvent, m_SetParamEvent);
            retVal = measObj.SetParamsToMeasure(retVal);

            return retVal;
        }

        /// <summary>
        /// エラーアウトプット
        /// </summary>
        /// <param name="errorCode">エラーコード</param>
        /// <returns></returns>
        protected virtual ReturnStatus OutputError(OSA_ErrorCode errorCode)
        {
            ReturnStatus retVal = ReturnStatus.OK;
            // Records the code in the document and returns OK whatever the code is, so the return
            // value never signals the error itself.
            m_OSADoc.SetError(errorCode);
            return retVal;
        }
        #endregion
    }
}
