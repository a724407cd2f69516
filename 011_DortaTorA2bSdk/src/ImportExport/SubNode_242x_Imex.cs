/*
 * Holds reference text for one part of a partial class: a document name and a verbatim block of
 * notes on the exported configuration text, register conventions such as hardcoded DNA and Device
 * ID values, and the //: keys that switch on special subnode loading.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DortaTor.A2bSdk.ImportExport {
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// A plain public static field rather than a const or readonly value, so any caller can
        /// reassign it and every later reader sees the new name.
        /// </summary>
        public static string DocName = "2242_2243_2244_Imex_Description";
        /// <summary>
        /// As a verbatim string, it begins with the line break right after the opening quote, keeps
        /// every source line break and leading space, and would need any double quote written
        /// twice. Its text records that the first ten exported lines are comments, that register
        /// names are not exported, and each //: key with its parameters; nothing in this file
        /// parses these keys.
        /// </summary>
        public static string exceptions = @"
Contained in this section is a list of non-standard A2b Configuration
Tool implementation details that we have found that may be useful

Line 1-10 of the exported text are comments
Critical Register Values: The presence of these register settings are not optional for proper subnode operation
Register Names are not exported.  See the A2b register definition file or the A2bSdk API documentation for the register name
DNA: The presence of a 0x40 register followed by 6, 0x41 registers denotes a hardcoded DNA value
Device ID: The presence of a 0x42 register followed by a 2, 0x43 register denotes a software derived Device Address (not user settable) (2243, 2244, 2253 and 2255 devices are configured using these registers and is a configuration option of 2242 and 2252 devices)
//:The line containing //:?Parameters are used to enable special processing for subnode loading
//:ExternalRegisters Parameterless key used to enable subnode loading of register settings between the //:ExternalRegisters to  //:End block of code  
//:NonVolatileMemory Parameterless key used to enable subnode loading of nonvolatile memory settings subsequent to the //:NonVolatileMemory key and before the next key
//:RNGBDRate (250Mbps), (125Mbps) Selects the 2Ra datarate of a 2242 or 2252 device
//:IsADI2242and2253 no parameters  This is for use with ADAU1452 Master Board Node 1: Tells PGE to ignore checksum requirement and no device ID
//:PVDDOffset Parameter is 4Byte Hex value for Device Specific register which is the 2's complement offset value between  PVDD_DET voltage and external PVDD voltage. 
//:FDLActive Parameter is 2 Byte value 255 is inactive, 0-127 is active and 2 if codecMode
//:ForceRingGuard Parameters are: No value, True, False 
//:Codec2183Inputs A float value defining the number of Codec input (Rx) channels supported when a 2183, 2185 or 2188 device in codec mode is used as a downstream A2B node. This is a temporary solution special configuration parameter, eventually replaced by an XSG or nXSG register access
//:Codec2183Outputs A float value defining the number of Codec output (Tx) channels supported when a 2183, 2185 or 2188 device in codec mode is used as a downstream A2B node. This is a temporary solution special configuration parameter, eventually replaced by an XSG or nXSG register access
//:Codec2183Mode  this is the Rx BondID setting of 2183, 2185 or 2188 device in codec mode. This is a temporary solution special configuration parameter, eventually replaced by an XSG or nXSG register access
//:Codec2183Master 1 for 2183 Master.  Even though Codec mode is only supported in slave mode, the 2183 Master value is used to compute Switching frequency for a given DSP clock frequency;
//:usageNotes The parameter follows the colon and is not parsed, for documentation";
    }
}
