/*
 * Handles a finished build for an A2B channel: it programs peripheral blocks or forwards processor
 * builds, runs network discovery and reports every problem in the returned AdiError.
 * ProcessCompileResults may return early through DownloadA2BPeriBlock. Otherwise it prepares the
 * analyzer view when that platform is connected, runs discovery through nwComm and, once discovery
 * completes, sets hwComm.DiscDone and starts network monitoring. DownloadA2BPeriBlock finds the
 * chain node and schematic that match a result and has the SDK client program them. For nodes with
 * an index it relies on hwComm.DiscDone from an earlier discovery. ProcessCompileRefreshResult
 * resets the comm provider and the discovery state and then clears the A2B configurations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using DortaTor.A2bSdk.Api;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.TypeDefinitions.CodeGenerator;
using DortaTor.TypeDefinitions.Plugins.A2BAInternals;
using DortaTor.TypeDefinitions.Plugins.A2BChannel;
using DortaTor.TypeDefinitions.Components;
using DortaTor.Plugins.Channels.A2BChannelInternals;
using DortaTor.Plugins.Channels.Properties;

namespace DortaTor.Plugins.Channels
{
    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable
    {
        /// <summary>
        /// Order of work: it passes the build to the base class, stores the comm provider, handles
        /// pending processor or device builds, then runs discovery and applies post-discovery
        /// steps. NullA2BConfigurations runs only when the method reaches its end, so the early
        /// returns skip it.
        /// </summary>
        public override AdiError ProcessCompileResults(ITargetCommProvider targetCommProvider, ICompileResult compileResult)
        {
            AdiError error = new AdiError();

            // exclusionList[0] is read only when the list is non-empty. If its first entry
            // contains the discovery-failed text, an empty error is returned and nothing else
            // happens, not even the base call.
            if (exclusionList.Count > 0 && exclusionList[0].Contains(Resources.STR_DISC_FAILED))
                return error;

            // GetNwDiscoveryStatus replaces this fresh status. Its HasAnyFailure and
            // NumDiscSubNodes drive the rest of the method.
            var temp = new NwDiscvryStatus();

            base.ProcessCompileResults(targetCommProvider, compileResult);
            // The comm provider is stored before discovery so later calls on hwComm use this
            // build's target.
            hwComm.CommProvider = targetCommProvider;

            // First() takes the first sub-result as the container of processor builds and throws
            // if SubCompileResults is empty.
            if (compileResult is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.ChannelCompileResult && processorBuildsPending == true)
            {
                ICompileResult processorBuilds = compileResult.SubCompileResults.First();

                foreach (ICompileResult compileResults in processorBuilds.SubCompileResults)
                {
                        if (compileResults is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.ProcessorCompileResult)
                        {
                            // With exactly one sub-result, the first processor or device result
                            // returns through DownloadA2BPeriBlock, so discovery below is skipped.
                            // With more sub-results, each processor result is sent on its own and
                            // the loop continues.
                            if (compileResult.SubCompileResults.Count == 1)
                                return DownloadA2BPeriBlock(processorBuilds, compileResults);
                            else

                            {

                            processorBuildsPending = false;
                            ICollection<ICompileResult> processorBuilds_2 =
                                    new Collection<ICompileResult>();
                                processorBuilds_2.Add(compileResults);

                            // Each Send replaces error. With several processor results only the
                            // last Send's entries remain, and discovery errors are later added to
                            // that same object.
                            error = targetCommProvider.Send(processorBuilds_2);

                            }
                        } else if (compileResults is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.DeviceCompileResult &&  compileResult.SubCompileResults.Count==1)
                        {
                        // Device results are downloaded only in the single-sub-result case.
                        // Otherwise the loop passes over them.
                        return DownloadA2BPeriBlock(processorBuilds, compileResults);
                        }
                }
            }

                // DiscDone is cleared before discovery, so DownloadA2BPeriBlock rejects indexed
                // nodes until discovery below finishes and sets it again.
                hwComm.DiscDone = false;

                if (uiCommunicator.A2BAPltfrmConnected)
                {
                    // This channel's Uid is mapped to the current analyzerchannelcount. The
                    // increment at the end of this block gives the next connected channel the
                    // following number.
                    _analyzerChain.Add(Uid, analyzerchannelcount);

                    AddAnalyzerChannel(analyzerchannelcount);

                    InitA2BaUi();

                    LaunchA2BaUi();

                    // Spins without yielding until the analyzer view reports it has launched or
                    // retrievalTimedOut becomes true. The analyzer channel is only connected after this,
                    // so the view must exist before ConnectAnalyzerChannel runs.
                    while (!_isA2BaUiLaunched && !retrievalTimedOut)
                    {
                    }

                    ConnectAnalyzerChannel(analyzerchannelcount);

                    // hasOptoControlNode is keyed by Uid. Only flagged channels register the
                    // network. The rediscovery callbacks are wired only when the main node is also
                    // connected.
                    if (hasOptoControlNode[this.Uid])
                    {
                        RegisterA2BaNetwork();

                        if (uiCommunicator.A2BAMainNodeConnected)
                        {
                            uiCommunicator.SetRediscoveryCallback(SdkDialogAvailable, OnRediscNodeRefresh,
                                OnA2baNwStatusUpdate, OnA2baRediscoveryDone);
                        }
                    }

                    analyzerchannelcount++;
                }
                else
                {
                    // Without the analyzer platform, discovery runs through sdkCommunicator. Otherwise
                    // nwComm keeps whatever it already holds.
                    nwComm = sdkCommunicator;
                }

                // There are three outcomes. A failed Discovery call records the retry text. An
                // unreadable status records the connect-subnodes text. Otherwise processing
                // continues. In both failure cases the same text goes to the error and to the
                // plugin log.
                if (!nwComm.Discovery())
                {
                    error.AddError(Resources.STR_PLUGIN_NAME, Resources.STR_RETRY_DISCVRY);
                    AddPluginLogMessage(Resources.STR_RETRY_DISCVRY);
                }
                else if (!nwComm.GetNwDiscoveryStatus(out temp))
                {
                    error.AddError(Resources.STR_PLUGIN_NAME,
                        Resources.STR_CONNECT_SUBNODES_FROM);
                    AddPluginLogMessage(Resources.STR_CONNECT_SUBNODES_FROM);
                }
                else
                {
                    // A node failure still lets the code below run: monitoring starts and DiscDone
                    // becomes true. However, SetDiscoveryPassed is not called, the error carries
                    // the discovery message and the optical power-down is skipped.
                    if (temp.HasAnyFailure)
                    {
                        error.AddError(Resources.STR_PLUGIN_NAME,
                            Resources.STR_ERR_A2B_DISCVRY);
                    }
                    else
                    {
                        SetDiscoveryPassed(true);
                    }

                    if (uiCommunicator.A2BAMainNodeConnected)
                    {
                        SdkDialogAvailable();
                    }

                    // Interface selection needs both named properties to convert to true. First
                    // throws if either property is absent from _pluginProperties.
                    if (Convert.ToBoolean(
                        _pluginProperties.First(r => r.Name == Resources.StrIsA2BaMeterNode).Value,
                        CultureInfo.InvariantCulture))
                        if (Convert.ToBoolean(
                            _pluginProperties.First(r => r.Name == Resources.STR_A2B_SELECT_NWIFACE)
                                .Value, CultureInfo.InvariantCulture))
                            sdkCommunicator.SelectNetworkInterface();

                    OnRediscNodeRefresh();

                    // The discovered subnode count is appended to the pass text. For example, 3
                    // subnodes gives the pass text followed by 3.
                    AddPluginLogMessage(Resources.STR_DISCVRY_PASS + temp.NumDiscSubNodes);
                    hwComm
                        .DiscDone = true;

                    nwComm.NwMonitor(true);

                    // The optical power-down is sent only after a clean discovery, for a channel
                    // flagged in hasOptoControlNode that drives an optical node. It targets
                    // optoA2BSubNodeNum.
                    if ((temp.HasAnyFailure == false) && hasOptoControlNode[this.Uid] && isOptoA2B)
                    {
                        // The shared periFileWriteReadConfig is pointed at the optical subnode
                        // before the write-read call. Both success and failure are shown to the
                        // user and recorded through SetOptoPowerDownResult.
                        periFileWriteReadConfig.nodeNum = optoA2BSubNodeNum;

                        if (uiCommunicator.a2baPeriFileWriteRead(periFileWriteReadConfig) == true)
                        {
                            ShowOptoStatus(Resources.str_opto_A2B_powdown_success,
                                Resources.STR_CheckMark);
                            SetOptoPowerDownResult(true);
                        }
                        else
                        {
                            SetOptoPowerDownResult(false);
                            ShowOptoStatus(Resources.str_A2B_FailureInformation,
                                Resources.STR_CROSS);
                        }
                    }
                }

                // Runs on every path that reaches the end, including discovery failures, after the
                // error entries are recorded.
                NullA2BConfigurations();

            return error;
        }


        /// <summary>
        /// Matches platfromRes.Uid against chain node Uids and procResult.Uid against schematic
        /// names on that node. It then programs the block at that node index and device address and
        /// returns after the first match. Results of other types, or with no matching node or
        /// schematic, give an empty error.
        /// </summary>
        public AdiError DownloadA2BPeriBlock(ICompileResult platfromRes, ICompileResult procResult)
        {
            AdiError error = new AdiError();

            if (procResult is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.DeviceCompileResult ||
                procResult is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.ProcessorCompileResult)
            {
                foreach (var plat in chainNodes)
                {
                    if (plat.GetUid() == platfromRes.Uid)
                    {
                        foreach (var proc in plat.GetSchematics())
                        {
                            if (proc.GetName() == procResult.Uid)
                            {
                                // An indexed node needs DiscDone from an earlier discovery. A node
                                // index of -1 skips that check and is passed to the SDK unchanged.
                                if (plat.GetNodeIndex() != -1)
                                {
                                    if (hwComm.DiscDone)
                                    {
                                        if (sdkCommunicator.SdkClient.A2bPeriBlockProgram(plat.GetNodeIndex(),
                                            proc.GetDeviceAddress()) == false)
                                        {
                                            // The failure is recorded both as an error keyed by
                                            // the result's Uid and as a log line naming that Uid.
                                            error.AddError(procResult.Uid, Resources.STR_ERR_A2B_PERIBLOCK);
                                            AddPluginLogMessage(Resources.STR_ERR_A2B_PERIBLOCK_FOR + procResult.Uid);
                                        }
                                        else
                                        {
                                            AddPluginLogMessage(procResult.Uid + Resources.STR_PERIBLOCK_SENT);
                                        }
                                    }
                                    else
                                    {
                                        error.AddError(procResult.Uid, Resources.STR_ERR_A2B_PERIBLOCK);
                                        // The log adds the discovery-error text so it is
                                        // distinguishable from a failed SDK call, while the error
                                        // entry is the same.
                                        AddPluginLogMessage(Resources.STR_ERR_A2B_PERIBLOCK_FOR + procResult.Uid + Resources.STR_DISCOVERY_ERROR);
                                    }
                                }
                                else
                                {
                                    // Same programming call as the indexed case, made without the
                                    // DiscDone check.
                                    if (sdkCommunicator.SdkClient.A2bPeriBlockProgram(plat.GetNodeIndex(),
                                        proc.GetDeviceAddress()) == false)
                                    {
                                        error.AddError(procResult.Uid, Resources.STR_ERR_A2B_PERIBLOCK);
                                        AddPluginLogMessage(Resources.STR_ERR_A2B_PERIBLOCK_FOR + procResult.Uid);
                                    }
                                    else
                                    {
                                        AddPluginLogMessage(procResult.Uid + Resources.STR_PERIBLOCK_SENT);
                                    }
                                }

                                return error;

                            }
                        }
                    }
                }
            }

            return error;
        }



        /// <summary>
        /// Resets the stored comm provider and discovery state after a refresh build. The returned
        /// error has no entries added in this method.
        /// </summary>
        public override AdiError ProcessCompileRefreshResult(ITargetCommProvider targetCommProvider,
            ICompileResult compileResult)
        {
            AdiError error = new AdiError();

            base.ProcessCompileRefreshResult(targetCommProvider, compileResult);
            hwComm.CommProvider = targetCommProvider;
            // Clearing DiscDone makes DownloadA2BPeriBlock reject indexed nodes until a later
            // discovery sets it again.
            hwComm.DiscDone = false;
            // With the flag cleared, a later ProcessCompileResults skips its download branch
            // unless something sets the flag again.
            processorBuildsPending = false;

            if (compileResult is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.ChannelCompileResult && processorBuildsPending == true)
            {

                ICompileResult processorBuilds = compileResult.SubCompileResults.First();

                foreach (ICompileResult compileResults in processorBuilds.SubCompileResults)
                {
                    if (compileResults is DortaTor.TypeDefinitions.CodeGenerator.CompileResult.ProcessorCompileResult)
                    {
                        processorBuildsPending = false;
                        ICollection<ICompileResult> processorBuilds_2 =
                            new Collection<ICompileResult>();
                        processorBuilds_2.Add(compileResults);

                        // The value returned by Send is not stored, so it never reaches the
                        // returned error.
                        targetCommProvider.Send(processorBuilds_2);
                    }
                }
            }
            // Clears the A2B configurations just as the end of ProcessCompileResults does.
            NullA2BConfigurations();
            return error;

        }
    }
}
