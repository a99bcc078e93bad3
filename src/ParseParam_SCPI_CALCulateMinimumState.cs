/*
 * Handles the SCPI word for a trace's minimum state. PreProcess turns a set command with one
 * on/off value into a COM message aimed at MIN_STATE. GetQueryString answers from the stored trace
 * storage mode. Both take the trace index (0 for A through 9 for J) as the offset of msg.ID from
 * DATA_MIN_A, and use the DEV_MISC parameter when that offset is negative. The constructor takes
 * m_ParamArray from m_Osa.SaParamArray.
 */
namespace OsaDocument {
  using System;
  using System.Collections;
  using AppMainPlatform;
  using OsaClassLibrary;

  /// <summary>
  /// SCPIワード[CALCulate:MINimum:STATe]クラス
  /// </summary>
  public class ParseParam_SCPI_CALCulateMinimumState : ParseBaseParam {
    /// <summary>各パラメータクラス配列</summary>
    protected ParamBaseDoc[] m_ParamArray;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public ParseParam_SCPI_CALCulateMinimumState(long id)
      : base(id) {
      this.m_ParamArray = m_Osa.SaParamArray;
    }
    #region メッセージ送信前処理
    /// <summary>
    /// メッセージ送信前処理
    /// </summary>
    /// <param name="msg">送信メッセージデータ</param>
    /// <returns>0:正常 -1:エラー</returns>
    public override ReturnStatus PreProcess(ref DocMsg msg) {
      ReturnStatus ret = ReturnStatus.Error;


      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }

      //引数セット
      ArrayList objList = (ArrayList)msg.Obj;
      if (objList == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ret;
      }
      //引数チェック
      if (objList.Count != 1) {
        OutputError(ErrorCode.ERR_CODE_PARAM_COUNT);
        return ret;
      }

      //ステート用データ
      long onoff = (long)objList[0];

      //インデックスチェック
      long pgmID = msg.ID - (long)(ParamID.ProgID.DATA_MIN_A);            //インデックスを算出
      // A message ID below DATA_MIN_A carries no trace suffix. For example, DATA_MIN_A + 3 gives
      // index 3 (trace D), while DATA_MIN_A - 1 takes the DEV_MISC value.
      if (pgmID < 0) {
        //インデックスなしの場合は、デフォルト値を使用
        pgmID = DocParamLib.GetInstance().GetParamValue(ParamDef.DEV_MISC);
      }
      // The index replaces the on/off value in slot 0, and the value appended below becomes slot
      // 1, so the outgoing list is [index, storage].
      objList[0] = pgmID;

      // An on/off value of 0 appends 2; any other value appends 0.
      if (onoff == 0) {
        objList.Add((long)2);
      } else {
        objList.Add((long)0);
      }

      //インデックス範囲チェック
      long saStatus = (long)objList[0];
      // This range check runs on the index now held in slot 0, so a DEV_MISC default outside 0 to
      // 9 is rejected here.
      if (saStatus < 0 || saStatus > 9) {
        OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
        return ret;
      }

      msg.ID = (long)ParamID.ProgID.MIN_STATE;             //送信IDに置き換え
      msg.SaDocMsgKind = DocMsgKind.COM;                   //送信メッセージ用に置き換え
      msg.Obj = objList;
      ret = ReturnStatus.OK;
      return ret;
    }
    #endregion

    #region クェリ用文字列の取得
    /// <summary>
    /// クェリ用文字列の取得
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>クエリ文字列</returns>
    public override string GetQueryString(ref DocMsg msg) {
      string ret = "***";

      String[] PgmIDBuf = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J" };
      String[] StorageBuf = { "OFF", "MAX", "MIN", "AVS", "OVL" };
      
      #region インデックスチェック
      long pgmID = msg.ID - (long)(ParamID.ProgID.DATA_MIN_A);
      if (pgmID < 0) {
        pgmID = DocParamLib.GetInstance().GetParamValue(ParamDef.DEV_MISC);
      }

      if (pgmID < 0 || pgmID >= PgmIDBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
        throw new Exception();
      }
      #endregion

      // Storage parameters follow REMOTE_TRACE_STORAGE_OFF, one per trace; trace 3 reads the entry
      // three places after it.
      long rid = (long)ParamID.RemoteParamID.REMOTE_TRACE_STORAGE_OFF + pgmID;
      #region インデックスチェック
      if (rid < 0 || rid >= m_ParamArray.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      DocParamList paramData = (DocParamList)m_ParamArray[rid];

      #region インデックスチェック
      long value = paramData.Value;
      if (value < 0 || value >= StorageBuf.Length) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        throw new Exception();
      }
      #endregion

      // Only a stored value of 2 answers "1"; stored values 0, 1, 3 and 4 all answer "0".
      if (value == 0) {
        ret = "0";
      }
      else if (value == 2) {
        ret = "1";
      }
      else {
        ret = "0";
      }

      return ret;
    }
    #endregion

  }
}
