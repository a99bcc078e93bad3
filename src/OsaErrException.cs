using System;
using AppMainPlatform;
using AppMainPlatform.LogWrapperPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Last-resort handler of exceptions and fatal errors of the document
    /// </summary>
    public class OsaErrException
    {
        #region Singleton
        static OsaErrException m_Instance = null;
        /// <summary>
        /// A single instance is created on the first call and kept from then on. Initial must be
        /// called on it before ErrorSet reports anything.
        /// </summary>
        public static OsaErrException Instance()
        {
            if (m_Instance == null)
            {
                m_Instance = new OsaErrException();
            }
            return m_Instance;
        }
        #endregion

        /// <summary>
        /// Platform that receives the error
        /// </summary>
        Platform m_Platform;

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="platform">Platform</param>
        public void Initial(Platform platform)
        {
            m_Platform = platform;
        }

        /// <summary>
        /// Report an exception thrown while a message was handled
        /// </summary>
        /// <param name="ex">Exception</param>
        public void ErrorSet(Exception ex)
        {
            // Before Initial has set a platform, errors are dropped without being logged.
            if (m_Platform == null)
            {
                return;
            }
            m_Platform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, "OsaErrException", ex.ToString());
            // the parse classes throw a bare Exception after OutputError has reported the error
            if (ex.GetType() != typeof(Exception))
            {
                // Derived exception types also become the platform's last error, shown with their
                // Message. A bare Exception is only logged.
                m_Platform.SetLastError(new MessageInfo(ex.Message), true);
            }
        }

        /// <summary>
        /// Report a fatal error code
        /// </summary>
        /// <param name="code">Error code</param>
        public void ErrorSet(OSA_ErrorCode code)
        {
            if (m_Platform == null)
            {
                return;
            }
            m_Platform.OutputEventLog(LogWrapperPlatform.EventType.OTHERS, "OsaErrException", code.ToString());
            // The code is logged by its enum name, and its error message text becomes the last
            // error.
            m_Platform.SetLastError(new MessageInfo(ErrorControl.GetErrorMessage(code)), true);
        }
    }
}
