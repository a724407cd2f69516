/*
 * Keeps one export policy for an A2B network configuration and exposes its settings as plugin
 * properties. AddExportProperties reads the policy's current values and appends one property per
 * setting to the event arguments. UpdateExportProperty takes a single name and value, converts the
 * value and either writes it into the policy or, for trigger names, calls the SDK communicator.
 * The policy, the stored import path and the communicator are shared by both methods, so settings
 * must arrive before the trigger that uses them: paths and flags before "Export" or
 * "ExportToFlash", and the import path before "Import".
 */
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions.Plugins;
using System.Collections.Generic;
using System.Globalization;

namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    /// <summary>
    /// An instance pairs a single policy with a single communicator. Every update edits that same
    /// policy in place, and every export call passes it as it stands at that moment.
    /// </summary>
    public class A2BExportManager
    {
        /// <summary>
        /// Filled once by the constructor and public and mutable afterwards; this class never reads
        /// it itself.
        /// </summary>
        public List<string> ExportPropList;

        /// <summary>The export trigger: setting it to true writes the files the policy names.</summary>
        public const string KProperty_ExportEnable = "Export";

        /// <summary>
        /// Target of every trigger: NwExport, NwImport, SaveToEEProm and SetA2BSystemExportPolicy
        /// are all called on it. The constructor stores whatever is passed without a check, so a
        /// null shows up as a NullReferenceException only when a trigger fires.
        /// </summary>
        private NwSDKCommunicator sdkComm = null;

        /// <summary>
        /// Created once and then edited field by field, never replaced. Values therefore persist
        /// across updates, and they are what AddExportProperties reports.
        /// </summary>
        private A2bSystemExportPolicy exportPolicy;

        /// <summary>
        /// Path remembered between the "ImportTxtFilePathBCxml" change and the later "Import"
        /// trigger. It is kept here, not in the policy, so NwExport never sees it.
        /// </summary>
        private string importDatFilePath;

        /// <summary>
        /// Builds the name list and a fresh policy. No SDK call is made here, so nothing is
        /// exported or imported until a trigger property is set true.
        /// </summary>
        public A2BExportManager(NwSDKCommunicator sdkComm)
        {
            // The order here differs from the publication order in AddExportProperties; nothing in
            // this class depends on either order.
            this.ExportPropList = new List<string>() { "Export", "TxtExportFileVersion", "ChkOptimizeexprtfileBCF", "ChkEnableCompressionBCF", "TxtFilePathBCxml", "TxtFilePathBCc", "TxtFilePathSBCxml", "TxtFilePathSBCc", "TxtFilePathCLxml", "PrimaryBranchxml", "SecondaryBranchxml", "MergedBranchxml", "ChkOptimizeexprtfileBCFMerge", "IsA2BFile", "TxtFilePathCLh", "ChkIncludeModA2BRegistersCL", "ChkIncludePeripeheralConfigCL", "ChkOptimizeexprtfileCL", "MergedI2CDevCfgInfoInt", "ExportToDownstreamEEPROM", "EEPromProgram", "ExportToFlash", "Import", "ImportTxtFilePathBCxml", "ChkGenerateforBusSelfCL", "CanIncludeStreamInformationToDatFile", "CntSubNodeId", "MainI2CAddress" };
            // Every later read and write goes through this instance, so its constructor defaults
            // are what AddExportProperties publishes before any update arrives.
            exportPolicy = new A2bSystemExportPolicy(false);
            // Starts empty so that publishing "ImportTxtFilePathBCxml" never passes a null value.
            importDatFilePath = string.Empty;
            this.sdkComm = sdkComm;
        }

        /// <summary>
        /// Publishes every export and import setting as a string property owned by the given uid.
        /// Values are read from the current policy, so calling this after changes reports the
        /// stored values. Action properties such as "Export", "Import" and "EEPromProgram" are
        /// always published as false or empty so that they act as triggers.
        /// </summary>
        public void AddExportProperties(ref TypeDefinitions.Events.PluginPropertyChangedEventArgs args, string Uid)
        {
            // Every entry is tagged String even when its Value is a bool or a number. The Value
            // keeps the type it was given, so a consumer reading this one back gets the bool
            // false, not the text "False".
            args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
            {
                Name = "Export",
                OwnerUid = Uid,
                Value = false,
                PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
            });
            {
                // Only the BCF version is read back. UpdateExportProperty writes the same text
                // into three more version fields, and "I2CmdlistVersionNumber" below is published
                // empty rather than from sI2ClistVersionNumber.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtExportFileVersion",
                    OwnerUid = Uid,
                    Value = exportPolicy.sBCFVersionNumber,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkOptimizeexprtfileBCF",
                    OwnerUid = Uid,
                    Value = exportPolicy.bBCFOptimizeForMem,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Reports the stored compression value. UpdateExportProperty may have forced it to
                // false if the memory-optimize flag was off when the change arrived.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkEnableCompressionBCF",
                    OwnerUid = Uid,
                    Value = exportPolicy.BCFCompression,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Path settings here and below are published exactly as stored. Nothing checks
                // that a path exists or is non-empty.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtFilePathBCxml",
                    OwnerUid = Uid,
                    Value = exportPolicy.sBCF_XML_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtFilePathBCc",
                    OwnerUid = Uid,
                    Value = exportPolicy.sBCF_C_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtFilePathSBCxml",
                    OwnerUid = Uid,
                    Value = exportPolicy.sSBCF_XML_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtFilePathSBCc",
                    OwnerUid = Uid,
                    Value = exportPolicy.sSBCF_C_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkOptimizeexprtfileBCFMerge",
                    OwnerUid = Uid,
                    Value = exportPolicy.bSBCFOptimizeForMem,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Always published as false, and UpdateExportProperty has no case for this name,
                // so setting it changes nothing.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "IsA2BFile",
                    OwnerUid = Uid,
                    Value = false,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtFilePathCLxml",
                    OwnerUid = Uid,
                    Value = exportPolicy.sI2CList_XML_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "PrimaryBranchxml",
                    OwnerUid = Uid,
                    Value = exportPolicy.sPrimaryI2CList_XML_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "SecondaryBranchxml",
                    OwnerUid = Uid,
                    Value = exportPolicy.sSecondaryI2CList_XML_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "MergedBranchxml",
                    OwnerUid = Uid,
                    Value = exportPolicy.sMergeI2CList_XML_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "TxtFilePathCLh",
                    OwnerUid = Uid,
                    Value = exportPolicy.sI2CList_H_file,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkIncludeModA2BRegistersCL",
                    OwnerUid = Uid,
                    Value = exportPolicy.bI2CModifiedA2BRegOnly,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkIncludePeripeheralConfigCL",
                    OwnerUid = Uid,
                    Value = exportPolicy.bI2CAddPeriI2Ccmmds,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkOptimizeexprtfileCL",
                    OwnerUid = Uid,
                    Value = exportPolicy.bI2COptimizeForMem,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ChkGenerateforBusSelfCL",
                    OwnerUid = Uid,
                    Value = exportPolicy.bI2CForSelfDisc,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Read back from the policy, so a value set through "CntSubNodeId" as the text
                // "12" is published as the number 12.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "CntSubNodeId",
                    OwnerUid = Uid,
                    Value = exportPolicy.nPriBranchSubNodeID,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Stored as text, so the string last set comes back unchanged.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "MainI2CAddress",
                    OwnerUid = Uid,
                    Value = exportPolicy.nSecBranchMainNodeAddress,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Always empty. No case in UpdateExportProperty handles this name, so a change to
                // it is dropped.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "MergedI2CDevCfgInfoInt",
                    OwnerUid = Uid,
                    Value = string.Empty,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Published empty. UpdateExportProperty uses a path sent under this name to start
                // a save at once and does not keep it, so the last path is never reported back.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ExportToDownstreamEEPROM",
                    OwnerUid = Uid,
                    Value = string.Empty,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "EEPromProgram",
                    OwnerUid = Uid,
                    Value = false,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // This name is neither in ExportPropList nor handled by UpdateExportProperty. It
                // stays empty whatever the policy's I2C list version is.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "I2CmdlistVersionNumber",
                    OwnerUid = Uid,
                    Value = string.Empty,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Like the EEPROM path above, the flash path is used at once and not stored, so it
                // is always published empty.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ExportToFlash",
                    OwnerUid = Uid,
                    Value = string.Empty,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Published as false regardless of the policy flag that a change to it sets. It is
                // also the only entry here with Visibility usage instead of Dynamic.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "CanIncludeStreamInformationToDatFile",
                    OwnerUid = Uid,
                    Value = false,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Visibility
                });
            }
            {
                // Pairs with "ImportTxtFilePathBCxml", which is published right after it and holds
                // the path this trigger uses.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "Import",
                    OwnerUid = Uid,
                    Value = false,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
            {
                // Reports the path stored by the last "ImportTxtFilePathBCxml" change, or empty before any
                // change.
                args.NewProperties.Add(new TypeDefinitions.Plugins.PluginProperty
                {
                    Name = "ImportTxtFilePathBCxml",
                    OwnerUid = Uid,
                    Value = importDatFilePath,
                    PropertyType = TypeDefinitions.Plugins.EPluginPropertyType.String,
                    PropertyUsage = TypeDefinitions.Plugins.EPropertyUsage.Dynamic
                });
            }
        }

        /// <summary>
        /// Applies one property change. Setting names convert propVal and overwrite a policy field,
        /// trigger names call the communicator, and any other name changes nothing. Nothing is
        /// returned and no event is raised, so a caller that wants the new state shown must call
        /// AddExportProperties again. Conversions can throw; for example ToBoolean on "yes" gives
        /// FormatException and ToByte on 300 gives OverflowException, and in that case the target
        /// field keeps its old value.
        /// </summary>
        public void UpdateExportProperty(string propName, object propVal)
        {
            // A null name returns without touching the policy or the communicator.
            if (null != propName)
            {
                // Names are matched exactly and case-sensitively, so "export" reaches default and
                // does nothing.
                switch (propName)
                {
                    case "Export":
                        {
                            // Only true exports. False, "false" or null, which Convert.ToBoolean
                            // turns into false, do nothing, so publishing the trigger again as
                            // false is harmless.
                            if (System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture))
                            {
                                // Passes the policy as it stands now, so every path and flag set
                                // before this call is included.
                                sdkComm.NwExport(exportPolicy);
                            }
                            break;
                        }
                    case "TxtExportFileVersion":
                        {
                            // Invariant culture keeps the text fixed. A value of 2 becomes "2" in
                            // all four version fields, and null becomes an empty string in all of
                            // them.
                            exportPolicy.sBCFVersionNumber = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            //Assign the same version number value to other files like I2Cmd and BCFeDevCfgInfo....
                            exportPolicy.sI2ClistVersionNumber = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            exportPolicy.sDatXmlVersionNumber = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            exportPolicy.sSBCFVersionNumber = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);

                            break;
                        }
                    case "ChkOptimizeexprtfileBCF":
                        {
                            // Convert.ToBoolean accepts a bool, the text "True" or "false" in any
                            // letter case, or a number such as 0 or 1. The text "1" throws
                            // FormatException. The same applies to every flag case below.
                            exportPolicy.bBCFOptimizeForMem = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "ChkEnableCompressionBCF":
                        {
                            // The stream-information flag is only accepted while the
                            // optimize-for-memory flag is set; otherwise it is forced to false
                            // whatever value arrives. Setting "ChkOptimizeexprtfileBCF" to false
                            // later does not clear a value stored here earlier, so the order in
                            // which the two properties are changed matters.
                            if (exportPolicy.bBCFOptimizeForMem)
                            {
                                exportPolicy.BCFCompression = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            }
                            else
                            {
                                // A requested true is dropped here without any error reaching the
                                // caller.
                                exportPolicy.BCFCompression = false;
                            }
                            break;
                        }
                    case "TxtFilePathBCxml":
                        {
                            // Stored as given, and null becomes an empty string. The path itself
                            // is not checked here, and the same holds for the other path cases.
                            exportPolicy.sBCF_XML_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "TxtFilePathBCc":
                        {
                            exportPolicy.sBCF_C_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "TxtFilePathSBCxml":
                        {
                            exportPolicy.sSBCF_XML_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "TxtFilePathSBCc":
                        {
                            exportPolicy.sSBCF_C_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "TxtFilePathCLxml":
                        {
                            exportPolicy.sI2CList_XML_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    // The primary, secondary and merged I2C list paths are stored independently;
                    // setting one leaves the others unchanged.
                    case "PrimaryBranchxml":
                        {
                            exportPolicy.sPrimaryI2CList_XML_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "SecondaryBranchxml":
                        {
                            exportPolicy.sSecondaryI2CList_XML_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "MergedBranchxml":
                        {
                            exportPolicy.sMergeI2CList_XML_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "TxtFilePathCLh":
                        {
                            exportPolicy.sI2CList_H_file = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "ChkIncludeModA2BRegistersCL":
                        {
                            exportPolicy.bI2CModifiedA2BRegOnly = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "ChkIncludePeripeheralConfigCL":
                        {
                            exportPolicy.bI2CAddPeriI2Ccmmds = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "ChkOptimizeexprtfileCL":
                        {
                            exportPolicy.bI2COptimizeForMem = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    // This merge flag is separate from the BCF flag above and has no effect on
                    // BCFCompression.
                    case "ChkOptimizeexprtfileBCFMerge":
                        {
                            exportPolicy.bSBCFOptimizeForMem = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "ExportToDownstreamEEPROM":
                        {
                            // Convert.ToString turns null into an empty string, which the test
                            // below then rejects.
                            string outputFile = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            // An empty path or the literal "..." starts no save. In every case the
                            // value is neither stored nor reported back.
                            if (!string.IsNullOrEmpty(outputFile) && outputFile != "...")
                            {
                                // The path goes straight to the communicator. Unlike the
                                // "ExportToFlash" case, the policy is not pushed first with
                                // SetA2BSystemExportPolicy.
                                sdkComm.SaveToEEProm(true, true, outputFile, false, string.Empty);
                            }
                            break;
                        }
                    case "EEPromProgram":
                        {
                            // Same true-only rule as "Export". This save passes no path at all.
                            if (System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture))
                            {
                                sdkComm.SaveToEEProm(false, false, string.Empty, false, string.Empty);
                            }
                            break;
                        }
                    case "ExportToFlash":
                        {
                            string userDefFlashPath = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            // Same empty-or-"..." guard as the EEPROM path case, applied to the
                            // flash path.
                            if (!string.IsNullOrEmpty(userDefFlashPath) && userDefFlashPath != "...")
                            {
                                // The current policy is handed to the communicator before the save
                                // that follows; the other save cases skip this step.
                                sdkComm.SetA2BSystemExportPolicy(exportPolicy);
                                sdkComm.SaveToEEProm(true, false, string.Empty, true, userDefFlashPath);
                            }
                            break;
                        }
                    case "ImportTxtFilePathBCxml":
                        {
                            // Only stored here; nothing is imported until "Import" is set true.
                            // Null becomes an empty string.
                            importDatFilePath = System.Convert.ToString(propVal, CultureInfo.InvariantCulture);
                            break;
                        }
                    case "Import":
                        {
                            // Unlike the other triggers, this is a direct cast, so propVal must be
                            // a boxed bool. The text "true" throws InvalidCastException, and null
                            // throws NullReferenceException.
                            if ((bool)propVal)
                            {
                                // Import uses the path stored by an earlier "ImportTxtFilePathBCxml"
                                // change, so that property must be set first. With no earlier
                                // change the constructor's empty path is passed.
                                sdkComm.NwImport(importDatFilePath);
                            }
                            break;
                        }
                    case "ChkGenerateforBusSelfCL":
                        {
                            exportPolicy.bI2CForSelfDisc = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "CanIncludeStreamInformationToDatFile":
                        {
                            // The "CanIncludeStreamInformationToDatFile" property is published with Visibility usage, yet
                            // a change to it sets the stream-information-in-dat-file flag of the
                            // policy.
                            exportPolicy.CanIncludeStreamInformationToDatFile = System.Convert.ToBoolean(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "CntSubNodeId":
                        {
                            // Convert.ToByte limits this to 0 to 255: "12" or 12 gives 12, null
                            // gives 0, "256" or -1 throws OverflowException, and "0x0C" throws
                            // FormatException.
                            exportPolicy.nPriBranchSubNodeID = System.Convert.ToByte(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    case "MainI2CAddress":
                        {
                            // Kept as text. The culture only affects how a non-string value, such
                            // as a number, is formatted.
                            exportPolicy.nSecBranchMainNodeAddress = System.Convert.ToString(propVal, CultureInfo.CurrentCulture);
                            break;
                        }
                    // Names without a case end here and leave the policy unchanged, including
                    // "IsA2BFile", "MergedI2CDevCfgInfoInt" and "I2CmdlistVersionNumber".
                    default:
                        {
                            break;
                        }
                }
            }
        }
    }
}
