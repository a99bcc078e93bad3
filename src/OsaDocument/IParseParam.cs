using System;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Remote parameter parser (implemented by ParseBaseParam)
    /// </summary>
    public interface IParseParam
    {
        /// <summary>Conversion of a set message</summary>
        ReturnStatus PreProcess(ref DocMsg msg);
        /// <summary>Continuation of a multi-step set message</summary>
        ReturnStatus AfterProcess(ref DocMsg msg);
        /// <summary>Pre-step of a query</summary>
        ReturnStatus PreQuery(ref DocMsg msg);
        /// <summary>Answer of a query</summary>
        string GetQueryString(ref DocMsg msg);
    }
}
