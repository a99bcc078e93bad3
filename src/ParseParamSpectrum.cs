/*
 * Converts any spectrum command into a WaveformDisplayMgct message carrying a one-element list
 * with DocShowControl.SPECAW_ON. Arguments sent with the command are discarded, and querying is
 * left to the base class.
 */
using AppMainPlatform;  // SAP_PowerCal.Core
using OsaClassLibrary;
using System.Collections;

namespace OsaDocument
{
    /// <summary>Trãæ¿æ-: </summary>
    public class ParseParamSpectrum : ParseBaseParam
    {
        /// <summary>constructor.</summary>
        public ParseParamSpectrum(long id) : base(id) { }

        #region ÊMois
        /// <summary>ÊMois.</summary>
        /// <param name="msg">Mésßµ<see cref="DocMsg"/>IuWFNg</param>
        /// <returns>ÊMoisÊüêü</returns>
        public override ReturnStatus PreProcess(ref DocMsg msg)
        {
            if (msg == null)
            {
                OutputError(ErrorCode.E17008);
                return ReturnStatus.NG;
            }

            msg.ID = (long)ParamDef.WaveformDisplayMgct;
            
            // A new list replaces Obj, so whatever arguments came in are ignored and the request
            // always turns the display on.
            ArrayList aryList = new ArrayList();
            aryList.Add( (long)DocShowControl.SPECAW_ON );   // GÎÛ ÊEj

            msg.Obj = aryList;

            return ReturnStatus.OK;
        }
        #endregion
    }
}
