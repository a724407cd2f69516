/*
 * Builds a main node with three sub nodes on an adapter that is never ready, renames the second
 * sub node and removes the first, then checks that the remaining nodes move up one position with
 * their properties.
 */
using System.Collections.Generic;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.A2bSdk.Utility;
using Xunit;

namespace DortaTor.Tests.Sdk
{
    public class TopologyTests
    {
        [Fact]
        public void SubNodesAreAddedAndRemovedAndTheirPropertiesReadBack()
        {
            var client = new A2bSdkClient();
            Assert.True(client.A2bSDKInit(new NotReadyAdapter(), false));
            client.A2bAddMainNode();
            client.A2bAddSubNode();
            NodeProp second = client.A2bAddSubNode();
            second.Policy.NodeName = "Rear";
            Assert.True(client.A2bSetNodeProp(1, second));
            client.A2bAddSubNode();
            Assert.Equal(3, client.A2bGetNumberOfSubNodes());

            // Removing position 0 shifts the others down, so the node named Rear at position 1 is
            // read back at position 0 and only two sub nodes remain.
            Assert.True(client.A2bRemoveSubNode(0));

            Assert.Equal(2, client.A2bGetNumberOfSubNodes());
            Assert.Equal("Rear", client.A2bGetNodeProp(0).Policy.NodeName);
            Assert.True(client.A2bGetValidationRes(0, out List<nodevalidationRes> result));
            Assert.Empty(result);
        }
    }
}
