/*
 * Classifies the shapes, uids and pin names of an A2B node diagram using substring and
 * regular-expression tests on interface types, uids and plugin properties. The small predicates
 * IsDefaultModel, IsBNodeModel, IsStartOrEndNodeUid and HasFlagProperty feed the scanning methods,
 * which walk the children of a container model whose interface type contains
 * "DefaultModelInterface". ContainsTextInShapes and CountMatchingShapes apply one test to each
 * start or end node child: the text must contain the child's uid, "CLOCK", or a start or end id
 * token chosen by the child's EoFEnable flag. The class has no fields, so its methods can be
 * called in any order, and each call builds its regexes anew.
 */
using DortaTor.TypeDefinitions.Dom.SsprjDom;
using DortaTor.TypeDefinitions.Plugins;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ShapeMatching
{
    class ShapeHelper
    {
        internal ShapeHelper()
        {

        }

        /// <summary>
        /// Same test as IsStartOrEndNodeUid, applied to an interface component id: "StartBNODE_1"
        /// gives true, "RBNODE_1" gives false.
        /// </summary>
        internal bool IsUidMatch(string interfaceComponentID)
        {
            return IsStartOrEndNodeUid(interfaceComponentID);
        }
        /// <summary>
        /// Returns true if at least one start or end node child passes the text test; the loop does
        /// not stop early, and a null model, an empty text or a model that is not a default
        /// container gives false.
        /// </summary>
        internal bool ContainsTextInShapes(IShapeModel shapeModel, string text)
        {
            bool result = false;

            if (shapeModel != null && (!String.IsNullOrEmpty(text)) && IsDefaultModel(shapeModel))
            {
                foreach (IShapeModel childShape in ((IBaseShapeModel)shapeModel).GetShapes())
                {
                    if (IsBNodeModel(childShape))
                    {
                        var InterfaceComponent = text;
                        // The pattern needs the literal prefix, any number of underscores (none
                        // included) and one digit, anywhere in the uid: "StartBNODE_2" and
                        // "StartBNODE2" match, "StartBNODE_" does not.
                        Regex startRegex = new Regex(@"StartBNODE_*" + "[0-9]" + "");
                        Regex endRegex = new Regex(@"EndBNODE_*" + "[0-9]" + "");
                        Match startMatch = startRegex.Match(((IBaseShapeModel)childShape).Uid);
                        Match endMatch = endRegex.Match(((IBaseShapeModel)childShape).Uid);
                        if (startMatch.Success || endMatch.Success)
                        {
                            List<string> sourceTarget = new List<string>();
                            // "CLOCK" is tested for every start or end node child, so a text such
                            // as "Sub1.CLOCK" passes as soon as the container has one such child.
                            sourceTarget.Add("CLOCK");
                            // A child whose EoFEnable property is a true bool is tested against
                            // "endBNodeId", any other child against "startBNodeId".
                            if (HasFlagProperty(childShape))
                            {
                                sourceTarget.Add("endBNodeId");
                            }
                            else
                            {
                                sourceTarget.Add("startBNodeId");
                            }
                            // Contains is ordinal and case-sensitive, so "clock" in the text does
                            // not count.
                            result |= (InterfaceComponent.Contains(((IBaseShapeModel)childShape).Uid) || sourceTarget.Any(source => InterfaceComponent.Contains(source)));
                        }
                    }
                }

            }
            return result;
        }
        /// <summary>
        /// Counts the children that ContainsTextInShapes would accept, with the same guards; for
        /// example, two start or end node children and an InterfaceComponent containing "CLOCK"
        /// give 2, and a null or empty InterfaceComponent gives 0.
        /// </summary>
        internal int CountMatchingShapes(IShapeModel shapeModel, string InterfaceComponent)
        {
            int i = 0;
            if (shapeModel != null && (!String.IsNullOrEmpty(InterfaceComponent)) && IsDefaultModel(shapeModel))
            {
                foreach (IShapeModel childShape in ((IBaseShapeModel)shapeModel).GetShapes())
                {
                    if (IsBNodeModel(childShape))
                    {
                        Regex startRegex = new Regex(@"StartBNODE_*" + "[0-9]" + "");
                        Match startMatch = startRegex.Match(((IBaseShapeModel)childShape).Uid);
                        Regex endRegex = new Regex(@"EndBNODE_*" + "[0-9]" + "");
                        Match endMatch = endRegex.Match(((IBaseShapeModel)childShape).Uid);
                        if (startMatch.Success || endMatch.Success)
                        {
                            List<string> sourceTarget = new List<string>();
                            sourceTarget.Add("CLOCK");
                            if (HasFlagProperty(childShape))
                            {
                                sourceTarget.Add("endBNodeId");
                            }
                            else
                            {
                                sourceTarget.Add("startBNodeId");
                            }
                            if (InterfaceComponent.Contains(((IBaseShapeModel)childShape).Uid) || sourceTarget.Any(source => InterfaceComponent.Contains(source)))
                                i++;
                        }
                    }
                }

            }
            return i;
        }
        /// <summary>
        /// Uuid is overwritten while scanning, so the result is the uid of the last BNode child
        /// whose uid matches the start or end pattern, or an empty string if none does or the model
        /// is not a default container.
        /// </summary>
        internal string GetLastMatchingShapeUid(IShapeModel shapeModel)
        {
            var Uuid = string.Empty;
            if (IsDefaultModel(shapeModel))
            {
                // IsDefaultModel has already rejected null, so GetShapes is reached only on a
                // non-null model.
                foreach (IShapeModel childShape in shapeModel?.GetShapes())
                {
                    if (HasMatchingUid(childShape))
                    {
                        Uuid = childShape.Uid;
                    }
                }
            }
            return Uuid;
        }
        /// <summary>
        /// Unlike GetLastMatchingShapeUid, this returns the uid of the first child with a BNode
        /// interface type whatever its uid looks like, for example "RBNODE_1"; it gives an empty
        /// string when there is none.
        /// </summary>
        internal string GetFirstMatchingShapeUid(IShapeModel shapeModel)
        {
            var Uuid = string.Empty;
            if (IsDefaultModel(shapeModel))
            {
                foreach (IShapeModel childShape in shapeModel?.GetShapes())
                {
                    if (IsBNodeModel(childShape))
                    {
                        Uuid = childShape.Uid;
                        break;
                    }
                }
            }
            return Uuid;
        }
        /// <summary>
        /// A pin name of an A2B link reads "&lt;node uid&gt;.&lt;pin name&gt;"; the group is the node uid,
        /// for example "Sub1.A2B_UP" gives "Sub1". A name without a dot gives an empty string.
        /// </summary>
        internal string ExtractGroupValue(string linkId)
        {
            var res = string.Empty;
            Regex regex = new Regex(@"^(?<bnode_clock_master_timemaster_id>[^.]+)\."); //Only for the Link created with this name pattern
            Match match = regex.Match(linkId);
            if (match.Success)
            {
                // The named group is the pattern's only capture, so Groups[1] holds it; [^.]+
                // cannot cross a dot, so "a.b.c" gives "a", and a null linkId makes Match throw
                // ArgumentNullException.
                res = match.Groups[1].Value;
            }
            return res;
        }
        internal bool IsDefaultModel(IShapeModel shapeModel)
        {
            bool result = false;
            // A substring test: any interface type containing "DefaultModelInterface" counts, and
            // a null model gives false.
            if (shapeModel != null) result = shapeModel.InterfaceType.Contains("DefaultModelInterface");
            return result;
        }
        internal bool IsBNodeModel(IShapeModel shapeModel)
        {
            bool result = false;
            if (shapeModel != null) result = shapeModel.InterfaceType.Contains("BNodeModelInterface");
            return result;
        }
        internal bool HasMatchingUid(IShapeModel shapeModel)
        {
            bool result = false;
            // The cast to IBaseShapeModel happens only after the BNode check, which also rules out
            // null.
            if (IsBNodeModel(shapeModel)) result = IsStartOrEndNodeUid(((IBaseShapeModel)shapeModel).Uid);
            return result;
        }
        /// <summary>
        /// Unanchored and case-sensitive: "MyEndBNODE__12x" matches, "startbnode_1" does not.
        /// </summary>
        internal bool IsStartOrEndNodeUid(string uid)
        {
            Regex startRegex = new Regex(@"StartBNODE_*" + "[0-9]" + "");

            Match startMatch = startRegex.Match(uid);

            Regex endRegex = new Regex(@"EndBNODE_*" + "[0-9]" + "");

            Match endMatch = endRegex.Match(uid);
            return startMatch.Success || endMatch.Success;
        }
        internal bool IsReusableOrChainMasterUid(string uid)
        {
            // Matches "RBNODE" or "CMBNODE" followed by optional underscores and a digit, for
            // example "RBNODE_4" and "CMBNODE_1"; the prefixes are case-sensitive, so
            // "MasterBNODE_1" matches neither.
            Regex endRegex = new Regex(@"RBNODE_*" + "[0-9]" + "");

            Match endMatch = endRegex.Match(uid);

            Regex chainMasterRegex = new Regex(@"CMBNODE_*" + "[0-9]" + "");

            Match chainMasterMatch = chainMasterRegex.Match(uid);

            return endMatch.Success || chainMasterMatch.Success;
        }
        internal bool IsSimpleUid(string nodeUid)
        {
            // True for uids containing "MasterBNODE", optional underscores and a digit, such as
            // "MasterBNODE_1".
            Regex endRegex = new Regex(@"MasterBNODE_*" + "[0-9]" + "");

            Match endMatch = endRegex.Match(nodeUid);
            return endMatch.Success;
        }
        /// <summary>
        /// Matches the A2B channel pins of a main node board ("A2B Master Channel 1", "A2B Master
        /// Channel 2"), anywhere in the pin name.
        /// </summary>
        internal bool IsMainNodePin(string pinName)
        {
            // The spaces before the digit are optional, so "A2B Master Channel2" also matches,
            // while "A2B Master Channel" with no digit does not.
            Regex mainRegex = new Regex(@"A2B Master Channel *" + "[0-9]" + "");

            Match mainMatch = mainRegex.Match(pinName);
            return mainMatch.Success;
        }
        /// <summary>
        /// Matches the A2B pins of a sub node board ("A2B_UP" and "A2B_DOWN"), anywhere in the pin
        /// name.
        /// </summary>
        internal bool IsSubNodePin(string pinName)
        {
            // Case-sensitive, so "a2b_up" does not match.
            Regex subRegex = new Regex(@"A2B_UP|A2B_DOWN");

            Match subMatch = subRegex.Match(pinName);
            return subMatch.Success;
        }
        internal bool IsLinkedToShape(IShapeModel shapeModel, ILinkModel connector)
        {
            bool result = false;
            if (connector != null && shapeModel != null)
            {
                // Plain string equality: the shape counts as linked when it is either the source
                // or the target end of the connector.
                if (((IBaseShapeModel)shapeModel).Uid == connector.SourceUid || ((IBaseShapeModel)shapeModel).Uid == connector.TargetUid)
                {
                    result = true;
                }
            }
            return result;
        }
        internal List<string> GetChainPropertyValues(IShapeModel shapeModel)
        {
            List<string> result = new List<string>();
            if (IsDefaultModel(shapeModel))
            {
                // Only a string value counts; a missing property, a non-string value or an empty
                // string leaves the list empty, so the list holds at most one id.
                var bNodeID = shapeModel?.GetPluginProperties()?.FirstOrDefault(i => i.Name == "bnode_id")?.Value as string;
                if (!string.IsNullOrEmpty(bNodeID))
                    result.Add(bNodeID);

            }
            return result;
        }
        internal bool HasFlagProperty(IShapeModel shapeModel)
        {
            bool hasFlag = false;
            var flagValue = shapeModel?.GetPluginProperties()?.FirstOrDefault(i => i.Name == "EoFEnable")?.Value;
            // Only a boxed bool decides the result; a string "true" or a missing property leaves
            // the flag false.
            if (flagValue is bool)
            {
                hasFlag = (bool)flagValue;
            }
            return hasFlag;
        }
    }
}
