/*
 * Bundles a node's policy with its list of register address/value pairs. The constructor creates
 * both, so neither starts null.
 */
using System.Collections.Generic;
namespace DortaTor.A2bSdk.Api
{
    [ObjectAttributes.ObjectName("Node Property")]
    public class NodeProp
    {

        public NodePolicy Policy;

        public List<RegAddrValPair> RegValue;

        public NodeProp()
        {
            RegValue = new List<RegAddrValPair>();
            Policy = new NodePolicy();
        }
    }
}
