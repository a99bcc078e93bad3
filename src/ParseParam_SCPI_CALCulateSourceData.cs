namespace OsaDocument {
  using AppMainPlatform;
  using OsaClassLibrary;
  using ClassLibrary;

  /// <summary>
  /// SCPIワード[CALC:DATA]クラス
  /// </summary>
  internal class ParseParam_SCPI_CALCulateSourceData : ParseBaseParam {

    /// <summary>各パラメータクラス配列</summary>
    protected ParamBaseDoc[] m_ParamArray;

    /// <summary>ピークディップ最大値</summary>
    private const int m_PeakDipDataMax = 300;

    /// <summary>SCPIコマンド種別</summary>
    enum ScpiComm {
      /// <summary>:DATA? CPOW</summary>
      SCPI_CALC_DATA_CPOW,
      /// <summary>:DATA? CGA</summary>
      SCPI_CALC_DATA_CGA,
      /// <summary>:DATA? CNF</summary>
      SCPI_CALC_DATA_CNF,
      /// <summary>:DATA? CWAV</summary>
      SCPI_CALC_DATA_CWAV,
      /// <summary>:DATA? NCH</summary>
      SCPI_CALC_DATA_NCH,
      /// <summary>:OFFSet[:AMPLitude]</summary>
      SCPI_CALC_OFFS_AMPL,
      /// <summary>:OFFSet:SOURce</summary>
      SCPI_CALC_OFFS_SOUR,
      /// <summary>:SNO</summary>
      SCPI_CALC_SNO,
      /// <summary>:SOURce</summary>
      SCPI_CALC_SOUR,
      /// <summary>:CENTer</summary>
      SCPI_CALC_CENT,
      /// <summary>:FWHM</summary>
      SCPI_CALC_FWHM,
      /// <summary>:SIGM</summary>
      SCPI_CALC_SIGM,
      /// <summary>:DATA? CSNR</summary>
      SCPI_CALC_DATA_CSNR,
      /// <summary>:DATA?</summary>
      SCPI_CALC_DATA,
      /// <summary>ネイティブコマンド無し</summary>
      NATIVE_COMM = -1
    }

    /// <summary>種別</summary>
    private int m_ScpiComm;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    public ParseParam_SCPI_CALCulateSourceData(long id)
      : base(id) {
      // The parameter array is cached here, although neither method below reads it.
      m_ParamArray = m_Osa.SaParamArray;
    }

    #region メッセージ送信前処理
    /// <summary>
    /// メッセージ送信前処理
    /// </summary>
    /// <param name="msg">送信メッセージデータ</param>
    /// <returns>0:正常 -1:エラー</returns>
    public override ReturnStatus PreProcess(ref DocMsg msg) {

      // This word has no set form, so every send attempt is rejected with Error.
      return ReturnStatus.Error;
    }
    #endregion

    #region クェリ用文字列の取得
    /// <summary>
    /// クエリ用文字列の取得
    /// </summary>
    /// <param name="msg">クエリメッセージ</param>
    /// <returns>クエリ文字列</returns>
    public override string GetQueryString(ref DocMsg msg) {

      // The query is handed to the SCPI_CALC_SPV parser. msg.ID is overwritten, so the caller sees
      // the SPV ID afterwards.
      msg.ID = (long)RemoteCmd.RemoteID.SCPI_CALC_SPV;
      // The parser array is indexed by offset from ProgID.SCPI, so SCPI_CALC_SPV must lie inside
      // that array. Otherwise the lookup throws IndexOutOfRangeException.
      int ParseParamIdx = (int)(msg.ID - (long)ParamID.ProgID.SCPI);
      IParseParam[] parseParams = m_Osa.GetParseParamArray();
      return parseParams[ParseParamIdx].GetQueryString(ref msg);
    }
    #endregion
  }
}
