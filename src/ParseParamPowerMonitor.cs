/*
 * Redirects the power monitor command to the spectral band total power parameter as a panel
 * message. Queries are left to the ParseParamListQuery base, which gets the list parameter passed
 * to the constructor.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using OsaBase;
using OsaClassLibrary;

using OsaClassLibrary.Util;
using OsaCalcModule;
using OsaCalcData;

namespace OsaDocument
{
    /// <summary>³»éÄÊp­È·.</summary>
    internal class ParseParamPowerMonitor : ParseParamListQuery
    {
        /// <summary>constructor.</summary>
        public ParseParamPowerMonitor(long id, DocParamList listParam)
            : base(id, listParam)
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
            // The ID is replaced whatever it was on arrival, and Obj is left untouched.
            msg.ID = (long)ParamDef.SpecBandTotalPwr;
            msg.SaDocMsgKind = DocMsgKind.Panel;
            result = ReturnStatus.OK;
            return result;
        }
    }
}
