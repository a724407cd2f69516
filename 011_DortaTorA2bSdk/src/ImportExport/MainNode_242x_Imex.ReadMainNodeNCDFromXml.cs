/*
 * Fills a caller-owned string dictionary with main node configuration values, reading one
 * forward-only XML stream in two passes. The first pass looks at start elements named A2BNCD, NCD,
 * A2BCONFIG or A2BCLUSTER. For each one it stores the first known attribute it finds, in a fixed
 * priority order. It stops on HOSTMODE, on MSTRFLAVOR when the earlier GENAUTHOR value matches
 * SdkUtils.AppVerString, or on an element with no known attribute. The second pass skips ahead to
 * the A2BPERIPHERAL element and turns its interrupt-input and network-switch children into indexed
 * keys until that element closes; no value is parsed or checked here.
 */
namespace DortaTor.A2bSdk.ImportExport
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	using DortaTor.A2bSdk.Api;
	using DortaTor.A2bSdk.Utility;

	/// <summary>
	/// Class encapsulating the Import/Export related functions for the Main Node Network Configuration. 
	/// </summary>
	public static partial class MainNode_242x_Imex
	{
		/// <summary>
		/// Function to read the nodal parameters from the given XML text reader.
		/// </summary>
		/// <param name="ExportNodeParam">Output dictionary containing the node parameters read from the XML file. 
		/// Consists of a property name - value pair.</param>
		/// <param name="textReader">Input xml text reader containing the configuration parameters.</param>
		/// <param name="sdkEvents">Parameter used to pass the event handler for SDK related events.</param>
		public static void ReadMainNodeNCDFromXml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
		{
			// attr holds the result of the most recent attribute lookup. It is declared outside
			// the try so the outer catch can put the last value read into its message.
			string attr = "";
			// xmlsdkver keeps the GENAUTHOR value from an earlier element and stays empty until
			// one is seen. It decides whether a later MSTRFLAVOR ends the first pass.
			string xmlsdkver = "";
			try
			{
				// Each Read moves to the next node of any kind. This loop ends on one of the
				// breaks below or at end of input; in the latter case the second pass finds
				// nothing left to read.
				while (textReader.Read())
				{
					// Only these four element names are inspected; every other node, including
					// elements with other names, passes through without effect.
					if ((textReader.Name == "A2BNCD") || (textReader.Name == "NCD") || (textReader.Name == "A2BCONFIG") || (textReader.Name == "A2BCLUSTER"))
					{
						// End elements carry the same names but have no attributes, so only start
						// elements are examined.
						if (textReader.NodeType == XmlNodeType.Element)
						{
							attr = "";

							// Because this is an else-if chain, each element yields at most one
							// entry: the first attribute present in this order wins and the rest
							// are ignored. For example, an element with both BUSSPEED and NUMNODES
							// stores only BUSSPEED. The indexer overwrites, so a later element
							// with the same attribute replaces the earlier value. GENAUTHOR is
							// also copied into xmlsdkver.
							if ((attr = textReader.GetAttribute("SDK")) != null) { ExportNodeParam["SDK"] = attr; }
							else if ((attr = textReader.GetAttribute("xmlns")) != null) { ExportNodeParam["xmlns"] = attr; }
							else if ((attr = textReader.GetAttribute("GENAUTHOR")) != null) { xmlsdkver = ExportNodeParam["GENAUTHOR"] = attr; }
							else if ((attr = textReader.GetAttribute("GENDATE")) != null) { ExportNodeParam["GENDATE"] = attr; }
							else if ((attr = textReader.GetAttribute("GENREVISION")) != null) { ExportNodeParam["GENREVISION"] = attr; }
							else if ((attr = textReader.GetAttribute("VERSION")) != null) { ExportNodeParam["VERSION"] = attr; }
							else if ((attr = textReader.GetAttribute("COMPATSDKVER")) != null) { ExportNodeParam["COMPATSDKVER"] = attr; }
							else if ((attr = textReader.GetAttribute("NODESDKVER")) != null) { ExportNodeParam["NODESDKVER"] = attr; }
							else if ((attr = textReader.GetAttribute("MASTER")) != null) { ExportNodeParam["MASTER"] = attr; }
							else if ((attr = textReader.GetAttribute("BUSSPEED")) != null) { ExportNodeParam["BUSSPEED"] = attr; }
							else if ((attr = textReader.GetAttribute("NUMNODES")) != null) { ExportNodeParam["NUMNODES"] = attr; }
							else if ((attr = textReader.GetAttribute("DISC")) != null) { ExportNodeParam["DISC"] = attr; }
							else if ((attr = textReader.GetAttribute("DIAGENABLE")) != null) { ExportNodeParam["DIAGENABLE"] = attr; }
							else if ((attr = textReader.GetAttribute("FAULTGPIO")) != null) { ExportNodeParam["FAULTGPIO"] = attr; }
							else if ((attr = textReader.GetAttribute("FAULTLED")) != null) { ExportNodeParam["FAULTLED"] = attr; }
							else if ((attr = textReader.GetAttribute("TONES")) != null) { ExportNodeParam["TONES"] = attr; }
							else if ((attr = textReader.GetAttribute("BUSDROPDET")) != null) { ExportNodeParam["BUSDROPDET"] = attr; }
							else if ((attr = textReader.GetAttribute("DEVDROPDET")) != null) { ExportNodeParam["DEVDROPDET"] = attr; }
							else if ((attr = textReader.GetAttribute("DISCOVERYRETRIES")) != null) { ExportNodeParam["DISCOVERYRETRIES"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSUPSTREAMTXSLOTS")) != null) { ExportNodeParam["SYSUPSTREAMTXSLOTS"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDOWNSTREAMTXSLOTS")) != null) { ExportNodeParam["SYSDOWNSTREAMTXSLOTS"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSUPSTREAMTXCHANMAP0")) != null) { ExportNodeParam["SYSUPSTREAMTXCHANMAP0"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSUPSTREAMTXCHANMAP1")) != null) { ExportNodeParam["SYSUPSTREAMTXCHANMAP1"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSUPSTREAMTXCHANMAP2")) != null) { ExportNodeParam["SYSUPSTREAMTXCHANMAP2"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSUPSTREAMTXCHANMAP3")) != null) { ExportNodeParam["SYSUPSTREAMTXCHANMAP3"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSUPSTREAMTXCHANMAP4")) != null) { ExportNodeParam["SYSUPSTREAMTXCHANMAP4"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDOWNSTREAMTXCHANMAP0")) != null) { ExportNodeParam["SYSDOWNSTREAMTXCHANMAP0"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDOWNSTREAMTXCHANMAP1")) != null) { ExportNodeParam["SYSDOWNSTREAMTXCHANMAP1"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDOWNSTREAMTXCHANMAP2")) != null) { ExportNodeParam["SYSDOWNSTREAMTXCHANMAP2"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDOWNSTREAMTXCHANMAP3")) != null) { ExportNodeParam["SYSDOWNSTREAMTXCHANMAP3"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDOWNSTREAMTXCHANMAP4")) != null) { ExportNodeParam["SYSDOWNSTREAMTXCHANMAP4"] = attr; }
							else if ((attr = textReader.GetAttribute("SYSDEVCHIPSUPPLY")) != null) { ExportNodeParam["SYSDEVCHIPSUPPLY"] = attr; }
							else if ((attr = textReader.GetAttribute("BECINTR2CFG")) != null) { ExportNodeParam["BECINTR2CFG"] = attr; }
							else if ((attr = textReader.GetAttribute("BECINTR3CFG")) != null) { ExportNodeParam["BECINTR3CFG"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT0")) != null) { ExportNodeParam["MSTRINTRSLOT0"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT1")) != null) { ExportNodeParam["MSTRINTRSLOT1"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT2")) != null) { ExportNodeParam["MSTRINTRSLOT2"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT3")) != null) { ExportNodeParam["MSTRINTRSLOT3"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT4")) != null) { ExportNodeParam["MSTRINTRSLOT4"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT5")) != null) { ExportNodeParam["MSTRINTRSLOT5"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT6")) != null) { ExportNodeParam["MSTRINTRSLOT6"] = attr; }
							else if ((attr = textReader.GetAttribute("MSTRINTRSLOT7")) != null) { ExportNodeParam["MSTRINTRSLOT7"] = attr; }
							else if ((attr = textReader.GetAttribute("INTR0MODE")) != null)
							{
								// The mode text is stored as it is. RATE and SLOT on the same
								// element are read only for the two modes matched below. INTR1MODE
								// through INTR7MODE repeat this pattern with their own key
								// prefixes.
								ExportNodeParam["INTR0MODE"] = attr;
								// For POLLED both RATE and SLOT are copied. GetAttribute returns
								// null when either is absent, so the key is then created with a
								// null value. Any other mode text stores just the mode.
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR0MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR0MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									// NOTIFICATION copies only SLOT, under its own key, so it
									// never collides with the polled slot entry.
									ExportNodeParam["INTR0MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR1MODE")) != null)
							{
								ExportNodeParam["INTR1MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR1MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR1MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR1MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR2MODE")) != null)
							{
								ExportNodeParam["INTR2MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR2MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR2MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR2MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR3MODE")) != null)
							{
								ExportNodeParam["INTR3MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR3MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR3MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR3MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR4MODE")) != null)
							{
								ExportNodeParam["INTR4MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR4MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR4MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR4MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR5MODE")) != null)
							{
								ExportNodeParam["INTR5MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR5MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR5MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR5MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR6MODE")) != null)
							{
								ExportNodeParam["INTR6MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR6MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR6MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR6MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("INTR7MODE")) != null)
							{
								ExportNodeParam["INTR7MODE"] = attr;
								if (attr == "POLLED")
								{
									ExportNodeParam["INTR7MODEPOLLEDRATE"] = textReader.GetAttribute("RATE");
									ExportNodeParam["INTR7MODEPOLLEDSLOT"] = textReader.GetAttribute("SLOT");
								}
								else if (attr == "NOTIFICATION")
								{
									ExportNodeParam["INTR7MODENOTIFICATIONSLOT"] = textReader.GetAttribute("SLOT");
								}
							}
							else if ((attr = textReader.GetAttribute("MSTRINTRPINPULL")) != null) { ExportNodeParam["MSTRINTRPINPULL"] = attr; }
							else if ((attr = textReader.GetAttribute("PATTERNDETECTMODE")) != null) { ExportNodeParam["PATTERNDETECTMODE"] = attr; }
							else if ((attr = textReader.GetAttribute("ENDOFHDREPSENABLE")) != null) { ExportNodeParam["ENDOFHDREPSENABLE"] = attr; }
							else if ((attr = textReader.GetAttribute("IGNORENEIGHDISCONN")) != null) { ExportNodeParam["IGNORENEIGHDISCONN"] = attr; }
							else if ((attr = textReader.GetAttribute("PREDISCOVDELAYSEC")) != null) { ExportNodeParam["PREDISCOVDELAYSEC"] = attr; }
							else if ((attr = textReader.GetAttribute("CLKINPUT")) != null) { ExportNodeParam["CLKINPUT"] = attr; }
							else
							{
								// MSTRFLAVOR is stored whenever present, but it ends the first
								// pass only under the condition below.
								if ((attr = textReader.GetAttribute("MSTRFLAVOR")) != null)
								{
									ExportNodeParam["MSTRFLAVOR"] = attr;
									// The pass ends here only when the GENAUTHOR value seen
									// earlier equals SdkUtils.AppVerString. Otherwise reading goes
									// on, so later elements can still add drive strength, host
									// mode or protocol-connection entries.
									if (xmlsdkver == SdkUtils.AppVerString)
									{
										break;
									}
								}
								else if ((attr = textReader.GetAttribute("MCLKFADJUSTPPT")) != null) { ExportNodeParam["MCLKFADJUSTPPT"] = attr; }
								else if ((attr = textReader.GetAttribute("MCLKDRVSTR")) != null) { ExportNodeParam["MCLKDRVSTR"] = attr; }
								else if ((attr = textReader.GetAttribute("RXDATADRVSTR")) != null) { ExportNodeParam["RXDATADRVSTR"] = attr; }
								else {
									// HOSTMODE always ends the first pass right after being
									// stored, so no configuration element after it is read in this
									// pass.
									if ((attr = textReader.GetAttribute("HOSTMODE")) != null)
									{
										ExportNodeParam["HOSTMODE"] = attr;
										break;
									}
									else
									{
										// Reached only when none of the fixed attributes matched.
										// isWarning stays true unless at least one
										// protocol-connection attribute below is found.
										bool isWarning = true;
										// Unlike the chain above, these loops collect every
										// matching attribute on the element. Connection indices
										// run 1 to 7. For each index the plain value is tried
										// first, then MAXBLKXFER, and only when neither exists are
										// the eight MAPTODNDWORD0..7 entries checked, e.g.
										// SYSDNPROTOCONNDS3MAPTODNDWORD5.
										for (int connIdx = 1; connIdx < 8; connIdx++)
										{
											if ((attr = textReader.GetAttribute("SYSDNPROTOCONNDS" + connIdx.ToString())) != null) { ExportNodeParam["SYSDNPROTOCONNDS" + connIdx.ToString()] = attr; isWarning = false; }
											else if ((attr = textReader.GetAttribute("SYSDNPROTOCONNDS" + connIdx.ToString() + "MAXBLKXFER")) != null) { ExportNodeParam["SYSDNPROTOCONNDS" + connIdx.ToString() + "MAXBLKXFER"] = attr; isWarning = false; }
											else
											{
												// All eight dword indices are checked, so one
												// connection can map to several dwords on the same
												// element.
												for (int dwIdx = 0; dwIdx < 8; dwIdx++)
												{
													if ((attr = textReader.GetAttribute("SYSDNPROTOCONNDS" + connIdx.ToString() + "MAPTODNDWORD" + dwIdx.ToString())) != null) { ExportNodeParam["SYSDNPROTOCONNDS" + connIdx.ToString() + "MAPTODNDWORD" + dwIdx.ToString()] = attr; isWarning = false; }
												}

											}
										}
										// The host auto-transfer flag and the eight
										// SPCONNECTIONSDNDWORD entries are checked independently
										// of the connection loop, so a single element can
										// contribute to all of them.
										if ((attr = textReader.GetAttribute("SYSDNPROTOHOSTNOAUTOXFER")) != null) { ExportNodeParam["SYSDNPROTOHOSTNOAUTOXFER"] = attr; isWarning = false; }
										for (int dwIdx = 0; dwIdx < 8; dwIdx++)
										{
											if ((attr = textReader.GetAttribute("SYSDNPROTOSPCONNECTIONSDNDWORD" + dwIdx.ToString())) != null) { ExportNodeParam["SYSDNPROTOSPCONNECTIONSDNDWORD" + dwIdx.ToString()] = attr; isWarning = false; }
										}
										// An element with no recognized attribute at all shows a
										// warning through MessageBox with sdkEvents and ends the
										// first pass, so nothing after it is read in that pass.
										if (isWarning)
										{
											MessageBox.Show("The attribute " + attr + " is invalid. It will be ignored !", "Unknown Attribute", MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
											break;
										}
									}
								}
							}
						}
					}
				}

				// These counters supply the n in MSTRINTRINPUTn and MSTRNETSWITCHn keys. Each
				// counter rises only when an entry with ADVANCED equal to "0" is stored.
				int intrspecificcount = 0;
				int netswspecificcount = 0;
				// Skips forward, storing nothing, until the A2BPERIPHERAL start element. If none
				// follows, the reader reaches end of input and the loop below runs its body once
				// with nothing matching.
				while (textReader.Read())
				{
					if (textReader.Name == "A2BPERIPHERAL" && textReader.NodeType == XmlNodeType.Element)
					{
						break;
					}
				}
				// The body runs first on the node the reader stopped on, then on each following
				// node until A2BPERIPHERAL closes or input ends.
				do
				{
					// An exception from one node is swallowed so the remaining children are still
					// read. An exception from Read in the loop condition is outside this try and
					// reaches the outer catch instead.
					try
					{
						// The channel is stored under the current count without incrementing, so
						// it pairs with the next stored A2BINTERRUPTINPUT. Example: a specific
						// element followed by an input with ADVANCED="0" gives
						// MSTRINTRINPUT0INTRCHANNEL and MSTRINTRINPUT0ENABLEINPUT and the rest,
						// and the count becomes 1.
						if (textReader.Name == "A2BINTERRUPTSPECIFIC" && textReader.NodeType == XmlNodeType.Element)
						{
							if ((attr = textReader.GetAttribute("INTERRUPTSPECIFICINTRCHANNEL")) != null) { ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "INTRCHANNEL"] = attr; }
						}
						else if (textReader.Name == "A2BINTERRUPTINPUT" && textReader.NodeType == XmlNodeType.Element)
						{
							// Each missing attribute defaults to an empty string, so a stored
							// entry always gets all seven keys and none of them is null.
							string hasinputport = "";
							string hasoutputport = "";
							string hasoverwriteallports = "";
							string hasintrsignal = "";
							string hasdetectionmode = "";
							string hasregaddr = "";
							string hasregvalue = "";
							if ((attr = textReader.GetAttribute("ENABLEINPUT")) != null) { hasinputport = attr; }
							if ((attr = textReader.GetAttribute("ENABLEOUTPUT")) != null) { hasoutputport = attr; }
							if ((attr = textReader.GetAttribute("OVERWRITEALLPORTS")) != null) { hasoverwriteallports = attr; }
							if ((attr = textReader.GetAttribute("INTRSIGNAL")) != null) { hasintrsignal = attr; }
							if ((attr = textReader.GetAttribute("DETECTIONMODE")) != null) { hasdetectionmode = attr; }
							if ((attr = textReader.GetAttribute("REGADDR")) != null) { hasregaddr = attr; }
							if ((attr = textReader.GetAttribute("REGVALUE")) != null) { hasregvalue = attr; }
							string hasAdvanced = textReader.GetAttribute("ADVANCED");
							// Only ADVANCED exactly "0" stores the entry. A missing ADVANCED or
							// any other value drops all seven values and leaves the count
							// unchanged, so the next A2BINTERRUPTSPECIFIC overwrites the channel
							// already written for that index.
							if (((attr = hasAdvanced) != null) && (attr == "0"))
							{
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "ENABLEINPUT"] = hasinputport;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "ENABLEOUTPUT"] = hasoutputport;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "REGADDR"] = hasregaddr;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "REGVALUE"] = hasregvalue;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "INTRSIGNAL"] = hasintrsignal;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "DETECTIONMODE"] = hasdetectionmode;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "OVERWRITEALLPORTS"] = hasoverwriteallports;
								ExportNodeParam["MSTRINTRINPUT" + intrspecificcount.ToString() + "ADVANCED"] = "0";
								// Incrementing after the writes moves later specific and input
								// elements to the next index.
								intrspecificcount++;
							}
						}
						else if (textReader.Name == "A2BNETSLAVESPECIFIC" && textReader.NodeType == XmlNodeType.Element)
						{
							// Mirrors the interrupt case: the IEEE value uses the current
							// netswspecificcount and pairs with the next stored A2BNETSLAVE
							// element.
							if ((attr = textReader.GetAttribute("NETSLAVESPECIFICSWITCHIEEE")) != null) { ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "IEEE"] = attr; }
						}
						else if (textReader.Name == "A2BNETSLAVE" && textReader.NodeType == XmlNodeType.Element)
						{
							// A2BNETSLAVE reads the same seven attributes as an interrupt input,
							// with the same empty-string defaults, but stores them under
							// MSTRNETSWITCH keys using its own counter.
							string hasinputport = "";
							string hasoutputport = "";
							string hasoverwriteallports = "";
							string hasintrsignal = "";
							string hasdetectionmode = "";
							string hasregaddr = "";
							string hasregvalue = "";
							if ((attr = textReader.GetAttribute("ENABLEINPUT")) != null) { hasinputport = attr; }
							if ((attr = textReader.GetAttribute("ENABLEOUTPUT")) != null) { hasoutputport = attr; }
							if ((attr = textReader.GetAttribute("OVERWRITEALLPORTS")) != null) { hasoverwriteallports = attr; }
							if ((attr = textReader.GetAttribute("INTRSIGNAL")) != null) { hasintrsignal = attr; }
							if ((attr = textReader.GetAttribute("DETECTIONMODE")) != null) { hasdetectionmode = attr; }
							if ((attr = textReader.GetAttribute("REGADDR")) != null) { hasregaddr = attr; }
							if ((attr = textReader.GetAttribute("REGVALUE")) != null) { hasregvalue = attr; }
							string hasAdvanced = textReader.GetAttribute("ADVANCED");
							// Same ADVANCED rule as for interrupt inputs: only "0" stores the
							// entry and advances netswspecificcount.
							if (((attr = hasAdvanced) != null) && (attr == "0"))
							{
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "ENABLEINPUT"] = hasinputport;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "ENABLEOUTPUT"] = hasoutputport;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "REGADDR"] = hasregaddr;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "REGVALUE"] = hasregvalue;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "INTRSIGNAL"] = hasintrsignal;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "DETECTIONMODE"] = hasdetectionmode;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "OVERWRITEALLPORTS"] = hasoverwriteallports;
								ExportNodeParam["MSTRNETSWITCH" + netswspecificcount.ToString() + "ADVANCED"] = "0";
								netswspecificcount++;
							}
						}
						else if (textReader.Name == "A2BPERIPHERAL" && textReader.NodeType == XmlNodeType.EndElement)
						{
							// The closing A2BPERIPHERAL tag ends the second pass and leaves the
							// ref reader positioned on that end element.
							break;
						}
					}
					catch (Exception)
					{
                        // ignored
					}
				} while (textReader.Read());
			}
			catch
			{
				// Reached for any exception outside the per-node catch, such as a null dictionary
				// or malformed XML making Read throw. The message shows the last attr value.
				// Entries stored before the failure stay in the dictionary, and the method returns
				// normally without rethrowing.
				MessageBox.Show("The attribute " + attr + " is invalid. It will either be ignored or set to a default value.", "Unknown Attribute", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
			}
		}
	}
}
