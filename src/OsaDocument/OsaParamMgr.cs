using OsaClassLibrary;
using AppMainPlatform;

namespace OsaDocument
{
    /// <summary>
    /// Parameter manager of the model-level OSA parameters (measurement phase, sweep count, synchronisation, ...)
    /// </summary>
    public class OsaParamMgr : OsaParamMgrBase
    {
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="basedoc">Document</param>
        /// <param name="platform">Platform</param>
        /// <param name="loopMax">Loop max of the notifications</param>
        public OsaParamMgr(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
        }

        /// <summary>
        /// Create the parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void CreateParams(ParamBaseDoc[] paramArray)
        {
            DocParamDef.CreateOsaParameter(paramArray);
        }

        /// <summary>
        /// Set the common parameters
        /// </summary>
        /// <param name="paramArray">Parameter array</param>
        public override void SetCommonParameter(ParamBase[] paramArray)
        {
            DocParamDef.SetOsaParameter(paramArray);
        }
    }
}
