/*
 * Turns links between shapes into NetworkLink wrappers, tags each with a PinConnectionType worked
 * out from its two pin names, and then groups them into chains. CreateLink and WrapLink both
 * classify through GetLinkStateFromPinNames, so BuildChains can pick start links (MainToSub or
 * MainToSimple) and extend each one with links whose source pin group equals the previous link's
 * target pin group. The three search methods take chains built this way and compare a reference
 * link's source pin group with the chain members' target pin groups. Each call makes its own
 * ShapeHelper, and no state is kept between calls.
 */
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Dom.SsprjDom.Internals;
using LinkWrappers;
using ShapeMatching;
using System.Collections.Generic;
using System.Linq;
using PinConnectionType = PinMatching.PinConnectionType;

namespace LinkPairing
{
    internal class LinkChainBuilder
    {
        internal NetworkLink CreateLink(IShapeModel source, string sourcePin, IShapeModel target, string targetPin)
        {
            var linkModel = new LinkModel();
            var result = new NetworkLink();

            linkModel.SourceUid = source.Uid;
            linkModel.SourcePinName = sourcePin;
            linkModel.TargetUid = target.Uid;
            linkModel.TargetPinName = targetPin;
            // Every link made here gets the fixed type "Activity"; only the pin names decide its
            // connection type.
            linkModel.LinkType = "Activity";

            result.SetLink(linkModel);
            result.SetPinType(GetLinkStateFromPinNames(sourcePin, targetPin));
            return result;
        }

        internal NetworkLink WrapLink(ILinkModel source)
        {
            var temp = new NetworkLink();
            // A null source gives back an unset NetworkLink instead of null, so callers never get
            // null from this method.
            if (source != null)
            {
                temp.SetLink(source);
                temp.SetPinType(GetLinkStateFromPinNames(source.SourcePinName, source.TargetPinName));
            }
            return temp;
        }

        internal List<List<NetworkLink>> BuildChains(List<NetworkLink> mMLinkModels)
        {
            var list = new List<List<NetworkLink>>();
            var helper = new ShapeHelper();
            // Any link that is not MainToSub or Invalid can extend a chain, MainToSimple links
            // included, so a MainToSimple link can both start one chain and appear inside another.
            var pairedLinks = mMLinkModels
                .Where(i => i.GetPinType() != PinConnectionType.MainToSub && i.GetPinType() != PinConnectionType.Invalid)
                .ToList() ?? new List<NetworkLink>();

            var openLinks = mMLinkModels
                .Where(i => i.GetPinType() == PinConnectionType.MainToSub || i.GetPinType() == PinConnectionType.MainToSimple);
            // Each start link produces exactly one chain, even if nothing follows it, so the
            // result has one entry per start link.
            foreach (var start in openLinks)
            {
                var chain = new List<NetworkLink>()
                {
                    start
                };
                var last = chain.LastOrDefault();
                // Links already in this chain are skipped, so a group that matches itself or a
                // cycle of groups ends the chain instead of repeating it.
                while (pairedLinks.Any(i => !chain.Contains(i) && helper.ExtractGroupValue(last.GetLink().TargetPinName) == helper.ExtractGroupValue(i.GetLink().SourcePinName)))
                {
                    // This uses the same predicate as the loop condition, so FirstOrDefault always
                    // finds a link here; for example, if last targets group g1 and B's source is
                    // g1 with target g2, B is added and the next pass looks for a source in g2.
                    chain.Add(pairedLinks.FirstOrDefault(i => !chain.Contains(i) && helper.ExtractGroupValue(last.GetLink().TargetPinName) == helper.ExtractGroupValue(i.GetLink().SourcePinName)));
                    last = chain.LastOrDefault();
                }
                list.Add(chain);
            }
            return list;
        }

        /// <summary>
        /// Gives the first link, in the first chain that has one, whose target group equals the
        /// reference's source group, or an unset NetworkLink when none matches.
        /// </summary>
        internal NetworkLink FindLinkChain(List<List<NetworkLink>> mMLinkModelsReordered, NetworkLink reference)
        {
            var result = new NetworkLink();
            var helper = new ShapeHelper();
            foreach (var item in mMLinkModelsReordered)
            {
                if (item.Any(i => helper.ExtractGroupValue(i.GetLink().TargetPinName) == helper.ExtractGroupValue(reference.GetLink().SourcePinName)))
                {
                    result = item.FirstOrDefault(x => helper.ExtractGroupValue(x.GetLink().TargetPinName) == helper.ExtractGroupValue(reference.GetLink().SourcePinName));
                    break;
                }
            }
            return result;
        }

        internal NetworkLink FindChainStartingWith(List<List<NetworkLink>> mMLinkModelsReordered, NetworkLink reference)
        {
            var result = new NetworkLink();
            var helper = new ShapeHelper();
            foreach (var item in mMLinkModelsReordered)
            {
                if (item.Any(i => helper.ExtractGroupValue(i.GetLink().TargetPinName) == helper.ExtractGroupValue(reference.GetLink().SourcePinName)))
                {
                    // Returns the chain's head (its start link) rather than the matching link; the
                    // chain cannot be empty because Any matched.
                    result = item.FirstOrDefault();
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the reference to the end of the first chain where any link, not only the last,
        /// targets its source group. The list is changed in place; a null or empty list returns
        /// false.
        /// </summary>
        internal bool TryAppendToChain(List<List<NetworkLink>> mMLinkModelsReordered, NetworkLink reference)
        {
            var result = false;
            var helper = new ShapeHelper();
            if (mMLinkModelsReordered?.Count > 0)
            {
                for (var i = 0; i < mMLinkModelsReordered.Count; i++)
                {
                    if (mMLinkModelsReordered[i].Any(x => helper.ExtractGroupValue(x.GetLink().TargetPinName) == helper.ExtractGroupValue(reference.GetLink().SourcePinName)))
                    {
                        mMLinkModelsReordered[i].Add(reference);
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        private PinConnectionType GetLinkStateFromPinNames(string sourcePinName, string targetPinName)
        {
            var helper = new ShapeHelper();
            // The checks run in this order and the first match wins, so a pin name that fits more
            // than one test gets the earliest type; pairs that fit none are Invalid and
            // BuildChains drops them.
            if (helper.IsMainNodePin(sourcePinName) && helper.IsSubNodePin(targetPinName))
            {
                return PinConnectionType.MainToSub;
            }
            if (helper.IsSubNodePin(sourcePinName) && helper.IsSubNodePin(targetPinName))
            {
                return PinConnectionType.SubToSub;
            }
            if (helper.IsMainNodePin(sourcePinName) && helper.IsSimpleUid(targetPinName))
            {
                return PinConnectionType.MainToSimple;
            }
            if (helper.IsSubNodePin(sourcePinName) && helper.IsSimpleUid(targetPinName))
            {
                return PinConnectionType.SubToSimple;
            }
            if (helper.IsSimpleUid(sourcePinName) && helper.IsSubNodePin(targetPinName))
            {
                return PinConnectionType.SimpleToSub;
            }
            return PinConnectionType.Invalid;
        }
    }
}
