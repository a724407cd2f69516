/*
 * Reads one node's settings from an XML stream into a flat string dictionary, in three passes over
 * the same forward-only XmlTextReader. The first pass takes one attribute from each node-tag
 * element until the element carrying ATTR_I2S_MRATEMCLKEN is reached. The second finds the
 * configuration-count element and parses its hex count, and the third reads that many slot
 * configuration groups, keyed by their zero-based index. Each pass resumes where the previous one
 * stopped, so their order matters. Failures are reported through message boxes or the class's
 * exceptions string, and whatever was stored before a failure stays in the dictionary.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace DortaTor.A2bSdk.ImportExport
{
	// Defines the SubNode_243x_Imex
	public partial class SubNode_243x_Imex
	{
		/// <summary>
		/// Fills ExportNodeParam with attribute values copied as strings and keyed by the SDK's
		/// constant names; nothing is converted or checked except the configuration count. The
		/// reader is advanced in place and is left just after the last node consumed, so a caller
		/// that keeps reading continues from there. sdkEvents is only handed on to the message-box
		/// helper.
		/// </summary>
		public static void ExtractSubNodeDataFrm_AD241x_Xml(ref Dictionary<string, string> ExportNodeParam, ref XmlTextReader textReader, A2bSdkEvents sdkEvents)
		{
			// Holds whichever attribute value was read last, not only the document version; the
			// catch block reports it to show where parsing stopped.
			string documentVersion = "";

			// Any exception from reading or parsing, including a malformed count, ends up in the
			// catch at the bottom, which reports it instead of rethrowing.
			try
			{
				// First pass: runs until the element carrying ATTR_I2S_MRATEMCLKEN is found, or
				// until the stream ends, in which case the later passes have nothing left to read.
				while (textReader.Read())
				{
					// Both tag names are handled the same way.
					if (textReader.Name == Constants.ATTR_XMLAD241x || textReader.Name == Constants.ATTR_XMLAD2428)
					{
						// Only start tags carry attributes; end tags with the same name fall
						// through here.
						if (textReader.NodeType == XmlNodeType.Element)
						{
							// The else-if chain takes only the first attribute present in this
							// fixed order, so an element with several listed attributes
							// contributes just one of them. Keys are written with the dictionary
							// indexer, so a repeat later in the stream overwrites the earlier
							// value.
							if ((documentVersion = textReader.GetAttribute(Constants.ATTR_DOCUMENTVERSION)) != null)
							{
								// Stored under the same constant that names the attribute; every
								// plain branch below uses this one-to-one key mapping.
								ExportNodeParam[Constants.ATTR_DOCUMENTVERSION] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_NODEID)) != null)
							{
								ExportNodeParam[Constants.ATTR_NODEID] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_DISCOVERYMODE)) != null)
							{
								ExportNodeParam[Constants.ATTR_DISCOVERYMODE] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_BUSCONFIG)) != null)
							{
								ExportNodeParam[Constants.ATTR_BUSCONFIG] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SLOTTED)) != null)
							{
								ExportNodeParam[Constants.ATTR_SLOTTED] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_DEVICEPATTERN)) != null)
							{
								ExportNodeParam[Constants.ATTR_DEVICEPATTERN] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSTEMGPIODIR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSTEMGPIODIR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_BCDACKSTRETCHED)) != null)
							{
								ExportNodeParam[Constants.ATTR_BCDACKSTRETCHED] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSGPIOMAPPING)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSGPIOMAPPING] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSTEMGPIOSEL)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSTEMGPIOSEL] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_PLL)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_PLL] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_HUNG)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_HUNG] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_SRFERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_SRFERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_DTCDGF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_DTCDGF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_CRCERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_CRCERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_PARITY)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_PARITY] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_UVF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_UVF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_ECC)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_ECC] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_PLL)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_PLL] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_HUNG)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_HUNG] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_SRFERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_SRFERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_DTCDGF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_DTCDGF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_CRCERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_CRCERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_PARITY)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_PARITY] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_UVF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_UVF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_ECC)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_ECC] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTMASK_I2CERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTMASK_I2CERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPINSEL_I2CERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPINSEL_I2CERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_DD_RXSLOTCOUNTTOTAL)) != null)
							{
								// For this attribute and the I2S ones after it, the value acts as
								// a switch. On Constants.TRUE the element's ATTR_VALUE and
								// ATTR_DESCRIPTION go to two extra keys, and on Constants.FALSE
								// its ATTR_ALT_DESCRIPTION goes to a third. Any other value adds
								// nothing more. GetAttribute returns null for a missing attribute,
								// and the dictionary stores that null.
								ExportNodeParam[Constants.ATTR_DD_RXSLOTCOUNTTOTAL] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_DD_TIMING0OFFSET] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_DD_CLKMODE] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_DD_CLASS] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_DATALINETDMOUT)) != null)
							{
								// Same TRUE/FALSE switch as above. Here ATTR_I2S_DATALINETDMOUT
								// feeds CHAINOUT_3_0 and CHAININ_3_0_XML.
								ExportNodeParam[Constants.ATTR_I2S_DATALINETDMOUT] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAINOUT_3_0] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_3_0_XML] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_3] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_DATALINERMOUT)) != null)
							{
								// The key pairs do not follow one numbering rule (compare
								// CHAININ_2_1_XML here with CHAININ_3_2_XML under SCLKMOUT), so
								// each branch's target keys must be checked one by one when
								// editing.
								ExportNodeParam[Constants.ATTR_I2S_DATALINERMOUT] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAINOUT_3_1] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_2_1_XML] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_2] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_DATALINECMOUT)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_DATALINECMOUT] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAINOUT_3_2] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_1_2_XML] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_1] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_WCLKMOUT)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_WCLKMOUT] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAINOUT_3_3] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_0_3_XML] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_0] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_SCLKMOUT)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_SCLKMOUT] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAINOUT_2_3] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_3_2_XML] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_3_1] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_WCLKMIN)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_WCLKMIN] = documentVersion;
								if (documentVersion == Constants.TRUE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAINOUT_1_3] = textReader.GetAttribute(Constants.ATTR_VALUE);
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_3_3_XML] = textReader.GetAttribute(Constants.ATTR_DESCRIPTION);
								}
								else if (documentVersion == Constants.FALSE)
								{
									ExportNodeParam[Constants.ATTR_I2S_CHAININ_3_2] = textReader.GetAttribute(Constants.ATTR_ALT_DESCRIPTION);
								}
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_PLL)) != null)
							{
								// Polarity and edge attributes, like the masks and pin selects
								// above, are copied without any extra lookups.
								ExportNodeParam[Constants.ATTR_SYSINTPOL_PLL] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_HUNG)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_HUNG] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_SRFERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_SRFERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_DTCDGF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_DTCDGF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_CRCERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_CRCERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_PARITY)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_PARITY] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_UVF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_UVF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_ECC)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_ECC] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_PLL)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_PLL] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_HUNG)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_HUNG] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_SRFERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_SRFERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_DTCDGF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_DTCDGF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_CRCERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_CRCERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_PARITY)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_PARITY] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_UVF)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_UVF] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_ECC)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_ECC] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_WCLKMINOUT)) != null)
							{
								// Plain copies follow for the I2S clock settings; the keys with _0
								// and _1 suffixes are kept apart only by the attribute name.
								ExportNodeParam[Constants.ATTR_I2S_WCLKMINOUT] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_SCLKPINOUT_0)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_SCLKPINOUT_0] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_SCLKPOUTIN_0)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_SCLKPOUTIN_0] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_MRATEMCLKO_0)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_MRATEMCLKO_0] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTPOL_I2CERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTPOL_I2CERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SYSINTEDGE_I2CERR)) != null)
							{
								ExportNodeParam[Constants.ATTR_SYSINTEDGE_I2CERR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_SCLKPINOUT_1)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_SCLKPINOUT_1] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_SCLKPOUTIN_1)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_SCLKPOUTIN_1] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_MRATEMCLKO_1)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_MRATEMCLKO_1] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_MRATEMCLKDIV)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_MRATEMCLKDIV] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_I2S_MRATEMCLKEN)) != null)
							{
								ExportNodeParam[Constants.ATTR_I2S_MRATEMCLKEN] = documentVersion;
								// This attribute ends the first pass. The break leaves the read
								// loop, so the reader sits just past this element and the count
								// search starts from there.
								break;
							}
							else
							{
								// An element of the node tag with none of the listed attributes
								// only raises a warning; reading then continues with the next
								// node.
								DortaTor.A2bSdk.Utility.MessageBox.Show(Constants.MSG_IN_NODE_TAG_UNRECOGNIZED + documentVersion + Constants.MSG_SPECIFIED,
													  Constants.ERROR,
													  MessageBoxButtons.OK, MessageBoxIcon.Warning, sdkEvents);
							}

						}
					}
				}
				// i is the number of slot configuration groups announced in the file; icount is
				// the index of the group currently being filled.
				int i = 0, icount = 0;
				while (textReader.Read())
				{
					// Second pass: skips every node until the configuration-count element. If
					// there is none, the stream is used up and the third pass does no work.
					if (textReader.Name == Constants.SLOTCONFIGURATION_26XX_CONFIGCOUNT)
					{
						if (textReader.NodeType == XmlNodeType.Element)
						{
							documentVersion = textReader.GetAttribute(Constants.ATTR_30_VALUE);
							// Stored as written, prefix included, before the count is parsed, so
							// the raw text is kept even if parsing then fails.
							ExportNodeParam[Constants.ATTR_30_VALUE] = documentVersion;
							// The first two characters are dropped because AllowHexSpecifier
							// accepts only bare hex digits: a value of "0x0A" becomes "0A" and
							// gives i = 10. A missing attribute makes Substring throw on null, and
							// non-hex text makes Parse throw; both are caught below.
							i = int.Parse(documentVersion.Substring(2), NumberStyles.AllowHexSpecifier);
							break;
						}
					}
				}
				// Third pass: Read is called before icount < i is tested, so the node read on the
				// final check is consumed even though the loop then stops. With i = 0 the loop
				// reads one node and ends.
				while (textReader.Read() && icount < i)
				{
					// Each group is a run of configuration elements with one recognised attribute
					// apiece; they all share the index icount until the element carrying
					// ATTR_FSPIN closes the group.
					if (textReader.Name == Constants.SLOTCONFIGURATION_26XX_CONFIG)
					{
						if (textReader.NodeType == XmlNodeType.Element)
						{
							if ((documentVersion = textReader.GetAttribute(Constants.ATTR_DIR)) != null)
							{
								// Keys take the form CONFIGD + index + suffix, so with icount = 2
								// the direction lands under CONFIGD + "2" + SLOT_2XXX_DIR. A group
								// that repeats an attribute overwrites it.
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_DIR] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_CHAN)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_CHAN] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_RXSLOTSIZE)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_RXSLOTSIZE] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_TXSLOTSIZE)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_TXSLOTSIZE] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_RXPOS)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_RXPOS] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_TXPOS)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_TXPOS] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_RXSLOTSMAP)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_RXSLOTSMAP] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_TXSLOTSMAP)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_TXSLOTSMAP] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SCLKPIN)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_SCLKPIN] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_SCLKINV)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_SCLKINV] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_FSINV)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_FSINV] = documentVersion;
							}
							else if ((documentVersion = textReader.GetAttribute(Constants.ATTR_FSPIN)) != null)
							{
								ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_FSPIN] = documentVersion;
								// When the frame-sync pin names ATTR_26XX_FSSRCD, the source value
								// comes from a later node. The reader is advanced until some node
								// carries ATTR_FSSRCD, and the nodes skipped on the way are not
								// checked for other settings.
								if (documentVersion == Constants.ATTR_26XX_FSSRCD)
								{
									do
									{
										// Stops at the end of the stream. documentVersion then
										// keeps whatever it held last, and that value is what gets
										// stored.
										if (!textReader.Read())
											break;
									}
									while ((documentVersion = textReader.GetAttribute(Constants.ATTR_FSSRCD)) == null);
									ExportNodeParam[Constants.CONFIGD + icount.ToString() + Constants.SLOT_2XXX_FSSRCD] = documentVersion;
								}
								// Only the FSPIN element advances the group index, so each group
								// must end with it; a group without it would share its keys with
								// the next group.
								icount++;
							}
							else
							{
								// A configuration element with none of the recognised attributes
								// appends a message to the class's exceptions string and abandons
								// the rest of the parse. Entries read so far stay in the
								// dictionary.
								exceptions = exceptions + Constants.SYSTEM_GPIO_OPERATION_NOT_SUPPORTED;
								return;
							}
						}

					}
				}
			}
			catch
			{
				// Reports the last value held in documentVersion, which may be null and then adds
				// nothing to the text. The method returns normally, leaving partial results in
				// ExportNodeParam.
				DortaTor.A2bSdk.Utility.MessageBox.Show(Constants.MSG_IN_TAG_CURR_TAG + documentVersion + Constants.MSG_FILE_HAS_NOT_SUPPORTED_CONTENT,
									  Constants.MSG_ERROR_IN_XML,
									  MessageBoxButtons.OK, MessageBoxIcon.Exclamation, sdkEvents);
			}


		}
	}
}
