// OsaHost: the host's part of starting the OsaDocument plug-in, and no more.
// It creates the platform, builds the document through DocumentInterface, boots it (preset, boot end),
// then hands each line of standard input to the platform's remote parser and prints each answer.
// A refused line prints "ERROR <line>: <message>". Files go to the platform's user folder (OSA_USER_DIR).
using System;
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
            platform.SendSystemMessage(DocMsgType.DocMsgSystemPreset, null, true);
            platform.SendSystemMessage(DocMsgType.DocMsgSystemBootEnd, null, true);

            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                int errors = platform.ErrorLogCount;
                int ret = platform.ExecuteRemote(line);
                string answer;
                while ((answer = platform.ReadResponse()) != null)
                {
                    Console.Write(answer.EndsWith(platform.RemoteTermString) ? answer : answer + platform.RemoteTermString);
                }
                if (ret != 0 || platform.ErrorLogCount > errors)
                {
                    MessageInfo info = platform.LastError;
                    Console.WriteLine("ERROR " + line.Trim() + ": " + (info != null ? info.ToString() : ret.ToString()));
                }
            }
            platform.Document.WaitMessageIdle(platform.RemoteWaitIdleMs);
            platform.SendSystemMessage(DocMsgType.DocMsgSystemAppTerminate, null, true);
            return 0;
        }
    }
}
