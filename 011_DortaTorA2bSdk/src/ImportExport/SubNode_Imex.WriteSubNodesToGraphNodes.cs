/*
 * Fills a newly created register property set on an A2B node, plus a few policy fields, from a
 * flat dictionary of exported node settings keyed by short numeric codes. Each value is either hex
 * text with a two-character prefix, parsed straight into a register, or a fixed label that sets or
 * clears particular bits. The part number, taken as its enum name, decides which blocks run. At
 * the end, the exported connection count is checked against the node's current count unless this
 * is a new import, and the list of connected peripherals is rebuilt from indexed keys. Every key
 * read must be present, or the dictionary indexer throws KeyNotFoundException, and the node is
 * then left with a partly filled property set.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Globalization;
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.ImportExport
{                            	
	public partial class SubNode_Imex
	{
		/// <summary>
		/// Runs top to bottom with no validation pass first, so any missing key, short value or bad
		/// hex stops it partway through. Register fields are built by ORing and ANDing onto the
		/// fresh object, so any choice that ORs 0 keeps whatever value that field starts with.
		/// </summary>
		public static void WriteSubNodesToGraphNodes(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, bool isNewImport,Api.A2bSdkEvents sdkEvents)
		{
			// Replaces the whole property set before anything is parsed, so an early return or an
			// exception later on loses the node's previous register values.
			nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
			// The enum name, such as "ADI_A2B_AD2427", is the string compared in the part checks
			// below, so renaming an enum member would silently change which blocks run.
			string text = nNode.Policy.ePartNum.ToString();
			// Substring(2) removes the prefix because AllowHexSpecifier accepts only hex digits,
			// not a "0x" marker. For example, "0x00AD" becomes "00AD", which is 173. A value
			// shorter than two characters throws ArgumentOutOfRangeException, and one above FFFF
			// throws OverflowException.
			nNode.oProperties.nIDRegister.nREG_A2B_VENDOR = ushort.Parse(ExportNodeParam["00"].Substring(2), NumberStyles.AllowHexSpecifier);
			if (ExportNodeParam["01"] == "Unknown")
			{
				// Keeps only the low byte of the current version field and clears the high byte,
				// and the policy records the version as unknown rather than parsed.
				nNode.oProperties.nIDRegister.nREG_A2B_VERSION &= 255;
				nNode.Policy.sVersionNum = "Unknown";
			}
			else
			{
				nNode.oProperties.nIDRegister.nREG_A2B_VERSION = ushort.Parse(ExportNodeParam["01"].Substring(2), NumberStyles.AllowHexSpecifier);
			}
			nNode.oProperties.nIDRegister.nREG_A2B_PRODUCT = ushort.Parse(ExportNodeParam["002"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nIDRegister.nREG_A2B_CAPABILITY = ushort.Parse(ExportNodeParam["003"].Substring(2), NumberStyles.AllowHexSpecifier);
			// The ignore flag is the inverse of the converted result: a value that converts to
			// true turns authentication checking on.
			nNode.Policy.bIgnoreNodeAuthentication = !Convert.ToBoolean(A2bExportManager.function_ReverseEnableDisable(ExportNodeParam["004"]));
			// The I2S, TDM and clock block below runs only for these two parts. For every other
			// part, those register fields keep their initial values.
			if (text == "ADI_A2B_AD2427" || text == "ADI_A2B_AD2429")
			{
				// Maps the labelled data/sync split to a code in the low bits of I2SGCFG, 0 to 6,
				// with 7 for any unmatched label. Because the code is ORed in, it adds to bits
				// already set rather than replacing them.
				if (ExportNodeParam["012"] == "16 Data + 4 Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
				}
				else if (ExportNodeParam["012"] == "18 Data + 2 Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 1;
				}
				else if (ExportNodeParam["012"] == "20 Data + No Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 2;
				}
				else if (ExportNodeParam["012"] == "17 Data + 3 Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 3;
				}
				else if (ExportNodeParam["012"] == "19 Data + 1 Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 4;
				}
				else if (ExportNodeParam["012"] == "22 Data + No Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 5;
				}
				else if (ExportNodeParam["012"] == "21 Data + No Frame Sync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 6;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 7;
				}
				// Any width label other than the two matched ones, including empty text, ends up
				// as code 6.
				if (ExportNodeParam["015"] == "8 Bits")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0;
				}
				else if (ExportNodeParam["015"] == "24 Bits")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 5;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 6;
				}
				if (ExportNodeParam["005"] == "Edge")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 16;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0;
				}
				// The mask 0xFFDF clears exactly bit 5, the same bit that 32 sets, so the two
				// branches are exact opposites. The bit-6 and bit-7 pairs below follow the same
				// pattern.
				if (ExportNodeParam["007"] == "16 Bit")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFFDF;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 32;
				}
				if (ExportNodeParam["008"] == "Normal")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFF7F;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 128;
				}
				if (ExportNodeParam["014"] == "Delayed")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 64;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= 0xFFBF;
				}
				// ORed rather than assigned, so the parsed offset merges with any bits the field
				// already holds.
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET |= ushort.Parse(ExportNodeParam["017"].Substring(2), NumberStyles.AllowHexSpecifier);
				// I2SCFG bits 3, 7, 2 and 6 are each set or cleared by one label. Bits 0, 1, 4 and
				// 5 of the same register are decided later by the pin-function blocks.
				if (ExportNodeParam["010"] == "Normal")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFF7;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 8;
				}
				if (ExportNodeParam["011"] == "Normal")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFF7F;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 128;
				}
				if (ExportNodeParam["019"] == "Delayed")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 4;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFFB;
				}
				if (ExportNodeParam["020"] == "Delayed")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 64;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 0xFFBF;
				}
				// ORed in, so choosing "Delayed" here keeps the width value just set.
				if (ExportNodeParam["016"] == "Delayed")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 64;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE &= 0xFFBF;
				}
				// ORing 0 for the disabled label leaves CLKCFG bit 1 untouched, so this block can
				// only set it, never clear it. CLKCFG bit 0 is handled separately in the
				// pin-function block further down.
				if (ExportNodeParam["006"] == "SED Disabled")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG |= 0;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG |= 2;
				}
			}
			// Read for every part, unlike the slot counts on the next lines, which only two parts
			// take.
			nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = ushort.Parse(ExportNodeParam["034"].Substring(2), NumberStyles.AllowHexSpecifier);
			if (text == "ADI_A2B_AD2427" || text == "ADI_A2B_AD2428")
			{
				nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = ushort.Parse(ExportNodeParam["036"].Substring(2), NumberStyles.AllowHexSpecifier);
				nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = ushort.Parse(ExportNodeParam["037"].Substring(2), NumberStyles.AllowHexSpecifier);
			}
			// I2CCFG bits 0, 2 and 3 follow three labels. The masks 65534, 65531 and 65527 are
			// 0xFFFE, 0xFFFB and 0xFFF7, each clearing the one bit that its other branch sets.
			if (ExportNodeParam["038"] == "Disable")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= 65534;
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 1;
			}
			if (ExportNodeParam["039"] == "Disable")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= 65531;
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 4;
			}
			if (ExportNodeParam["040"] == "Delayed")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 8;
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= 65527;
			}
			nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS = ushort.Parse(ExportNodeParam["041"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = ushort.Parse(ExportNodeParam["042"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = ushort.Parse(ExportNodeParam["044"].Substring(2), NumberStyles.AllowHexSpecifier);
			// Only a decimal point is allowed, with no sign, spaces or grouping. The separator is
			// the current culture's, so "12.5" parses only where the period is the decimal
			// separator.
			nNode.Policy.nAsideCableLen = float.Parse(ExportNodeParam["045"], NumberStyles.AllowDecimalPoint);
			// Each plain GPIO pin uses one bit in GPIOIEN, GPIOOEN, PINTEN, PINTINV and GPIODAT,
			// and this first pin uses bit 0. Disable clears both enables. Input sets input enable,
			// clears output enable and reads the interrupt settings. Any other label counts as
			// output.
			if (ExportNodeParam["025"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65534;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65534;
			}
			else if (ExportNodeParam["025"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 1;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65534;
				if (ExportNodeParam["026"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 1;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65534;
				}
				if (ExportNodeParam["027"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65534;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 1;
				}
			}
			else
			{
				// The output branch sets output enable and the data level but does not touch the
				// input-enable bit, so that bit keeps its current value.
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 1;
				if (ExportNodeParam["028"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 1;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65534;
				}
			}
			// Same scheme as the pin above, on bit 1. The mask 65533 is 0xFFFD.
			if (ExportNodeParam["029"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65533;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65533;
			}
			else if (ExportNodeParam["029"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 2;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65533;
				if (ExportNodeParam["030"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 2;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65533;
				}
				if (ExportNodeParam["031"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65533;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 2;
				}
			}
			else
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 2;
				if (ExportNodeParam["032"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 2;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65533;
				}
			}
			// This pin has an alternate function besides GPIO. Its GPIO bit is bit 2 (mask 65531),
			// and CLKCFG bit 0 is cleared for every GPIO mode. Any label other than the three GPIO
			// modes selects the alternate function by setting that CLKCFG bit.
			if (ExportNodeParam["261"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65531;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65531;
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG &= 65534;
			}
			else if (ExportNodeParam["261"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 4;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65531;
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG &= 65534;
				if (ExportNodeParam["281"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 4;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65531;
				}
				if (ExportNodeParam["282"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65531;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 4;
				}
			}
			else if (ExportNodeParam["261"] == "Output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 4;
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG &= 65534;
				if (ExportNodeParam["284"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 4;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65531;
				}
			}
			else
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG |= 1;
			}
			// Same three-mode pattern on GPIO bit 3 (mask 65527). The alternate function for this
			// pin is I2SCFG bit 0, set only when the label matches none of the GPIO modes.
			if (ExportNodeParam["317"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65527;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65527;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65534;
			}
			else if (ExportNodeParam["317"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 8;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65527;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65534;
				if (ExportNodeParam["318"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 8;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65527;
				}
				if (ExportNodeParam["320"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65527;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 8;
				}
			}
			else if (ExportNodeParam["317"] == "Output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 8;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65534;
				if (ExportNodeParam["322"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 8;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65527;
				}
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 1;
			}
			// GPIO bit 4 (mask 65519 = 0xFFEF), with I2SCFG bit 1 as the alternate-function flag.
			if (ExportNodeParam["323"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65519;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65519;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65533;
			}
			else if (ExportNodeParam["323"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 16;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65519;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65533;
				if (ExportNodeParam["326"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 16;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65519;
				}
				if (ExportNodeParam["328"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65519;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 16;
				}
			}
			else if (ExportNodeParam["323"] == "Output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 16;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65533;
				if (ExportNodeParam["330"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 16;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65519;
				}
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 2;
			}
			// Four outcomes on GPIO bit 5 (mask 65503 = 0xFFDF). The GPIO modes clear both I2SCFG
			// bit 4 and PDMCTL bit 0. "PDM Data Input" sets I2SCFG bit 4. Any other label sets
			// PDMCTL bit 0.
			if (ExportNodeParam["263"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65503;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65503;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65519;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65534;
			}
			else if (ExportNodeParam["263"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 32;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65503;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65519;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65534;
				if (ExportNodeParam["284"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 32;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65503;
				}
				if (ExportNodeParam["286"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65503;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 32;
				}
			}
			else if (ExportNodeParam["263"] == "Output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 32;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65519;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65534;
				if (ExportNodeParam["288"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 32;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65503;
				}
			}
			else if (ExportNodeParam["263"] == "PDM Data Input")
			{
				// This path does not clear GPIOIEN or GPIOOEN bit 5, so those bits keep their
				// current values.
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 16;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65534;
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 1;
			}
			// Same four-way choice on GPIO bit 6 (mask 65471 = 0xFFBF), with I2SCFG bit 5 and
			// PDMCTL bit 2 as the two alternate-function flags.
			if (ExportNodeParam["265"] == "Disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= 65471;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65471;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65503;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65531;
			}
			else if (ExportNodeParam["265"] == "Input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 64;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= 65471;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65503;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65531;
				if (ExportNodeParam["286"] == "Enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 64;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= 65471;
				}
				if (ExportNodeParam["288"] == "Normal")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= 65471;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 64;
				}
			}
			else if (ExportNodeParam["265"] == "Output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 64;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= 65503;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65531;
				if (ExportNodeParam["290"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 64;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= 65471;
				}
			}
			else if (ExportNodeParam["265"] == "PDM Data Input")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 32;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65531;
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 4;
			}
			// PINCFG bit 0 follows this label for every part.
			if (ExportNodeParam["334"] == "High")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 1;
			}
			else
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= 65534;
			}
			// This check compares the enum values directly, where the other part checks compare
			// the name string. PINCFG bit 3 is written only for these two parts.
			if (nNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2327 || nNode.Policy.ePartNum == ADI_A2B_PART_NUM_TYPE.ADI_A2B_AD2328)
			{
				if (ExportNodeParam["412"] == "High")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 8;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= 65527;
				}
			}
			// Skipped only for AD2429. PDMCTL bits 1 and 3 can only be set here, never cleared,
			// because the first branch of each ORs 0.
			if (text != "ADI_A2B_AD2429")
			{
				if (ExportNodeParam["336"] == "PDM Clk = ABCLK x 128")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 2;
				}
				if (ExportNodeParam["340"] == "PDM Clk = ABCLK x 128")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 8;
				}
				if (ExportNodeParam["341"] == "Delayed")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 16;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= 65519;
				}
				// The sample format goes in PDMCTL bits 5 to 7 as a code times 32. For example,
				// "22 Bit" gives code 3, which is 96 or 0x60, and any unmatched label gives code
				// 6, which is 192. The code is ORed in, so it combines with any bits already in
				// that field.
				if (ExportNodeParam["401"] == "16 Bit")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0;
				}
				else if (ExportNodeParam["401"] == "18 Bit")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 32;
				}
				else if (ExportNodeParam["401"] == "20 Bit")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 64;
				}
				else if (ExportNodeParam["401"] == "22 Bit")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 96;
				}
				else if (ExportNodeParam["401"] == "24 Bit")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 128;
				}
				else if (ExportNodeParam["401"] == "Float")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 160;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 192;
				}
			}
			// Keys 047 to 053 map in order to INTMSK0 bits 0 to 6, and keys 054 to 060 to INTMSK1
			// bits 0 to 6. A bit is set only when the value is exactly "Bit 0", and any other text
			// clears it.
			if (ExportNodeParam["047"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 1;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65534;
			}
			if (ExportNodeParam["048"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 2;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65533;
			}
			if (ExportNodeParam["049"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 4;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65531;
			}
			if (ExportNodeParam["050"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 8;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65527;
			}
			if (ExportNodeParam["051"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 16;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65519;
			}
			if (ExportNodeParam["052"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 32;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65503;
			}
			if (ExportNodeParam["053"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 64;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= 65471;
			}
			if (ExportNodeParam["054"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 1;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65534;
			}
			if (ExportNodeParam["055"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 2;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65533;
			}
			if (ExportNodeParam["056"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 4;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65531;
			}
			if (ExportNodeParam["057"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 8;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65527;
			}
			if (ExportNodeParam["058"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 16;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65519;
			}
			if (ExportNodeParam["059"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 32;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65503;
			}
			if (ExportNodeParam["060"] == "Bit 0")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 64;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= 65471;
			}
			// The remaining registers are copied as whole hex values rather than built from bits,
			// and SWCTL is read only for AD2427 and AD2428.
			if (text == "ADI_A2B_AD2427" || text == "ADI_A2B_AD2428")
			{
				nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = ushort.Parse(ExportNodeParam["092"].Substring(2), NumberStyles.AllowHexSpecifier);
			}
			nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = ushort.Parse(ExportNodeParam["095"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = ushort.Parse(ExportNodeParam["098"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = ushort.Parse(ExportNodeParam["101"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = ushort.Parse(ExportNodeParam["314"].Substring(2), NumberStyles.AllowHexSpecifier);
			if (text == "ADI_A2B_AD2427" || text == "ADI_A2B_AD2429")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = ushort.Parse(ExportNodeParam["103"].Substring(2), NumberStyles.AllowHexSpecifier);
			}
			nNode.oProperties.nINTRegister.nREG_A2B_GENERR = ushort.Parse(ExportNodeParam["105"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nINTRegister.nREG_A2B_RAISE = ushort.Parse(ExportNodeParam["106"].Substring(2), NumberStyles.AllowHexSpecifier);
			// Parsed before the check so that the same number serves both the comparison and the
			// loop bound.
			ushort num = ushort.Parse(ExportNodeParam["107"].Substring(2), NumberStyles.AllowHexSpecifier);
			// Only an import into an existing node is checked; a new import takes the exported
			// count as it is. On a mismatch the method stops here, after all the register writes
			// above have already been applied to the node.
			if (!isNewImport && nNode.nConnectedToCount != num)
			{
				string text2 = "";
				// A zero high byte in the node ID marks a main node, labelled by its low byte. For
				// example, nID 0x0003 gives "Node 3". Any nonzero high byte gets the sub-node
				// label instead.
				if ((nNode.nID & 65280) >> 8 == 0)
				{
					text2 += "Node " + Convert.ToString(nNode.nID & 255);
				}
				else
				{
					text2 = text2 + "Sub Node " + Convert.ToString((nNode.nID & 255)) + "-" + Convert.ToString((nNode.nID)&255);
				}
				// The message is appended to the accumulated exceptions text, so the box shows
				// every earlier message as well as this one.
				exceptions = exceptions + "ERROR: Encountered connection count mismatch discrepancy during\nNode Settings Import for Node: " + text2 + ".\nNode Settings import failed. Please manually disconnect and reconnect this node\nand attempt a Node Settings Import.";
				Utility.MessageBox.Show(exceptions, "Import Settings Error", MessageBoxButtons.OK, MessageBoxIcon.Error,sdkEvents);
				return;
			}
			// Setting the count empties nConnectedTo; the exported count decides how many entries
			// the loop below adds to it.
			nNode.nConnectedToCount = num;
			// Keys for entry i are "079", then i in decimal, then a suffix. For example, i = 2
			// gives "0792_00", and i = 10 gives "07910_00". Indexing with i right after Add
			// assumes the list holds exactly i items at that point.
			for (int i = 0; i < num; i++)
			{
				RALDAREN_A2B_CONNECTED_DEVICE item = new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp());
				nNode.nConnectedTo.Add(item);
				// Only the exact text "Master" marks the primary interface as in use. Any other
				// value stores 0.
				if (ExportNodeParam["079" + Convert.ToString(i) + "_00"] == "Master")
				{
					nNode.nConnectedTo[i].Prop.PrmInterfaceInUse = 1;
				}
				else
				{
					nNode.nConnectedTo[i].Prop.PrmInterfaceInUse = 0;
				}
				nNode.nConnectedTo[i].Prop.I2CAddress = ushort.Parse(ExportNodeParam["079" + Convert.ToString(i) + "_02"].Substring(2), NumberStyles.AllowHexSpecifier);
				nNode.nConnectedTo[i].Prop.PeripheralName = ExportNodeParam["079" + Convert.ToString(i) + "_03"];
				// Both fields read the same "_04" key. The peripheral is programmed during
				// discovery only for "Master", and the file name is empty only for "None", so any
				// other value keeps the "_05" text but turns discovery programming off.
				nNode.nConnectedTo[i].Prop.ProgDuringDiscovery = ((ExportNodeParam["079" + Convert.ToString(i) + "_04"] == "Master") ? true : false);
				nNode.nConnectedTo[i].Prop.ProgrammingFile = ((ExportNodeParam["079" + Convert.ToString(i) + "_04"] == "None") ? "" : ExportNodeParam["079" + Convert.ToString(i) + "_05"]);
			}
		}
	}
}
