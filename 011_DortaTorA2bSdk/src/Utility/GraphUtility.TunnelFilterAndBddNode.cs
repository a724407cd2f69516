using System.Collections;
using System.Collections.Generic;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Utility
{
    public static partial class GraphUtility
    {
        /// <summary>
        /// Holds the tunnels StreamGraphSync found invalid; IsInvalid is the predicate that picks
        /// them out of the tunnel list.
        /// </summary>
        private sealed class InvalidTunnelFilter
        {
            public List<ADI_A2B_TUNNEL_STREAM> Tunnels;

            public bool IsInvalid(ADI_A2B_TUNNEL_STREAM tunnel)
            {
                return Tunnels.Contains(tunnel);
            }
        }

        /// <summary>
        /// True when the graph holds more main nodes than the slot calculation supports (two).
        /// MainNodeIndex and mainNodeCount are the main nodes AutoSlotCalcFromStream collected.
        /// </summary>
        private static bool ValidateA2BGraph(ref ArrayList A2BGraph, ref uint[] MainNodeIndex, ref byte mainNodeCount)
        {
            return mainNodeCount > 2;
        }

        /// <summary>
        /// Copies the node's register model into one BDD node: control, I2C/I2S and pin I/O
        /// registers, each with its has_ flag. With useAll 0 only registers whose value differs
        /// from their reset value are marked present; otherwise all are. Values are the low byte of
        /// the register model.
        /// </summary>
        private static void PopulateBddNode(ref bdd_Node pBddNode, ADI_A2B_NODE pNode, byte useAll)
        {
            SetBddReg(ref pBddNode.ctrlRegs.has_swctl, ref pBddNode.ctrlRegs.swctl, pNode, 0x09, useAll);
            SetBddReg(ref pBddNode.ctrlRegs.has_bcdnslots, ref pBddNode.ctrlRegs.bcdnslots, pNode, 0x0A, useAll);
            SetBddReg(ref pBddNode.ctrlRegs.has_ldnslots, ref pBddNode.ctrlRegs.ldnslots, pNode, 0x0B, useAll);
            SetBddReg(ref pBddNode.ctrlRegs.has_lupslots, ref pBddNode.ctrlRegs.lupslots, pNode, 0x0C, useAll);
            SetBddReg(ref pBddNode.ctrlRegs.has_respcycs, ref pBddNode.ctrlRegs.respcycs, pNode, 0x0F, useAll);

            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2ccfg, ref pBddNode.i2cI2sRegs.i2ccfg, pNode, 0x3F, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_pllctl, ref pBddNode.i2cI2sRegs.pllctl, pNode, 0x40, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2sgcfg, ref pBddNode.i2cI2sRegs.i2sgcfg, pNode, 0x41, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2scfg, ref pBddNode.i2cI2sRegs.i2scfg, pNode, 0x42, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2srate, ref pBddNode.i2cI2sRegs.i2srate, pNode, 0x43, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2stxoffset, ref pBddNode.i2cI2sRegs.i2stxoffset, pNode, 0x44, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2srxoffset, ref pBddNode.i2cI2sRegs.i2srxoffset, pNode, 0x45, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_syncoffset, ref pBddNode.i2cI2sRegs.syncoffset, pNode, 0x46, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_pdmctl, ref pBddNode.i2cI2sRegs.pdmctl, pNode, 0x47, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_errmgmt, ref pBddNode.i2cI2sRegs.errmgmt, pNode, 0x48, useAll);
            SetBddReg(ref pBddNode.i2cI2sRegs.has_i2stest, ref pBddNode.i2cI2sRegs.i2stest, pNode, 0x53, useAll);

            SetBddReg(ref pBddNode.pinIoRegs.has_gpiodat, ref pBddNode.pinIoRegs.gpiodat, pNode, 0x4A, useAll);
            SetBddReg(ref pBddNode.pinIoRegs.has_gpiooen, ref pBddNode.pinIoRegs.gpiooen, pNode, 0x4D, useAll);
            SetBddReg(ref pBddNode.pinIoRegs.has_gpioien, ref pBddNode.pinIoRegs.gpioien, pNode, 0x4E, useAll);
            SetBddReg(ref pBddNode.pinIoRegs.has_pinten, ref pBddNode.pinIoRegs.pinten, pNode, 0x50, useAll);
            SetBddReg(ref pBddNode.pinIoRegs.has_pintinv, ref pBddNode.pinIoRegs.pintinv, pNode, 0x51, useAll);
            SetBddReg(ref pBddNode.pinIoRegs.has_pincfg, ref pBddNode.pinIoRegs.pincfg, pNode, 0x52, useAll);
        }

        private static void SetBddReg(ref byte has, ref uint value, ADI_A2B_NODE pNode, uint nRegAddr, byte useAll)
        {
            value = (uint)(GetRegisterValue(pNode.oProperties, nRegAddr) & 0xFF);
            A2BRegNameValMap oRegMap = null;
            bool bModified = pNode.aA2BAddrRegValMap == null || !pNode.aA2BAddrRegValMap.TryGetValue(nRegAddr, out oRegMap)
                || value != (oRegMap.nResetRegVal & 0xFF);
            has = (byte)((useAll != 0 || bModified) ? 1 : 0);
        }
    }
}
