/*
 * Checks an SCPI request to store trace data to a file and rewrites it as a REMOTE_FILE_WRITE COM
 * message. PreProcess resets m_DeviceParam to the default drive. It then checks the quoted file
 * name with FileNameCheck and StringCheck, and an optional drive letter with DeviceNameCheck,
 * which stores the chosen drive index in m_DeviceParam. MakeFileName must run after those checks,
 * because it reads m_DeviceParam to pick the folder. When no name was given, it asks for the next
 * free name based on m_Wavefile. The extension given to the constructor selects the sub folder,
 * and only ".xml" and ".csv" are accepted.
 */
namespace OsaDocument {
  using System;
  using System.Collections;
  using AppMainPlatform;
  using ClassLibrary;
  using OsaClassLibrary;
  /// <summary>
  /// SCPI対応 デバイスモードに書き込み
  /// </summary>
  public class ParseParam_SCPI_MMEMory_STORe_TRACe : ParseBaseParam {
    /// <summary>ファイル名文字列</summary>
    private string m_Wavefile;
    /// <summary>ファイル最大長</summary>
    private const int FILENAME_MAX_LENGTH = 32;
    /// <summary>デバイス名文字列</summary>
    private string[] m_szDeviceName = {"A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M",  "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X","Y", "Z"};
    /// <summary>デバイスパラメータ</summary>
    private DocParamList m_DeviceParam;

    /// <summary>拡張子</summary>
    private string m_FileExt;


    private long m_nID;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="id">ID</param>
    /// <param name="filename">File name</param>
    /// <param name="Ext">拡張子</param>
    public ParseParam_SCPI_MMEMory_STORe_TRACe(long id,string filename,string Ext)
      : base(id) {

      // m_DeviceParam is an element of m_Osa.SaParamArray, so the Value written to it here is held
      // in that array.
      m_DeviceParam = (DocParamList)m_Osa.SaParamArray[(int)ParamID.RemoteParamID.REMOTE_DEV_SELECT];
      m_Wavefile = filename;
      m_FileExt = Ext;
        m_nID = id;
        

    }
    /// <summary>
    /// メッセージ送信前処理
    /// </summary>
    /// <param name="msg">送信メッセージデータ</param>
    /// <returns>0:正常 -1:エラー</returns>
    public override ReturnStatus PreProcess(ref DocMsg msg) {

        if (msg == null)
        {
            OutputError(ErrorCode.ERR_CODE_ARRAY_INVALID);
            return ReturnStatus.Error;
        }
        //デバイスパラメータ初期化
        m_DeviceParam.Value = FileControl.DefaultDriveIndex;

        //デバイス種別、ファイル名チェック
        String File = "";
        String sztrSaveDeviceName = "";
        ArrayList objList = (ArrayList)msg.Obj;
        // With no arguments, File stays empty and the default drive is kept, so MakeFileName
        // generates a name. Otherwise slot 0 is the file name. Slot 1 is read as the drive letter
        // only when exactly three arguments arrive; with one or two arguments the device name
        // stays empty and the default drive is kept.
        if (objList.Count != 0) {
            File = (String)objList[0];
            ErrorCode errorCode = ErrorCode.INPUT_ERR_CODE;

            ////ファイル名チェック
            if (!FileNameCheck(ref File, ref errorCode)) {
                OutputError(errorCode);
                return ReturnStatus.Error;
            }

            if (objList.Count == 3) {
                sztrSaveDeviceName = (String)objList[1];
            }

            ////デバイス種別チェック
            if (!DeviceNameCheck(sztrSaveDeviceName.ToUpper(), ref errorCode)) {
                OutputError(errorCode);
                return ReturnStatus.Error;
            }
        }
        // On success, File becomes the full path, for example the folder + "ABC" + ".csv", and
        // replaces the quoted name in slot 0.
        if (!MakeFileName(ref File)) {
            return ReturnStatus.Error;
        }
        objList[0] = File;

      // Slot 2 must be a long from 0 to 9.
      long saStatus = (long)objList[2];
      if (saStatus < 0 || saStatus > 9) {
        OutputError(ErrorCode.ERR_CODE_PARAM_RANGE);
        return ReturnStatus.Error;
      }

      OSA_ErrorCode code = new OSA_ErrorCode();
      // A measurement state that forbids this operation stops here with the code that DocParamLib
      // reports.
      if (!DocParamLib.GetInstance().GetMeasStatusProhibitErrCode(ref code)) {
        OutputError(code);
        return ReturnStatus.Error;
      }

      msg.SaDocMsgKind = DocMsgKind.COM;               //送信メッセージ用に置き換え
      msg.ID = (long)ParamID.RemoteParamID.REMOTE_FILE_WRITE;
      return ReturnStatus.OK;
    }
    #region メッセージ処理
    /// <summary>
    ///  SCPI対応 デバイスモードの設定
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="file"></param>
    /// <param name="drive"></param>
    /// <returns></returns>
    private bool SendSaveMessage(ref DocMsg msg, String file, string drive) {
      // Stops while CheckMeasStatus reports a blocking state. The save-parameter notice is sent
      // only when AppMgrStat is zero and the application's short name is not "CONFIG"; the message
      // kind and type are set in either case.
      if (!CheckMeasStatus()) {
        return false;
      }
      //ファイルの書き込み完了通知
      //	COM-->DOCUMENTへの書き込み完了通知
      if (m_Platform.AppMgrStat == UInt32.MinValue &&
          m_Platform.AppInfo.ShortName != "CONFIG") {
        m_Platform.AppSend.SendCmdSvPrm("ALL", file);
      }
      msg.SaDocMsgKind = DocMsgKind.COM;               //送信メッセージ用に置き換え
      msg.Type = DocMsgType.CMD_FILE_WRITE;				   //元メッセージに置き換え
      return true;
    }
    #endregion

    #region ファイル名チェック処理
    /// <summary>
    /// ファイル名チェック処理
    /// </summary>
    /// <param name="szData">文字列</param>
    /// <returns></returns>
    private bool FileNameCheck(ref string szData, ref ErrorCode nErrorCode) {
      bool flag = true;
      // An empty name is accepted unchanged so that MakeFileName can generate one.
      if (szData == "") {
        return flag;
      }
      if (szData.Length < 2) {
        nErrorCode = ErrorCode.ERR_CODE_PARAM_RANGE;
        return false;
      }

      bool q1 = false;
      bool q2 = false;
      // The name must start and end with the same quote character; input like "ABC' or a bare ABC
      // fails here.
      if (szData.IndexOf("\"") == 0 && szData.LastIndexOf("\"") == (szData.Length - 1)) {
        q1 = true;
      }
      if (szData.IndexOf("'") == 0 && szData.LastIndexOf("'") == (szData.Length - 1)) {
        q2 = true;
      }
      if ((q1 == false) && (q2 == false)) {
        nErrorCode = ErrorCode.ERR_CODE_PARAM_RANGE;
        flag = false;
        return flag;
      }

      if ((szData[0].CompareTo('\"') == 0 && szData[szData.Length - 1].CompareTo('\"') == 0) ||
          (szData.StartsWith("'") && szData.EndsWith("'"))) {
        szData = szData.Remove(0, 1);                     //先頭の[']や["]を削除
        szData = szData.Remove(szData.Length - 1, 1);     //末尾の[']や["]を削除

        // After stripping, the quoted input 'TRACE1' becomes TRACE1. A bare pair of quotes leaves
        // nothing and reports PARAM_NOT_FOUND. More than FILENAME_MAX_LENGTH (32) characters
        // reports PARAM_RANGE.
        if (szData.Length == 0) {
          nErrorCode = ErrorCode.ERR_CODE_PARAM_NOT_FOUND;
          flag = false;
        }
        else if (szData.Length > FILENAME_MAX_LENGTH) {
          nErrorCode = ErrorCode.ERR_CODE_PARAM_RANGE;
          flag = false;
        }
        else if (!StringCheck(szData)) {
          nErrorCode = ErrorCode.ERR_CODE_PARAM_RANGE;
          flag = false;
        }

      }
      return flag;
    }
    #endregion

    #region デバイス名チェック処理
    /// <summary>
    /// デバイス名チェック処理
    /// </summary>
    /// <param name="szData">文字列</param>
    /// <returns></returns>
    private bool DeviceNameCheck(string szData, ref ErrorCode nErrorCode) {

      // Callers pass the name already upper-cased. A name longer than one character fails, and an
      // empty name keeps the drive PreProcess set.
      nErrorCode = ErrorCode.ERR_CODE_NONE;

      //2文字以上のデバイス名はエラー
      if (szData.Length > 1) {
        nErrorCode = ErrorCode.ERR_CODE_PARAM_RANGE;
        return false;
      }
      // 未指定の場合は、何もせずに終了
      if (szData == "") {
        return true;
      }

      bool ret = false;

      // The letter's position is the drive index: A is 0, C is 2, Z is 25. A letter whose disk
      // FileControl.IsExistDisk reports as absent fails and leaves m_DeviceParam unchanged.
      for (long i = 0; i < m_szDeviceName.Length; i++) {
        if (szData == m_szDeviceName[i]) {
          if (!FileControl.IsExistDisk(i)) {
            break;
          }
          m_DeviceParam.Value = i;
          ret = true;
          break;
        }
      }
      if (!ret) {
        nErrorCode = ErrorCode.ERR_CODE_PARAM_RANGE;
      }
      return ret;
    }
    #endregion

    #region ファイル名作成処理
    /// <summary>
    /// ファイル名作成処理
    /// </summary>
    /// <param name="szFileName">ファイル名</param>
    private bool MakeFileName(ref string szFileName) {

      //保存先ディレクトリ作成
      string fullPath = null;
      string szfile = szFileName;

      // The comparison is case sensitive, so an extension such as ".CSV" reports PARAM_NOT_FOUND.
      if (m_FileExt == ".xml") {
        fullPath = FileControl.GetFolderPath(m_Platform, m_DeviceParam.Value, FileControl.UserSubFolder.TraceData, false);
      }
      else if (m_FileExt == ".csv") {
        fullPath = FileControl.GetFolderPath(m_Platform, m_DeviceParam.Value, FileControl.UserSubFolder.CsvData, false);
      } else {
       OutputError(ErrorCode.ERR_CODE_PARAM_NOT_FOUND);
       return false;
      }

      if (szfile == "") {
        if (!OSACommonDef.GetNextFileNameForSave(m_Wavefile, fullPath, m_FileExt, out szfile)) {
          OutputError(OSA_ErrorCode.ERR_FILE_NAME_ILLEGAL);
          return false;
        }
      }

      // The save directory is prepared before the composed path is returned through szFileName.
      OSACommonDef.MakeSaveDirectory(m_Platform, fullPath, szfile);

      // パラメータにファイル名を格納
      szFileName = fullPath + szfile + m_FileExt;
      return true;
    }
    #endregion

    #region 文字列チェック処理
    /// <summary>
    /// 文字列チェック処理
    /// </summary>
    /// <param name="szData">文字列</param>
    /// <returns></returns>
    private bool StringCheck(string szData) {
      bool flag = true;
      // Upper-casing first lets lower-case letters pass the A to Z test. Any character that is not
      // in the filter list, a digit or a letter, such as a dot or a slash, fails the whole name.
      string strBuf = szData.ToUpper();

      char[] szFilter = { '!', '#', '$', '%', '&', '(', ')', '+', '-', '=', '_', '[', ']', '^', '~', ' '};
      for (int i = 0; i < strBuf.Length; i++) {
        if (Array.IndexOf(szFilter, strBuf[i]) < 0) {
          if (strBuf[i] < '0' || strBuf[i] > '9') {
            if (strBuf[i] < 'A' || strBuf[i] > 'Z') {
              if (strBuf[i] < 'a' || strBuf[i] > 'z') {
                flag = false;
                break;
              }
            }
          }
        }
      }
      return flag;
    }
    #endregion

    #region 測定状態チェック
    /// <summary>
    /// 測定状態チェック
    /// </summary>
    private bool CheckMeasStatus() {
      // Each blocking state reports its own error: the analysis states (ANA, ANA_SINGLE,
      // STOP_PULSE_MEAS), OPT, OPT_SINGLE, and SET or CONFIRM. Any other status passes.
      long measStatus = DocParamLib.GetInstance().GetParamValue(ParamDef.MEAS_STATUS2);
      if ((measStatus == (long)MeasStatus.ANA) || (measStatus == (long)MeasStatus.ANA_SINGLE) || (measStatus == (long)MeasStatus.STOP_PULSE_MEAS)) {
        OutputError(OsaClassLibrary.OSA_ErrorCode.ERR_CODE_CHK_MEAS_ANALYSIS);
        return false;
      }
      else if (measStatus == (long)MeasStatus.OPT) {
        OutputError(OsaClassLibrary.OSA_ErrorCode.ERR_CODE_CHK_MEAS_OPT);
        return false;
      }
      else if (measStatus == (long)MeasStatus.OPT_SINGLE) {
        OutputError(OsaClassLibrary.OSA_ErrorCode.ERR_CODE_CHK_MEAS_OPT_SINGLE);
        return false;
      }
      else if ((measStatus == (long)MeasStatus.SET) || (measStatus == (long)MeasStatus.CONFIRM)) {
        OutputError(OsaClassLibrary.OSA_ErrorCode.ERR_CODE_CHK_MEAS_SET_CONFIRM);
        return false;
      }
      return true;
    }
    #endregion
  }
}
