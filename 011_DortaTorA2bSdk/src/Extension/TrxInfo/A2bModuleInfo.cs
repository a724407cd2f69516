/*
 * Describes a module's feature storage layout as fixed data: a table mapping transceiver part
 * names to indices 0 to 5, and a table of five blocks keyed by ModuleInfoBlockType. Each block has
 * a display name, a start address and an ordered list of labelled fields with sizes.
 * ModuleInfoBlock and ModuleInfoField only carry these values, and nothing here reads hardware.
 * Code reading the card can look up a block, pass its Address to the read, then walk itemsList in
 * order to split the result. Every block's list opens with a read ID field and ends with a size-1
 * "Block Defined to Follow" field.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    /// <summary>
    /// Property initializers fill both tables, so each new instance builds its own dictionaries and
    /// lists, and the setters can replace a whole table. If fields are packed in list order, a
    /// running sum of sizes gives each offset. In the Configuration Header at 0, Vendor ID sits at
    /// 1, Product ID at 3, Reserved at 15 and Block Defined to Follow at 31, for a total of 32.
    /// That is 0x20, the Module Information Block's address. Some entries carry -1 instead of a
    /// size, and the unit block's Address is -1, so such a sum holds only up to the first of them.
    /// </summary>
    public class A2bModuleInfo
    {
        // List of all the different Transceiver options
        public Dictionary<string, int> DeviceType { get; set; } = new Dictionary<string, int>()
        {
        {"AD2428" , 0},
        {"ADIN2111" , 1},
        {"ADIN2428" , 2},
        {"ADIN2429" , 3},
        {"ADIN2433" , 4},
        {"ADIN2438" , 5}
        };

        /*
         This is part of the card which stores devices' features.
         The blockName is the section below it is taken from.
         The address needs to be passed into the read function.
         An items list is available below which has the information
         on sizing as well as the field that needs accessed
        */
        public Dictionary<ModuleInfoBlockType, ModuleInfoBlock> BLocksDict { get; set; } = new Dictionary<ModuleInfoBlockType, ModuleInfoBlock>()
{
        {ModuleInfoBlockType.Configuration_Header, new ModuleInfoBlock(){BlockName = "Configuration Header", Address = 00, itemsList = new List<ModuleInfoField>(){
            new ModuleInfoField(){content = "Json Read ID", size = 1},
            new ModuleInfoField(){content = "Vendor ID", size = 2},
            new ModuleInfoField(){content = "Product ID", size = 2},
            new ModuleInfoField(){content = "Model", size = 2},
            new ModuleInfoField(){content = "HW Revision", size = 2},
            new ModuleInfoField(){content = "Json File Version", size = 2},
            new ModuleInfoField(){content = "Json Managed Size", size = 2},
            new ModuleInfoField(){content = "Header Extended Field", size = 2},
            new ModuleInfoField(){content = "Reserved", size = 16},
            new ModuleInfoField(){content = "Block Defined to Follow", size = 1}}} },

{ 

        ModuleInfoBlockType.Module_Information_Block, new ModuleInfoBlock(){BlockName = "Module Information Block", Address = 0x20, itemsList = new List<ModuleInfoField>(){
            new ModuleInfoField(){content = "JSON Read ID", size = 1},
            new ModuleInfoField(){content = "FMC Version", size = 1},
            new ModuleInfoField(){content = "Reserved (0x00)", size = 1},
            new ModuleInfoField(){content = "Number of Header Blocks", size = 1},
            new ModuleInfoField(){content = "Header Length", size = 2},
            new ModuleInfoField(){content = "Free Header Length", size = 2},
            new ModuleInfoField(){content = "Reserved (0x00)", size = 1},
            new ModuleInfoField(){content = "Module Manufacturer ID", size = 2},
            new ModuleInfoField(){content = "Module Serial ID", size = 2},
            new ModuleInfoField(){content = "Module Descriptive String ", size = 60},
            new ModuleInfoField(){content = "Module Manufacture Date (UTC Epoch time in seconds)", size = 4},
            new ModuleInfoField(){content = "Module SKU ID", size = 1},
            new ModuleInfoField(){content = "Module Date Code", size = 2},
            new ModuleInfoField(){content = "Module Variant", size = 2},
           
            new ModuleInfoField(){content = "Module PCB Revision", size = 1},
            new ModuleInfoField(){content = "Module PCB Materials", size = 1},
            new ModuleInfoField(){content = "PCB Assembler ID", size = 1},
            new ModuleInfoField(){content = "Module Vendor Specific Flags", size = 1},
            new ModuleInfoField(){content = "Number of Configurations Field", size = 2},
            new ModuleInfoField(){content = "Number of Required Configurations", size = 1},
            
            new ModuleInfoField(){content = "Module Fruz Interface 1 Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 2 Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 3 Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 4 Count", size = 1},
            
            
            new ModuleInfoField(){content = "Module Fruz Interface 1 Type", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 1 Pair A Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 1 Pair B Count", size = 1},
            
            
            new ModuleInfoField(){content = "Module Fruz Interface 2 Type", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 2 Pair A Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 2 Pair B Count", size = 1},
            
            
            new ModuleInfoField(){content = "Module Fruz Interface 3 Type", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 3 Pair A Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 3 Pair B Count", size = 1},
            
            new ModuleInfoField(){content = "Module Fruz Interface 4 Type", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 4 Pair A Count", size = 1},
            new ModuleInfoField(){content = "Module Fruz Interface 4 Pair B Count", size = 1},
            
            new ModuleInfoField(){content = "Module Extended Field 1", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 2", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 3", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 4", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 5", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 6", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 7", size = 2},
            new ModuleInfoField(){content = "Module Extended Field 8", size = 2},
            new ModuleInfoField(){content = "Module Extended Field 9", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 10", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 11", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 12", size = 1},
            new ModuleInfoField(){content = "Module Extended Field 13", size = 1},
            
            new ModuleInfoField(){content = "Carrier ECID Size", size = 2},
            new ModuleInfoField(){content = "Carrier ECID Content", size = 32},
            new ModuleInfoField(){content = "Carrier ECID CRC", size = 8},
            new ModuleInfoField(){content = "Module ECID Content", size = 32},
            new ModuleInfoField(){content = "Module ECID CRC", size = 8},
            new ModuleInfoField(){content = "Project ECID Size", size = 2},
            new ModuleInfoField(){content = "Project ECID Content", size = 32},
            new ModuleInfoField(){content = "Project ECID CRC", size = 8},
            new ModuleInfoField(){content = "Personality ECID Content", size = 32},
            new ModuleInfoField(){content = "Personality ECID CRC", size = 8},
            new ModuleInfoField(){content = "Block Defined to Follow", size = 1}}} },

{ 

        ModuleInfoBlockType.Peripheral_Information_BLock, new ModuleInfoBlock(){BlockName = "Peripheral Block", Address = 0x400, itemsList = new List<ModuleInfoField>(){
            new ModuleInfoField(){content = "JSON Read ID", size = 1},
            new ModuleInfoField(){content = "Version", size = 1},
            new ModuleInfoField(){content = "Reserved (0x00)", size = 1},
            new ModuleInfoField(){content = "Configuration Block Count", size = 2},
            new ModuleInfoField(){content = "Block Defined to Follow", size = 1}}} },
{ 

        ModuleInfoBlockType.Peripheral_Configuration_Block, new ModuleInfoBlock(){BlockName = "Peripheral Configuration Block", Address = 0x410, itemsList = new List<ModuleInfoField>(){
            new ModuleInfoField(){content = "Json Read ID", size = 1},
            new ModuleInfoField(){content = "FMC Version", size = 1},
            new ModuleInfoField(){content = "Reserved (0x00)", size = 1},
            new ModuleInfoField(){content = "Configuration Block Size", size = -1},
            new ModuleInfoField(){content = "JSON Managed Configuration Name", size = 64},
            new ModuleInfoField(){content = "Peripheral Device Type", size = 1},
            new ModuleInfoField(){content = "Secondary Device Type", size = 1},
            new ModuleInfoField(){content = "Number of Interrupt Controllers", size = 1},
            new ModuleInfoField(){content = "Number of Endpoint Configurations", size = 1},
            new ModuleInfoField(){content = "Configuration Resource type", size = 1},
            new ModuleInfoField(){content = "Max Control Bus Speed Supported", size = 1},
            new ModuleInfoField(){content = "Max Data Bus Speed Supported", size = 1},
            new ModuleInfoField(){content = "Fallback Support Bits", size = 1},
            new ModuleInfoField(){content = "Peripheral Extended Field", size = 1},
            new ModuleInfoField(){content = "Block Defined to Follow", size = 1}}} },
{ 

        ModuleInfoBlockType.Peripheral_Configuration_Units, new ModuleInfoBlock(){BlockName = "Peripheral Configuration Unit Block", Address = -1, itemsList = new List<ModuleInfoField>(){
            new ModuleInfoField(){content = "Json Read ID", size = 1},
            new ModuleInfoField(){content = "FMC Version", size = 1},
            new ModuleInfoField(){content = "Reserved (0x00)", size = 1},
            new ModuleInfoField(){content = "Configuration Data", size = -1},
            new ModuleInfoField(){content = "Reserved", size = 1},
            new ModuleInfoField(){content = "Unit Extended Field", size = 1},
            new ModuleInfoField(){content = "Block Defined to Follow", size = 1}}} }};

    }
}
