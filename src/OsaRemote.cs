/*
 * Stores a remote return status, passes common parameter unit lookups to the base class unchanged,
 * and provides a helper that joins two command unit arrays into a new one and hands it back
 * through a ref parameter.
 */
using AppMainPlatform;

using OsaDnCntl;
using OsaTransferPageLib.Osa;

namespace OsaDocument
{
    public partial class OsaRemote : BaseRemote
    {
        public void SetRemoteResult(ReturnStatus ret)
        {
            this.m_RemoteResult = ret;
        }
        protected override RemoteCommandUnit[] GetCommonParamUnit(ParamUnit nType, RemoteCommandUnit[] AddTbl)
        {
            return base.GetCommonParamUnit(nType, AddTbl);
        }

        /// <summary>
        /// Returns false and leaves BaseTbl untouched if either array is null; otherwise BaseTbl
        /// ends up as a new array of its own entries followed by AddTbl's, so 2 plus 3 units gives
        /// 5.
        /// </summary>
        private bool AddUnitTbl(ref RemoteCommandUnit[] BaseTbl, RemoteCommandUnit[] AddTbl)
        {
            if (BaseTbl == null)
            {
                return false;
            }
            if (AddTbl == null)
            {
                return false;
            }
            bool bres = true;
            RemoteCommandUnit[] WasTbl = new RemoteCommandUnit[BaseTbl.Length + AddTbl.Length];
            for (int idx = 0; idx < BaseTbl.Length; idx++)
            {
                WasTbl[idx] = BaseTbl[idx];
            }
            for (int idx = 0; idx < AddTbl.Length; idx++)
            {
                WasTbl[BaseTbl.Length + idx] = AddTbl[idx];
            }
            // Because BaseTbl is passed by ref, the caller's variable now points at the combined
            // array.
            BaseTbl = WasTbl;
            return bres;
        }
    }
}
