// OsaHost: the host's part of starting the OsaDocument plug-in, and no more.
// It creates the platform, builds the document through DocumentInterface, boots it (preset, boot end),
// then hands each line of standard input to the platform's remote parser and prints each answer.
// A refused line prints "ERROR <line>: <message>". Files go to the platform's user folder (OSA_USER_DIR).
using System;
using System.IO;
using System.Text;
using AppMainPlatform;

namespace OsaHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Platform platform = new Platform();
            DocumentInterface docIf = new DocumentInterface();
            object doc = docIf.Build();
            if (!docIf.SetPlatform(doc, platform))
            {
                Console.Error.WriteLine("the document did not start");
                return 1;
            }
            // as the instrument's view does: a preset's end shown, the document leaves its boot state; a recall's
            // end too, once the recall has ended (the document enters the boot state after telling the view)
            OsaDocument.OSADocument osaDoc = (OsaDocument.OSADocument)doc;
            bool recalled = false;
            platform.ViewMessageSent += (sender, view) =>
            {
                if (view.SaViewMsgType == ViewMsgType.ViewMsgTypeSYS && view.ID == OsaClassLibrary.SysMsgID.SYS_ID_PRESET_END)
                {
                    osaDoc.BootStart = false;
                }
                recalled |= view.SaViewMsgType == ViewMsgType.ViewMsgTypeRecall;
            };
            platform.SendSystemMessage(DocMsgType.DocMsgSystemPreset, null, true);
            platform.SendSystemMessage(DocMsgType.DocMsgSystemBootEnd, null, true);

            // answers may carry a binary block (one byte a character)
            TextWriter output = new StreamWriter(Console.OpenStandardOutput(), Encoding.Latin1) { AutoFlush = true };
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                int errors = platform.ErrorLogCount;
                int ret = platform.ExecuteRemote(line);
                platform.Document.WaitMessageIdle(platform.RemoteWaitIdleMs);
                if (recalled)
                {
                    osaDoc.RecallFlg = false;
                    osaDoc.BootStart = false;
                    recalled = false;
                }
                string answer;
                while ((answer = platform.ReadResponse()) != null)
                {
                    output.Write(answer.EndsWith(platform.RemoteTermString) ? answer : answer + platform.RemoteTermString);
                }
                if (ret != 0 || platform.ErrorLogCount > errors)
                {
                    MessageInfo info = platform.LastError;
                    output.WriteLine("ERROR " + line.Trim() + ": " + (info != null ? info.ToString() : ret.ToString()));
                }
            }
            platform.SendSystemMessage(DocMsgType.DocMsgSystemAppTerminate, null, true);
            return 0;
        }
    }
}
