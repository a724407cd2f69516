using System.Collections;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// Held by A2bChain (written from its use there): A2bChain.Compile and the NwPolicy setter
    /// hand it the node list and the network policy (Compile), then have it recount the chain
    /// (RecalculateBK) and check what it holds (Validate).
    /// </summary>
    internal class ScanSetting
    {
        private ArrayList nodes;
        private A2bNwPolicy policy;

        /// <summary>Number of A2B nodes (main node included) found by the last RecalculateBK.</summary>
        internal int NodeCount { get; private set; }

        internal void Compile(ArrayList graphNodes, A2bNwPolicy nwPolicy)
        {
            nodes = graphNodes;
            policy = nwPolicy;
        }

        internal void RecalculateBK()
        {
            int count = 0;
            if (nodes != null)
            {
                foreach (object entry in nodes)
                {
                    if (entry is ADI_A2B_NODE)
                    {
                        count++;
                    }
                }
            }
            NodeCount = count;
        }

        internal bool Validate(A2bSdkEvents sdkEvents)
        {
            return nodes != null && policy != null;
        }
    }
}
