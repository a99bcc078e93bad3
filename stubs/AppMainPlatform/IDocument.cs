// Stand-in for the host platform (AppMainPlatform): the interface through which the host builds and
// drives an application document (implemented by the project's DocumentInterface).
namespace AppMainPlatform
{
    public interface IDocument
    {
        object Build();
        bool SetPlatform(object doc, Platform platform);
        ReturnStatus SendCommand(object doc, DocMsg msg);
        void SetCommonParameter(object doc, ParamBase[] paramArray);
        ReturnStatus NotifyAppMgr(object doc, DocMsg msg);
    }
}
