using System;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;
using System.IO;

namespace DortaTor.A2bSdk.ImportExport
{
    public static partial class MainNode_Imex
    {
        public static bool ExportMainNodeConfigFileC(ADI_A2B_NODE nNode, string cFileNameWithPath, string sVersion, A2bSdkEvents sdkEvents)
        {
            // Both start null and are filled by reference in the GetMainNodeDataContent call
            // below.
            string cContent = null;
            string cComment = null;

            string GitVersion = "";
            string JarVersion = "";

            // Passed unchanged to GetMainNodeDataContent and stays 0 here.
            int nSystemLevelFlag = 0;

            // Any exception from these lookups shows a message and returns false, so nothing is
            // written.
            try
            {
                string SdkSourceCodeVersion = VersionInfo.SdkVersion;
                GitVersion = VersionInfo.GetProductVersion(@"a2b_project_app.json");
                JarVersion = VersionInfo.GetSSPlusFileVersion();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.ToString(), sdkEvents);
                return false;
            }
            string Year = DateTime.Now.Year.ToString();
            string A2bHeadLabelFileName = "";

            try
            {
                // Keeps only the last path segment, so "out/cfg.h" becomes "cfg.h" and is named in
                // the banner text.
                A2bHeadLabelFileName = Path.GetFileName(cFileNameWithPath);
            }
            catch
            {
                // Fallback name used when the path cannot be parsed.
                A2bHeadLabelFileName = "Ext_Config.h";
            }

            // --- Defines ---
            string strTmp;

            // Include-guard macro that keeps the header from being processed twice.
            strTmp = "#ifndef A2B_EXT_CONFIG_INCLUDED" + "\n";
            strTmp = strTmp + "#define A2B_EXT_CONFIG_INCLUDED" + "\n";
            strTmp = strTmp + "\n";
            strTmp = strTmp + "/*\n";
            strTmp = strTmp + "**  Copyright(c) 2011-" + Year + " DortaTor, Inc. All Rights Reserved.\n";
            strTmp = strTmp + "**  This software is proprietary & confidential to DortaTor, Inc. \n";
            strTmp = strTmp + "**  and its licensors.\n";
            strTmp = strTmp + "*/\n\n";
            strTmp = strTmp + "/*****************************************************************************\n";
            strTmp = strTmp + "**\n";
            strTmp = strTmp + "** This file is intended to initialise an A2B bus. Modifications to this file\n";
            strTmp = strTmp + "** are permitted since this file is NOT part of the A2B bus driver library. \n";
            strTmp = strTmp + "**\n";
            strTmp = strTmp + "** This configuration file was designed using the A2B Configuration Editor and \n";
            strTmp = strTmp + "** the tool generated this C file using " + A2bHeadLabelFileName + "\n";
            strTmp = strTmp + "** The Generation date and time of this C header file is: \n";
            // Long date and time strings follow the current culture and are read from the clock at
            // build time.
            strTmp = strTmp + "** Date: " + System.DateTime.Now.ToLongDateString() + "   Time: " + System.DateTime.Now.ToLongTimeString() + "\n";
            strTmp = strTmp + "** File Version: " + sVersion + "\n";
            strTmp = strTmp + "** SDK Version: " + VersionInfo.SdkVersion + "\n";
            strTmp = strTmp + "** SDK Git Version: " + GitVersion + "\n";
            strTmp = strTmp + "** Sigma Studio Plugin Jar Version: " + JarVersion + "\n";
            strTmp = strTmp + "**\n";
            strTmp = strTmp + "** Methods to help setup the topology/buses, load programs and dynamic adjustment of A2B nodes\n";
            strTmp = strTmp + "**\n";
            strTmp = strTmp + "** SigmaStudio structs are the 2nd iteration of structs \n";
            strTmp = strTmp + "** EzConfig structs are the first iteration of configuration structs \n";
            strTmp = strTmp + "** EzTune is registers & values for dynamic changes\n";
            strTmp = strTmp + "**\n";
            strTmp = strTmp + "*****************************************************************************/\n\n";
            strTmp = strTmp + "/*****************************************************************************/\n\n";

            // Fills cContent and cComment by reference, and the section order below depends on
            // both being set.
            A2bExportManager.GetMainNodeDataContent(nNode, ref cContent, ref cComment, nSystemLevelFlag, false, false, 0, sdkEvents, @"SSPlusExportNodeName");

            string strMsg = strTmp;

            // The output order is banner, then comment section, then a newline, then content.
            strMsg += cComment;

            strMsg += "\n";

            strMsg += cContent;


            // --- Write Buffer String to .h File ---

            if (cFileNameWithPath != null)
            {
                // Overwrites any existing file, and write exceptions are not caught here, so they
                // reach the caller.
                File.WriteAllText(cFileNameWithPath, strMsg);
            }

            // True means the version lookup succeeded; with a null path nothing was written.
            return true;
        }
    }
}
