/*
 * Contract for register reads and writes on bus nodes and on devices reached through them,
 * addressed either by node object or by node type and number over SPI. It also covers broadcast
 * writes and writing current slots for a node graph. Reads hand the byte back through a ref
 * parameter and report success as a bool.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using System.Collections;

namespace DortaTor.A2bSdk.AccessMgmt
{
	public interface IA2bAccess
	{
		string a2bInterface
		{
			get;
			set;
		}

		/// <summary>
		/// Besides its uint result, this sets stat by reference, so C# requires the caller's
		/// variable to be assigned before the call.
		/// </summary>
		uint subNodeWritePrep(ADI_A2B_NODE lclNode, ref bool stat);

		bool A2BPeriWritePrep(ADI_A2B_NODE pNode, RALDAREN_A2B_CONNECTED_DEVICE peridev, ref uint I2Caddr, uint nConnectedNodeID);

		/// <summary>
		/// SS 0, ATOMIC and null Settings are optional defaults compiled into each caller, so
		/// changing them here does not change calls already built.
		/// </summary>
		bool A2BPeriWrite(A2bSdkPackage packWrite, ADI_A2B_PERI_DEVICE_INTERFACE ePeriDevInterface, uint nConnectedNodeID, byte SS = 0, ADI_A2B_PERI_PRM_MODE prmMode = ADI_A2B_PERI_PRM_MODE.ATOMIC, a2bOpOverride Settings = null);

		bool A2BPeriRead(A2bSdkPackage packWrite, ADI_A2B_PERI_DEVICE_INTERFACE ePeriDevInterface, uint nConnectedNodeID, byte SS = 0, ADI_A2B_PERI_PRM_MODE prmMode = ADI_A2B_PERI_PRM_MODE.ATOMIC, a2bOpOverride Settings = null);

		bool A2BWrite(ADI_A2B_NODE lclNode, uint DevAddr, uint nRegAddr, byte nRegVal);

		bool A2BRead(ADI_A2B_NODE lclNode, uint DevAddr, uint nRegAddr, ref byte nRegVal);

		void WriteCurrentSlots(ArrayList A2BGraph, bool bTunnel);

		bool A2BWriteBroadcast(ADI_A2B_NODE lclNode, uint DevAddr, uint nRegAddr, byte nRegVal);

		bool A2BWriteSPI(ADI_A2B_NODE_TYPE eType, uint nNodeNum, uint nRegAddr, byte nRegVal, string sParamName, string CellName);

		bool A2BReadSPI(ADI_A2B_NODE_TYPE eType, uint nNodeNum, uint nRegAddr, ref byte nRegVal, string sParamName, string CellName, a2bOpOverride Settings = null);
	}
}
