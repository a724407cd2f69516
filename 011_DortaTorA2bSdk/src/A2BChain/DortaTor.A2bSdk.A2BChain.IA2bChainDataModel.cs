/*
 * Exposes a chain's nodes through getters only: two untyped ArrayLists, the main node, and a typed
 * node list.
 */
using DortaTor.A2bSdk.A2bNode;
using System.Collections;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.A2BChain
{
	public interface IA2bChainDataModel
	{
		ArrayList SysNodes
		{
			get;
		}

		ArrayList A2bCPTrxNodes
		{
			get;
		}

		ADI_A2B_NODE MainNode
		{
			get;
		}

		List<ADI_A2B_NODE> A2bNodes
		{
			get;
		}
	}
}
