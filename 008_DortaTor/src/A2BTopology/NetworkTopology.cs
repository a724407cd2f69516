/*
 * NetworkTopology builds a view of a system shape's links when it is constructed. It copies every
 * link and rewrites some pin names on the copies. It wraps the copies whose link type matches one
 * resource value as NetworkLink objects, then groups the wrappers into chains through
 * LinkChainBuilder. Later queries resolve pin names and channel uids against either the copies or
 * the system shape's live links, and some of them also offer links to the stored chains. Problems
 * are reported through the ToastMessage event rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DortaTor.Plugins.A2BDefinitions;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Dom.SsprjDom.Internals;
using ChannelChecks;
using LinkPairing;
using LinkWrappers;
using ShapeMatching;

namespace A2BTopology
{
    internal class NetworkTopology
    {
        /// <summary>
        /// The three steps must run in this order: DuplicateLinks reads systemShape and fills
        /// decodedLinks, ConvertLinksToNetworkLinks reads decodedLinks to fill networkLinks, and
        /// BuildLinkChains reads networkLinks to replace linkChains.
        /// </summary>
        private void Initialize(ISystemShapeModel systemShape)
        {
            this.systemShape = systemShape;
            DuplicateLinks();
            ConvertLinksToNetworkLinks();
            BuildLinkChains();
        }

        internal NetworkTopology(ISystemShapeModel i)
        {
            // The lists must exist before Initialize runs, because the building steps add to them;
            // linkChains is replaced afterwards by BuildLinkChains.
            networkLinks = new List<NetworkLink>();
            linkChains = new List<List<NetworkLink>>();
            decodedLinks = new List<ILinkModel>();

            Initialize(i);
        }

        /// <summary>
        /// Both pin names must yield a non-empty group value, or an empty string comes back with no
        /// message. When the new link joins a stored chain, the result is the group value of the
        /// source pin of that chain's starting link. Otherwise it is the given source pin's own
        /// group value, but only when IsUidMatch accepts that pin.
        /// </summary>
        internal string ResolveSourcePinName(IShapeModel linkSourceDevice, String linkSourcePinName, IShapeModel linkTargetDevice, String linkTargetPinName)
        {
            String sourcePinName = String.Empty;

            var chainBuilder        = new LinkChainBuilder();
            var shapeHelper         = new ShapeHelper();

            if (String.IsNullOrEmpty(shapeHelper.ExtractGroupValue(linkSourcePinName)) || 
                String.IsNullOrEmpty(shapeHelper.ExtractGroupValue(linkTargetPinName)))
            {
                return String.Empty;
            }

            // linkChains is handed to TryAppendToChain, so whatever that builder keeps there is
            // seen by later calls on this instance.
            var A2BNet              = chainBuilder.CreateLink(linkSourceDevice, linkSourcePinName, linkTargetDevice, linkTargetPinName);

            if (chainBuilder.TryAppendToChain(linkChains, A2BNet))
            {
                sourcePinName       = shapeHelper.ExtractGroupValue(chainBuilder.FindChainStartingWith(linkChains, A2BNet).GetLink().SourcePinName);
                return sourcePinName;
            }

            if (shapeHelper.IsUidMatch(linkSourcePinName))
            {
                sourcePinName = shapeHelper.ExtractGroupValue(linkSourcePinName);
                return sourcePinName;
            }
            // Reached only when the link joins no chain and the source pin fails IsUidMatch; the
            // error toast is raised and the empty string set at the start is returned.
            OnToastMessage(new ToastMessage(Resources.StringTable.DbrCmPqvsd(2536), EMessageType.Error));
            return sourcePinName;
        }

        /// <summary>
        /// Returns null when the target pin passes IsUidMatch, when no channel references the link
        /// found by alias, or when skipMasterChan is true and IsMasterChannel accepts the channel;
        /// otherwise it returns the referencing channel's uid.
        /// </summary>
        internal string ResolveChannelUid(String linkTargetPinName, Boolean skipMasterChan)
        {
            String uid = null;
            var shapeHelper = new ShapeHelper();

            if (!shapeHelper.IsUidMatch(linkTargetPinName))
            {
                // The alias lookup runs over the decoded copies, trying target pins first and then
                // source pins.
                var link        = FindLinkByPinAlias(shapeHelper.ExtractGroupValue(linkTargetPinName));
                var channel     = FindChannelForLink(link);

                if (channel != null)
                {
                    var isMasterChannel = false;

                    if (skipMasterChan)
                    {
                        isMasterChannel = IsMasterChannel(channel.Uid);
                    }
                    if (!isMasterChannel)
                    {
                        uid = channel.Uid;
                    }
                }
            }

            return uid;
        }

        /// <summary>
        /// This walks forward from link to link. Each step looks for the link whose source alias
        /// equals the previous link's target alias, and the walk stops when no such link exists
        /// or when it reaches a link already walked.
        /// The uids come back in walk order.
        /// </summary>
        internal List<string> CollectChainUids(string targetPinName)
        {
            List<string> liLinkUids = new List<string>();
            var shapeHelper     = new ShapeHelper();
            var chainBuilder    = new LinkChainBuilder();

            // The walk starts at the copy whose source alias equals the group value of
            // targetPinName. Each visited link is also wrapped and offered to linkChains, so this
            // query can change the chains that ResolveSourcePinName later relies on.
            var link        = FindLinkBySourcePinAlias(shapeHelper.ExtractGroupValue(targetPinName));

            // The uid check ends cycles: for links A→B and B→A the loop visits A, then B, then
            // finds A again and stops with [A, B].
            while (link != null && !liLinkUids.Contains(link.Uid))
            {
                var A2BNet  = new NetworkLink();

                liLinkUids.Add(link.Uid);

                A2BNet = chainBuilder.WrapLink(link);
                chainBuilder.TryAppendToChain(linkChains, A2BNet);

                link = FindLinkBySourcePinAlias(shapeHelper.ExtractGroupValue(link.TargetPinName));
            }

            return liLinkUids;
        }

        /// <summary>
        /// For each channel chosen by IsPrimaryChannel and each chosen by IsSecondaryChannel, this
        /// sums CountMatchingShapes over the target shape of every link the channel references. It
        /// raises an error toast when the total over both sets is more than 4. For example,
        /// per-link counts of 2 and 1 in one channel plus 2 in another give 5 and trigger the
        /// toast, while a total of exactly 4 does not.
        /// </summary>
        internal void ValidateChannelLinkCounts()
        {
            // After having gone through all the network, the number of outstanding
            // datablocks isn't supported. Inform user.
            var dictionaryMasterNoOpenDataBlocks = new Dictionary<String, Int32>();
            var dictionarySlaveNoOpenDataBlocks = new Dictionary<String, Int32>();
            var shapeHelper     = new ShapeHelper();
            var channelChecker  = new ChannelNameChecker();

            // Make a copy of slave and master cahnnels for quick referencing.
            var slaveChannels   = systemShape.GetCommChannels()
                                                .Where(channel => channelChecker.IsPrimaryChannel(channel))
                                                .Select(channel => channel.Uid).ToList();
            var masterChannels  = systemShape.GetCommChannels()
                                                .Where(channel => channelChecker.IsSecondaryChannel(channel))
                                                .Select(channel => channel.Uid).ToList();

            // how many open datablocks in link for slave output channels
            foreach (var channel in systemShape?.GetCommChannels()?.Where(commChannel => slaveChannels.Contains(commChannel.Uid)))
            {
                var numReferencesToDataBlock = 0;
                foreach (string linkUid in channel.LinkReference.ToList())
                {
                    // These lookups use the live links rather than the decoded copies, so pin
                    // names rewritten by DuplicateLinks play no part in the count.
                    ILinkModel linkDataBlock            = GetLinkByUid(linkUid);
                    IShapeModel deviceDataBlock         = GetTargetShape(linkDataBlock);

                    numReferencesToDataBlock            = numReferencesToDataBlock + shapeHelper.CountMatchingShapes(deviceDataBlock, linkDataBlock.TargetPinName);
                }
                // Dictionary.Add throws if the same channel uid comes up twice within one set.
                dictionarySlaveNoOpenDataBlocks.Add(channel.Uid, numReferencesToDataBlock);
            }

            foreach (var channel in systemShape?.GetCommChannels()?.Where(commChannel => masterChannels.Contains(commChannel.Uid)))
            {
                var numReferencesToDataBlock = 0;
                foreach (string linkUid in channel.LinkReference.ToList())
                {
                    ILinkModel linkDataBlock            = GetLinkByUid(linkUid);
                    IShapeModel deviceDataBlock         = GetTargetShape(linkDataBlock);

                    numReferencesToDataBlock            = numReferencesToDataBlock + shapeHelper.CountMatchingShapes(deviceDataBlock, linkDataBlock.TargetPinName);
                }
                dictionaryMasterNoOpenDataBlocks.Add(channel.Uid, numReferencesToDataBlock);
            }

            if (dictionarySlaveNoOpenDataBlocks.Values.Sum() + dictionaryMasterNoOpenDataBlocks.Values.Sum() > 4)
            {
                OnToastMessage(new ToastMessage(Resources.StringTable.DbrCmPqvsd(2674), EMessageType.Error));
            }
        }

        /// <summary>
        /// Return all channels present in the schematic.
        /// </summary>
        internal List<String> GetChannelUids()
        {
            // This reads GetChannels, not GetCommChannels, and returns null when the system shape
            // or its channel list is null.
            return systemShape?.GetChannels()?.Select(channel => channel.Uid).ToList();
        }

        #region Private methods

        /// <summary>
        /// Create duplicates of the links and store them.
        /// </summary>
        void DuplicateLinks()
        {
            var shapeHelper = new ShapeHelper();

            var links   = systemShape?.GetLinks() as List<LinkModel>;// Cast to internal in order to get the function Copy.

            if (links   != null)
            {
                foreach (var link in links)
                {
                    var duplicateLink = link.Copy() as LinkModel;

                    // A pin equal to one fixed resource value is rebuilt as prefix plus the uid of
                    // the first matching shape inside the linked shape plus a suffix. The source
                    // and target checks are independent, so one copy can have both pins rewritten.
                    if (duplicateLink.SourcePinName == Resources.StringTable.DbrCmPqvsd(624))
                    {
                        duplicateLink.SourcePinName = Resources.StringTable.DbrCmPqvsd(640) + shapeHelper.GetFirstMatchingShapeUid(GetSourceShape(link)) + Resources.StringTable.DbrCmPqvsd(658);
                    }
                    if (duplicateLink.TargetPinName == Resources.StringTable.DbrCmPqvsd(664))
                    {
                        duplicateLink.TargetPinName = Resources.StringTable.DbrCmPqvsd(680) + shapeHelper.GetFirstMatchingShapeUid(GetTargetShape(link)) + Resources.StringTable.DbrCmPqvsd(658);
                    }

                    // Every copy is kept, whether rewritten or not, in GetLinks order, because the
                    // alias lookups search all of them.
                    decodedLinks.Add(duplicateLink);
                }
            }
        }

        /// <summary>
        /// Converts the stored links of the A2B link type to A2BNets.
        /// </summary>
        void ConvertLinksToNetworkLinks()
        {
            var chainBuilder            = new LinkChainBuilder();
            var shapeHelper             = new ShapeHelper();

            foreach (var link in decodedLinks)
            {
                // Only links of this one type become NetworkLinks; the others stay in decodedLinks
                // for the alias lookups.
                if (link.LinkType == Resources.StringTable.DbrCmPqvsd(2282))
                {
                    networkLinks.Add(chainBuilder.WrapLink(link));
                }
            }
        }

        /// <summary>
        /// Iterate through list of A2BNet's to create list of lists of A2BNet's.
        /// </summary>
        void BuildLinkChains()
        {
            var chainBuilder        = new LinkChainBuilder();
            // The chains are rebuilt from networkLinks and replace the empty list set in the
            // constructor.
            linkChains              = chainBuilder.BuildChains(networkLinks);
        }

        /// <summary>
        /// Group values of the decoded copies are compared, so rewritten pin names take part. A
        /// target match wins over a source match, and the first match in list order is returned.
        /// </summary>
        ILinkModel FindLinkByPinAlias(String linkTargetPinName)
        {
            var shapeHelper         = new ShapeHelper();

            ILinkModel linkModel    = decodedLinks?.FirstOrDefault(link => shapeHelper.ExtractGroupValue(link.TargetPinName) == linkTargetPinName);
                
            if (linkModel == null)
            {
                linkModel           = decodedLinks?.FirstOrDefault(link => shapeHelper.ExtractGroupValue(link.SourcePinName) == linkTargetPinName);
            }
            return linkModel;
        }

        ILinkModel FindLinkBySourcePinAlias(String sourcePinName)
        {
            var shapeHelper         = new ShapeHelper();

            return decodedLinks?.FirstOrDefault(link => shapeHelper.ExtractGroupValue(link.SourcePinName) == sourcePinName);
        }

        /// <summary>
        /// This lookup and the others down to FindLinkBySourceUidAndPin search the live links and
        /// compare raw pin names, not group values. The Parts and SourceUidAndPin variants match
        /// substrings, the Parts one needing both parts present. All return null when nothing
        /// matches.
        /// </summary>
        ILinkModel FindLinkByTargetPin(string targetPinName)
        {
            return systemShape?.GetLinks()?.FirstOrDefault(link => link.TargetPinName == targetPinName);
        }

        ILinkModel FindLinkByTarget(string targetUid, string targetPinName)
        {
            return systemShape?.GetLinks()?.FirstOrDefault(link => link.TargetUid == targetUid && link.TargetPinName == targetPinName);
        }

        ILinkModel FindLinkByTargetPinParts(string targetUid, string targetPinName1, string targetPinName2)
        {
            return systemShape?.GetLinks()?.FirstOrDefault(link => link.TargetUid == targetUid && link.TargetPinName.Contains(targetPinName1) && link.TargetPinName.Contains(targetPinName2));
        }

        ILinkModel FindLinkBySourcePin(string sourcePinName)
        {
            return systemShape?.GetLinks()?.FirstOrDefault(link => link.SourcePinName == sourcePinName);
        }

        ILinkModel FindLinkBySourceUidAndPin(string sourceUid, string sourcePinName)
        {
            return systemShape?.GetLinks()?.FirstOrDefault(link => link.SourceUid == sourceUid && link.SourcePinName.Contains(sourcePinName));
        }

        IShapeModel GetSourceShape(ILinkModel linkModel)
        {
            // The given link is matched by Uid against the live links, and the source uid is taken
            // from that live link.
            ILinkModel linkModelCopy    = systemShape?.GetLinks()?.FirstOrDefault(link => link.Uid == linkModel?.Uid);

            IShapeModel iSourceShape    = systemShape?.GetShapes()?.FirstOrDefault(device => device.Uid == linkModelCopy?.SourceUid);

            return iSourceShape;
        }

        IShapeModel GetTargetShape(ILinkModel linkModel)
        {
            // Device.
            IShapeModel iTargetShape    = systemShape?.GetShapes()?.FirstOrDefault(device => device.Uid == linkModel?.TargetUid);

            return iTargetShape;
        }

        /// <summary>
        /// Return datablock from dataLinkUid
        /// </summary>
        /// <param name="dataLinkUid"></param>
        ILinkModel GetLinkByUid(String dataLinkUid)
        {
            var iDataBlockLink          = systemShape?.GetLinks()?.FirstOrDefault(link => link.Uid == dataLinkUid);
            return iDataBlockLink;
        }

        /// <summary>
        /// Returns true when some live link referenced by the channel with this uid has a source
        /// pin containing one resource value. Each link costs a full channel scan in
        /// FindChannelForLink, so the work grows with links times channels; the loop stops at the
        /// first hit.
        /// </summary>
        bool IsMasterChannel(String uid)
        {
            Boolean isMasterChannel = false;
            if (uid != null)
            {
                IChannelModel   IcommChannelModel   = null;

                // Get all links
                foreach (var link in systemShape?.GetLinks())
                {
                    IcommChannelModel = FindChannelForLink(link);
                    if (IcommChannelModel != null)
                    {
                        if (IcommChannelModel.Uid != null)
                        {
                            if (IcommChannelModel.Uid == uid)
                            {
                                if (link.SourcePinName.Contains(Resources.StringTable.DbrCmPqvsd(2780)))
                                {
                                    isMasterChannel = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return isMasterChannel;
        }

        bool HasTargetPin(string targetDeviceNodeAdress, String targetPinName)
        {
            // Does any link to the target device contain the target pin name.
            return systemShape?.GetLinks()?.Any(link => link.TargetUid == targetDeviceNodeAdress && link.TargetPinName.Contains(targetPinName)) ?? false;
        }

        /// <summary>
        /// Returns the enclosing shape that passes IsDefaultModel, not the device itself. The break
        /// leaves only the inner loop, so the outer loop continues and a later matching port
        /// replaces an earlier one.
        /// </summary>
        IShapeModel FindDataBlockPort(String dataBlockUid)
        {
            var shapeHelper         = new ShapeHelper();
            IShapeModel iDataBlock  = null;

            foreach (var portShape in systemShape?.GetShapes())
            {
                if (shapeHelper.IsDefaultModel(portShape))
                {
                    foreach (var device in portShape.GetShapes())
                    {
                        if (shapeHelper.IsBNodeModel(device))
                        {
                            if (device.Uid == dataBlockUid)
                            {
                                iDataBlock = portShape;
                                break;
                            }
                        }
                    }
                }
            }
            return iDataBlock;
        }
        
        /// <summary>
        /// There is no break, so when several channels reference the same link, the last one in
        /// GetChannels order is returned.
        /// </summary>
        IChannelModel FindChannelForLink(ILinkModel link)
        {
            IChannelModel channel = null;

            foreach (var channelPresent in systemShape?.GetChannels())
            {
                if (channelPresent.LinkReference?.Any(linkUid => linkUid == link?.Uid) ?? false)
                {
                    channel     = channelPresent;
                }
            }
            return channel;
        }

        /// <summary>
        /// Only one level below each default-model shape is counted; deeper nested shapes are not
        /// visited.
        /// </summary>
        int CountExtraDataSlaves()
        {
            var shapeHelper         = new ShapeHelper();
            Int32 extraDataSlave    = 0;

            foreach (var portShape in systemShape?.GetShapes())
            {
                if (shapeHelper.IsDefaultModel(portShape))
                {
                    foreach (var device in portShape.GetShapes())
                    {
                        if (shapeHelper.HasMatchingUid(device))
                        {
                            extraDataSlave = extraDataSlave + 1;
                        }
                    }
                }
            }
            return extraDataSlave;
        }

        /// <summary>
        /// This is the same count, limited to default-model shapes that IsLinkedToShape ties to the
        /// given link.
        /// </summary>
        int CountExtraDataSlavesForLink(ILinkModel link)
        {
            var shapeHelper         = new ShapeHelper();
            Int32 extraDataSlaves   = 0;

            foreach (var portShape in systemShape?.GetShapes())
            {
                if (shapeHelper.IsDefaultModel(portShape) && shapeHelper.IsLinkedToShape(portShape, link))
                {
                    foreach (var device in portShape.GetShapes())
                    {
                        if (shapeHelper.HasMatchingUid(device))
                        {
                            extraDataSlaves = extraDataSlaves + 1;
                        }
                    }
                }
            }
            return extraDataSlaves;
        }
        #endregion


        #region Events

        internal event ToastMessageEventHandler ToastMessage;

        /// <summary>
        /// With no subscriber attached, the error toasts from ResolveSourcePinName and
        /// ValidateChannelLinkCounts are dropped silently.
        /// </summary>
        private void OnToastMessage(ToastMessage i)
        {
            ToastMessage?.Invoke(i);
        }

        #endregion

        private ISystemShapeModel systemShape;
        /// <summary>
        /// This list holds wrappers only for the link type kept by ConvertLinksToNetworkLinks.
        /// </summary>
        List<NetworkLink> networkLinks;
        List<List<NetworkLink>> linkChains;
        /// <summary>
        /// This list holds copies of every link, with rewritten pin names; all alias lookups read
        /// from it.
        /// </summary>
        List<ILinkModel> decodedLinks;

        /// <summary>
        /// The two uids are joined with one resource value between them, and the same suffix that
        /// DuplicateLinks appends is added at the end.
        /// </summary>
        String BuildLinkName(String linkSourcePinUid, String linkTargetPinUid)
        {
            return linkSourcePinUid + Resources.StringTable.DbrCmPqvsd(2792) + linkTargetPinUid + Resources.StringTable.DbrCmPqvsd(658);
        }
    }
}
