/*
 * Validates a save command's optional file name and drive letter, builds a full save path, and
 * rewrites the message into a save-wave-file request carrying that path. PreProcess resets the
 * drive parameter to the default drive, then checks the quoted file name and the one-letter drive.
 * MakeFileName then picks the wave or CSV user folder from the extension given at construction and
 * generates a name when none was supplied. SendSaveMessage first refuses .xml saves during certain
 * measurement states and may forward an XML parameter save, then stamps the message kind, type, ID
 * and path. The drive choice passes between these steps through the m_DeviceParam document
 * parameter.
 */
using System;
using System.Collections;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    //--------------------------------------------------------------
    // CLASS : ParseParamSvcsvwave
    //--------------------------------------------------------------
    public class ParseParamSvcsvwave : ParseBaseParam
    {
        /// <summary>
        /// Base name handed to GetNextFileNameForSave when the command gives no file name.
        /// </summary>
        private string    m_Wavefile;
        /// <summary>
        /// Upper limit on the file name length, counted after the enclosing quotes are removed.
        /// </summary>
        private const int FILENAME_MAX_LENGTH = 32;

        // ドライブ情報
        private string[] m_szDeviceName =
        {
            "A", "B", "C", "D", "E",
            "F", "G", "H", "I", "J",
            "K", "L", "M", "N", "O",
            "P", "Q", "R", "S", "T",
            "U", "V", "W", "X", "Y",
            "Z"
        };

        /// <summary>
        /// The document's drive parameter itself. Writing Value here changes the drive that
        /// MakeFileName uses for the folder path.
        /// </summary>
        private DocParamList m_DeviceParam;
        /// <summary>
        /// MakeFileName accepts only ".xml" and ".csv". ".xml" also turns on the measurement-status
        /// check and the XML parameter send.
        /// </summary>
        private string m_FileExt;
        private long m_nID;

        public ParseParamSvcsvwave(long id, string filename, string Ext)
            : base(id)
        {
            m_DeviceParam = ((DocParamList)m_Osa.SaParamArray[(long)DocParamID.PARAM_DEV_DRIVE]);
            m_Wavefile = filename;
            m_FileExt = Ext;
            m_nID = id;
        }

        //****************************************/
        // パラメータ設定
        //****************************************/
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            if (null == msg)
            {
                OutputError(ErrorCode.m_OSA_FATAL_ERROR);
                return ReturnStatus.ERROR;
            }

            //ドライブパラメータ初期値設定
            m_DeviceParam.Value = FileControl.DefaultDriveIndex;
            // The drive is reset before parsing, so a letter given in an earlier command does not
            // carry over when this one omits it.
            string szFileName = "";
            string szDeviceName = "";

            ArrayList arr = msg.Obj as ArrayList;

            // With no arguments both names stay empty: the file name is generated later and the
            // default drive is kept.
            if (arr.Count > 0)
            {
                // ファイル名
                szFileName = (string)arr[0];

                // ファイル名長さ、文字判定
                ErrorCode nErrorCode = ErrorCode.m_OSA_NORMAL_END;
                // FileNameCheck strips the surrounding quotes from szFileName in place, so the
                // name used below is unquoted.
                if (FileNameCheck(ref szFileName, ref nErrorCode) != true)
                {
                    OutputError(nErrorCode);
                    return ReturnStatus.ERROR;
                }

                if (arr.Count == 2)
                {
                    szDeviceName = (string)arr[1];
                }

                // ドライブ名
                ErrorCode nError = ErrorCode.m_OSA_NORMAL_END;
                // Drive letters are compared in upper case, so "c" and "C" both select drive index
                // 2 if that disk exists.
                if (DeviceNameCheck(szDeviceName.ToUpper(), ref nError) != true)
                {
                    OutputError(nError);
                    return ReturnStatus.ERROR;
                }
            }

            // ファイル名生成
            if (MakeFileName(ref szFileName) != true)
            {
                // On success szFileName holds the full path: folder, name and extension.
                return ReturnStatus.ERROR;
            }

            // XMLファイル保存依頼
            if (SendSaveMessage(ref msg, szFileName) != true)
            {
                return ReturnStatus.ERROR;
            }

            return ReturnStatus.OK;
        }

        /// <summary>
        /// XMLセーブメッセージ送信
        /// </summary>
        /// <param name="msg">SCmd_fmDoc</param>
        /// <param name="file">XMLファイル名</param>
        /// <returns>true:成功,false:失敗</returns>
        private bool SendSaveMessage(ref DocMsg msg, string file)
        {
            // XMLファイル保存
            if (m_FileExt == ".xml")
            {

                // The status check guards only XML saves; CSV saves skip it.
                if (CheckMeasStatus() != true)
                {
                    return false;
                }
                // ＸＭＬ出力
                if (m_Platform.AppMgrStat == 0)
                {
                    // The XML parameter send happens only when AppMgrStat is 0 and the running
                    // application is not CONFIG. In either case the message is still rewritten and
                    // true is returned.
                    if (m_Platform.AppInfo.ShortName != "CONFIG")
                    {
                        m_Platform.AppSend.SendCmdSvPrm("ALL", @file);
                    }
                }
            }

            // The message becomes a save-wave-file request whose Obj is the path string, replacing
            // the argument list.
            msg.SaDocMsgKind = DocMsgKind.m_SETVALUE;
            msg.Type = DocMsgType.m_SAVEWAVEFILE;
            msg.ID = m_nID;

            msg.Obj = (object)file;

            return true;
        }

        /// <summary>
        /// ファイル名長さ、文字 判定
        /// </summary>
        /// <param name="szData">判定文字列</param>
        /// <param name="nErrorCode">エラーコード</param>
        /// <returns>true: 有効, false: 無効</returns>
        private bool FileNameCheck(ref string szData, ref ErrorCode nErrorCode)
        {
            bool bRet = true;

            // パラメータ省略
            if (szData == "")
            {
                // An omitted name is valid here; MakeFileName then generates one.
                return true;
            }

            // ファイル名のダブルクォーテーションの判定 
            if (2 > szData.Length)
            {
                // A name shorter than two characters cannot hold both an opening and a closing
                // quote.
                nErrorCode = ErrorCode.m_OSA_RANGE_ERROR;
                return false;
            }

            bool bDq = false;
            // The name must start and end with the same kind of quote. "ABC" or 'ABC' pass, while
            // "ABC' or an unquoted ABC give a range error.
            if (szData.IndexOf("\"") == 0
             && szData.LastIndexOf("\"") == szData.Length - 1)
            {
                bDq = true;
            }

            bool bSq = false;
            if (szData.IndexOf("'") == 0
             && szData.LastIndexOf("'") == szData.Length - 1)
            {
                bSq = true;
            }

            if (!bDq && !bSq)
            {
                nErrorCode = ErrorCode.m_OSA_RANGE_ERROR;
                bRet = false;
            }
            else
            {
                if ((szData[0].CompareTo('\"') == 0 &&
                szData[szData.Length - 1].CompareTo('\"') == 0) ||

                szData.StartsWith("\'") &&
                szData.EndsWith("\'"))
                {
                    // Strip the first and last characters, so "WAVE01" in double quotes becomes
                    // WAVE01 (6 characters).
                    szData =szData.Remove(0, 1);
                    szData =szData.Remove(szData.Length - 1, 1);
                }

                // ファイル名が空
                if (szData.Length == 0)
                {
                    // A pair of quotes with nothing inside leaves an empty name, which is reported
                    // as a file name error rather than a range error.
                    nErrorCode = ErrorCode.m_OSA_FILENAME_ERROR;
                    bRet = false;
                }
                // ファイル名文字数チェック
                else if (szData.Length > FILENAME_MAX_LENGTH)
                {
                    nErrorCode = ErrorCode.m_OSA_RANGE_ERROR;
                    bRet = false;
                }
                // ファイル名 文字判定
                else if (StringCheck(szData) != true)
                {
                    // ファイル名が違っています
                    nErrorCode = ErrorCode.m_OSA_RANGE_ERROR;
                    bRet = false;
                }
            }
            return bRet;
        }

        /// <summary>
        /// ドライブ名 判定
        /// </summary>
        /// <param name="szData">判定文字列</param>
        /// <param name="nErrorCode">エラーコード</param>
        /// <returns>true: 有効, false: 無効</returns>
        private bool DeviceNameCheck(string szData, ref ErrorCode nErrorCode)
        {
            // The caller passes NORMAL_END in. It is replaced by NO_ERROR here and only becomes
            // RANGE_ERROR on failure.
            nErrorCode = ErrorCode.m_OSA_NO_ERROR;

            // デバイス名が不正
            if (szData.Length > 1)
            {
                // Only a single letter is accepted; longer strings are rejected before the empty
                // check.
                nErrorCode = ErrorCode.m_OSA_RANGE_ERROR;
                return false;
            }

            // デバイス名がない
            if (szData == "")
            {
                // No drive was given, so the default drive set in PreProcess is kept.
                return true;
            }

            bool bIsFlag = false;

            // The position in m_szDeviceName is the drive index (A=0 up to Z=25). It is passed to
            // IsExistDisk and stored into the drive parameter.
            for (long i = 0; i < m_szDeviceName.Length; ++i)
            {
                if (szData == m_szDeviceName[i])
                {
                    // デバイスが無いのでエラー
                    if (!FileControl.IsExistDisk(i))
                    {
                        // A known letter whose disk is absent leaves bIsFlag false, so it fails
                        // the same way as an unknown letter.
                        break;
                    }

                    m_DeviceParam.Value = i;
                    bIsFlag = true;
                    break;
                }
            }

            if (!bIsFlag)
            {
                nErrorCode = ErrorCode.m_OSA_RANGE_ERROR;
            }

            return bIsFlag;
        }

        /// <summary>
        /// ファイル名生成
        /// </summary>
        /// <param name="szFileName">ファイル名</param>
        /// <returns>true: 成功, false: 失敗</returns>
        private bool MakeFileName(ref string szFileName)
        {
            // フォルダパス取得
            string folderPath = null;
            string NextFileName = szFileName;

            if (m_FileExt == ".xml")
            {
                // The extension selects the user subfolder on the chosen drive: UserWave for .xml
                // and UserCsv for .csv.
                folderPath = FileControl.GetFolderPath(m_Platform, m_DeviceParam.Value, FileControl.UserSubFolder.UserWave, false);
            }
            else if (m_FileExt == ".csv")
            {
                folderPath = FileControl.GetFolderPath(m_Platform, m_DeviceParam.Value, FileControl.UserSubFolder.UserCsv, false);
            }
            else
            {
                OutputError(ErrorCode.m_OSA_FILENAME_ERROR);
                return false;
            }

            // Only when no name was given does GetNextFileNameForSave produce one from m_Wavefile
            // in that folder; a given name is used as it is.
            if (NextFileName == "")
            {
                //保存用ファイル名の取得
                if (OSACommonDef.GetNextFileNameForSave(m_Wavefile, folderPath, m_FileExt, out NextFileName) != true)
                {
                    // 次ファイル名取得に失敗
                    OutputError(OSA_ErrorCode.m_OSA_FILENAME_ERROR);
                    return false;
                }
            }

            // 取得したフォルダ名とファイル名でファイルパスを生成
            OSACommonDef.MakeSaveDirectory(m_Platform, folderPath, NextFileName);
            // The pieces are joined with no separator added here: folderPath + name + extension.
            szFileName = folderPath + NextFileName + m_FileExt;
            return true;
        }

        /// <summary>
        /// 文字列チェック
        /// </summary>
        /// <param name="szData">判定文字列</param>
        /// <returns>true:有効, false:無効</returns>
        private bool StringCheck(string szData)
        {
            bool bRet = true;

            // Checking an upper-cased copy means lower-case letters pass the A–Z test.
            string szCommitedString = szData.ToUpper();

            char[] arrCharTable ={ '!', '#', '$', '%', '&', '(', ')', '+', '-', 
                                   '=', '_', '[', ']', '^', '~', ' ' };

            // Each character must be a listed symbol (space included), a digit or a letter. The
            // first other character, such as '.', ends the scan with false.
            for (int i = 0; i < szCommitedString.Length; ++i)
            {
                // サポートされているものは英数字と次の文字だけです。
                // ! # $ % & ( ) + - = _ [ ] ^ ~ スペース 
                // 記号チェック
                if (Array.IndexOf(arrCharTable, szCommitedString[i]) < 0)
                {
                    // 数字チェック
                    if (szCommitedString[i] < '0' || szCommitedString[i] > '9')
                    {
                        // 半角英文字チェック
                        if (szCommitedString[i] < 'A' || szCommitedString[i] > 'Z')
                        {
                            // 半角英文字チェック
                            if (szCommitedString[i] < 'a' || szCommitedString[i] > 'z')
                            {
                                bRet = false;
                                break;
                            }
                        }
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// 測定状態チェック
        /// </summary>
        /// <returns>true: 成功, false: 失敗</returns>
        private bool CheckMeasStatus()
        {
            // Saving is refused while measuring, with the laser disabled, with light power on, or
            // during either TLS reference calibration, each with its own error code. Any other
            // status allows the save.
            long lStatus = DocParamLib.GetInstance().GetParamValue(ParamDef.PARAM_MEASURESTATUS);

            // 測定中
            if (lStatus == (long)MeasStatus.LASER_REPEAT
             || lStatus == (long)MeasStatus.LASER_SINGLE
             || lStatus == (long)MeasStatus.SWEEP)
            {
                OutputError(OSA_ErrorCode.m_OSA_MEASURING);
                return false;
            }
            else if (lStatus == (long)MeasStatus.LASEROFF)
            {
                OutputError(OSA_ErrorCode.m_OSA_LASERDIS);
                return false;
            }
            else if (lStatus == (long)MeasStatus.LIGHTPOWERON)
            {
                OutputError(OSA_ErrorCode.m_OSA_LIGHTPOWERON);
                return false;
            }
            else if (lStatus == (long)MeasStatus.TLS_REFERENCE_LEVEL_CAL
                  || lStatus == (long)MeasStatus.TLS_PDL_REFERENCE_CAL)
            {
                OutputError(OSA_ErrorCode.m_OSA_TLS_REFERENCE_LEVEL_CAL);
                return false;
            }
            return true;
        }
    }
}
