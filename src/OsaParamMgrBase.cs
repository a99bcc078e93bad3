using System;
using AppMainPlatform;
using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// Base class of the parameter managers of the OSA document.
    /// The constructor registers the manager with the document, which then calls
    /// CreateParams, SetCommonParameter, SetDelegate, Initialize, MessageHandler and the preset/recall hooks.
    /// </summary>
    public class OsaParamMgrBase : BaseParamMgr
    {
        /// <summary>
        /// Storage modes MAX hold and MIN hold (storage mode list OFF, MAX, MIN, AVS, OVL)
        /// </summary>
        const long STORAGE_MAX_HOLD = 1;
        /// <summary>
        /// These values are positions in the storage mode list, where OFF is 0.
        /// </summary>
        const long STORAGE_MIN_HOLD = 2;

        /// <summary>
        /// Access to the document parameter array by int, long or ParamDef index
        /// </summary>
        public class ParamArrayAccessor
        {
            BaseDocument m_Doc;

            public ParamArrayAccessor(BaseDocument basedoc)
            {
                m_Doc = basedoc;
            }

            /// <summary>
            /// Both indexers read the document's live array on each call. An int index widens to
            /// long and uses this indexer.
            /// </summary>
            public ParamBaseDoc this[long id]
            {
                get { return m_Doc.SaParamArray[id]; }
            }

            public ParamBaseDoc this[ParamDef id]
            {
                get { return m_Doc.SaParamArray[(long)id]; }
            }
        }

        /// <summary>
        /// OSA document
        /// </summary>
        protected OSADocument m_OSADoc;
        /// <summary>
        /// Measure control of the document
        /// </summary>
        protected MeasureControl m_MeasureCtrl;
        /// <summary>
        /// Parameter array of the document
        /// </summary>
        protected ParamArrayAccessor m_SaParamArray;
        /// <summary>
        /// Parameter library (created with the first manager, the document takes the same instance)
        /// </summary>
        DocParamLib m_ParamLib;

        /// <summary>
        /// Parameter library, fetched on first use
        /// </summary>
        protected DocParamLib m_ParamSys
        {
            get
            {
                if (m_ParamLib == null)
                {
                    // The constructor has already called GetInstance with the document's array, so
                    // this fetches that same instance.
                    m_ParamLib = DocParamLib.GetInstance();
                }
                return m_ParamLib;
            }
        }

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="basedoc">Document</param>
        /// <param name="platform">Platform</param>
        /// <param name="loopMax">Loop max of the notifications</param>
        public OsaParamMgrBase(BaseDocument basedoc, Platform platform, int loopMax)
            : base(basedoc, platform, loopMax)
        {
            // The cast throws InvalidCastException unless the document is an OSADocument.
            m_OSADoc = (OSADocument)basedoc;
            m_MeasureCtrl = m_OSADoc.MeasureCtrl;
            m_SaParamArray = new ParamArrayAccessor(basedoc);
            // the result managers built by the managers keep the parameter library from their constructors
            DocParamLib.GetInstance(basedoc.SaParamArray);
        }

        /// <summary>
        /// Whether a trace is in MAX hold or MIN hold storage mode
        /// </summary>
        /// <returns>true: at least one trace holds MAX/MIN</returns>
        protected bool HasMaxMinTrace()
        {
            // This scans traces 0 to MAXTRACE - 1 and stops at the first MAX or MIN hold.
            for (long i = 0; i < (long)TraceIndex.MAXTRACE; i++)
            {
                long mode = m_ParamSys.GetValueTraceStrageMode((TraceIndex)i);
                if ((mode == STORAGE_MAX_HOLD) || (mode == STORAGE_MIN_HOLD))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clear one trace
        /// </summary>
        /// <param name="traceNo">Trace number</param>
        protected void SetClearTrace(long traceNo)
        {
            bool[] flags = new bool[(long)TraceIndex.TRACE_NUMBER];
            // flags starts all false, and traceNo 2 sets only flags[2]. An out-of-range number
            // still calls ClearTraceDatas, with no trace selected.
            if ((traceNo >= 0) && (traceNo < flags.Length))
            {
                flags[traceNo] = true;
            }
            m_OSADoc.ClearTraceDatas(flags, true);
        }
    }
}
