/*
 * Holds the data of a Bert run: a settings object with its defaults, a results object made of
 * per-node lists, and internal tables of per-node counters and settings with 17 slots each.
 * Callers fill A2bBertProp before a run and read or reset A2bBertResults afterwards with
 * ClearResults.
 */
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// The settings of an A2B Bert run
    /// </summary>
    public class A2bBertProp
    {
        public bool EnableDDERR { get; set; }

        public bool EnableDPERR { get; set; }

        public bool EnableDCRCERR { get; set; }

        public bool EnableICRCERR { get; set; }

        public bool EnableHDCNTERR { get; set; }

        public ADI_A2B_BERT_MODE BertMode { get; set; }

        public ADI_A2B_BERT_PRBS_DIRECTION PrbsDir { get; set; }

        public bool EnablePrbsNode2Node { get; set; }

        public bool EnableAutoReset { get; set; }

        public int AutoResetInterval { get; set; }

        public bool EnableAutoTrigger { get; set; }

        public ADI_A2B_BERT_AUTOTRIGGER_TYPE AutoTriggerType { get; set; }

        public int AutoTriggerInterval { get; set; }

        public bool GenDDERR { get; set; }

        public bool GenDPERR { get; set; }

        public bool GenDCRCERR { get; set; }

        public bool GenICRCERR { get; set; }

        public bool GenHDCNTERR { get; set; }

        public int AutoTriggerSelNode { get; set; }

        public bool CalcualteDiffErr { get; set; }

        /// <summary>
        /// The constructor of A2bBertProp
        /// </summary>
        public A2bBertProp()
        {
            // Only these four members get non-default values. Every other flag starts false, and
            // every enum starts at its zero value.
            EnablePrbsNode2Node = true;
            AutoResetInterval = 1;
            AutoTriggerInterval = 1;
            AutoTriggerSelNode = -1;
        }
    }

    /// <summary>
    /// The results of an A2B Bert run
    /// </summary>
    public class A2bBertResults
    {
        /// <summary>
        /// NumNodes is a plain field that is set apart from the lists. ClearResults resets it to 0,
        /// but nothing here keeps it equal to the list lengths.
        /// </summary>
        public int NumNodes;

        /// <summary>
        /// The five lists are filled by callers and emptied together. This class does not check
        /// that they stay the same length.
        /// </summary>
        public List<string> Time { get; set; }

        public List<string> NodeName { get; set; }

        public List<ulong> AnalyzedBits { get; set; }

        public List<int> BitErrorCount { get; set; }

        public List<float> BitErrorRatio { get; set; }

        /// <summary>
        /// Empties the existing lists in place rather than replacing them, so any reference to a
        /// list sees it empty afterwards. It needs every list to be non-null; a setter assigned
        /// null makes this throw NullReferenceException.
        /// </summary>
        public void ClearResults()
        {
            NumNodes = 0;
            Time.Clear();
            NodeName.Clear();
            AnalyzedBits.Clear();
            BitErrorCount.Clear();
            BitErrorRatio.Clear();
        }

        /// <summary>
        /// The constructor of A2bBertResults
        /// </summary>
        public A2bBertResults()
        {
            // The lists are created up front, so callers can add to them and ClearResults can
            // empty them without null checks.
            Time = new List<string>();
            NodeName = new List<string>();
            AnalyzedBits = new List<ulong>();
            BitErrorCount = new List<int>();
            BitErrorRatio = new List<float>();
        }
    }

    /// <summary>
    /// Per-node record: the nine counters start at 0, and the five settings start at 50, 50, 50, 40
    /// and 10.
    /// </summary>
    internal class BertNodeCounters
    {
        public ulong Counter1;
        public ulong Counter2;
        public ulong Counter3;
        public ulong Counter4;
        public ulong Counter5;
        public ulong Counter6;
        public ulong Counter7;
        public ulong Counter8;
        public ulong Counter9;
        public ulong Setting1;
        public ulong Setting2;
        public ulong Setting3;
        public ulong Setting4;
        public ulong Setting5;

        public BertNodeCounters()
        {
            Counter1 = 0;
            Counter2 = 0;
            Counter3 = 0;
            Counter4 = 0;
            Counter5 = 0;
            Counter6 = 0;
            Counter7 = 0;
            Counter8 = 0;
            Counter9 = 0;
            Setting1 = 50;
            Setting2 = 50;
            Setting3 = 50;
            Setting4 = 40;
            Setting5 = 10;
        }
    }

    /// <summary>
    /// Every array has 17 entries, indexed 0 to 16, so an index of 17 or more throws
    /// IndexOutOfRangeException. The int arrays start at zero.
    /// </summary>
    internal class BertNodeTable
    {
        internal BertNodeCounters[] NodeCounters;
        internal int[] NodeData1;
        internal int[] NodeData2;
        internal int[] NodeData3;
        internal int[] NodeData4;

        /// <summary>
        /// Value starts at 0, since the constructor never sets it.
        /// </summary>
        internal int Value { get; set; }

        public BertNodeTable()
        {
            NodeCounters = new BertNodeCounters[17];
            NodeData1 = new int[17];
            NodeData2 = new int[17];
            NodeData3 = new int[17];
            NodeData4 = new int[17];
            // A byte counter is enough because 17 is well below 255. Filling every slot means
            // NodeCounters[i] is never null after construction.
            for (byte i = 0; i < 17; i++)
            {
                NodeCounters[i] = new BertNodeCounters();
            }
        }
    }
}
