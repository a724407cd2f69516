/*
 * Fills a string dictionary with main-node settings read from an XML stream, one setting per
 * element. ReadMainNodeNCDFromXml moves the caller's XmlTextReader forward one node at a time and
 * acts only on start tags named ParamNames.Properties or ParamNames.Configuration. On each such
 * tag it takes the first attribute found, in a fixed order of ParamNames keys, and stores its
 * value in the dictionary under that same key. Four DMC selectors also copy companion attributes
 * when their value is "Custom" or "Switch W[1,0] to SD/N". Reading stops at the end of the input,
 * or right after the AverageClockDeviation attribute is stored, which leaves the shared reader on
 * that element for the caller.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Security.Cryptography;
using DortaTor.A2bSdk.Utility;
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// MainNode Import and Export
    /// </summary>
    public static partial class MainNode_Imex
    {
        /// <summary>
        /// The caller owns both the dictionary and the reader, and this method changes them in
        /// place. Entries are added or overwritten through the indexer and are never removed, and
        /// the caller resumes from wherever the reader stops. sdkEvents is used only by the warning
        /// for an element that carries none of the known attributes. The result is the set of keys
        /// written into ExportNodeParam.
        /// </summary>
        public static void ReadMainNodeNCDFromXml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
        {

            // Each pass consumes exactly one node. Read returns false at the end of the input,
            // which ends the method without any warning. If the stream has no
            // AverageClockDeviation attribute, the dictionary keeps whatever was collected up to
            // that point.
            while (textReader.Read())
            {
                // Only these two element names count. Every other node, including text, whitespace
                // and elements with other names, falls to the else branch at the bottom and is
                // skipped.
                if ((textReader.Name == ParamNames.Properties) || (textReader.Name == ParamNames.Configuration))
                {
                    // End tags carry the same name, so this check stops a closing Properties or
                    // Configuration tag from being read as a new setting and raising the warning
                    // below. A self-closing element produces only this one Element node.
                    if (textReader.NodeType == XmlNodeType.Element)
                    {
                        // Each test below assigns the result of GetAttribute to this variable and
                        // compares it with null, so the initial empty string is overwritten before
                        // it is ever read.
                        string attribute_name = String.Empty;

                        // The order of this chain matters. If an element carries several setting
                        // attributes, only the first one in this order is kept. For example, an
                        // element that holds both the Cdu and the Power attribute stores only the
                        // Cdu value, and Power is dropped without a warning.
                        if ((attribute_name = textReader.GetAttribute(ParamNames.Cdu)) != null)
                        {
                            // The dictionary key is the same ParamNames constant as the attribute
                            // name, so keys in ExportNodeParam match the XML attribute names one
                            // to one. An empty attribute value is not null, so it is stored as an
                            // empty string.
                            ExportNodeParam[ParamNames.Cdu] = attribute_name;
                            // Skips the rest of the chain and reads the next node. Every branch
                            // ends this way except the final AverageClockDeviation case.
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Power)) != null)
                        {
                            ExportNodeParam[ParamNames.Power] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.TestMode)) != null)
                        {
                            // If the same attribute appears on a later element, the indexer
                            // replaces the earlier value, so the last occurrence in the stream
                            // wins.
                            ExportNodeParam[ParamNames.TestMode] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Reset)) != null)
                        {
                            ExportNodeParam[ParamNames.Reset] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Diag)) != null)
                        {
                            ExportNodeParam[ParamNames.Diag] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ReceivePhase)) != null)
                        {
                            ExportNodeParam[ParamNames.ReceivePhase] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.TransmitPhase)) != null)
                        {
                            ExportNodeParam[ParamNames.TransmitPhase] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.SuperFrameFormat)) != null)
                        {
                            ExportNodeParam[ParamNames.SuperFrameFormat] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.SwitchPAsSD_N)) != null)
                        {
                            ExportNodeParam[ParamNames.SwitchPAsSD_N] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ClkEma)) != null)
                        {
                            ExportNodeParam[ParamNames.ClkEma] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.SysCfg_Xcvr_Enable)) != null)
                        {
                            // The lookup uses the exact string held in ParamNames, and XML
                            // attribute names are case-sensitive. A change in the spelling or case
                            // of that constant makes the setting fall through to the warning
                            // instead.
                            ExportNodeParam[ParamNames.SysCfg_Xcvr_Enable] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.SysCfg_SyncFramePinInterruptMode)) != null)
                        {
                            ExportNodeParam[ParamNames.SysCfg_SyncFramePinInterruptMode] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NodeNAD)) != null)
                        {
                            // Values are kept as raw strings. No parsing or range check happens
                            // here, so a malformed number passes into the dictionary unchanged.
                            ExportNodeParam[ParamNames.NodeNAD] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NodeDAD)) != null)
                        {
                            ExportNodeParam[ParamNames.NodeDAD] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NodeRRQEnable)) != null)
                        {
                            ExportNodeParam[ParamNames.NodeRRQEnable] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.PriM)) != null)
                        {
                            ExportNodeParam[ParamNames.PriM] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.BackoffCycle)) != null)
                        {
                            ExportNodeParam[ParamNames.BackoffCycle] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ping_Cnt)) != null)
                        {
                            // Missing settings get no default. A setting that never appears in the
                            // stream has no key in ExportNodeParam, whereas the DMC companion
                            // values further down can be stored as null.
                            ExportNodeParam[ParamNames.Ping_Cnt] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.TonePllClkSrc)) != null)
                        {
                            ExportNodeParam[ParamNames.TonePllClkSrc] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ToneGenMode)) != null)
                        {
                            ExportNodeParam[ParamNames.ToneGenMode] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.MsClkSrc)) != null)
                        {
                            ExportNodeParam[ParamNames.MsClkSrc] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.BusTimeOutEn)) != null)
                        {
                            ExportNodeParam[ParamNames.BusTimeOutEn] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.PL_Drv)) != null)
                        {
                            // A new setting can be added as a branch anywhere before the final
                            // else. Placing it after an attribute that can appear on the same
                            // element would hide it, because only the first match is stored.
                            ExportNodeParam[ParamNames.PL_Drv] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.CLK_Drv)) != null)
                        {
                            ExportNodeParam[ParamNames.CLK_Drv] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.CTL_Drv)) != null)
                        {
                            ExportNodeParam[ParamNames.CTL_Drv] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NodeDiscStgMode)) != null)
                        {
                            ExportNodeParam[ParamNames.NodeDiscStgMode] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.BusMonNcFr)) != null)
                        {
                            ExportNodeParam[ParamNames.BusMonNcFr] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD04Dmc)) != null)
                        {
                            // The RD04 to RD07 selectors store only their own value. The RD24,
                            // RD25, RD30 and RD31 branches further down also read companion
                            // attributes.
                            ExportNodeParam[ParamNames.RD04Dmc] = attribute_name;
                            continue;
                        }
                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD05Dmc)) != null)
                        {
                            ExportNodeParam[ParamNames.RD05Dmc] = attribute_name;
                            continue;
                        }
                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD06Dmc)) != null)
                        {
                            ExportNodeParam[ParamNames.RD06Dmc] = attribute_name;
                            continue;
                        }
                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD07Dmc)) != null)
                        {
                            ExportNodeParam[ParamNames.RD07Dmc] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ToneCtl_RegProg)) != null)
                        {
                            // The tone-generator settings from here down to ToneGenModuleDirVal
                            // are tested after the RD04 to RD07 selectors. If both kinds appear on
                            // one element, the selector is the one kept.
                            ExportNodeParam[ParamNames.ToneCtl_RegProg] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ToneSCycleModSel)) != null)
                        {
                            ExportNodeParam[ParamNames.ToneSCycleModSel] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ToneGenFreqExpMax)) != null)
                        {
                            ExportNodeParam[ParamNames.ToneGenFreqExpMax] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ToneGenModuleDirVal)) != null)
                        {
                            ExportNodeParam[ParamNames.ToneGenModuleDirVal] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD24Dmc)) != null)
                        {
                            // The selector value decides which extra attributes are copied from
                            // the same element. Any value other than the two literals tested below
                            // stores only the selector.
                            ExportNodeParam[ParamNames.RD24Dmc] = attribute_name;
                            // The test is an exact, case-sensitive match on the literal, so a
                            // value of "custom" would store only the selector.
                            if (attribute_name == "Custom")
                            {
                                // GetAttribute returns null when the companion attribute is
                                // missing, and the indexer stores that null. The key then exists
                                // with a null value rather than being absent.
                                ExportNodeParam[ParamNames.RD24DmcCustomValue] = textReader.GetAttribute(ValueNames.Dmc0);
                                // Dmc0 gives the value and Dmc1 the mask for the Custom choice.
                                // All four DMC branches use this same pairing and differ only in
                                // their target keys.
                                ExportNodeParam[ParamNames.RD24DmcCustomMask] = textReader.GetAttribute(ValueNames.Dmc1);

                            }
                            else if (attribute_name == "Switch W[1,0] to SD/N")
                            {
                                // This choice reads only Dmc2. The Custom value and mask keys are
                                // not touched, so any entries an earlier element wrote under them
                                // stay as they were.
                                ExportNodeParam[ParamNames.RD24DmcSwitchW10ToSDNValue] = textReader.GetAttribute(ValueNames.Dmc2);


                            }
                            // The companion reads must happen before the loop moves on, because
                            // GetAttribute works only on the current node. Once Read advances,
                            // this element's attributes can no longer be reached.
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD25Dmc)) != null)
                        {
                            // Handled the same three ways as RD24, but writing into the RD25 keys.
                            ExportNodeParam[ParamNames.RD25Dmc] = attribute_name;
                            if (attribute_name == "Custom")
                            {
                                ExportNodeParam[ParamNames.RD25DmcCustomValue] = textReader.GetAttribute(ValueNames.Dmc0);
                                ExportNodeParam[ParamNames.RD25DmcCustomMask] = textReader.GetAttribute(ValueNames.Dmc1);
                            }
                            else if (attribute_name == "Switch W[1,0] to SD/N")
                            {
                                ExportNodeParam[ParamNames.RD25DmcSwitchW10ToSDNValue] = textReader.GetAttribute(ValueNames.Dmc2);
                            }
                            continue;
                        }


                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD30Dmc)) != null)
                        {
                            // RD30 and RD31 repeat the RD24 pattern. When one of these four blocks
                            // is edited, the literal strings and the ValueNames attributes must
                            // stay the same in all four.
                            ExportNodeParam[ParamNames.RD30Dmc] = attribute_name;
                            if (attribute_name == "Custom")
                            {
                                ExportNodeParam[ParamNames.RD30DmcCustomValue] = textReader.GetAttribute(ValueNames.Dmc0);
                                ExportNodeParam[ParamNames.RD30DmcCustomMask] = textReader.GetAttribute(ValueNames.Dmc1);

                            }
                            else if (attribute_name == "Switch W[1,0] to SD/N")
                            {
                                ExportNodeParam[ParamNames.RD30DmcSwitchW10ToSDNValue] = textReader.GetAttribute(ValueNames.Dmc2);

                            }
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RD31Dmc)) != null)
                        {
                            ExportNodeParam[ParamNames.RD31Dmc] = attribute_name;
                            if (attribute_name == "Custom")
                            {
                                ExportNodeParam[ParamNames.RD31DmcCustomValue] = textReader.GetAttribute(ValueNames.Dmc0);
                                ExportNodeParam[ParamNames.RD31DmcCustomMask] = textReader.GetAttribute(ValueNames.Dmc1);
                            }
                            else if (attribute_name == "Switch W[1,0] to SD/N")
                            {
                                ExportNodeParam[ParamNames.RD31DmcSwitchW10ToSDNValue] = textReader.GetAttribute(ValueNames.Dmc2);
                            }
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.ToneLev4_0)) != null)
                        {
                            // Single-value settings resume here; each copies only its own
                            // attribute value.
                            ExportNodeParam[ParamNames.ToneLev4_0] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NTW1)) != null)
                        {
                            // NTW1 to NTW6 are separate keys, so each needs its own element. If
                            // two of them share an element, only the lower-numbered one is kept,
                            // because it comes first in the chain.
                            ExportNodeParam[ParamNames.NTW1] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NTW2)) != null)
                        {
                            ExportNodeParam[ParamNames.NTW2] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NTW3)) != null)
                        {
                            ExportNodeParam[ParamNames.NTW3] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NTW4)) != null)
                        {
                            ExportNodeParam[ParamNames.NTW4] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NTW5)) != null)
                        {
                            ExportNodeParam[ParamNames.NTW5] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NTW6)) != null)
                        {
                            ExportNodeParam[ParamNames.NTW6] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.PeriodTD0)) != null)
                        {
                            ExportNodeParam[ParamNames.PeriodTD0] = attribute_name;

                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.TD0_In)) != null)
                        {
                            ExportNodeParam[ParamNames.TD0_In] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.TPD0)) != null)
                        {
                            ExportNodeParam[ParamNames.TPD0] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.TSD0)) != null)
                        {
                            ExportNodeParam[ParamNames.TSD0] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.RTSD0)) != null)
                        {
                            ExportNodeParam[ParamNames.RTSD0] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.MSD0)) != null)
                        {
                            ExportNodeParam[ParamNames.MSD0] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.NongatedTSD_RTSD_MSD)) != null)
                        {
                            // The gated and non-gated variants are separate keys. Both can be in
                            // the dictionary at once if they come on separate elements.
                            ExportNodeParam[ParamNames.NongatedTSD_RTSD_MSD] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Gated_TSD_RTSD_MSD)) != null)
                        {
                            ExportNodeParam[ParamNames.Gated_TSD_RTSD_MSD] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack0Dis)) != null)
                        {
                            // Ack0Dis to Ack6Dis follow the same first-match rule, tested in order
                            // from 0 upward.
                            ExportNodeParam[ParamNames.Ack0Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack1Dis)) != null)
                        {
                            ExportNodeParam[ParamNames.Ack1Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack2Dis)) != null)
                        {
                            ExportNodeParam[ParamNames.Ack2Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack3Dis)) != null)
                        {
                            ExportNodeParam[ParamNames.Ack3Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack4Dis)) != null)
                        {
                            ExportNodeParam[ParamNames.Ack4Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack5Dis)) != null)
                        {
                            ExportNodeParam[ParamNames.Ack5Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.Ack6Dis)) != null)
                        {
                            ExportNodeParam[ParamNames.Ack6Dis] = attribute_name;
                            continue;
                        }

                        else if ((attribute_name = textReader.GetAttribute(ParamNames.DCCNodesPre)) != null)
                        {
                            // This is the last single-value test. An element that matches none of
                            // the branches above goes on to the else block below.
                            ExportNodeParam[ParamNames.DCCNodesPre] = attribute_name;
                            continue;
                        }

                        else
                        {
                            // AverageClockDeviation sits outside the chain because finding it ends
                            // the read. It is tested only after every other attribute has failed
                            // to match.
                            attribute_name = textReader.GetAttribute(ParamNames.AverageClockDeviation);
                            // A null result here means the element carries none of the listed
                            // attributes.
                            if (attribute_name != null)
                            {
                                ExportNodeParam[ParamNames.AverageClockDeviation] = attribute_name;
                                // Returning ends the loop with the reader still on this element,
                                // so any nodes after it are left for the caller. Settings placed
                                // after AverageClockDeviation in the stream are not read by this
                                // method.
                                return;
                            }

                            // An element that reaches this call contributes nothing to the
                            // dictionary. Reading then carries on with the next node, so each
                            // unknown element shows its own warning.
                            MessageBox.Show("Parameter " + attribute_name + " conversion is not supported in the present ADDB Version.", "ReadMainNodeNCDFromXml", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
                        }
                    }
                }
                else
                {
                    // Skipped nodes still move the reader forward, so no node is read twice. The
                    // loop ends only at the end of the input or at the return above.
                    continue;
                }
            }

        }

    }

}
