/*
 * Contract for a node with a settable integer ID, taking lists of register addresses and reporting
 * status through an out parameter.
 */
using DortaTor.A2bSdk.Api;
using System.Collections.Generic;

namespace DortaTor.TypeDefinitions.Plugins.A2BTransceivers
{
    public interface INodeComm
    {
        int NodeID { get; set; }

        bool WriteReg(List<int> regAddr);

        List<RegAddrValPair> ReadAndSetReg(List<int> regAddr);
        
        bool GetNodeStatus(out NodeDiscoveryStatus stat);
    }
}
