/*
 * Contract for peripheral and host setup around discovery: configuring a node's peripherals,
 * initialising and post-configuring the audio host, and programming a peripheral from a file. It
 * also has hooks named for points before and after node discovery, host peripheral configuration
 * and network discovery. Every member takes an A2bSdkEvents object.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using System.Collections;

namespace DortaTor.A2bSdk.AccessMgmt
{
	public interface IPeriConfigServices
	{
		bool PeriheralConfig(ref ADI_A2B_NODE pNode, string configCtx, A2bSdkEvents sdkEvents);

		bool AudioHostInit(ref ADI_A2B_TARGET_PROPERTIES tprop, A2bSdkEvents sdkEvents);

		void PostDiscoveryHostConfig(ref ADI_A2B_TARGET_PROPERTIES tprop, A2bSdkEvents sdkEvents);

		bool AfterNodeDiscoveryBeforePeripheralConfigXML(ADI_A2B_NODE_TYPE eNodeType, uint nNodeID, A2bSdkEvents sdkEvents);

		bool AfterNodeDiscoveryAfterPeripheralConfigXML(ADI_A2B_NODE_TYPE eNodeType, uint nNodeID, A2bSdkEvents sdkEvents);

		bool BeforeHostPeripheralConfigXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents);

		bool AfterHostPeripheralConfigXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents);

		bool AfterNetworkDiscoveryXML(ArrayList A2BNetwrkNodes, A2bSdkEvents sdkEvents);

		/// <summary>
		/// nNodenum defaults to -1, and the other defaults select I2C, ATOMIC mode and ss 0.
		/// </summary>
		bool ProgramPeripheral(string sProgrmgFileName, uint nPeripheralI2CAddr, string sPeripheralName, A2bSdkEvents sdkEvents, int nNodenum = -1, ADI_A2B_PERI_DEVICE_INTERFACE eInterface = ADI_A2B_PERI_DEVICE_INTERFACE.I2C, ADI_A2B_PERI_PRM_MODE prgmode = ADI_A2B_PERI_PRM_MODE.ATOMIC, byte ss = 0);
	}
}
