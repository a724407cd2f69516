using System;
using System.Collections;
using System.IO;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{
    public enum E_PERIPHERY_REG_CONTENTS_ARRAY_INDEX
    {
        READ_ADDRESS = 0,
        VALUE = 1,
        REG_SIZE = 2,
        WRITE_ADDRESS = 3,
        VERIFY_MASK = 4
    } ;

    public partial class A2bExportManager : IExportImportServices
    {
        public void AddSuperBCDStruct(ref String datContent, ref String ExternDec, int nMaxBCF, int nDefaultBCDindex, bool bCompression)
        {
            datContent += "\n//BCF BCD Array";
            if (!bCompression)
            {
                datContent += "\nconst bcd_network_t ";
            }
            else
            {
                datContent += "\nconst compressed_bcd_network_t ";
            }
            datContent += "bcf_bcd[" + nMaxBCF + "] = ";
            datContent += "{\n";
            string bcfDefine = "";
            for (int i = 0; i < nMaxBCF; i++)
            {
                if (bCompression)
                {
                    bcfDefine += "\nbcf_bcd" + i + "_bcd";

                    ExternDec += "\nextern const compressed_bcd_network_t bcf_bcd" + i + "_bcd;";

                }
                else
                {
                    bcfDefine += "\nbcf_bcd" + i + "_bcd";
                    ExternDec += "\nextern const bcd_network_t bcf_bcd" + i + "_bcd;";
                }

                if (i != (nMaxBCF - 1))
                {
                    bcfDefine += ",";
                }
            }
            datContent += bcfDefine;
            datContent += "\n";
            datContent += "};";

            datContent += "\n//BCF BCD index :: Default";
            datContent += "\nconst uint32_t defaultBCDindex = " + nDefaultBCDindex + "; //BCF BCD 0 is App Default";
            datContent += "\n";
        }

        public void AddChainConfigArray(ref String datContent, byte nNumMainNode, int nCurrBCFIndex)
        {
                string chainConfigDefine = "";
                for (int x = 0; x < nNumMainNode; x++)
                {
                    chainConfigDefine += "&bcf_bcd" + +nCurrBCFIndex + "_bcd.a2b_graph[" + x + "]";
                    if (x != (nNumMainNode - 1))
                    {
                        chainConfigDefine += ",";
                    }
                }
                datContent += chainConfigDefine;
                datContent += "\n};";
        }
        public void AddChainConfigArray(ref String datContent, byte nNumMainNode)
        {
                string chainConfigDefine = "";
                for (int x = 0; x < nNumMainNode; x++)
                {
                    chainConfigDefine += "&bcd_" + x;
                    if (x != (nNumMainNode - 1))
                    {
                        chainConfigDefine += ",";
                    }
                }
                datContent += chainConfigDefine;
                datContent += "\n};";
        }

        public void AddTargetPeriArray(ref String datContent, uint nConnectedToCount, int nCurrBCFIndex)
        {
            string targetConfigDefine = "";
            for (int v_iCount = 0; v_iCount < 16; v_iCount++)
            {
                if (v_iCount < nConnectedToCount)
                {
                    targetConfigDefine += "&bcf_bcd" + nCurrBCFIndex + "_bcd.A2B_DATA_TARGET_PERIPHERALS[" + v_iCount + "]";
                }
                else
                {
                    targetConfigDefine += "NULL";
                }
                if (v_iCount != 15)
                {
                        targetConfigDefine += ",";
                }
            }
            datContent += targetConfigDefine;
            datContent += "};";
        }

        public void AddTargetPeriArray(ref String datContent, uint nConnectedToCount )
        {
            string targetConfigDefine = "";
            for (int v_iCount = 0; v_iCount < 16; v_iCount++)
            {
                if (v_iCount < nConnectedToCount)
                {
                    targetConfigDefine += "&A2B_DATA_TARGET_PERIPHERALS_" + v_iCount;
                }
                else
                {
                    targetConfigDefine += "NULL";
                }
                if (v_iCount != 15)
                {
                    targetConfigDefine += ",";
                }
            }
            datContent += targetConfigDefine;
            datContent += "};";
        }

        public void AddSubNodeConfigArray(ref String SubnodeConfig, ushort nSubNodesConnectedToCount, int nChainIndex, int nCurrBCFIndex)
        {
            for (int count = 0; count < 16; count++)
            {
                if (count < nSubNodesConnectedToCount)
                {
                    SubnodeConfig += "&bcf_bcd" + nCurrBCFIndex + "_bcd.A2B_DATA_SUBNODE_PERIPHERALS_" + nChainIndex + "[" + count + "]";
                }
                else
                {
                    SubnodeConfig += "NULL";
                }
                if (count != 15)
                {
                    SubnodeConfig +=",";
                }
            }
        }

        public void AddSubNodeConfigArray(ref String SubNodeConfig, ushort nSubNodesConnectedToCount, int nChainIndex)
        {
            for (int count = 0; count < 16; count++)
            {
                if (count < nSubNodesConnectedToCount)
                {
                    SubNodeConfig += "&A2B_DATA_SUBNODE_PERIPHERALS_" + nChainIndex + "_" + count;
                }
                else
                {
                    SubNodeConfig += "NULL";
                }
                if (count != 15)
                {
                    SubNodeConfig +=",";
                }
            }
        }

        private string GenerateBCFToolArray(ArrayList graph, int nChain, String sNodeName, ref int size, int nMaxMTUs, ADI_A2B_TARGET_PROPERTIES fixedNodePtr)
        {
            byte[] buffer = new byte[4096];
            string ContentString = "";
            bdd_Network NetworkPtr = new bdd_Network();
            GraphUtility.PopulateBDD(ref NetworkPtr, graph, nChain, fixedNodePtr, sInterface);
            if (UnsafeNativeA2BStackMethods.a2b_network_pb2_encode(NetworkPtr, buffer, ref size))
            {
                ContentString += "\nconst uint8_t* p_" + sNodeName + "=(uint8_t *)(uint8_t[" + nMaxMTUs + "]){";
                for (int i = 0; i < size ; i++)
                {
                        ContentString += " 0x" + string.Format("{0:X2}", buffer[i]);
                        if (i != size - 1)
                        {
                            ContentString += ",";
                        }
                        if ((i + 1) % 8 == 0)
                        {
                            ContentString += "\n";
                        }
                }
                    ContentString += "};";
            }
            return ContentString;
        }

        private void GeneratePeriConfigUnitsContent(export_busconfig_params BusConfigParams, ref String ExternDeclaration, ref String BCFPaths, A2bSdkEvents sdkEvents)
        {
            ADI_A2B_NODE mainNodePtr;
            ADI_A2B_TARGET_PROPERTIES fixedNodePtr = null;
            int v_iindex = 0;
            uint[] arrMainNodes = new uint[4] ;

            GetTargetPropNodePointer(BusConfigParams, ref fixedNodePtr, ref v_iindex);
            BusConfigParams.A2BGraph.RemoveAt(v_iindex);
            byte NoOfNodesInGraph = 0;
            GetMainNodeCount(BusConfigParams, ref NoOfNodesInGraph, ref arrMainNodes);
            ExternDeclaration += "\n//Bus configuration by the tool";
            ExternDeclaration += "\nconst uint8_t* bdd[";
            ExternDeclaration += arrMainNodes.Length.ToString() ;
            ExternDeclaration += "]";
            ExternDeclaration += "={";

            for (int count = 0; count < 4; count++)
            {
                if (count < NoOfNodesInGraph)
                {
                    ExternDeclaration += "(uint8_t *)&p_bdd" + count;
                }
                else
                {
                    ExternDeclaration += "NULL";
                }
                if (count != 15)
                {
                        ExternDeclaration += ",";
                }
            }
            ExternDeclaration += "};";

            string nodePtrs = "";

            for (int mainNodeCnt = 0; mainNodeCnt < NoOfNodesInGraph; mainNodeCnt++)
            {
                uint nGraphIndex = arrMainNodes[mainNodeCnt];
                mainNodePtr = (ADI_A2B_NODE)BusConfigParams.A2BGraph[(int)nGraphIndex] ;

                nodePtrs += "&A2B_DATA_NODE_" + mainNodeCnt + ",";
                BCFPaths += "\nextern const ADI_A2B_NODE A2B_DATA_NODE_" +  mainNodeCnt + ";";

                ExternDeclaration += "\nconst ADI_A2B_NODE A2B_DATA_NODE_" + mainNodeCnt;
                ExternDeclaration += "={" + mainNodePtr.nNumSubNodesContdToMainNode + ",";
                ExternDeclaration += "\n{\n";
                for(int SubNodeCnt = 0; SubNodeCnt < 16; SubNodeCnt++)
                    {
                        if (SubNodeCnt < mainNodePtr.nNumSubNodesContdToMainNode)
                        {
                            ExternDeclaration += "&A2B_DATA_SUBNODE_" + mainNodeCnt + "_" + SubNodeCnt ;
                        }
                        else
                        {
                            ExternDeclaration += "NULL";
                        }
                    if (SubNodeCnt != 15)
                        {
                            ExternDeclaration += ",";
                        }
                    }
                ExternDeclaration += "};";
                ExternDeclaration += "\n";
            }
            ExternDeclaration += "\nconst ADI_A2B_NODE* A2B_DATA_NODE[] ={" + nodePtrs + "};";

            ExternDeclaration += "\nconst target_t A2B_DATA_TARGETNODE = {";
            ExternDeclaration += "Standard_or_Extended_Cycle_Format" + ",";
            ExternDeclaration += fixedNodePtr.nConnectedToCount + ",";
            if (BusConfigParams.bSuperBCFEnable)
            {
                AddTargetPeriArray(ref ExternDeclaration, fixedNodePtr.nConnectedToCount, BusConfigParams.nCurrBCFIndex);
            }
            else
            {
                AddTargetPeriArray(ref ExternDeclaration, fixedNodePtr.nConnectedToCount);
            }


            for (int mainNodeCnt = 0; mainNodeCnt < NoOfNodesInGraph; mainNodeCnt++)
            {
                ushort nSubNodeID;
                uint nGraphIndex = arrMainNodes[mainNodeCnt];
                mainNodePtr = (ADI_A2B_NODE)BusConfigParams.A2BGraph[(int)nGraphIndex];

                for (int count = 0; count < mainNodePtr.nNumSubNodesContdToMainNode; count++)
                {
                    nSubNodeID = (ushort)(mainNodePtr.nID + count);
                    if(GraphUtility.adi_a2b_getSubNodeIndex(BusConfigParams.A2BGraph, nSubNodeID, out int subNodeIdx))
                    {
                        ADI_A2B_NODE subNodePtr = (ADI_A2B_NODE)BusConfigParams.A2BGraph[subNodeIdx];

                        ExternDeclaration += "\nADI_A2B_TARGET_PROPERTIES A2B_DATA_SUBNODE_" + mainNodeCnt + "_" + count + " = {";

                        ExternDeclaration += "\nconst subnode_t A2B_DATA_SUBNODE_PERIPHERALS_" + mainNodeCnt + "_" + count + " = {";
                        BCFPaths += "\nextern const subnode_t A2B_DATA_SUBNODE_PERIPHERALS_" + mainNodeCnt + "_" + count + ";";

                        ExternDeclaration += subNodePtr.nConnectedToCount + ",";
                        if (BusConfigParams.bSuperBCFEnable)
                        {
                            AddSubNodePeriConfigArray(ref ExternDeclaration, subNodePtr.nConnectedToCount, mainNodeCnt, count, BusConfigParams.nCurrBCFIndex);
                        }
                        else
                        {
                            AddSubNodePeriConfigArray(ref ExternDeclaration, subNodePtr.nConnectedToCount, mainNodeCnt, count);
                        }
                    }
                }
            }
            ExternDeclaration += "};";

            GetTargetPeriContent(BusConfigParams, ref ExternDeclaration, ref BCFPaths, fixedNodePtr, sdkEvents);
            GetSubNodePeriContent(BusConfigParams, ref ExternDeclaration, ref BCFPaths, NoOfNodesInGraph, ref arrMainNodes, sdkEvents);

            BusConfigParams.A2BGraph.Insert(v_iindex, fixedNodePtr);
        }

        public void GetBCFHeader(export_busconfig_params BusConfigParams, ref String sFileBanner)
        {
            Version UnitVersion = new Version(2, 0);

            VersionInfo.GetProductVersion("a2bSdk");
            string fileVersion = VersionInfo.GetSSPlusFileVersion();
            UnitVersion.ToString();
            string copyrightYear = DateTime.Now.Year.ToString();

            sFileBanner = "//This BCF file was auto-generated using A2B Config Tool";
            sFileBanner = sFileBanner + "\n//Copyright (c) " + copyrightYear + " - Contoso Corp. All Rights Reserved.";
            sFileBanner = sFileBanner + "\n//SPDX-License-Identifier: GPL-2.0-only";
            sFileBanner = sFileBanner + "\n//This is an auto-generated file. Do not edit!!!";
            sFileBanner = sFileBanner + "\n//Generated At: " + DateTime.Now.ToLongDateString() + "   " + DateTime.Now.ToLongTimeString() + "\n";

            if (BusConfigParams.bSuperBCFEnable)
            {
                sFileBanner = sFileBanner + "\n//BCF Version: " + BusConfigParams.sVersionNum + "\n";
            }
            else
            {
                sFileBanner = sFileBanner + "\n//SSPlus Version: " + BusConfigParams.sVersionNum + "\n";
            }

            sFileBanner = sFileBanner + "\n//Admin Utilities Version: " + VersionInfo.SdkVersion + "\n"; 
            sFileBanner = sFileBanner + "\n//SSPlus File Version: " + fileVersion + "\n";

            sFileBanner = sFileBanner + "\n#include \"common.h\"";
            sFileBanner = sFileBanner + "\n#include \"bdd.h\"";

            sFileBanner = sFileBanner + "\n#include <stdint.h>";
            sFileBanner = sFileBanner + "\n//#include \"adi_a2b_common_type.h\"";

            sFileBanner = sFileBanner + "\n";
        }
        
        public void ExportBusConfigCFileNew(export_busconfig_params BusConfigParams, A2bSdkEvents sdkEvents)
        {
            string BCFgenerateString = "";
            string BCFPaths = "";
            string ExternString = "";
            GetBCFHeader(BusConfigParams, ref BCFgenerateString);

            ADI_A2B_TARGET_PROPERTIES fixedNodePtr = null;
            int v_iindex = 0;

            if (BusConfigParams.bCompressionEnable)
            {
                GeneratePeriConfigUnitsContent(BusConfigParams, ref BCFPaths, ref ExternString, sdkEvents);
            }

            BCFgenerateString = BCFgenerateString + ExternString;
            BCFgenerateString += "\n";
            BCFgenerateString += BCFPaths;


            if (BusConfigParams.sCFileName != null)
            {
                if (BusConfigParams.nCurrBCFIndex == 0)
                {
                    File.WriteAllText(BusConfigParams.sCFileName, BCFgenerateString);
                }
                else if (BusConfigParams.nCurrBCFIndex != 0)
                {
                    File.AppendAllText(BusConfigParams.sCFileName, BCFgenerateString);
                }
            }

            GetTargetPropNodePointer(BusConfigParams, ref fixedNodePtr, ref v_iindex);
            BusConfigParams.A2BGraph.RemoveAt(v_iindex);

            // fill config blob
            WritePeriConfigUnitsContent(BusConfigParams, fixedNodePtr, sdkEvents);
            BusConfigParams.A2BGraph.Insert(v_iindex, fixedNodePtr);
        }


    }
}
