/*
 * Holds status-register settings for one document. The constructor takes the platform from the
 * document, sets the send flag to true and sets the command string to a fixed literal. The two
 * SetOr methods merge bits into the platform's ESR2 and ESR3 registers, but only while the
 * platform reports remote control. Initialize copies the document's parameter array reference, so
 * it must run after that array exists.
 */
using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    public class EsrControl
    {
        ParamBaseDoc[] m_ParamArray;

        OSADocument m_OSADoc;

        Platform m_Platform;

        bool m_bSendEsrFlg;

        string m_strEsrCommand;

        public bool SendEsrFlg
        {
            set { m_bSendEsrFlg = value; }

            get { return m_bSendEsrFlg; }
        }

        public string EsrCommand
        {
            set { m_strEsrCommand = value; }

            get { return m_strEsrCommand; }

        }

        public EsrControl(OSADocument OSADoc)
        {
            m_OSADoc = OSADoc;
            m_Platform = m_OSADoc.SaPlatform;

            m_bSendEsrFlg = true;
            m_strEsrCommand = "SNGLS";

        }

        public void Initialize()
        {
            m_ParamArray = m_OSADoc.SaParamArray;
        }

        public void SetOrESR2(byte /*BYTE*/ nValue)
        {
            //リモート時のみ
            if(m_Platform.RemoteLocalStatus == RemoteLocalType.REMOTE)
            {
                byte esrValue = m_Platform.ESR2;
                // Bits are only added here, never cleared. With ESR2 at 0x01 and nValue 0x04, the
                // register becomes 0x05. In local mode the call does nothing.
                m_Platform.ESR2 = (byte)(esrValue | nValue);
            }
        }

        public void SetOrESR3(byte /*BYTE*/ nValue)
        {
            //リモート時のみ
            if (m_Platform.RemoteLocalStatus == RemoteLocalType.REMOTE)
            {
                byte esrValue = m_Platform.ESR3;
                m_Platform.ESR3 = (byte)(esrValue | nValue);
            }
        }


    }
}
