/*
 * Exposes the document to the platform through IDocument. Build creates a new OSADocument. Each
 * other method casts the object it is given to BaseDocument and forwards the call to it. A null
 * object is skipped, and the method returns true, ACTION_NONE or nothing instead.
 */
using AppMainPlatform;

public class DocumentInterface : IDocument
{
    public DocumentInterface()
    {
    }

    public object Build()
    {
        return new OsaDocument.OSADocument();
    }

    public bool SetPlatform( object obj, Platform platform )
    {
        return SetPlatformImpl( obj, platform );
    }

    protected bool SetPlatformImpl( object obj, Platform platform )
    {
        bool ret = true;
        // A null object reports success (true) without doing anything. A non-null object that is
        // not a BaseDocument makes the cast throw.
        if( obj != null )
            ret = ( ( BaseDocument )( obj ) ).SetPlatform( platform );

        return ret;
    }

    public ReturnStatus SendCommand( object obj, DocMsg msg )
    {
        return SendCommandImpl( obj, msg );
    }

    protected ReturnStatus SendCommandImpl( object obj, DocMsg msg )
    {
        ReturnStatus ret = ReturnStatus.ACTION_NONE;
        // With a null object the message is dropped, and the method returns ACTION_NONE.
        if( obj != null )
            ret = ( ( BaseDocument )( obj ) ).SendMessageToDocument( msg );

        return ret;
    }

    public void SetCommonParameter( object obj, ParamBase[] paramArray )
    {
        SetCommonParameterImpl( obj, paramArray );
    }

    protected void SetCommonParameterImpl( object obj, ParamBase[] paramArray )
    {
        if( obj != null )
            ( ( BaseDocument )( obj ) ).SetCommonParameter( paramArray );
    }

    public ReturnStatus NotifyAppMgr( object obj, DocMsg msg )
    {
        ReturnStatus ret = ReturnStatus.ACTION_NONE;
        if( obj != null )
            ret = ( ( BaseDocument )( obj ) ).OnNotifyAppMgr( msg );

        return ret;
    }
}
