using System;
using System.Collections;
using System.Linq;
using System.Resources;
using System.Threading;
using Newtonsoft.Json;
using DortaTor.A2bSdk.StackMgmt;
using DortaTor.A2bSdk.Api;
using System.Collections.Generic;
using DortaTor.A2bSdk.Utility;
using System.ComponentModel;
using DortaTor.A2bSdk.AccessMgmt;
using DortaTor.A2bSdk.A2bNode;
using System.Xml.Xsl;

namespace DortaTor.A2bSdk.A2BChain
{
    /// <summary>
    /// Class represents ADI_A2B_CHAIN object type. This includes public streaming instance object, instance of ADI_A2B_DISC class.
    /// </summary>
    public partial class A2bChain : IA2bChainDataModel
    {
        #region AutoDiscovery
        /// <summary>
        /// Method to check if Post Discovery Network monitoring status contains any post discovery fault
        /// notify user if diagnostic is set
        /// </summary>
        /// <param name="bMonitorThread">selects the message caption</param>
        void ProcessPostDiscFailures(bool bMonitorThread)
        {
            if (TargetData.NwMonitorStat.PostDiscIssueFound && LineFaultDbSettings.bEnableLineFaultDiag)
            {
                string mesgcaption = bMonitorThread ? Properties.strings.StringN : Properties.strings.StringDiag_EN;
                // The message depends on the failure type. None gives a general fault message,
                // which includes the reporting node and interrupt type when the fault was traced
                // to a node. BusDrop gives a bus-drop message. Any other type shows nothing.
                if (TargetData.NwMonitorStat.PostDiscFailureType == A2bPostDiscFailureType.None)
                {
                    if (!TargetData.NwMonitorStat.PostDiscIssueLocalized)
                    {
                        // post discovery fault without no issue reported node
                        MessageBox.Show(Properties.strings.PostDiscFltGenMesg, mesgcaption, GraphEvents);
                    }
                    else
                    {
                        // Post Discovery Fault with issue reported
                        string nodetxt = TargetData.NwMonitorStat.IssueReportNode == -1 ? Properties.strings.MasterNode : Properties.strings.SltNode +
                            TargetData.NwMonitorStat.IssueReportNode.ToString();
                        MessageBox.Show(Properties.strings.PostDiscFltGenMesg + nodetxt + Properties.strings.FaultInterEx + TargetData.NwMonitorStat.FaultIntrType.ToString(Consts.FmtDec), mesgcaption, GraphEvents);
                    }
                }
                else if (TargetData.NwMonitorStat.PostDiscFailureType == A2bPostDiscFailureType.BusDrop)
                {
                    // BUs drop is special case
                    string nodetxt = TargetData.NwMonitorStat.IssueReportNode == -1 ? Properties.strings.MasterNode : Properties.strings.SltNode +
                    TargetData.NwMonitorStat.IssueReportNode.ToString();
                    MessageBox.Show(Properties.strings.PostDiskFltBusDrop + nodetxt, mesgcaption, GraphEvents);
                }
            }
        }

        /// <summary>
        /// Procedure that runs the app for a few seconds to see if fauls occurred post discovery
        /// </summary>
        void PerformPostDiscoveryNwMonitor()
        {
            PauseNetworkMonitoring(false);
            backgroundWorker = new BackgroundWorker();
            backgroundWorker.DoWork += new DoWorkEventHandler(threadNwMonitor_DoWork);
            backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(manualDiscWkr_RunWorkerCompleted);
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// method to terminate background worker if running
        /// </summary>
        void TerminateNwMonitor()
        {
            if (backgroundWorker != null)
            {
                backgroundWorker.CancelAsync();
                int i = 0;
                // The wait loop runs at most 7250 iterations of a 1 ms sleep, so the worker gets
                // roughly 7.25 s or more to exit, since Thread.Sleep(1) often lasts longer than 1
                // ms. The worker is disposed after that whether or not it has exited.
                int limit = 1000 + 6250;
                while (i++ < limit)
                {
                    Thread.Sleep(1);
                    if (IsBkGrndWorkerExited())
                        break;
                }
                backgroundWorker.Dispose();
            }
        }

        /// <summary>
        /// Procedure that runs the thread running alongside the APP.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void threadNwMonitor_DoWork(object sender, DoWorkEventArgs e)
        {
            // Turning off either diagnostic setting ends the loop at its next check, and the
            // worker then completes without being cancelled.
            while (LineFaultDbSettings.bEnableLineFaultDiag && LineFaultDbSettings.bEnablePostDiscFaultDiag)
            {
                // The worker checks for a cancel only once per pass, so a cancel can wait out up
                // to the 1 s sleep and one full status update. TerminateNwMonitor allows about
                // 7.25 s for that.
                if (backgroundWorker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                StackMgr.UpdatePostDiscoveryNetworkMonitorStatuses();
                ProcessPostDiscFailures(true);

                // The worker stops as soon as a rediscovery is requested or an active fault or bus
                // drop is confirmed, and a loop without a rediscovery request handles it from
                // there. Faults are reported before this check, so each one is shown at least
                // once.
                if (TargetData.NwMonitorStat.ReDiscoveryTriggered ||
                    StackMgr.PcApplicationRequisiteData.hasPostDiscoveryActiveFault && TargetData.NwMonitorStat.PostDiscIssueFound ||
                    StackMgr.PcApplicationRequisiteData.hasBusDrop && TargetData.NwMonitorStat.PostDiscIssueFound)
                    break;
                // wait for every 1 sec after first tick
                Thread.Sleep(1000);
            }
        }

       /// <summary>
       /// method to attempt rediscovery
       /// </summary>
       /// <returns>Status indicating rediscovery attempt status</returns>
        bool PerformRequestedDiscovery()
        {
            bool bretstatus = false;
            int nFailedNode = 0;
            try
            {
                changeSdkStateTo(ADI_A2B_SDK_STATE.REDISCOVERY, null, 0);
                bTriggerRediscovery = true;
                // update disc fault window
                ShowRediscoveryFaultDiagWindow();
                NwDiscvryStatus nw = new NwDiscvryStatus();
                // save the state of physical connection
                nFailedNode = TargetData.NwMonitorStat.IssueReportNode;
                // settings allow attempting partial
                if (LineFaultDbSettings.CanPerformPartialDiscovery &&
                    nFailedNode != -1)
                {
                    bretstatus = PerformPartialRediscovery();
                }
                else
                {
                    bretstatus = PerformfullRediscovery();
                }
            }
            catch (Exception)
            {
                // received exception
                MessageBox.Show(Properties.strings.RedisAttEx, Properties.strings.StringN, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
            }
            // Diagnostics are enabled again whether the attempt succeeded, failed or threw an
            // exception.
            EnableDiagnostics();
            return bretstatus;
        }

        /// <summary>
        /// method to attempt rediscovery
        /// </summary>
        /// <returns>Status indicating rediscovery attempt status</returns>
        bool PerformPartialRediscovery()
        {
            bool bretstatus = false;
            bool bTryAgain = true;
            int nRetryCnt = LineFaultDbSettings.nNumAttemptsCritical;
            // A setting of -1 means retry without limit. Any other value counts down by one for
            // each rediscovery, so a value of 0 or 1 still lets the loop body run once.
            bool bInfinteMode = nRetryCnt == -1;
            uint attempts = 0;
            int nIntervalms = LineFaultDbSettings.RediscoveryInterval;
            bool bNwstat = false;
            // number of ticks process to be called
            // in during each iteration.
            int tickcnt = 4;
            // time interval between aboce calls.
            int tickwait = 25;

            // Partial rediscovery keeps the existing stack header, while full rediscovery sets
            // this flag to true and releases stack resources before every attempt.
            StackMgr.NeedsInitialization = false;
            do
            {
                // Discovery runs only when a rediscovery request is pending. Clearing the flags
                // first means a new fault found during the ticks below has to raise them again.
                if (TargetData.NwMonitorStat.ReDiscoveryTriggered)
                {
                    TargetData.NwMonitorStat.ReDiscoveryTriggered = false;
                    TargetData.NwMonitorStat.PostDiscIssueFound = false;
                    // same as power on: reset pcapplicationrequistie data 
                    // before rediscovery
                    StackMgr.ResetPCApplicationRequisiteData();
                    // discover
                    bTryAgain = performNetworkDiscovery(true);
                    // decrement count
                    nRetryCnt--; attempts++;
                    // allow physical connection to ready itself.
                    Thread.Sleep(nIntervalms);
                }
                // tick 4 times
                for (int i = 1; i <= tickcnt; i++)
                {
                    // call tick
                    StackMgr.Tick();
                    // sleep
                    Thread.Sleep(tickwait);
                    // after second run 
                    if (i % 2 == 0)
                    {
                        // update post dis statuses
                        StackMgr.UpdatePostDiscoveryNetworkMonitorStatuses();
                    }
                }
                // The ticks above let the stack refresh its monitor data twice, after the 2nd and
                // 4th tick, before this refresh and the fault report read it.
                StackMgr.UpdatePostDiscoveryNetworkMonitorStatuses();
                ProcessPostDiscFailures(false);
                CheckAndTriggerNWRediscover();
                // network node count and post disc faults
                bNwstat = TargetData.NwMonitorStat.NumberOfNodesDiscovered == NumberofSubNodes &&
                            !TargetData.NwMonitorStat.PostDiscIssueFound;
            } while (!bNwstat && (nRetryCnt > 0 | bInfinteMode) && !backgroundWorker.CancellationPending);// loop while attempts are over or not met discover address         

            // skip next steps if user cancelled the operation
            if (backgroundWorker.CancellationPending)
            {
                // Returning early here skips InitAppSettings, the monitor resume and any message,
                // and the result stays false.
                return bretstatus;
            }

            // re-initialize settings
            InitAppSettings();

            // Success needs both a good last discovery result and a full node count with no
            // post-discovery issue. bTryAgain reflects only the most recent DiscoverStack call.
            if (bTryAgain && bNwstat)
            {
                // initialize all transceiver registers
                // which were messed up before rediscovery
                IEnumerable<ADI_A2B_NODE> allTxnodes = this.Nodes.OfType<ADI_A2B_NODE>().Where(x => x.bActive != 0);
                // Where() never returns null, so this check always passes. An empty selection
                // simply does nothing.
                if (allTxnodes != null)
                    allTxnodes.ToList()?.ForEach(x => x.Initialize());

                // resume monitoring applicable here
                ResumeNwMonitor();

                // change state to post discovery
                changeSdkStateTo(ADI_A2B_SDK_STATE.POST_DISCOVERY, null, 0);
                bretstatus = true; // successful
                try
                {
                    MessageBox.Show(Properties.strings.RedisSuccAttpt + attempts.ToString() + Properties.strings.RedisSuccAttpts, Properties.strings.StringAppName, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
                catch
                {
                }
            }
            else
            {
                // ultimately failed in providing physical topology.
                // read busdrop statuses
                bool pcictr; int busdropnode;
                // The stack reports the dropped node one higher than its sub node index: the
                // active sub nodes from there on are off the bus and are torn down. Other active
                // nodes keep their transceiver mode.
                StackMgr.GetBusDropStatus(out pcictr, out busdropnode);
                // clean up nodes intialized before attempting to break connectivity
                IEnumerable<ADI_A2B_NODE> allTxnodes = this.Nodes.OfType<ADI_A2B_NODE>().Where(x => x.bActive != 0 && pcictr && x.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE && x.nID >= busdropnode - 1);
                if (allTxnodes != null)
                    allTxnodes.ToList()?.ForEach(x => x.NodeDiscovered());
                // shut down tick otherwise
                StackMgr.a2b_StopAppTick();
                MessageBox.Show(Properties.strings.RedisFltAtt, Properties.strings.StringN, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GraphEvents);
                bretstatus = false; // No luck
            }

            return bretstatus;
        }

        /// <summary>
        /// method to attempt rediscovery
        /// </summary>
        /// <returns>Status indicating rediscovery attempt status</returns>
        bool PerformfullRediscovery()
        {
            bool bretstatus = false;
            bool bTryAgain = true;
            int nRetryCnt = LineFaultDbSettings.nNumAttemptsCritical;
            bool bInfinteMode = nRetryCnt == -1;
            uint attempts = 0;
            int nIntervalms = LineFaultDbSettings.RediscoveryInterval;
            bool bNwstat = false;
            // Setting the flag here and again inside the loop means every attempt starts from a
            // freshly initialized header after its resources are released.
            StackMgr.NeedsInitialization = true;
            NwDiscvryStatus stat_res = new NwDiscvryStatus();
            // stop app tick
            StackMgr.a2b_StopAppTick();
            do
            {
                // release any prior mem allocations to network
                StackMgr.ReleaseStackResource();
                // header needs init
                StackMgr.NeedsInitialization = true;
                // rediscover
                bTryAgain = performNetworkDiscovery(true);
                // decrement count
                nRetryCnt--; attempts++;
                // allow physical connection to ready itself.
                Thread.Sleep(nIntervalms);
                StackMgr.UpdatePostDiscoveryNetworkMonitorStatuses();
                ProcessPostDiscFailures(false);
                // status. we need this online to emulate post discovery
                // fault occurs during power on.
                GetNwDiscvryRes(out stat_res);
                HandleNodeDiscoveryFailure(stat_res, false);
                // Unlike partial rediscovery, this checks the failure flag from the fresh
                // discovery result rather than the monitor's post-discovery flag. It also
                // refreshes the GUI on every attempt, so a power-on style fault shows up each time
                // round.
                bNwstat = TargetData.NwMonitorStat.NumberOfNodesDiscovered == NumberofSubNodes && !stat_res.HasAnyFailure;
            } while (!bNwstat && (nRetryCnt > 0 | bInfinteMode) && !backgroundWorker.CancellationPending);// loop while attempts are over or did not discover address         

            // skip next steps if user cancelled the operation
            if (backgroundWorker.CancellationPending)
            {
                // After a cancel the tick stays stopped and the monitor is not resumed.
                return bretstatus;
            }

            if (bTryAgain && bNwstat)
            {
                ResumeNwMonitor();
                // change state to post discovery
                changeSdkStateTo(ADI_A2B_SDK_STATE.POST_DISCOVERY, null, 0);
                bretstatus = true; // successful
                try
                {
                    MessageBox.Show(Properties.strings.RedisSuccAttpt + attempts.ToString() + Properties.strings.RedisSuccAttpts, Properties.strings.StringAppName, MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
                }
                catch
                {
                }
            }
            else
            {
                // shut down tick as well otherwise
                StackMgr.a2b_StopAppTick();
                MessageBox.Show(Properties.strings.RedisFltAtt, Properties.strings.StringN, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GraphEvents);
                bretstatus = false; // No luck
            }

            return bretstatus;
        }

        /// <summary>
        /// Procedure that shows a message on unable to recover network diagnostics
        /// </summary>
        void ShowRediscoveryFaultDiagWindow()
        {
            String str_mesg = String.Empty;
            string s = Properties.strings.SoftRetryMesg1 + LineFaultDbSettings.nNumAttemptsCritical.ToString() + Properties.strings.SoftRetryMesg2;
            // substitute line breaks
            s = s.Replace(Environment.NewLine, "\n");
            // A message appears only for the BusDrop and None failure types. For any other type
            // the string stays empty and nothing is shown.
            if (TargetData.NwMonitorStat.PostDiscFailureType == A2bPostDiscFailureType.BusDrop)
            {
                str_mesg = Properties.strings.CritErrCaption + s + Properties.strings.SoftRetryMesg3;
                str_mesg += LineFaultDbSettings.CanPerformPartialDiscovery ? Properties.strings.SoftRetryMesg4 : Properties.strings.SoftRetryMesg5;
            }
            else if (TargetData.NwMonitorStat.PostDiscFailureType == A2bPostDiscFailureType.None)
            {
                str_mesg = Properties.strings.CritErrCaption1 + s;
            }

            if (!String.IsNullOrEmpty(str_mesg))
            {
                try
                {
                    MessageBox.Show(str_mesg, Properties.strings.StringAppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, GraphEvents);
                    // This short pause after the message comes before the rediscovery work starts.
                    Thread.Sleep(500);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Procedure that marks all the registered sub and main nodes active if their a2b registers read back as expected
        /// </summary>
        int MarkAllNodesActive()
        {
            int regnodes = 0;
            bool addrack = true;
            A2bTransactMetaInfo metaInfo = new A2bTransactMetaInfo();
            IEnumerable<ADI_A2B_NODE> allnodes = this.Nodes.OfType<ADI_A2B_NODE>().ToList();
            foreach (ADI_A2B_NODE nodeItem in allnodes)
            {
                A2bSdkPackage packet = new A2bSdkPackage(metaInfo);
                packet.RegByteLength = 1;
                packet.values = new byte[1];
                if (nodeItem.eType == ADI_A2B_NODE_TYPE.ADI_A2B_MASTER)
                {
                    UInt32 writepktack = A2bInstanceObj.subNodeWritePrep(nodeItem, ref addrack);
                    byte readval = 0;
                    /* reg write and read */
                    addrack = A2bInstanceObj.A2BRead(nodeItem, writepktack, 0x14u, ref readval);
                    // reset bactive to 0
                    nodeItem.bActive = 0;
                    // A failed register read stops the whole scan, so nodes later in the list stay
                    // unchanged and are not counted. The current node has already been reset to
                    // inactive before the break.
                    if (!addrack)
                        break;
                    // Only bit 0 of the register value counts, so an answer of 0x03 is read as 1
                    // and the node is marked active.
                    readval &= 1;
                    /* check if reg read response is 1. then register is connected or address of node valid */
                    if (0x1 == readval)
                    {
                        nodeItem.bActive = readval;
                        nodeItem.Status.NodeDiscovered = true;
                        nodeItem.Status.HasAnyFailure = false;
                        nodeItem.Status.ReadWriteEn = true;
                        regnodes += 1;
                    }
                }
                else if (nodeItem.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
                {
                    UInt32 writepktack = A2bInstanceObj.subNodeWritePrep(nodeItem, ref addrack);
                    byte readval = 0;
                    /* reg write and read */
                    addrack = A2bInstanceObj.A2BRead(nodeItem, writepktack, 0x29u, ref readval);
                    // reset bactive to 0
                    nodeItem.bActive = 0;
                    if (!addrack)
                        break;
                    // Only bit 5 of the register is kept and it is shifted right by 4, so an
                    // answer with bit 5 set gives 0x20 >> 4 = 0x2, and any other answer gives 0.
                    // The check below therefore tests bit 5 alone.
                    readval = (byte)((readval & 0x20) >> 4);
                    /* acceptable value*/
                    if (readval == 0x2)
                    {
                        nodeItem.bActive = 1;
                        nodeItem.Status.NodeDiscovered = true;
                        nodeItem.Status.HasAnyFailure = false;
                        nodeItem.Status.ReadWriteEn = true;
                        regnodes += 1;
                    }
                }
            }
            return regnodes;
        }

        /// <summary>
        /// Procedure that works like spidergram to mark all the nodes read/write enabled in bus
        /// works in fully loaded bus to downsize the scope of faults
        /// </summary>
        void MarkAllNodesEnRW()
        {
            if (!AccessMgr.IsReady)
            {
                MessageBox.Show(Properties.strings.CritErrPhyConn, Properties.strings.StringN,
                    MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                return;
            }
            int regnodes = MarkAllNodesActive();

            EnableDiagnostics();
            if (regnodes > 0)
            {
                // When any node answered, line fault diagnostics are turned off, which also stops
                // the monitor worker loop from running.
                LineFaultDbSettings.bEnableLineFaultDiag = false;
                MessageBox.Show(Properties.strings.NodesReconnTip, Properties.strings.NodesSpiderResultTitle,
                   MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
            }
            else
            {
                MessageBox.Show(Properties.strings.NodesNoReconn, Properties.strings.NodesSpiderResultTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Information, GraphEvents);
            }
        }

        /// <summary>
        /// method to expose deviceid and nid of subnode mismatching expected bit pattern
        /// </summary>
        /// <param name="node">node that breaks expectations</param>
        void APP_DetailABnormality_DEVID_NODEID(ref ADI_A2B_NODE node)
        {
            string bintxt = String.Empty; string mesgcaption = String.Empty;
            // A bActive value of 0xFF00 marks an ID register mismatch and 0xEF00 marks a duplicate
            // node ID. Only sub-nodes are reported.
            if ((node.bActive == 0xFF00) && node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {
                // Get share values
                byte nVersion = (byte)((node.oProperties.nIDRegister.nREG_A2B_VERSION & 0xFF00) >> 8);
                byte nActive_ver = (byte)(node.oProperties.nIDRegister.nREG_A2B_VERSION & 0xFF);
                byte nProduct = (byte)((node.oProperties.nIDRegister.nREG_A2B_PRODUCT & 0xFF00) >> 8);
                byte nActive_Prod = (byte)(node.oProperties.nIDRegister.nREG_A2B_PRODUCT & 0xFF);
                byte nVendor = (byte)((node.oProperties.nIDRegister.nREG_A2B_VENDOR & 0xFF00) >> 8);
                byte nActive_vendor = (byte)(node.oProperties.nIDRegister.nREG_A2B_VENDOR & 0xFF);
                int nMainIndex = GraphUtility.adi_a2b_getMainNodeIndex(Nodes, node.nID);
                UInt16 nA2BSrcNodeID = ((ADI_A2B_NODE)Nodes[nMainIndex]).nA2BSrcNodeID;
                // debug information
                if (((node.nID & 0xFF00) >> 8) == 0)
                {
                    bintxt += Properties.strings.MasNodeIDEqu + (node.nID & 0xFF).ToString() + ".";
                }
                else
                {
                    bintxt += Properties.strings.SltNodeIDEqu + (nA2BSrcNodeID & 0xFF).ToString() + Properties.strings.IDEqu + (node.nID & 0xFF).ToString() + ".";
                }

                // The version byte is shown as major.minor, one digit per nibble, so 0x32 appears
                // as 3.2.
                int IntBitVersion = (nVersion & 0xF0) >> 4;
                int FlBitVersion = (nVersion & 0x0F);
                int IntBitVersion_curr = (nActive_ver & 0xF0) >> 4;
                int FlBitVersion_curr = (nActive_ver & 0x0F);

                // Only the first mismatch is reported, checked in the order vendor, product, then
                // version.
                if (nVendor != nActive_vendor)
                {
                    MessageBox.Show(bintxt + Properties.strings.SltNodeVendorIDMismatchMsg1 + nVendor.ToString(Consts.FmtDec) +
                       Properties.strings.SltNodeVendorIDMismatchMsg2 + nActive_vendor.ToString(Consts.FmtDec),
                        Properties.strings.SltNodeVendorIDMismatchMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                    return;
                }
                else if (nProduct != nActive_Prod)
                {
                    MessageBox.Show(bintxt + Properties.strings.SltNodeProdIDMismatchMsg1 + nProduct.ToString(Consts.FmtDec) +
                        Properties.strings.SltNodeProdIDMismatchMsg2 + nActive_Prod.ToString(Consts.FmtDec),
                        Properties.strings.SltNodeVendorIDMismatchMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                    return;
                }
                else if (nVersion != nActive_ver)
                {
                    MessageBox.Show(bintxt + Properties.strings.SltNodeRevIDMismatchMsg1 + IntBitVersion.ToString(Consts.FmtDec) + "." + FlBitVersion.ToString(Consts.FmtDec) +
                        Properties.strings.SltNodeRevIDMismatchMsg2 + IntBitVersion_curr.ToString(Consts.FmtDec) + "." + FlBitVersion_curr.ToString(Consts.FmtDec),
                        Properties.strings.SltNodeVendorIDMismatchMsgTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
                    return;
                }
            }

            if ((node.bActive == 0xEF00) && node.eType == ADI_A2B_NODE_TYPE.ADI_A2B_SUBNODE)
            {            
               bintxt += Properties.strings.SltNodeIDonDup + (node.nID & 0xFF).ToString() + ".";
               mesgcaption += Properties.strings.SltNodeIDonDupTitle;
               MessageBox.Show(bintxt, mesgcaption, MessageBoxButtons.OK, MessageBoxIcon.Error, GraphEvents);
            }
        }
        #endregion
    }
}
