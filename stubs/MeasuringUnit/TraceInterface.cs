// Stand-in for the measuring unit: the trace hand-over types (IFTraceCollection / IFTraceData)
// the document fills for the view, and the sweep notice detail flags.
using System;

namespace OsaClassLibrary
{
    /// <summary>Detail bits of a trace notice from the measuring unit.</summary>
    [Flags]
    public enum OSA_MEAS_NOTICE_DETAIL_TRACE
    {
        None = 0,
        /// <summary>Data starts again from the first point.</summary>
        From_Head = 0x0001,
        /// <summary>One sweep of the whole range is complete.</summary>
        WaveComplete = 0x0002,
        /// <summary>The sweep run (all sweeps requested) is complete.</summary>
        AllComplete = 0x0004,
        /// <summary>The sweep was read faster than the data came in.</summary>
        Speed = 0x0008
    }

    /// <summary>Display data of one trace.</summary>
    public class IFTraceData
    {
        private long m_StartPoint = -1;
        private long m_Count;
        private bool m_IsError;
        private bool m_IsZeroSpan;
        private double[] m_Datas = new double[0];

        public long StartPoint { get { return m_StartPoint; } }
        public long Count { get { return m_Count; } }
        public bool IsError { get { return m_IsError; } }
        public bool IsZeroSpan { get { return m_IsZeroSpan; } }
        public double[] Datas { get { return m_Datas; } }

        /// <summary>Keeps points [start, start+count) of the given data.</summary>
        public void SetTraceData(long start, long count, bool isError, bool isZeroSpan, double[] datas)
        {
            m_StartPoint = start;
            m_Count = count < 0 ? 0 : count;
            m_IsError = isError;
            m_IsZeroSpan = isZeroSpan;
            m_Datas = new double[m_Count];
            if (datas != null && start >= 0)
            {
                long n = Math.Min(m_Count, Math.Max(0, datas.Length - start));
                Array.Copy(datas, start, m_Datas, 0, n);
            }
        }
    }

    /// <summary>Display data of all traces, as the document hands them to the view.</summary>
    public class IFTraceCollection
    {
        /// <summary>Number of traces held (A..J plus the special traces).</summary>
        public const int TRACE_COUNT = 16;

        private IFTraceData[] m_Traces;

        public IFTraceCollection()
        {
            m_Traces = new IFTraceData[TRACE_COUNT];
            for (int i = 0; i < TRACE_COUNT; i++)
            {
                m_Traces[i] = new IFTraceData();
            }
        }

        /// <summary>Sweep state of the data (TraceStatList value).</summary>
        public int TraceStatus { get; set; }

        public IFTraceData GetTraceData(int index)
        {
            if (index < 0)
            {
                return null;
            }
            if (index >= m_Traces.Length)
            {
                Array.Resize(ref m_Traces, index + 1);
                for (int i = 0; i < m_Traces.Length; i++)
                {
                    if (m_Traces[i] == null)
                    {
                        m_Traces[i] = new IFTraceData();
                    }
                }
            }
            return m_Traces[index];
        }

        public void SetDatas(int index, long start, long count, bool isError, bool isZeroSpan, double[] datas)
        {
            IFTraceData data = GetTraceData(index);
            if (data != null)
            {
                data.SetTraceData(start, count, isError, isZeroSpan, datas);
            }
        }
    }
}
