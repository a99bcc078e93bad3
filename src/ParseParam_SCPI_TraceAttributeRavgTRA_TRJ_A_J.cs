/*
 * Handles the SCPI TRACe:ATTRibute:RAVG word for traces A to J. PreProcess forwards the single
 * argument to REMOTE_EMAVG_SEL with a trace number appended, taken as the offset of msg.ID from
 * the SCPI_TraceAttributeRavgTRA_TRJ_A_J base. GetQueryString divides the stored integer value by
 * the parameter's resolution. It formats the result with the number of decimals that GetFormat
 * derives from m_Resolution.
 */
namespace OsaDocument {
  using System;
  using System.Collections;
  using AppMainPlatform;
  using OsaClassLibrary;

  /// <summary> 
  /// SCPIワード[TRACe:ATTRibute:RAVG:TRA|TRB|TRC|TRD|TRE|TRF|TRG|TRH|TRI|TRJ|A|B|C|D|E|F|G|H|I|J]クラス
  /// </summary>
  internal class ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J : ParseBaseParam {
    /// <summary>分解能</summary>
    private long m_Resolution;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(long id)
     : base(id) {
      // The resolution for this ID is looked up once here; the second constructor takes it from
      // the caller instead.
      m_Resolution = DocParamLib.GetInstance().GetResolution((ParamDef)id);
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="resolution">分解能</param>
    public ParseParam_SCPI_TraceAttributeRavgTRA_TRJ_A_J(long id, long resolution)
      : base(id) {
      m_Resolution = resolution;
    }

    /// <summary>
    /// メッセージ送信前処理
    /// </summary>
    /// <param name="msg">送信メッセージデータ</param>
    /// <returns>0:正常 -1:エラー</returns>
    public override ReturnStatus PreProcess(ref DocMsg msg) {
      ArrayList objList = new ArrayList();

      //引数チェック
      if (msg == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ReturnStatus.Error;
      }
      if (msg.Obj == null) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ReturnStatus.Error;
      }

      //引数セット
      objList = (ArrayList)msg.Obj;
      if (objList.Count != 1) {
        OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
        return ReturnStatus.Error;
      }

      // For example, msg.ID = base + 4 appends 4 (trace E). The number is appended as an int, so
      // the outgoing list is [argument, number].
      int no = (int)msg.ID - (int)ParamID.ProgID.SCPI_TraceAttributeRavgTRA_TRJ_A_J;
      objList.Add(no);
      msg.ID = (long)(ParamID.RemoteParamID.REMOTE_EMAVG_SEL);
      msg.SaDocMsgKind = DocMsgKind.COM;

      return ReturnStatus.OK;
    }
    #region クェリ用文字列の取得
    /// <summary>
    /// クエリ用文字列の取得
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>クエリ文字列</returns>
    public override string GetQueryString(ref DocMsg msg) {
      //保存されているパラメータ値
      long value = DocParamLib.GetInstance().GetParamValue(m_ID);

      // The divisor is read from DocParamLib on every query, while the number of decimals comes
      // from m_Resolution, fixed when the object is built.
      long resolution = DocParamLib.GetInstance().GetResolution((ParamDef)m_ID);
      String format = GetFormat();

      return ((decimal)value / resolution).ToString(format);
    }
    #endregion

    #region 文字列のフォーマットを取得
    /// <summary>
    /// 文字列のフォーマットを取得
    /// </summary>
    /// <returns>フォーマット(example:0.000)</returns>
    private String GetFormat() {
      String format = null;

      //変倍数と桁数を比較し、フォーマットを作成する
      if (m_Resolution >= 10) {
        format = "0.";
        for (int count = 0; count < (int)Math.Log10(m_Resolution); count++) {
          format += "0";
        }
      }
      return format;
    }
    #endregion

    #region トレースNO判別関数
    /// <summary>
    /// トレースNO判別関数
    /// </summary>
    /// <param name="cmd">サブコマンド名</param>
    /// <returns>トレースNO</returns>
    private Int32 isTraceNum(string cmd) {
      // The single-letter forms are tested before TRA to TRJ. A to J and TRA to TRJ both map to 0
      // to 9, and a string that matches none of them returns -1.
      if (cmd.IndexOf(":RAVG:A") != -1) {
        return 0;
      }
      if (cmd.IndexOf(":RAVG:B") != -1) {
        return 1;
      }
      if (cmd.IndexOf(":RAVG:C") != -1) {
        return 2;
      }
      if (cmd.IndexOf(":RAVG:D") != -1) {
        return 3;
      }
      if (cmd.IndexOf(":RAVG:E") != -1) {
        return 4;
      }
      if (cmd.IndexOf(":RAVG:F") != -1) {
        return 5;
      }
      if (cmd.IndexOf(":RAVG:G") != -1) {
        return 6;
      }
      if (cmd.IndexOf(":RAVG:H") != -1) {
        return 7;
      }
      if (cmd.IndexOf(":RAVG:I") != -1) {
        return 8;
      }
      if (cmd.IndexOf(":RAVG:J") != -1) {
        return 9;
      }
      if (cmd.IndexOf(":RAVG:TRA") != -1) {
        return 0;
      }
      if (cmd.IndexOf(":RAVG:TRB") != -1) {
        return 1;
      }
      if (cmd.IndexOf(":RAVG:TRC") != -1) {
        return 2;
      }
      if (cmd.IndexOf(":RAVG:TRD") != -1) {
        return 3;
      }
      if (cmd.IndexOf(":RAVG:TRE") != -1) {
        return 4;
      }
      if (cmd.IndexOf(":RAVG:TRF") != -1) {
        return 5;
      }
      if (cmd.IndexOf(":RAVG:TRG") != -1) {
        return 6;
      }
      if (cmd.IndexOf(":RAVG:TRH") != -1) {
        return 7;
      }
      if (cmd.IndexOf(":RAVG:TRI") != -1) {
        return 8;
      }
      if (cmd.IndexOf(":RAVG:TRJ") != -1) {
        return 9;
      }
      return -1;
    }
    #endregion
  }
}
