/*
 * Handles the SCPI TRACe:ATTRibute word for traces A to J. PreProcess appends the trace number
 * derived from msg.ID and retargets the message to REMOTE_TRACE_SEL. GetQueryString combines two
 * answers: the trace type from the REMOTE_TRACE_STORAGE_TRA parameters, and, only when the type is
 * WRITE, the storage mode from the REMOTE_TRACE_STORAGE_OFF parameters. Both read one parameter
 * per trace, at the base ID plus the trace number, from the m_ParamArray taken from
 * m_Osa.SaParamArray.
 */
namespace OsaDocument {
  using System;
  using System.Collections;
  using AppMainPlatform;
  using OsaClassLibrary;
  using ClassLibrary;

  /// <summary>
  /// SCPIワード[TRACe:ATTRibute:TRA|TRB|TRC|TRD|TRE|TRF|TRG|TRH|TRI|TRJ|A|B|C|D|E|F|G|H|I|J]クラス
  /// </summary>
  internal class ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J : ParseBaseParam {

    /// <summary>各パラメータクラス配列</summary>
    protected ParamBaseDoc[] m_ParamArray;
    /// <summary>OSA Documentクラス</summary>
    private OSADocument m_OSADoc;

    /// <summary>
    /// OSA Document
    /// </summary>
    public OSADocument OSADoc
    {
        get { return this.m_OSADoc; }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public ParseParam_SCPI_TraceAttributeTRA_TRJ_A_J(long id)
      : base(id) {
      this.m_ParamArray = m_Osa.SaParamArray;
      this.m_OSADoc = OSADocument.Instance();
    }

    /// <summary>
    /// メッセージ送信前処理
    /// </summary>
    /// <param name="msg">送信メッセージデータ</param>
    /// <returns>0:正常 -1:エラー</returns>
    public override ReturnStatus PreProcess(ref DocMsg msg) {
      ReturnStatus ret = ReturnStatus.Error;

      //引数チェック
      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }

      ArrayList objList;

      objList = (ArrayList)msg.Obj;
      if (objList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }
      if (objList.Count != 1) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }

      //デフォルト値対策
      int no = (int)msg.ID - (int)ParamID.ProgID.SCPI_TraceAttributeTRA_TRJ_A_J;
      // An offset of exactly -1 means the command had no trace suffix, so it takes the DEV_MISC
      // value. Any other offset is appended as it is; for example, base + 2 appends 2 (trace C).
      if (no == -1) {
        no = (int)DocParamLib.GetInstance().GetParamValue(ParamDef.DEV_MISC);
      }
      objList.Add(no);
      msg.Obj = objList;

      long pgmID = (long)no;
      long tra = (long)(ParamID.RemoteParamID.REMOTE_TRACE_STORAGE_TRA) + pgmID;
        
      // Reads this trace's storage entry. The outgoing list is [argument, trace number].
      DocParamList paramData = (DocParamList)m_ParamArray[tra];
      long remoteValue = paramData.Value;

      msg.ID = (long)ParamID.RemoteParamID.REMOTE_TRACE_SEL;
      msg.SaDocMsgKind = DocMsgKind.COM;

      ret = ReturnStatus.OK;
      return ret;
    }

    /// <summary>
    /// クエリ用文字列の取得
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>クエリ文字列</returns>
    public override string GetQueryString(ref DocMsg msg) {
      String ret = GetQueryString_TraceType(ref msg);

      // "0" means WRITE, which the storage mode then refines. The final answers are FIX 1, CALC 5
      // and BLANK 7, and for WRITE they are OFF 0, MAX 2, MIN 3, AVS 4 and OVL 6.
      if (ret == "0") {
        ret = GetQueryString_StorageMode(ref msg);
      }

      return ret;
    }

    /// <summary>
    /// TRACE_TRACetype返答処理
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>返答する文字列</returns>
    private string GetQueryString_TraceType(ref DocMsg msg) {
      string ret = "***";

      long pgmID = -1;

      String[] PgmIDBuf = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
      String[] TraceBuf = { "WRITE", "FIX", "CALC", "BLANK" };
      String[] TraceKeyBuf = { "TRA", "TRB", "TRC", "TRD", "TRE", "TRF", "TRG", "TRH", "TRI", "TRJ" };
      String[] DispBuf = { "ALW", "NEV", "CALC", "BLANK" };

      String cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;
      #region インデックスチェック
      ret = "***";
      long id = msg.ID - (int)ParamID.ProgID.SCPI_TraceAttributeTRA_TRJ_A_J;
      if (id == -1) {
        id = DocParamLib.GetInstance().GetParamValue(ParamDef.DEV_MISC);
      }

      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      ArrayList arrList = (ArrayList)msg.Obj;
      if (arrList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      // The trace index is inserted at slot 0. The count check below therefore needs msg.Obj to
      // arrive empty, so a query that carries any argument fails with PARAM_COUNT.
      arrList.Insert(0, id);
      msg.Obj = arrList;
      #endregion

      #region インデックスチェック
      if (m_ParamArray == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      #region インデックスチェック
      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      arrList = (ArrayList)msg.Obj;
      #region インデックスチェック
      if (arrList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      #region インデックスチェック
      if (arrList.Count != 1) {
        OutputError(ErrorCode.ERR_CODE_PARAM_COUNT);
        throw new Exception();
      }
      #endregion

      pgmID = (long)arrList[0];
      #region インデックスチェック
      // Only the -1 offset was replaced by a default, so an index is rejected here unless it lies
      // from 0 to 9.
      if (pgmID < 0 || pgmID >= PgmIDBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
        throw new Exception();
      }
      #endregion

      long tra = (long)ParamID.RemoteParamID.REMOTE_TRACE_STORAGE_TRA + pgmID;
      #region インデックスチェック
      if (tra < 0 || tra >= m_ParamArray.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      DocParamList tracena = (DocParamList)m_ParamArray[tra];

      #region インデックスチェック
      long traCheckValue = tracena.Value;
      if (traCheckValue < 0 || traCheckValue >= TraceBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      // Stored values 0 to 3 select WRITE, FIX, CALC or BLANK, and each is translated to its
      // numeric answer.
      ret = TraceBuf[(int)traCheckValue];
      switch (ret) {
        case "WRITE":
          ret = "0";
          break;
        case "FIX":
          ret = "1";
          break;
        case "CALC":
          ret = "5";
          break;
        case "BLANK":
          ret = "7";
          break;
      }

      return ret;
    }

    /// <summary>
    /// TRACE_StorageMode返答処理
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>返答する文字列</returns>
    private string GetQueryString_StorageMode(ref DocMsg msg) {
      string ret = "***";
      String[] PgmIDBuf = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
      String[] StorageBuf = { "OFF", "MAX", "MIN", "AVS", "OVL" };

      String cmd = ((OsaRemote)m_Osa.SaPlatform.Remote).m_ScpiCmdString;

      ret = "***";

      // The index is derived again from msg.ID rather than read from msg.Obj. Only the resulting
      // parameter position is checked against the array bounds.
      long id = msg.ID - (int)ParamID.ProgID.SCPI_TraceAttributeTRA_TRJ_A_J;
      if (id == -1) {
        id = DocParamLib.GetInstance().GetParamValue(ParamDef.DEV_MISC);
      }

      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }

      ArrayList arrList = (ArrayList)msg.Obj;
      if (arrList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }

      long rem = (long)ParamID.RemoteParamID.REMOTE_TRACE_STORAGE_OFF + id;
      if (rem < 0 || rem >= m_ParamArray.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      DocParamList remote = (DocParamList)m_ParamArray[rem];

      long storageMode = remote.Value;
      #region インデックスチェック
      if (storageMode < 0 || storageMode >= StorageBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      // Stored values 0 to 4 give OFF 0, MAX 2, MIN 3, AVS 4 and OVL 6; for example, a stored 3
      // (AVS) answers "4".
      switch (StorageBuf[(int)storageMode]) {
        case "OFF":
          ret = "0";
          break;
        case "MAX":
          ret = "2";
          break;
        case "MIN":
          ret = "3";
          break;
        case "AVS":
          ret = "4";
          break;
        case "OVL":
          ret = "6";
          break;
      }
      return ret;
    }
  }
}
