/*
 * Handles the SCPI TRACe:FEED:CONTrol word. PreProcess checks the trace number in the first
 * argument and retargets the message to REMOTE_TRACE_FEED_CONTROL. GetQueryString answers with a
 * name picked by the stored trace storage value of the requested trace. The DocParamList given to
 * the constructor is kept in m_ListParam and exposed through ListParam, and its ID is what
 * PreProcess first places in msg.ID.
 */
namespace OsaDocument {
  using System;
  using System.Collections;
  using AppMainPlatform;
  using OsaClassLibrary;
  using ClassLibrary;

  /// <summary>
  /// SCPIワード[TRACe:FEED:CONTrol]クラス
  /// </summary>
  public class ParseParam_SCPI_Trace_Feed_Control : ParseBaseParam {
    /// <summary>制御</summary>
    private DocParamList m_ListParam;
    /// <summary>各パラメータクラス配列</summary>
    protected ParamBaseDoc[] m_ParamArray;

    /// <summary>
    /// 制御
    /// </summary>
    public DocParamList ListParam {
      get { return m_ListParam; }
      set { m_ListParam = value; }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="listParam">制御</param>
    public ParseParam_SCPI_Trace_Feed_Control(long id, DocParamList listParam)
      : base(id) {
      this.m_ListParam = listParam;
      this.m_ParamArray = m_Osa.SaParamArray;
    }

    #region メッセージ送信前処理
    /// <summary>
    /// メッセージ送信前処理
    /// </summary>
    /// <param name="msg">送信メッセージデータ</param>
    /// <returns>0:正常  -1:エラー</returns>
    public override ReturnStatus PreProcess(ref DocMsg msg) {
      ReturnStatus ret = ReturnStatus.Error;

      // Remote parameter ID
      msg.ID = this.m_ListParam.ID;

      #region 配列チェック
      // msg.ID already holds the list parameter's ID here. It is replaced by
      // REMOTE_TRACE_FEED_CONTROL only when every check passes, so an error return leaves that ID
      // in place.
      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }
      #endregion

      ArrayList objList = (ArrayList)msg.Obj;
      #region 配列チェック
      if (objList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }
      #endregion

      String cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;

      //引数セット
      long pgmID = (long)objList[0];
      #region 配列チェック
      // Slot 0 must hold a long trace number from 0 (A) to 9 (J); the rest of the list is passed
      // on as it is.
      if (pgmID < 0 || pgmID > 9) {
        OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
        return ret;
      }
      #endregion

      msg.ID = (long)(ParamID.RemoteParamID.REMOTE_TRACE_FEED_CONTROL);    //送信IDに置き換え
      msg.SaDocMsgKind = DocMsgKind.COM;              //送信メッセージ用に置き換え
      msg.Obj = objList;

      ret = ReturnStatus.OK;
      return ret;
    }

    #endregion

    #region クエリ用文字列の取得
    /// <summary>
    /// クエリ用文字列の取得
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>クエリ文字列</returns>
    public override string GetQueryString(ref DocMsg msg) {
      string ret = "***";

      //Indexを取得
      long pgmID = -1;                // プログラムIDの初期化
      String[] PgmIDBuf = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
      String[] TraceBuf = { "WRITE", "FIX", "CALC", "BLANK" };
      String[] TraceKeyBuf = { "TRA", "TRB", "TRC", "TRD", "TRE", "TRF", "TRG", "TRH", "TRI", "TRJ" };
      String[] DispBuf = { "ALW", "NEV", "CALC", "BLANK" };

      String cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
      #region 配列チェック
      ret = "***";

      if (m_ParamArray == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      #region 配列チェック
      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      ArrayList objList = (ArrayList)msg.Obj;
      #region 配列チェック
      if (objList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      #region 配列チェック
      // The query takes exactly one argument, the trace number.
      if (objList.Count != 1) {
        OutputError(ErrorCode.ERR_CODE_PARAM_COUNT);
        throw new Exception();
      }
      #endregion

      pgmID = (long)objList[0];
      #region 配列チェック
      if (pgmID < 0 || pgmID >= PgmIDBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
        throw new Exception();
      }
      #endregion

      // One storage parameter per trace follows REMOTE_TRACE_STORAGE_TRA; for example, trace 4
      // reads the entry four places after it.
      long tra = (long)ParamID.RemoteParamID.REMOTE_TRACE_STORAGE_TRA + pgmID;

      #region 配列チェック
      if (tra < 0 || tra >= m_ParamArray.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      DocParamList tracena = (DocParamList)m_ParamArray[tra];
      #region 配列チェック
      long traCheckValue = tracena.Value;
      if (traCheckValue < 0 || traCheckValue >= TraceBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      // The storage value is checked against the four TraceBuf entries but answered from DispBuf
      // at the same position: 0 gives ALW, 1 NEV, 2 CALC and 3 BLANK.
      ret = DispBuf[(int)traCheckValue];
      return ret;
    }
    #endregion
  }
}
