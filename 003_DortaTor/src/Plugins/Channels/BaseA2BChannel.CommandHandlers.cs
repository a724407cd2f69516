/*
 * Command handlers of the A2B channel plugin: they react to link deletion, keep an exclusion list
 * of link uids, turn compile results into ROM files and peripheral settings, and route data
 * packages to the network. A link deletion updates the shared plugin properties, reconfigures the
 * channel and notifies listeners. Pipe deletions go through PipeLinkDelete, which notifies the
 * diagram and recompiles each link. Compile output flows from CreateProgFilesForAllDevicesOnLink
 * into GenerateRomFile, which flattens schematic results through GetA2BPackage into ROM commands
 * written as XML. The handlers share state through _pluginProperties, exclusionList,
 * launchedSenderUids and chainNodes.
 */
namespace DortaTor.Plugins.Channels
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Globalization;
    using System.IO;
    using DortaTor.TypeDefinitions.Events;
    using DortaTor.TypeDefinitions.Plugins;
    using DortaTor.A2bSdk.Api;
    using DortaTor.A2bSdk.Utility;
    using System.Diagnostics.CodeAnalysis;
    using DortaTor.Plugins.Channels.A2BChannelInternals;
    using DortaTor.TypeDefinitions.Package;
    using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
    using DortaTor.TypeDefinitions.Plugins.A2BChannel;
    using DortaTor.TypeDefinitions;
    using RestSharp;
    using Newtonsoft.Json;
    using DortaTor.TypeDefinitions.CodeGenerator;
    using DortaTor.TypeDefinitions.Dom.SsprjDom;
    using DortaTor.TypeDefinitions.CodeGenerator.CompileResult;

    #endregion Using Directives

    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable
    {
        #region CommandHandlers

        /// <summary>
        /// Handles a link-delete message. Both communicator flags are cleared before any property
        /// changes, and nothing in this method sets them back.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void HandleLinkDeletedCommand(InterPlugInMessage message)
        {
            sdkCommunicator.SdkCommAllowed = false;
            uiCommunicator.A2baUiCommAllowed = false;

            ILinkModel DelDataModel = message.MessageInfo[KEY_LINKDELETE] as ILinkModel;
            // The message must carry a boolean under KEY_ISPIPE, because unboxing a missing or
            // non-bool value throws here.
            bool CheckPipe = (bool) message.MessageInfo[KEY_ISPIPE];

            PluginPropertyChangedEventArgs args = new PluginPropertyChangedEventArgs();

            // In pipe mode the link list from the message replaces EnableLinkEntries. Then every
            // link stored in DataLinkEntries, not only the one named in the message, is deleted
            // and recompiled through PipeLinkDelete.
            if (CheckPipe)
            {
                ICollection<ILinkModel> LinkModelDataInPipe = message.MessageInfo[KEY_LINKLIST] as ICollection<ILinkModel>;
                if(LinkModelDataInPipe != null)
                {
                    // ToList stores a new list, so the property value does not share the message's
                    // collection.
                    _pluginProperties.SingleOrDefault((EnableLinkEntries)).Value = LinkModelDataInPipe.ToList();
                }
                var LinkDataProperty = _pluginProperties.SingleOrDefault((DataLinkEntries)).Value as List<ILinkModel>;

                foreach (ILinkModel item in LinkDataProperty)
                {
                    PipeLinkDelete(item.Uid);
                }
            }
            else
            {
                // In non-pipe mode the node and schematic lists are cleared, and every
                // DataLinkEntries entry whose Uid matches the deleted link is removed, including
                // any duplicates.
                ClearNodesList();
                ClearSchematicList();
                (_pluginProperties.SingleOrDefault((DataLinkEntries)).Value as List<ILinkModel>).RemoveAll(entry => entry.Uid == DelDataModel.Uid
                );
            }

            // The SsprjNetwork property is stamped with this channel as owner, while CodegenStep1
            // is what gets reported as updated. Configure runs before the notification, so
            // listeners see the reconfigured state.
            PluginProperty property = _pluginProperties.SingleOrDefault((SsprjNetwork));
            property.OwnerUid = Uid;
            args.UpdatedProperties.Add(_pluginProperties.SingleOrDefault((CodegenStep1)));
            Configure(this, args);

            NotifyPropertyChanged(args);

            // Only an empty link list in the network property triggers the full reset of network
            // data, nodes, schematics and links. A null or non-list value skips it.
            var temp = property.Value as List<ILinkModel>;
            if ((temp != null) && ((temp.Count == 0)))
            {
                ResetNetworkData();
                ClearNodesList();
                ClearSchematicList();
                ResetNetworkLinks();
            }
        }

        /// <summary>
        /// Returns the uids from the A2BA link result's OrderedList that also appear in linkModels,
        /// keeping the OrderedList order, and only when that result has no link errors; otherwise
        /// the list is empty. Example: OrderedList [a,b,c] with models {c,a} gives [a,c].
        /// </summary>
        private List<string> CheckLinksForGeneration(ICollection<ILinkResult> links, List<ILinkModel> linkModels)
        {
            var retval = new List<string>();

            ILinkResult linkResults = links.FirstOrDefault((lr) => lr.Protocol == "A2BA");
            if (!linkResults.LinkErrors.Errors.Any())
            {
                foreach (var linkResult in linkResults.OrderedList)
                {
                    if (linkModels.Any(lm => lm.Uid == linkResult))
                    {
                        retval.Add(linkResult);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Asks the diagram to delete the link by sending a restricted generic property with
        /// direction NotifyDiagram. An empty uid still reaches the diagram, but compilation is
        /// skipped for it.
        /// </summary>
        private void PipeLinkDelete(string selectedLinkUid)
            {
            var diagramProperty = new PluginPropertyChangedEventArgs();
            diagramProperty.UpdatedProperties.Add(new PluginProperty
            {
                Name = PARAM_DELETELINK,
                Value = selectedLinkUid,
                OwnerUid = Uid,
                PropertyType = EPluginPropertyType.Generic,
                UpdateDirection = EPropertyUpdateDirection.NotifyDiagram,
                PropertyUsage = EPropertyUsage.Restrict
            });
            Configure(this, diagramProperty);

            NotifyPropertyChanged(diagramProperty);

            if (!string.IsNullOrEmpty(selectedLinkUid))
            {
                CompileLinkRun(selectedLinkUid);
            }
        }

        /// <summary>
        /// Broadcasts the current TemperatureName property value, formatted with the current
        /// culture, as a two-way inter-plugin message.
        /// </summary>
        private void SendMessageToAD5593Channel()
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage();
            interPlugInMessage.Name = INTERPLUGINMSG_TEMPNAME;
            interPlugInMessage.Direction = EInterPlugInMessageDirection.BothWays;
            interPlugInMessage.MessageInfo.Add(KEY_INFO, Convert.ToString(_pluginProperties.SingleOrDefault((TemperatureName)).Value, CultureInfo.CurrentCulture));
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// Adds the uid at most once, so this path never creates duplicates.
        /// </summary>
        private void AddLinkInExclusionList(string linkUid)
        {
            if (!exclusionList.Contains(linkUid))
            {
                exclusionList.Add(linkUid);
            }
        }

        /// <summary>
        /// Removes the first occurrence of the uid from both lists, then trims the front of the
        /// exclusion list. Example: removing x from exclusion [x,a,b,c] with launched [x,b] leaves
        /// exclusion [a,b,c] and launched [b]; a is then dropped and b stops the loop, giving
        /// [b,c].
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void RemoveLinkFromExclusionList(string linkUid)
        {
            if (exclusionList.Contains(linkUid))
            {
                int indexOfUid = exclusionList.IndexOf(linkUid);
                exclusionList.RemoveAt(indexOfUid);
            }
            if (launchedSenderUids.Contains(linkUid))
            {
                int indexOfUid = launchedSenderUids.IndexOf(linkUid);
                launchedSenderUids.RemoveAt(indexOfUid);
            }
            // A snapshot is iterated because entries are removed from exclusionList inside the loop.
            string[] TempExclusionList = new string[exclusionList.Count];
            exclusionList.CopyTo(TempExclusionList);

            // Entries are dropped from the front of the exclusion list until the first one that is
            // also in launchedSenderUids. That entry and everything after it stay.
            foreach (var entry in TempExclusionList)
            {
                if (launchedSenderUids.Contains(entry))
                {
                    break;
                }

                int indexOfUid = exclusionList.IndexOf(entry);
                exclusionList.RemoveAt(indexOfUid);
            }
        }

        /// <summary>
        /// Rebuilds the exclusion list from scratch. Each node whose index is at or beyond nodeNum
        /// has its link uid excluded, and a delete message is sent for the link and for each of its
        /// schematics. excludedNodeNumbers receives nodeNum once per matching node and is not
        /// cleared here. Example: nodeNum 2 with node indices 0 to 3 excludes nodes 2 and 3 and
        /// adds 2 twice.
        /// </summary>
        [method: ExcludeFromCodeCoverage]
        private void UpdateExclusionList(int nodeNum, List<A2BChannelNode> Network)
        {
            exclusionList.Clear();

            foreach (var network in Network)
            {
                if (network.GetNodeIndex() >= nodeNum)
                {
                    exclusionList.Add(network.GetLinkUid());
                    excludedNodeNumbers.Add(nodeNum);

                    SendLinkDeletedMessageToSchematic(network.GetLinkUid());
                    foreach (var shceComp in network.GetSchematics())
                    {
                        SendLinkDeletedMessageToSchematic(shceComp.GetName());
                    }
                }
            }
        }

        /// <summary>
        /// Sends a two-way message carrying a single name under KEY_DELETELINKUID. Callers pass
        /// both link uids and schematic names through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private void SendLinkDeletedMessageToSchematic(string LinkUid)
        {
            var interPlugInMessageEventArgs = new InterPlugInMessageEventArgs();
            var interPlugInMessage = new InterPlugInMessage();
            interPlugInMessage.Name = INTERPLUGINMSG_LINKUID;
            interPlugInMessage.Direction = EInterPlugInMessageDirection.BothWays;
            interPlugInMessage.MessageInfo.Add(KEY_DELETELINKUID, LinkUid);
            interPlugInMessageEventArgs.Messages.Add(interPlugInMessage);
            NotifyInterPlugInMessage(interPlugInMessageEventArgs);
        }

        /// <summary>
        /// Only the undo action triggers a state reverse transition; a null or any other action is
        /// ignored.
        /// </summary>
        private void HandlePluginAction(string action)
        {
            if ((action != null) && (action == ACTION_A2BUNDO))
            {
                StateReverseTransition();
            }
        }

        /// <summary>
        /// Raises only the compilation-start event, tagged with this channel's uid.
        /// </summary>
        private void HandleCompilation()
        {
            // Notify Compilation started
            NotifyApplicationOperationEvent(this, new ApplicationEventArgs(EApplicationEventType.CompilationStart, Uid));
        }

        /// <summary>
        /// Raises only the build-start event, tagged with this channel's uid.
        /// </summary>
        private void HandleBuilding()
        {
            // Notify Building started events
            NotifyApplicationOperationEvent(this, new ApplicationEventArgs(EApplicationEventType.BuildStart, Uid));
        }

        /// <summary>
        /// Raises a debug-start event on every call, then reports whether the project is currently
        /// Running.
        /// </summary>
        private bool IsValidState()
        {
            NotifyApplicationOperationEvent(this, new ApplicationEventArgs(EApplicationEventType.DebugStart, Uid));
            return projectState == (EProjectState.Running) ? true : false;
        }

        /// <summary>
        /// Builds the ROM path from the device file path and writes the ROM. It then updates the
        /// SDK peripheral properties at this schematic's device address so they point to the new
        /// file. A missing device file path adds a compile error and returns before anything is
        /// created.
        /// </summary>
        private void CreateProgFilesForAllDevicesOnLink(ICompileResult compileResult, int networkNumber, A2BSchematic.SchematicEntry schematics)
        {
            // Get the peripheral property and read the device file name
            var deviceFilePath = Convert.ToString(_pluginProperties.SingleOrDefault((DevFileName)).Value, CultureInfo.InvariantCulture);

            if (string.IsNullOrEmpty(deviceFilePath))
            {
                compileResult.CompileErrors.AddError(COMPILE_NODE, SCHEMATIC_INFO_MISSING);
                return;
            }

            // File Path to generate ROM
            string romFilePath = Path.GetDirectoryName(deviceFilePath) + DIR_PATH;
            // Only the text before the first dot is kept, so a file named board.v1.xml gives
            // board.
            string deviceFileName = Path.GetFileName(deviceFilePath).Split('.')[0];

            //1-> Create directory if it does not exist    
            if (!Directory.Exists(romFilePath))
            {
                // The per-device map folder is created in both branches, so the ROM file's folder
                // exists before writing; CreateDirectory also creates any missing parents.
                Directory.CreateDirectory(romFilePath);
                Directory.CreateDirectory(romFilePath + MAP_FILE_PATH + deviceFileName);
            }
            else
            {
                if (!Directory.Exists(romFilePath + MAP_FILE_PATH + deviceFileName))
                {
                    Directory.CreateDirectory(romFilePath + MAP_FILE_PATH + deviceFileName);
                }
            }

            // The parts are joined as plain strings, so MAP_FILE_PATH and DIR_PATH must carry
            // their own separators.
            string romFilepath = romFilePath + MAP_FILE_PATH + deviceFileName + MAP_FILE_PATH + schematics.GetName() + ROM_EXTENSION;

            //generate ROM using A2BSDK
            GenerateRomFile(compileResult, romFilepath);

            //Assign ROM File Path
            sdkCommunicator.GetPeriProperty(out PeriProp peripheralProperties, networkNumber, schematics.GetDeviceAddress());
            // Programming during discovery is enabled only when the schematic asks for it and the
            // compile result does not exclude download.
            peripheralProperties.ProgDuringDiscovery = schematics.GetProgramDuringDiscovery() && !compileResult.ExcludeDownload;
            peripheralProperties.EmbedXmlContent = schematics.GetEmbedXmlContent();
            peripheralProperties.DeviceName = schematics.GetName();
            peripheralProperties.ProgrammingFile = romFilepath;
            peripheralProperties.PrmInterfaceInUse = 1;
            peripheralProperties.DeviceName = schematics.GetName();

            if (compileResult is ProcessorCompileResult processorCompileResult)
            {
                // The device address from the compile result is shifted right by one, for example
                // 0x68 gives 0x34.
                peripheralProperties.I2CAddress = (ushort)((processorCompileResult.DeviceAddress) >> 1);
                // Any protocol other than I2C maps to the SPI interface.
                peripheralProperties.PeriDevInterface = processorCompileResult.CommunicationProtocol == DortaTor.TypeDefinitions.Package.EPartProtocol.I2C ? ADI_A2B_PERI_DEVICE_INTERFACE.I2C : ADI_A2B_PERI_DEVICE_INTERFACE.SPI;
            }

            // The properties are written back to the same network and device address they were
            // read from.
            sdkCommunicator.SetPeriProperty(peripheralProperties, networkNumber, schematics.GetDeviceAddress());
        }

        /// <summary>
        /// Packages are collected only for a ProcessorCompileResult, walking two levels of
        /// sub-results. Within each schematic the order is mute registers, registers, program
        /// buffers, data buffers, then unmute registers, and the ROM commands keep that order.
        /// </summary>
        private void GenerateRomFile(ICompileResult deviceCompileResult, string romFileName)
        {
            var rom = new ROMGenerate.ROMInfo();
            rom.ModeType = RUN_MODE;
            var dataList = new List<A2bSdk.Api.A2bSdkPackage>();

            var procResults = deviceCompileResult as ProcessorCompileResult;
            if (procResults != null)
            {
                foreach (var device in deviceCompileResult.SubCompileResults)
                {
                    foreach (var schematic in device.SubCompileResults)
                    {
                        if (schematic is SchematicCompileResult schematicResult)
                        {
                            schematicResult.MuteRegisters.ToList().ForEach(entry => { dataList.Add(GetA2BPackage(entry, procResults.DeviceAddress, procResults.PeripheralAddressByteSize)); });
                            schematicResult.Registers.ToList().ForEach(entry => { dataList.Add(GetA2BPackage(entry, procResults.DeviceAddress, procResults.PeripheralAddressByteSize)); });
                            schematicResult.ProgramBuffers.ToList().ForEach(entry => { dataList.Add(GetA2BPackage(entry, procResults.DeviceAddress, procResults.PeripheralAddressByteSize)); });
                            schematicResult.DataBuffers.ToList().ForEach(entry => { dataList.Add(GetA2BPackage(entry, procResults.DeviceAddress, procResults.PeripheralAddressByteSize)); });
                            schematicResult.UnmuteRegisters.ToList().ForEach(entry => { dataList.Add(GetA2BPackage(entry, procResults.DeviceAddress, procResults.PeripheralAddressByteSize)); });
                        }
                    }
                }
            }

            foreach (var item in dataList)
            {
                // Host-register packages at address zero become host commands. Every other
                // package, including a host-register one at a non-zero address, becomes a
                // peripheral command with a one-byte zero SPI command, unless its name contains
                // MMR_PARAM_NAME; such packages are left out of the ROM.
                if (item.MetaInfo.ParamName.Contains(HOST_REG_NAME)
                    && item.address == 0)
                {
                    rom.AddCommand(HOST_REG_NAME, item, 1, item.MetaInfo.PeriDevName, ROM_COMMAND_INFO);
                }
                else if (!item.MetaInfo.ParamName.Contains(MMR_PARAM_NAME))
                {
                    item.spiCmd = 0x00;
                    item.spiCmdWidth = 0x01;
                    rom.AddCommand(PERI_COMMAND_NAME, item, 1, item.MetaInfo.PeriDevName.ToString(CultureInfo.InvariantCulture), ROM_COMMAND_INFO);
                }
            }

            // The ROM utility receives a single ROMInfo, and the XML is written only when a file
            // name is given.
            var romUtility = new ROMGenerate(new ArrayList() { rom });

            if (!string.IsNullOrEmpty(romFileName) && romFileName.Length > 0)
            {
                romUtility.WriteXmlFile(romFileName);
            }
        }

        /// <summary>
        /// Copies one data result into an SDK package. SPI maps to A2B_SPI and every other protocol
        /// to A2B_I2C, and the data bytes are copied into a new array sized to their count.
        /// </summary>
        private A2bSdk.Api.A2bSdkPackage GetA2BPackage(DortaTor.TypeDefinitions.CodeGenerator.DataResult package, int deviceAddress, int addressLength)
        {
            var a2bPackage = new A2bSdk.Api.A2bSdkPackage
            {
                MetaInfo = new A2bTransactMetaInfo { ParamName = package.Name, PeriDevName = package.PacketSender },
                address = package.Address,
                RegByteLength = package.RegisterByteLength,
                AddrByteLength = addressLength,
                deviceAddress = deviceAddress,
                Protocol = package.Protocol == EPartProtocol.SPI ? A2bTransactProtocol.A2B_SPI : A2bTransactProtocol.A2B_I2C,
                values = new byte[package.Data.Count]
            };

            package.Data.CopyTo(a2bPackage.values, 0);

            return a2bPackage;
        }

        /// <summary>
        /// Finds the first chain node whose upstream neighbour network uid equals the request's
        /// chain id. With no match the request is dropped without any error.
        /// </summary>
        private void SendDataToA2BSystem(DataResult request)
        {
            int deviceAddress = 0;
            var ndModel = chainNodes.Where(network => network.UpStreamNeighbourNetworkUid
            == request.ChainId).FirstOrDefault();

            if (ndModel != null)
            {
                // The device address is looked up by sender name only when the request carries
                // ADDR_LENGTH; otherwise peripheral calls use address 0.
                if (request.Properties.ContainsKey(ADDR_LENGTH))
                {
                    deviceAddress = ndModel.GetSchematics().Where(c => c.GetName()
                    == request.PacketSender).FirstOrDefault().GetDeviceAddress();
                }

                // Names containing REG_NAME go to A2B register access and all others to peripheral
                // access. Write and Burst both write, Read reads, and any other mode does nothing.
                if (request.Name.Contains(REG_NAME))
                {
                    if (request.Mode == EPackageMode.Write ||
                               request.Mode == EPackageMode.Burst)
                    {
                        nwComm.A2BWrite(request, ndModel.GetNodeIndex());
                    }
                    else if (request.Mode == EPackageMode.Read)
                    {
                        nwComm.A2BRead(request, ndModel.GetNodeIndex());
                    }
                }
                else
                {
                    if (request.Mode == EPackageMode.Write ||
                      request.Mode == EPackageMode.Burst)
                    {
                        nwComm.PeriWrite(request, ndModel.GetNodeIndex(), deviceAddress);
                    }
                    else if (request.Mode == EPackageMode.Read)
                    {
                        nwComm.PeriRead(request, ndModel.GetNodeIndex(), deviceAddress);
                    }
                }
            }
        }

        /// <summary>
        /// Only the device name is changed; the other peripheral properties read from the SDK are
        /// written back as they were.
        /// </summary>
        private void SetNodeNameForDevice(int networkId, A2BSchematic.SchematicEntry schematics)
        {
            sdkCommunicator.GetPeriProperty(out PeriProp peripheralProperties, networkId, schematics.GetDeviceAddress());
            peripheralProperties.DeviceName = schematics.GetName();
            sdkCommunicator.SetPeriProperty(peripheralProperties, networkId, schematics.GetDeviceAddress());
        }

        /// <summary>
        /// Lists every chain node's link uid first, then the schematic names of every node, under
        /// KEY_NETWORKLIST.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private InterPlugInMessage CreateLinkDeleteMessage(EInterPlugInMessageDirection direction)
        {
            var network = new InterPlugInMessage() { Name = NOTIFY_DELETE_NETWORK, Direction = direction };

            List<string> networkList = new List<string>();
            networkList.AddRange(chainNodes.Select(networkEntry => networkEntry.GetLinkUid()));
            chainNodes.ForEach(networkEntry => networkList.AddRange(networkEntry.GetSchematics().Select(entry => entry.GetName())));
            network.MessageInfo.Add(KEY_NETWORKLIST, networkList);

            return network;
        }

        /// <summary>
        /// Uses the same message name as the delete message, but carries only the link uids of
        /// nodes with a non-negative index and no schematic names.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private InterPlugInMessage CreateExclusionListMessage(EInterPlugInMessageDirection direction)
        {
            var network = new InterPlugInMessage() { Name = NOTIFY_DELETE_NETWORK, Direction = direction };
            List<string> networkList = new List<string>();
            networkList.AddRange(chainNodes.Where(networkEntry => networkEntry.GetNodeIndex() >= 0).Select(networkEntry => networkEntry.GetLinkUid()));
            network.MessageInfo.Add(KEY_NETWORKLIST, networkList);

            return network;
        }

        #endregion CommandHandlers
    }
}
