/*
 * Carries the details of one trace update notice as public fields, with no behavior or validation
 * of its own.
 */
using System;
using OsaClassLibrary;


namespace OsaDocument
{
    public class TraceUpdateMsgInfo
    {
        public OSA_MEAS_NOTICE_DETAIL_TRACE EventDetail;
        public int AverageCounter;
        public Boolean SweepCountExpire;
        public long SweepDataLastPoint;
        public int SweepID;
    }
}
