using System;
using System.Collections;

using AppMainPlatform;

using OsaClassLibrary;

namespace OsaDocument
{
    /// <summary>
    /// OsaRemote: constructor, fields and properties.
    /// The constructor hands the command table (CreateCommandTable) to BaseRemote and sets up
    /// the asynchronous-command and kill-command tables.
    /// </summary>
    public partial class OsaRemote : BaseRemote
    {
        #region Fields
        /// <summary>
        /// Asynchronous commands waiting for their ESR (command strings)
        /// </summary>
        private ArrayList m_asyncCmdArray = new ArrayList();
        /// <summary>
        /// Native commands that complete asynchronously
        /// </summary>
        private ArrayList m_asyncCmdDic = new ArrayList();
        /// <summary>
        /// Last command of the automatic functions (AUT, PWR, WCAL, ...)
        /// </summary>
        private string m_LastCmd = string.Empty;
        /// <summary>
        /// Arguments of the last command of the automatic functions
        /// </summary>
        private ArrayList m_LastPrm = new ArrayList();
        /// <summary>
        /// Message ID of the command being parsed
        /// </summary>
        private long m_OnParseID = 0;
        /// <summary>
        /// Parse parameter base (language mode, status flags)
        /// </summary>
        private ParseBaseParam m_ParseBaseParam;
        /// <summary>
        /// Parameter library
        /// </summary>
        private DocParamLib m_lib;
        /// <summary>
        /// SCPI header of the command being parsed
        /// </summary>
        public string m_ScpiCmdString = string.Empty;
        /// <summary>
        /// SCPI peak-to-center auto (0: OFF, 1: ON)
        /// </summary>
        public int m_ScpiPKCauto = 0;
        /// <summary>
        /// SCPI peak-to-level auto (0: OFF, 1: ON)
        /// </summary>
        public int m_ScpiPKLauto = 0;
        /// <summary>
        /// SCPI sweep mode (0: FREERUN)
        /// </summary>
        public int m_ScpiSweepMode = 0;
        /// <summary>
        /// Memory data in real format (0: off, 1: on)
        /// </summary>
        public int m_MemoryReal = 0;
        /// <summary>
        /// TRACe:ATTRibute set to calculate (1)
        /// </summary>
        public int m_TRACe_ATTRibute_CALC_FLG = 0;
        /// <summary>
        /// TRACe:ATTRibute set to write (1)
        /// </summary>
        public int m_TRACe_ATTRibute_WRITE_FLG = 0;
        #endregion

        #region Properties
        /// <summary>
        /// Last command of the automatic functions
        /// </summary>
        public string LastCmd
        {
            // Returns the field that OnParse passes to SetLastCmdPrm on every call, including
            // calls that a later SCPI check rejects.
            get { return m_LastCmd; }
        }

        /// <summary>
        /// Arguments of the last command of the automatic functions
        /// </summary>
        public ArrayList LastPrm
        {
            // The list the class holds is returned as is, so a caller that changes it changes the
            // stored arguments.
            get { return m_LastPrm; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="platform">Platform</param>
        public OsaRemote(Platform platform)
            : base(platform)
        {
            // OnParse reads m_lib and m_ParseBaseParam, so both are set here, before the command
            // table is installed and any command can be parsed.
            m_lib = DocParamLib.GetInstance();
            // OnParse reads the language mode from this object on every call, so it must not be
            // null.
            m_ParseBaseParam = new ParseBaseParam(0);

            // Command table
            SetCommandTable(CreateCommandTable());

            // Asynchronous commands
            SetAsyncCmdDic();

            // Kill commands
            SetKillCommand();
        }
        #endregion

        #region Unit table
        /// <summary>
        /// Unit table of numeric parameters: the common units, with the OSA units appended for Common
        /// </summary>
        /// <param name="nType">Unit type</param>
        /// <returns>Unit table</returns>
        private RemoteCommandUnit[] GetCommonParamUnit(ParamUnit nType)
        {
            // The overload with a null second argument supplies the shared table. Only
            // ParamUnit.Common gets the OSA units added; every other type gets that table back
            // unchanged.
            RemoteCommandUnit[] unitTbl = GetCommonParamUnit(nType, null);
            if (nType == ParamUnit.Common)
            {
                // The length factors are relative to NM: NM is 1.0, UM is 1000 and PM is 0.001.
                // DBM and DB are 1.0, so their numbers keep their size.
                RemoteCommandUnit[] osaTbl = new RemoteCommandUnit[] {
                    new RemoteCommandUnit("NM", 1.0),
                    new RemoteCommandUnit("UM", 1000.0),
                    new RemoteCommandUnit("PM", 0.001),
                    new RemoteCommandUnit("DBM", 1.0),
                    new RemoteCommandUnit("DB", 1.0),
                };
                // The table is passed by ref because an array cannot grow in place; the longer
                // table comes back in the same variable.
                AddUnitTbl(ref unitTbl, osaTbl);
            }
            return unitTbl;
        }
        #endregion
    }
}
