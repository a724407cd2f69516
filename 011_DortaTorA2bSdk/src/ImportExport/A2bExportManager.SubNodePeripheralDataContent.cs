/*
 * Builds export text for the peripherals attached to one sub-node by appending to two caller-owned
 * strings: datContent gets one entry per connected peripheral, and ExternDec gets declarations
 * matching those entries. For each peripheral the method first builds an instance name and may
 * call ProgramDeviceNew. It then appends pin usage, channel counts, interface and mode fields,
 * formatted through function_EnableDisable and function_SpiMode. isSuperBCF chooses the prefixes
 * and adds nBCFIndex to names and identifiers, while isBcfFlg switches only one appended fragment.
 * A fragment keyed by chain and sub-node index is written before the loop and another after it,
 * surrounding all peripheral entries.
 */
using Newtonsoft.Json;
using DortaTor.A2bSdk.Api;
using System;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Discovery;
using static StringProtection.StringDecoder;
using A2bExportFile = DortaTor.A2bSdk.ImportExport.A2bExportManager;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// export manager class
    /// which is used to export A2B Network to a file
    /// and also import the file
    /// </summary>
    public partial class A2bExportManager : IExportImportServices
    {
        #region local functions

        /// <summary>
        /// Both ref strings are only appended to, so text already in them is kept and calls for
        /// several sub-nodes accumulate. With nConnectedToCount of 0 the method writes just the
        /// opening and closing fragments.
        /// </summary>
        public static void GetSubNodePeripheralDataContent(ADI_A2B_NODE pSubNode, ref string datContent, ref string ExternDec, int nChainIndex, int nSubNodeIdx, bool isBcfFlg, bool isSuperBCF, int nBCFIndex, A2bSdkEvents sdkEvents)
        {
            datContent += DecodeString(509596) + nChainIndex + DecodeString(399680) + nSubNodeIdx + DecodeString(509734);

            for (int avNewPeriIdx = 0; avNewPeriIdx < pSubNode.nConnectedToCount; avNewPeriIdx++)
            {
                string srDeviceInstanceName;
                // The name joins the sub-node ID and the peripheral's I2C address, both formatted
                // with the same format string. In super-BCF mode nBCFIndex is added, so the same
                // node ID and address under BCF indexes 0 and 1 still give two different names.
                if (isSuperBCF)
                    srDeviceInstanceName = DecodeString(411136) + nBCFIndex + DecodeString(509958) + pSubNode.nID.ToString(DecodeString(10368)) + DecodeString(34456) + pSubNode.nConnectedTo[avNewPeriIdx].Prop.I2CAddress.ToString(DecodeString(10368));
                else
                    srDeviceInstanceName = DecodeString(509980) + pSubNode.nID.ToString(DecodeString(10368)) + DecodeString(34456) + pSubNode.nConnectedTo[avNewPeriIdx].Prop.I2CAddress.ToString(DecodeString(10368));

                // Both stay 0 when the peripheral is not programmed, and that 0 is still written
                // into the entry further down.
                uint programTimeMs = 0u;
                byte isDevProgrammed = 0;
                // Programming needs all three conditions: a non-empty file string,
                // ProgDuringDiscovery set, and PrmInterfaceInUse equal to exactly 1.
                if (pSubNode.nConnectedTo[avNewPeriIdx].Prop.ProgrammingFile != ""
                    && pSubNode.nConnectedTo[avNewPeriIdx].Prop.ProgDuringDiscovery
                    && pSubNode.nConnectedTo[avNewPeriIdx].Prop.PrmInterfaceInUse == 1)
                {
                    // ProgrammingFile can hold several ';'-separated entries, and only the first
                    // non-empty entry is used.
                    var aryStr = pSubNode.nConnectedTo[avNewPeriIdx].Prop.ProgrammingFile.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                   
                    // The returned value (the size of the data the programming file writes to the
                    // device) is what gets written for this entry.
                    programTimeMs = ProgramDeviceNew(aryStr[0], srDeviceInstanceName, pSubNode.nConnectedTo[avNewPeriIdx].Prop.I2CAddress,sdkEvents);
                    isDevProgrammed = 1;
                }
                // The four pin-in-use flags are read once here and converted to text by
                // function_EnableDisable further down.
                byte boSelfTx0 = pSubNode.nConnectedTo[avNewPeriIdx].bTx0PinInUse;
                byte boSelfTx1 = pSubNode.nConnectedTo[avNewPeriIdx].bTx1PinInUse;
                byte boSelfRx0 = pSubNode.nConnectedTo[avNewPeriIdx].bRx0PinInUse;
                byte boSelfRx1 = pSubNode.nConnectedTo[avNewPeriIdx].bRx1PinInUse;

                // Each entry is numbered by its loop position avNewPeriIdx, not by its I2C
                // address.
                datContent += DecodeString(411208) + avNewPeriIdx + DecodeString(13912);

                if (isBcfFlg)
                    datContent += DecodeString(411244);
                else
                    datContent += DecodeString(480134);

                // The identifier is built from chain, sub-node and peripheral index, plus
                // nBCFIndex in super-BCF mode. The same index sequence goes into ExternDec, so
                // each declaration matches its datContent entry.
                if (isSuperBCF)
                {
                    datContent += DecodeString(510004) + nBCFIndex + DecodeString(407082) + nChainIndex + DecodeString(399808) + nSubNodeIdx + DecodeString(407970) + avNewPeriIdx + DecodeString(411388);

                    ExternDec += DecodeString(510090) + nBCFIndex + DecodeString(407082) + nChainIndex + DecodeString(399808) + nSubNodeIdx + DecodeString(407970) + avNewPeriIdx + DecodeString(406604);
                }
                else
                {
                    datContent += DecodeString(510234) + nChainIndex + DecodeString(399808) + nSubNodeIdx + DecodeString(407970) + avNewPeriIdx + DecodeString(411388);

                    ExternDec += DecodeString(510324) + nChainIndex + DecodeString(399808) + nSubNodeIdx + DecodeString(407970) + avNewPeriIdx + DecodeString(406604);
                }

                datContent += DecodeString(411824);

                // This is a bitwise AND of PrmInterfaceInUse with 1 when the interface is I2C,
                // otherwise with 0. For example, 1 with I2C gives 1 and 1 with SPI gives 0. Only
                // the low bit survives, so a value of 3 with I2C also gives 1.
                datContent += DecodeString(510474) + function_EnableDisable((byte)(pSubNode.nConnectedTo[avNewPeriIdx].Prop.PrmInterfaceInUse & (pSubNode.nConnectedTo[avNewPeriIdx].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.I2C ? 1 : 0))) + DecodeString(407784);

                datContent += DecodeString(411938);

                // This is the same test for SPI. Because PeriDevInterface holds one value, at most
                // one of the I2C and SPI flags comes out as 1.
                datContent += DecodeString(510520) + function_EnableDisable((byte)(pSubNode.nConnectedTo[avNewPeriIdx].Prop.PrmInterfaceInUse & (pSubNode.nConnectedTo[avNewPeriIdx].Prop.PeriDevInterface == ADI_A2B_PERI_DEVICE_INTERFACE.SPI ? 1 : 0))) + DecodeString(407784);

                datContent += DecodeString(412052);

                // The I2C address is written here and again in the next field, using the same
                // format both times.
                datContent += DecodeString(412106) + pSubNode.nConnectedTo[avNewPeriIdx].Prop.I2CAddress.ToString(DecodeString(10368)) + DecodeString(407784);

                datContent += DecodeString(412136);

                datContent += DecodeString(412190) + pSubNode.nConnectedTo[avNewPeriIdx].Prop.I2CAddress.ToString(DecodeString(10368)) + DecodeString(407784);

                datContent += DecodeString(412224);

                // The device type is written as its enum member name.
                datContent += DecodeString(412318) + pSubNode.nConnectedTo[avNewPeriIdx].eDeviceType.ToString() + DecodeString(407784);

                datContent += DecodeString(412354);

                datContent += DecodeString(412402) + function_EnableDisable(boSelfTx0) + DecodeString(407784);

                datContent += DecodeString(412430);

                datContent += DecodeString(412478) + function_EnableDisable(boSelfRx0) + DecodeString(407784);

                datContent += DecodeString(412506);

                datContent += DecodeString(412554) + function_EnableDisable(boSelfTx1) + DecodeString(407784);

                datContent += DecodeString(412582);

                datContent += DecodeString(412630) + function_EnableDisable(boSelfRx1) + DecodeString(407784);

                datContent += DecodeString(412658);

                datContent += DecodeString(412718) + pSubNode.nConnectedTo[avNewPeriIdx].nNumLocalTx0Chnls + DecodeString(407784);

                datContent += DecodeString(412744);

                datContent += DecodeString(412804) + pSubNode.nConnectedTo[avNewPeriIdx].nNumLocalRx0Chnls + DecodeString(407784);

                datContent += DecodeString(412830);

                datContent += DecodeString(412890) + pSubNode.nConnectedTo[avNewPeriIdx].nNumLocalTx1Chnls + DecodeString(407784);

                datContent += DecodeString(412916);

                datContent += DecodeString(412976) + pSubNode.nConnectedTo[avNewPeriIdx].nNumLocalRx1Chnls + DecodeString(407784);

                datContent += DecodeString(413002);

                // String concatenation writes the enum member name here, the same text ToString
                // would give.
                datContent += DecodeString(413082) + pSubNode.nConnectedTo[avNewPeriIdx].Prop.PeriDevInterface + DecodeString(407784);

                datContent += DecodeString(510566);

                datContent += DecodeString(510664) + function_SpiMode(pSubNode.nConnectedTo[avNewPeriIdx].Prop.ProgMode) + DecodeString(407784);

                datContent += DecodeString(413334);

                // This is the value returned by ProgramDeviceNew, or 0 when the device was not
                // programmed.
                datContent += DecodeString(413416) + programTimeMs + DecodeString(407784);

                datContent += DecodeString(510694);
                // Only programmed devices refer to data by srDeviceInstanceName and declare it in
                // ExternDec with programTimeMs. Unprogrammed devices get a fixed fragment instead.
                if (isDevProgrammed == 1)
                {

                    // Both branches append identical text, because any BCF distinction is already
                    // carried inside srDeviceInstanceName.
                    if (isSuperBCF)
                    {
                        datContent += DecodeString(413466) + srDeviceInstanceName + DecodeString(413516);

                        ExternDec += DecodeString(413550) + srDeviceInstanceName + DecodeString(405976) + programTimeMs + DecodeString(413620);
                    }
                    else
                    {
                        datContent += DecodeString(413466) + srDeviceInstanceName + DecodeString(413516);

                        ExternDec += DecodeString(413550) + srDeviceInstanceName + DecodeString(405976) + programTimeMs + DecodeString(413620);
                    }
                }
                else
                {
                    datContent += DecodeString(413630);
                }
            }
            // The closing fragment reuses the chain and sub-node indices written by the opening
            // fragment.
            datContent += DecodeString(510778) + nChainIndex + DecodeString(399680) + nSubNodeIdx + DecodeString(509734);
        }
        #endregion
    }
}
