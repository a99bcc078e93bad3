/*
 * Validates a request to recall a settings file and turns it into an XML-read panel message.
 * PreProcess needs an ArrayList of two strings: a quoted file name and a one-letter drive.
 * CheckFileName strips the quotes and rejects reserved characters, and CheckDeviceName accepts
 * only D to Z. The full path is built, the file must exist, and CheckMeasStatus must allow the
 * recall. The message is then filled with the path and may also be forwarded through AppSend.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using System;
using System.Collections;
using System.IO;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>.</summary>
    internal class ParseParamRecallWaveDataXML : ParseBaseParam
    {
        /// <summary>constructor.</summary>
        public ParseParamRecallWaveDataXML(long id)
            : base(id)
        {
        }
        /// <summary>ÊMois.</summary>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            ReturnStatus result = ReturnStatus.NG;
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            ArrayList aryList;
            if ((aryList = (msg.Obj as ArrayList)) == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            // There must be exactly two arguments, the file and then the drive.
            if (aryList.Count != 2)
            {
                OutputError(ErrorCode.E17002);
                return result;
            }

            string file;
            if ((file = (aryList[0] as string)) == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            string device;
            if ((device = (aryList[1] as string)) == null)
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            // t@CLÌL
            if (!this.CheckFileName(ref file))
            {
                // CheckFileName reports nothing itself, so the error is raised here.
                OutputError(ErrorCode.E17001);
                return result;
            }

            // fBXNLÌL
            if (!this.CheckDeviceName(ref device))
            {
                OutputError(ErrorCode.E17001);
                return result;
            }

            // By this point the file has lost its quotes and the drive has been upper-cased, both
            // through ref. For example, "'trace1'" and "d" give "D:" + UserFolder +
            // SubFolderParameterSetting + "trace1.xml".
            string fullFile = device + ":" + FileControl.UserFolder + FileControl.SubFolderParameterSetting + file + ".xml";

            // Existence is checked before the measurement state, so a missing file reports E17008
            // even while a measurement is running.
            if (!File.Exists(fullFile))
            {
                OutputError(ErrorCode.E17008);
                return result;
            }

            // When this is false, CheckMeasStatus has already reported its own error and the
            // result stays NG.
            if (this.CheckMeasStatus() == true)
            {
                msg.SaDocMsgKind = DocMsgKind.Panel;
                msg.Type = DocMsgType.READXML;
                msg.ID = (long)ParamDef.FileReadXmlGo;

                // Obj is replaced by a new list that holds only the full path.
                ArrayList param = new ArrayList();
                param.Add(fullFile);
                msg.Obj = param;                

                // The file is forwarded only when AppMgrStat is 0 and the application's short name
                // is not "CONFIG".
                if (this.m_Platform.AppMgrStat == 0 && 
                    this.m_Platform.AppInfo.ShortName != "CONFIG")
                {
                    this.m_Platform.AppSend.SendCmdRcPrm("ALL", fullFile);
                }
                result = ReturnStatus.OK;
            }          
            return result;
        }

        /// <summary>t@ÌLðwèµÄcoÅ«Miü´u()o^¢Àj
        /// </summary>
        /// <param name="file">Çß¾û</param>
        /// <returns>Oü»L()</returns>
        private bool CheckFileName(ref string file)
        {
            bool result = false;
            // These characters are rejected anywhere in the name after the outer quotes are
            // removed.
            string[] strAryLicensName = new string[] { "\\", "/", ":", "*", "?", "\"", "'", "<", ">", "|" };
            if (file == null)
            {
                return result;
            }
            // t@¼11CÉ³Ü©Ì
            if (file.Length <= 2 || 34 < file.Length)
            {
                // The length is counted with the quotes, so 3 to 34 characters leaves a bare name
                // of 1 to 32. For example, "'a'" has length 3 and becomes "a".
                return result;
            }
            // wèÌOͶñ½æ±
            if ((file.StartsWith("\"") && file.EndsWith("\"")) || (file.StartsWith("'") && file.EndsWith("'")))
            {
                // This is reached only when the name starts and ends with the same quote
                // character. Unquoted names fall through with result false. Dropping the first and
                // last characters writes the bare name back through ref.
                file = file.Remove(0, 1);               // ªí½ðíü
                file = file.Remove(file.Length - 1, 1); // àíü
                result = true;
                // A single reserved character is enough to fail. Quote marks are themselves
                // reserved, so a quote inside the name is rejected.
                for (int i = 0; i < strAryLicensName.Length; i++)
                {
                    if (file.IndexOf(strAryLicensName[i]) != -1)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>fBXNÌLðwèµÄcoÅ«Miü´u()o^¢Àj
        /// </summary>
        /// <param name="device">fBXN</param>
        /// <returns>Oü»L()</returns>
        private bool CheckDeviceName(ref string device)     // Iü»Di¢ÈéEXE|ÒK𢤵¢JGî{ÊLJ
        {
            bool result = false;
            // Only D to Z are listed, so A, B and C are refused.
            string[] strDriveName = new string[]{ 
                    "D","E",  "F",  "G",  "H",  "I",  "J",  "K",  "L",  "M",  "N",  "O", 
                    "P",  "Q",  "R",  "S",  "T",  "U",  "V",  "W",  "X",  "Y",  "Z"
                };
            // Exactly one character is required. Forms such as "D:" fail here.
            if (device == null || device.Length != 1)
            {
                return result;
            }
            // Lower-case letters are accepted, and the upper-case form is written back through ref
            // for use in the path.
            device = device.ToUpper();          // DDv¨Luv
            for (int i = 0; i < strDriveName.Length; i++)
            {
                // Because device is a single character, a match here means it equals the letter.
                if (device.IndexOf(strDriveName[i]) != -1)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>bU(üÖ¿¬E)³ífBAåä¤©`FbNMWÅþåäA¼ÉMWó¯·éíªµç¢ÈÌêÍse¢Aª^A]©ªl,ERRªÔ¢</summary>
        /// <returns>¹ðÔ·</returns>
        private bool CheckMeasStatus()
        {
            // MzÚ¸ñîñðæ¾·é
            long param = DocParamLib.GetInstance().GetParamValue(ParamDef.AvPeakMeasState);
            // PEAKâAVÌJn¤©`FbN
            if (param == (long)OsaClassLibrary.MeasureStatus.AV_REDO ||
                param == (long)OsaClassLibrary.MeasureStatus.AV_STOP ||
                param == (long)OsaClassLibrary.MeasureStatus.AV_DONE)
            {
                // eó­ÌlÅÈ¢ê[½·é
                OutputError(OsaClassLibrary.OSA_ErrorCode.OSA28019);
                // Each rejected state reports its own code before returning false. The AV states
                // use OSA28019, OUT_OF_RANGE uses OSA28020, VERT_SACLE_FIXED uses OSA28040, and
                // the PEAK states use OSA28025.
                return false;
            }
            else if (param == (long)OsaClassLibrary.MeasureStatus.OUT_OF_RANGE)
            {
                // ¬wÍÍOÅÈ¢ê[½·é
                OutputError(OsaClassLibrary.OSA_ErrorCode.OSA28020);
                return false;
            }
            else if (param == (long)OsaClassLibrary.MeasureStatus.VERT_SACLE_FIXED)
            {
                // ¬wÍÍOÅÈ¢ê[½·é
                OutputError(OsaClassLibrary.OSA_ErrorCode.OSA28040);
                return false;
            }
            else if ((param == (long)OsaClassLibrary.MeasureStatus.PEAK_REDO) || 
                     (param == (long)OsaClassLibrary.MeasureStatus.PEAK_STOP))
            {
                // PEAKÈñÈÌÅÈ¢ê[½·é
                OutputError(OsaClassLibrary.OSA_ErrorCode.OSA28025);
                return false;
            }
            // Any state not listed above, including unknown values, lets the recall go ahead.
            return true;
        }
    }
}
