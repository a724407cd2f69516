/*
 * Fills a node's register properties, sub-node program flags and A-side cable length from a map of
 * named string settings, then rebuilds its list of connected peripherals. It replaces oProperties
 * with a new object and reads fixed keys in a set order: program flags, an I2S block for five part
 * names, slot counts, I2C options, GPIO pins 0 to 6, a PDM block skipped for AD2402, interrupt
 * masks, whole hex registers, and last the per-peripheral pip keys. Choices are exact string
 * matches that set or clear single bits. Numeric fields are hex text with the first two characters
 * dropped.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.RegModel;
using DortaTor.A2bSdk.Utility;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace DortaTor.A2bSdk.ImportExport
{
	public partial class SubNode_243x_Imex
	{
		/// <summary>
		/// Every value is read with the dictionary indexer, so each key this method touches must be
		/// present. A missing key throws KeyNotFoundException partway through, and the registers
		/// already set stay on nNode. String tests use ==, so matching is exact and case-sensitive,
		/// and any unmatched value falls to the final else of its chain.
		/// </summary>
		public static void WriteSubNodesToGraphNodesFromAD241x(Dictionary<string, string> ExportNodeParam, ref ADI_A2B_NODE nNode, A2bSdkEvents sdkEvents)
		{
			// Because this is a new properties object, each |= and &= below acts on that object's
			// initial values, not on anything the node held before. Lines that only OR bits in
			// give the intended field value only when those bits start clear.
			nNode.oProperties = new ADI_A2B_NODE_PROPERTIES();
			// Part checks compare the enum member's name as text against the string literals
			// below.
			string partNumber = nNode.Policy.ePartNum.ToString();
			// All three sub-node flags are inverted. "high" stores 0, and every other value,
			// including an empty string, stores 1.
			if (ExportNodeParam["atdectenable"] == "high")
			{
				nNode.oSubNodePrgRegSettings.nI2SReg = 0;
			}
			else
			{
				nNode.oSubNodePrgRegSettings.nI2SReg = 1;
			}
			if (ExportNodeParam["pinconfigenable"] == "high")
			{
				nNode.oSubNodePrgRegSettings.nPinConfigReg = 0;
			}
			else
			{
				nNode.oSubNodePrgRegSettings.nPinConfigReg = 1;
			}
			if (ExportNodeParam["ratecontrolenable"] == "high")
			{
				nNode.oSubNodePrgRegSettings.nRateReg = 0;
			}
			else
			{
				nNode.oSubNodePrgRegSettings.nRateReg = 1;
			}
			// The I2S, sync offset and CLK2 settings apply only to these five part names. For any
			// other part, AD2410PC among them, those fields keep their initial values and their
			// keys are not read at all.
			if (partNumber == "AD2410" || partNumber == "AD2402" || partNumber == "AD2420" || partNumber == "AD2430" || partNumber == "AD2440")
			{
				// This chain writes a 3-bit code into the low bits of I2SGCFG. The ratios 0.5x to
				// 32x map to codes 0 to 6, one step per doubling, and any unlisted string gives 7.
				// Because the code is ORed in, "0.5xfi" leaves the field unchanged.
				if (ExportNodeParam["i2sclkratio"] == "0.5xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x0;
				}
				else if (ExportNodeParam["i2sclkratio"] == "1xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x1;
				}
				else if (ExportNodeParam["i2sclkratio"] == "2xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x2;
				}
				else if (ExportNodeParam["i2sclkratio"] == "4xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x3;
				}
				else if (ExportNodeParam["i2sclkratio"] == "8xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x4;
				}
				else if (ExportNodeParam["i2sclkratio"] == "16xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x5;
				}
				else if (ExportNodeParam["i2sclkratio"] == "32xfi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x6;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x7;
				}

				// The sync source is ORed into I2SRATE: "mcfsync" adds nothing,
				// "superframelrssync" adds 5, and any other value adds 6.
				if (ExportNodeParam["apllsyncmux"] == "mcfsync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x0;
				}else if (ExportNodeParam["apllsyncmux"] == "superframelrssync")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x5;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x6;
				}


				// The remaining I2SGCFG bits are set this way. 0x10 is set when output pin 1 is
				// "disable". 0x20 is cleared only for legacy daisy-chain. 0x80 is set unless
				// force-header is "enable". 0x40 is set only when the parallel bus is "enable".
				// Starting from zero, "4xfi" with pin 1 disabled, a non-legacy scheme,
				// force-header not enabled and the parallel bus enabled gives
				// 0x3|0x10|0x20|0x80|0x40 = 0xF3.
				if (ExportNodeParam["i2stdmoutputenablepin1"] == "disable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x10;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x00;
				}

				if (ExportNodeParam["ad242xheaderdetectionscheme"] == "legacydaisychain")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= unchecked((ushort)~0x20);
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x20;
				}

				if (ExportNodeParam["ad242xforceheaderenable"] == "enable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= unchecked((ushort)~0x80);
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x80;
				}

				if (ExportNodeParam["ad242xparallelbusenable"] == "enable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG |= 0x40;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SGCFG &= unchecked((ushort)~0x40);
				}
				// Substring(2) drops the first two characters, which should be a "0x" prefix, and
				// the rest is parsed as hex. A string shorter than two characters throws
				// ArgumentOutOfRangeException. Non-hex or empty remaining text throws
				// FormatException, and a value above 0xFFFF throws OverflowException. This offset
				// is ORed in, whereas the later hex fields are assigned outright.
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_SYNCOFFSET |= UInt16.Parse(ExportNodeParam["syncoffset"].Substring(2), NumberStyles.AllowHexSpecifier);

				// The I2SCFG inversion bits use opposite defaults. The two tdm keys set 0x8 and
				// 0x80 unless the value is "disable". The clock and LR keys set 0x4 and 0x40 only
				// for "enable".
				if (ExportNodeParam["i2stdmbickinvert"] == "disable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x8);
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x8;
				}

				if (ExportNodeParam["i2stdmlrckinvert"] == "disable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x80);
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x80;
				}

				if (ExportNodeParam["i2sclkinvert"] == "enable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x4;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x4);
				}

				if (ExportNodeParam["i2slrinvert"] == "enable")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x40;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x40);
				}

				// Only the exact text "6.144" sets 0x40 in I2SRATE. Any other spelling, such as
				// "6.1440", clears it.
				if (ExportNodeParam["i2sratemhz"] == "6.144")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE |= 0x40;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SRATE &= unchecked((ushort)~0x40);
				}

				// Any pin-5 usage other than "clk2input" ORs 1 into CLK2CFG. The GPIO5 chain
				// further down reads a different key.
				if (ExportNodeParam["ad242xgpio5pinusage"] == "clk2input")
				{
					nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (UInt16)0x0;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_AD242X0_CLK2CFG |= (UInt16)0x1;
				}
			}

			// This field is set for every part and is assigned rather than ORed, so it replaces
			// the whole field.
			nNode.oProperties.nCTLRegister.nREG_A2B_RESPCYCS = UInt16.Parse(ExportNodeParam["respondertocontrollertransmitdelay"].Substring(2), NumberStyles.AllowHexSpecifier);
			// Slot counts are read only for these three part names, which is a different list from
			// the I2S block. AD2402, AD2420 and AD2430 skip them, while AD2410PC reads them.
			if (partNumber == "AD2410" || partNumber == "AD2410PC" || partNumber == "AD2440")
			{
				nNode.oProperties.nCTLRegister.nREG_A2B_UPSLOTS = UInt16.Parse(ExportNodeParam["upstreamslotstx"].Substring(2), NumberStyles.AllowHexSpecifier);
				nNode.oProperties.nCTLRegister.nREG_A2B_DNSLOTS = UInt16.Parse(ExportNodeParam["downstreamslotsrx"].Substring(2), NumberStyles.AllowHexSpecifier);
			}

			// I2CCFG bit 0x1 is set unless the value is "disable", and bit 0x4 is set unless the
			// mode is "lrsyncmode". An unrecognised string therefore turns both bits on.
			if (ExportNodeParam["i2cfastmodeenable"] == "disable")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= unchecked((ushort)~0x1);
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x1;
			}

			if (ExportNodeParam["i2clfmmode"] == "lrsyncmode")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG &= unchecked((ushort)~0x4);
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2CCFG |= 0x4;
			}

			// LDNSLOTS and LUPSLOTS come from the two keys that differ only in their trailing 1 or
			// 2. All three fields are assigned whole for every part.
			nNode.oProperties.nCTLRegister.nREG_A2B_BCDNSLOTS = UInt16.Parse(ExportNodeParam["controllerbpsbackchanneldnslotsrxtx1"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nCTLRegister.nREG_A2B_LDNSLOTS = UInt16.Parse(ExportNodeParam["controllerbpsmasterchanneldnslotsrxtx1"].Substring(2), NumberStyles.AllowHexSpecifier);
			nNode.oProperties.nCTLRegister.nREG_A2B_LUPSLOTS = UInt16.Parse(ExportNodeParam["controllerbpsmasterchanneldnslotsrxtx2"].Substring(2), NumberStyles.AllowHexSpecifier);

			// With only AllowDecimalPoint, float.Parse uses the current culture's decimal
			// separator and rejects signs, exponents, group separators and surrounding whitespace.
			// So "12.5" parses where the separator is a dot but throws FormatException where it is
			// a comma.
			nNode.Policy.nAsideCableLen = float.Parse(ExportNodeParam["ftmcablelength"], NumberStyles.AllowDecimalPoint);

			// GPIO pins 0 to 6 share one layout: pin n owns bit 1<<n (0x1 up to 0x40) in GPIOIEN,
			// GPIOOEN, PINTEN, PINTINV and GPIODAT. "disable" clears both enable bits, "input"
			// sets the input enable and clears the output enable, and the output path sets the
			// output enable.
			if (ExportNodeParam["ad242xgpio0pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x1);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x1);
			}
			else if (ExportNodeParam["ad242xgpio0pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x1;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x1);
				// PINTEN gets the pin bit only for "enable". PINTINV is cleared only for
				// "activelow", so any other polarity text sets it. The same rule holds for every
				// pin below.
				if (ExportNodeParam["ad242xgpio0input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x1;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x1);
				}

				if (ExportNodeParam["ad242xgpio0interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x1);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x1;
				}
			}
			else
			{
				// Pins 0 and 1 have no alternate function, so every value other than "disable" and
				// "input" is treated as output. GPIODAT gets the pin bit only for "activehigh".
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x1;
				if (ExportNodeParam["ad242xgpio0output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x1;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x1);
				}
			}

			if (ExportNodeParam["ad242xgpio1pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x2);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x2);
			}
			else if (ExportNodeParam["ad242xgpio1pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x2;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x2);
				if (ExportNodeParam["ad242xgpio1input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x2;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x2);
				}

				if (ExportNodeParam["ad242xgpio1interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x2);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x2;
				}
			}
			else
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x2;
				if (ExportNodeParam["ad242xgpio1output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x2;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x2);
				}
			}


			// From pin 2 on, each pin also has an alternate-function bit in another register, and
			// every GPIO branch clears it. For pin 2 this is CLKCFG bit 0x1.
			if (ExportNodeParam["ad242xgpio2pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x4);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x4);
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG &= unchecked((ushort)~0x1);
			}
			else if (ExportNodeParam["ad242xgpio2pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x4;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x4);
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG &= unchecked((ushort)~0x1);

				if (ExportNodeParam["ad242xgpio2input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x4;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x4);
				}

				if (ExportNodeParam["ad242xgpio2interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x4);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x4;
				}
			}
			else if (ExportNodeParam["ad242xgpio2pin"] == "output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x4;
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG &= unchecked((ushort)~0x1);
				if (ExportNodeParam["ad242xgpio2output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x4;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x4);
				}
			}
			else
			{
				// Any pin-2 value other than "disable", "input" and "output" selects the alternate
				// function. This branch only sets the CLKCFG bit and leaves the pin's GPIOIEN and
				// GPIOOEN bits as they were.
				nNode.oProperties.nPINIORegister.nREG_A2B_CLKCFG |= 0x1;
			}

			// Pin 3 pairs with I2SCFG bit 0x1 and pin 4 with I2SCFG bit 0x2. Both follow the same
			// four-way pattern as pin 2.
			if (ExportNodeParam["ad242xgpio3pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x8);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x8);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x1);
			}
			else if (ExportNodeParam["ad242xgpio3pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x8;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x8);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x1);
				if (ExportNodeParam["ad242xgpio3input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x8;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x8);
				}
				if (ExportNodeParam["ad242xgpio3interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x8);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x8;
				}
			}
			else if (ExportNodeParam["ad242xgpio3pin"] == "output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x8;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x1);
				if (ExportNodeParam["ad242xgpio3output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x8;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x8);
				}
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x1;
			}

			if (ExportNodeParam["ad242xgpio4pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x10);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x10);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x2);
			}
			else if (ExportNodeParam["ad242xgpio4pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x10;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x10);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x2);
				if (ExportNodeParam["ad242xgpio4input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x10;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x10);
				}
				if (ExportNodeParam["ad242xgpio4interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x10);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x10;
				}
			}
			else if (ExportNodeParam["ad242xgpio4pin"] == "output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x10;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x2);
				if (ExportNodeParam["ad242xgpio4output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x10;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x10);
				}
			}
			else
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x2;
			}

			// Pins 5 and 6 each have two alternate functions. "tdmdoutput" sets an I2SCFG bit
			// (0x10 for pin 5, 0x20 for pin 6) and clears a PDMCTL bit (0x1 or 0x4). Any other
			// unlisted value sets that PDMCTL bit instead. Each GPIO branch clears both bits.
			if (ExportNodeParam["ad242xgpio5pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x20);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x20);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x10);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x1);
			}
			else if (ExportNodeParam["ad242xgpio5pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x20;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x20);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x10);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x1);
				if (ExportNodeParam["ad242xgpio5input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x20;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x20);
				}

				if (ExportNodeParam["ad242xgpio5interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x20);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x20;
				}
			}
			else if (ExportNodeParam["ad242xgpio5pin"] == "output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x20;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x10);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x1);
				if (ExportNodeParam["ad242xgpio5output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x20;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x20);
				}
			}
			else if (ExportNodeParam["ad242xgpio5pin"] == "tdmdoutput")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x10;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x1);
			}
			else
			{
				// A pin-5 value outside the four listed strings lands here. It sets only PDMCTL
				// bit 0x1 and leaves the I2SCFG 0x10 bit at its initial state.
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x1;
			}

			if (ExportNodeParam["ad242xgpio6pin"] == "disable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN &= unchecked((ushort)~0x40);
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x40);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x20);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x04);
			}
			else if (ExportNodeParam["ad242xgpio6pin"] == "input")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOIEN |= 0x40;
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN &= unchecked((ushort)~0x40);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x20);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x04);
				if (ExportNodeParam["ad242xgpio6input"] == "enable")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN |= 0x40;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTEN &= unchecked((ushort)~0x40);
				}
				if (ExportNodeParam["ad242xgpio6interruptpinpolarity"] == "activelow")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV &= unchecked((ushort)~0x40);
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_PINTINV |= 0x40;
				}
			}
			else if (ExportNodeParam["ad242xgpio6pin"] == "output")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_GPIOOEN |= 0x40;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG &= unchecked((ushort)~0x20);
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x4);
				if (ExportNodeParam["ad242xgpio6output"] == "activehigh")
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT |= 0x40;
				}
				else
				{
					nNode.oProperties.nPINIORegister.nREG_A2B_GPIODAT &= unchecked((ushort)~0x40);
				}
			}
			else if (ExportNodeParam["ad242xgpio6pin"] == "tdmdoutput")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2SCFG |= 0x20;
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x04);
			}
			else
			{
				// This is the pin-6 counterpart of the branch above: it sets PDMCTL 0x04 and
				// leaves I2SCFG 0x20 untouched.
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x04;
			}
			// PINCFG bit 0x1 is set only for "enable".
			if (ExportNodeParam["ad242xspiclockout"] == "enable")
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG |= 0x1;
			}
			else
			{
				nNode.oProperties.nPINIORegister.nREG_A2B_PINCFG &= unchecked((ushort)~0x1);
			}

			// AD2402 skips this whole PDMCTL block and never reads its keys. Every other part name
			// goes through it, including names not listed anywhere above.
			if (partNumber != "AD2402")
			{
				// Both delay keys compare against the literal "0x5". That value leaves the bit as
				// it was, and any other text ORs in 0x2 for delay 0 or 0x8 for delay 1. Neither
				// branch clears the bit.
				if (ExportNodeParam["tdmdelay0"] == "0x5")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x0;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x2;
				}

				if (ExportNodeParam["tdmdelay1"] == "0x5")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x0;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x8;
				}

				if (ExportNodeParam["pdmpinconfig"] == "shortslotmode")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x10;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL &= unchecked((ushort)~0x10);
				}
				// The rate limit is a 3-bit code in bits 5 to 7 of PDMCTL and is ORed in. "fi"
				// adds nothing, "2fi" to "32fi" add 0x20 to 0xA0 in steps of 0x20, and any other
				// value adds 0xC0. Starting from zero, with only pin 5 on PDM (0x1), delay 0 not
				// "0x5" (0x2) and "8fi" (0x60), the result is 0x63.
				if (ExportNodeParam["pdmdatafinalratelimit"] == "fi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x0;
				}else if (ExportNodeParam["pdmdatafinalratelimit"] == "2fi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x20;
				}
				else if (ExportNodeParam["pdmdatafinalratelimit"] == "4fi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x40;
				}
				else if (ExportNodeParam["pdmdatafinalratelimit"] == "8fi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x60;
				}
				else if (ExportNodeParam["pdmdatafinalratelimit"] == "16fi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0x80;
				}else if (ExportNodeParam["pdmdatafinalratelimit"] == "32fi")
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0xA0;
				}
				else
				{
					nNode.oProperties.nI2CI2SRegister.nREG_A2B_PDMCTL |= 0xC0;
				}
			}

			// Interrupt mask bits are set only for the exact value "enable". INTMSK0 bits 0x1 to
			// 0x40 follow the int0 to int6 keys in order.
			if (ExportNodeParam["upintmaskint0tsswitchover"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x1;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x1);
			}
			if (ExportNodeParam["upintmaskint1crc2failure"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x2;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x2);
			}

			if (ExportNodeParam["upintmaskint2outoflocktimeout"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x4;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x4);
			}

			if (ExportNodeParam["upintmaskint3pllunlock"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x8;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x8);
			}

			if (ExportNodeParam["upintmaskint4loopbackcrcfailure"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x10;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x10);
			}

			if (ExportNodeParam["upintmaskint5loopbackdatafailure"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x20;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x20);
			}

			if (ExportNodeParam["upintmaskint6datacrcfailure"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 |= 0x40;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK0 &= unchecked((ushort)~0x40);
			}

			// INTMSK1 bit n follows key int(n+8), so int8 sets 0x1 and int14 sets 0x40. No int7
			// key is read.
			if (ExportNodeParam["upintmaskint8execption1"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x1;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x1);
			}

			if (ExportNodeParam["upintmaskint9execption2"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x2;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x2);
			}

			if (ExportNodeParam["upintmaskint10execption3"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x4;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x4);
			}

			if (ExportNodeParam["upintmaskint11execption4txshortcircuit"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x8;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x8);
			}

			if (ExportNodeParam["upintmaskint12execption5txopencircuit"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x10;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x10);
			}

			if (ExportNodeParam["upintmaskint13execption6rxshortcircuit"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x20;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x20);
			}

			if (ExportNodeParam["upintmaskint14execption7rxopencircuit"] == "enable")
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 |= 0x40;
			}
			else
			{
				nNode.oProperties.nINTRegister.nREG_A2B_INTMSK1 &= unchecked((ushort)~0x40);
			}

			// Switch control uses the same three-part list as the slot counts.
			if (partNumber == "AD2410" || partNumber == "AD2410PC" || partNumber == "AD2440")
			{
				nNode.oProperties.nCTLRegister.nREG_A2B_SWCTL = UInt16.Parse(ExportNodeParam["switchcontrol"].Substring(2), NumberStyles.AllowHexSpecifier);
			}

			// These test, error and PLL registers are assigned whole from hex text for every part,
			// replacing whatever the new properties object held.
			nNode.oProperties.nPRBSRegister.nREG_A2B_TESTMODE = UInt16.Parse(ExportNodeParam["testmode"].Substring(2), NumberStyles.AllowHexSpecifier);

			nNode.oProperties.nINTRegister.nREG_A2B_BECCTL = UInt16.Parse(ExportNodeParam["berrctl"].Substring(2), NumberStyles.AllowHexSpecifier);

			nNode.oProperties.nI2CI2SRegister.nREG_A2B_ERRMGMT = UInt16.Parse(ExportNodeParam["errormanagement"].Substring(2), NumberStyles.AllowHexSpecifier);

			nNode.oProperties.nI2CI2SRegister.nREG_A2B_PLLCTL = UInt16.Parse(ExportNodeParam["pllcontrol"].Substring(2), NumberStyles.AllowHexSpecifier);

			// I2STEST uses the five-part list of the I2S block, so AD2410PC skips it. Its value is
			// read from the "i2ctest" key.
			if (partNumber == "AD2410" || partNumber == "AD2402" || partNumber == "AD2420" || partNumber == "AD2430" || partNumber == "AD2440")
			{
				nNode.oProperties.nI2CI2SRegister.nREG_A2B_I2STEST = UInt16.Parse(ExportNodeParam["i2ctest"].Substring(2), NumberStyles.AllowHexSpecifier);
			}

			nNode.oProperties.nINTRegister.nREG_A2B_GENERR = UInt16.Parse(ExportNodeParam["generalerrorstatus"].Substring(2), NumberStyles.AllowHexSpecifier);

			nNode.oProperties.nINTRegister.nREG_A2B_RAISE = UInt16.Parse(ExportNodeParam["interruptraisestatus"].Substring(2), NumberStyles.AllowHexSpecifier);

			// The device count is hex text like the other fields. For example, "0x03" means three
			// peripherals, whose keys then run from pip0 to pip2.
			UInt16 numConnectedDevs = UInt16.Parse(ExportNodeParam["connecteddevices"].Substring(2), NumberStyles.AllowHexSpecifier);
			// If the count in the map differs from the node's current count, a message is appended
			// to the exceptions string and shown with sdkEvents, and the method returns. The
			// register changes made above stay on the node, and its connected-device list is left
			// alone.
			if (nNode.nConnectedToCount != numConnectedDevs)
			{
				string nodeID = "";
				if (((nNode.nID & 0xFF00) >> 8) == 0)
				{
					nodeID += "0x00" + (nNode.nID & 0x00FF).ToString();
				}
				else
				{
					nodeID += "0x" + (nNode.nID & 0x00FF).ToString() + nodeID + (nNode.nID & 0x00FF).ToString();
				}

				exceptions += "Update pin signal exception for Node: " + nodeID + " error...";
				MessageBox.Show(exceptions, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, sdkEvents);
				return;
			}
			// Execution reaches this line only when nConnectedToCount already equals
			// numConnectedDevs.
			nNode.nConnectedToCount = numConnectedDevs;

			// The index i is used both to read the just-added entry and to build its keys pip0 to
			// pip(n-1). Setting the count above emptied nConnectedTo, so the indices line up. A
			// count of zero adds nothing.
			for (int i = 0; i < numConnectedDevs; i++)
			{
				// Each entry gets its own new PeriProp, so no two peripherals share a property
				// object.
				RALDAREN_A2B_CONNECTED_DEVICE nConnectedToDevice = new RALDAREN_A2B_CONNECTED_DEVICE(new PeriProp());
				nNode.nConnectedTo.Add(nConnectedToDevice);
				// PrmInterfaceInUse is 1 only for "enable" and 0 for any other text.
				if (ExportNodeParam["pip" + i.ToString() + "programenable"] == "enable") { nNode.nConnectedTo[i].Prop.PrmInterfaceInUse = 1; } else { nNode.nConnectedTo[i].Prop.PrmInterfaceInUse = 0; }
				// The peripheral address uses the same prefix strip and hex parse: "0x50" gives
				// 0x50, which is 80.
				nNode.nConnectedTo[i].Prop.I2CAddress = UInt16.Parse(ExportNodeParam["pip" + i.ToString() + "i2caddress"].Substring(2), NumberStyles.AllowHexSpecifier);
				nNode.nConnectedTo[i].Prop.PeripheralName = ExportNodeParam["pip" + i.ToString() + "peripheralname"];
				// The ternary yields 1 or 0, and the != 0 comparison turns it back into a bool, so
				// only "enable" gives true.
				nNode.nConnectedTo[i].Prop.ProgDuringDiscovery = (ExportNodeParam["pip" + i.ToString() + "programduringdiscovery"] == "enable" ? 1 : 0) != 0;
				// The path is set to empty only for "disable". Any other value reads the prmpath
				// key, which must then exist, including a value that left ProgDuringDiscovery
				// false above.
				nNode.nConnectedTo[i].Prop.ProgrammingFile = ExportNodeParam["pip" + i.ToString() + "programduringdiscovery"] == "disable" ? "" : ExportNodeParam["pip" + i.ToString() + "prmpath"];
			}

		}
	}
}
