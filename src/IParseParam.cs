using System;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Remote parameter parser (implemented by ParseBaseParam)
    /// </summary>
    public interface IParseParam
    {
        /// <summary>Answer of a query</summary>
        string GetQueryString(ref DocMsg msg);
    }
}
