// Stand-in for the host platform (AppMainPlatform): document/view messages, error information
// and the parameter notification delegates.
using System;

namespace AppMainPlatform
{
    /// <summary>
    /// Called after a parameter value changed
    /// </summary>
    public delegate void AfterFuncDelegate(long Id, object newvalue);

    /// <summary>
    /// Called before a parameter value changes; false vetoes the change
    /// </summary>
    public delegate bool BeforeFuncDelegate(long Id, object newvalue);

    /// <summary>
    /// Message to the document
    /// </summary>
    public class DocMsg
    {
        public long ID { get; set; }
        public object Obj { get; set; }
        public DocMsgKind SaDocMsgKind { get; set; }
        public DocMsgType Type { get; set; }
        public SenderName Sender { get; set; }
        public bool Sync { get; set; }

        public DocMsg()
        {
            Sender = SenderName.SEN_UNKNOWN;
            Sync = true;
        }

        public override string ToString()
        {
            return SaDocMsgKind + "/" + Type + " ID=" + ID + " Sender=" + Sender;
        }
    }

    /// <summary>
    /// Message to the view
    /// </summary>
    public class ViewMsg
    {
        public long ID { get; set; }
        public object Obj { get; set; }
        public ViewMsgType SaViewMsgType { get; set; }
        public bool SendMsgAlways { get; set; }
        public TargetProperty SetupTargetProperty { get; set; }

        public ViewMsg()
        {
            SetupTargetProperty = TargetProperty.STANDARD;
        }
    }

    /// <summary>
    /// Error information handed to Platform.SetLastError
    /// </summary>
    public class MessageInfo
    {
        public string strMessage;
        public string strAdditionalMessage;
        public string strRemoteCommand;

        public MessageInfo(string message)
            : this(message, "")
        {
        }

        public MessageInfo(string message, string additional)
        {
            strMessage = message;
            strAdditionalMessage = additional;
            strRemoteCommand = "";
        }

        public override string ToString()
        {
            string text = strMessage;
            if (!string.IsNullOrEmpty(strAdditionalMessage))
            {
                text += " " + strAdditionalMessage;
            }
            if (!string.IsNullOrEmpty(strRemoteCommand))
            {
                text += " [" + strRemoteCommand + "]";
            }
            return text;
        }
    }
}
