/*
 * Builds in-memory lookup tables over a register database of groups, so callers can find a
 * register's description, name, address, reset value and bit fields by address, register name or
 * bit-field name. The constructor runs InitDb once. InitDb walks the first register list of every
 * group and records the group and register index for each address. It also builds per-field
 * BitFieldInfo records and writable masks. Every later query reads these tables, and name keys
 * match without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public class A2bTrxDbQuery
    {
        private readonly aA2BRegDB[] _regDb;                                            // Database
        private Dictionary<uint, A2BRegNameValMap> _regNameByAddr;                      // Key: reg addr,  value: reg name + default value
        private Dictionary<uint, uint> _writableMasksByAddr;                            // Key: reg addr,  value: masks show which bits are writable, for write checking
        private Dictionary<uint, uint> _readableMasksByAddr;                            // Key: reg addr,  value: masks show which bits are readable, for read checking
        private Dictionary<string, uint> _regAddrByName;                                // Key: reg name,  value: reg addr
        private Dictionary<uint, Helper> _regToDbNavMap;                                // Key: reg addr,  value: the reg & bitfield info index in database
        private Dictionary<string, uint> _regByBitFieldName;                            // Key: bfName,    value: reg addr, for BitField program
        private Dictionary<string, BitFieldInfo> _bitFieldDictByName;                   // Key: bfName,    value: BitField info
        private Dictionary<uint, List<string>> _fieldInfoByReg;                         // key: regAddr,   value: available bit fields
        private Dictionary<string, uint> _regByFieldPos;                                // Key: bitfield position, value: register address

        /// <summary>
        /// Register names and reset values come from the caller's map, not from the database;
        /// InitDb must run here because all other queries read the tables it fills.
        /// </summary>
        public A2bTrxDbQuery(aA2BRegDB[] regDb, Dictionary<uint, A2BRegNameValMap> regNameByAddr)
        {
            _regDb = regDb;
            _regNameByAddr = regNameByAddr;
            InitDb();
        }

        /// <summary>
        /// Only a group's first register list is indexed, the same list InitDb walks, so the index
        /// pairs it stores stay valid here.
        /// </summary>
        public aA2BRegsstruct GetRegInfoByIndex(int group, int index)
        {
            return _regDb[group].aRegisters[0][index];
        }

        /// <summary>
        /// An address missing from the database throws KeyNotFoundException from the dictionary
        /// indexer.
        /// </summary>
        public aA2BRegsstruct GetRegInfoByAddr(uint regAddr)
        {
            Helper e = _regToDbNavMap[regAddr];
            return GetRegInfoByIndex(e.GroupIndex, e.RegisterIndex);
        }

        /// <summary>
        /// A field name that clashed during InitDb is found only under its "REG_FIELD" form.
        /// </summary>
        public aA2BRegsstruct GetRegInfoByFieldName(string fieldName)
        {
            var addr = _regByBitFieldName[fieldName];
            return GetRegInfoByAddr(addr);
        }
        /// <summary>
        /// Unlike the other lookups, an unknown name gives null instead of throwing.
        /// </summary>
        public BitFieldInfo GetFieldInfoByName(string fieldName)
        {
            if (_bitFieldDictByName.ContainsKey(fieldName))
                return _bitFieldDictByName[fieldName];
            return null;
        }
        public string GetRegNameByAddr(uint addr)
        {
            return _regNameByAddr[addr].sRegName;
        }
        public uint GetRegAddrByName(string regName)
        {
            return _regAddrByName[regName];
        }
        public uint GetResetValByAddr(uint addr)
        {
            return _regNameByAddr[addr].nResetRegVal;
        }
        /// <summary>
        /// Gives the field names in database order for the first register seen at this address, or
        /// null when the address is absent, because the missing-key exception is caught.
        /// </summary>
        public List<string> GetBitFieldInfo(uint addr)
        {
            try
            {
                return _fieldInfoByReg[addr];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills every table in one pass and returns false when any register address, register name
        /// or bit-field name repeats; the first occurrence wins in each table.
        /// </summary>
        private bool InitDb()
        {
            bool unique = true;
            _writableMasksByAddr = new Dictionary<uint, uint>();
            _readableMasksByAddr = new Dictionary<uint, uint>();
            _regAddrByName = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
            _regToDbNavMap = new Dictionary<uint, Helper>();
            _regByBitFieldName = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
            _bitFieldDictByName = new Dictionary<string, BitFieldInfo>(StringComparer.OrdinalIgnoreCase);
            _fieldInfoByReg = new Dictionary<uint, List<string>>();
            _regByFieldPos = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < _regDb.Count(); i++)
            {
                for (int j = 0; j < _regDb[i].aRegisters[0].Count; j++)
                {
                    var info = GetRegInfoByIndex(i,j);
                    var fieldForReg = new List<string>();
                    // For a repeated address, only the first register keeps its index pair and
                    // writable mask, but the later copy still adds names and fields below.
                    if (!_regToDbNavMap.ContainsKey(info.nRegAddr))
                    {
                        _regToDbNavMap.Add(info.nRegAddr, new Helper(i, j));
                        _writableMasksByAddr.Add(info.nRegAddr, GetRegWritableMask(info.aBitFields));
                    }
                    else
                        unique = false;

                    if (!_regAddrByName.ContainsKey(info.aReg))
                    {
                        _regAddrByName.Add(info.aReg, info.nRegAddr);
                    }
                    else
                        unique = false;

                    for (int x = 0; x < info.aBitFields.Count; x++)
                    {
                        var bitFieldName = info.aBitFields[x].aBitField;
                        var bitFieldInfo = GetBitFieldInfo(info.aBitFields[x], info.nRegAddr);

                        if (!_bitFieldDictByName.ContainsKey(bitFieldName))
                        {
                            _bitFieldDictByName.Add(bitFieldName, bitFieldInfo);
                            _regByBitFieldName.Add(bitFieldName, info.nRegAddr);
                        } // for bitFields that have the same name but belong to different registers (for example, CH / CLSC), they are set with the combination of register name and bit field name
                        else if (!_bitFieldDictByName.ContainsKey(info.aReg + "_" + bitFieldName))
                        {
                            // The fallback key joins register and field names, e.g. register
                            // "CTRL" with field "EN" gives "CTRL_EN"; if that key is taken too,
                            // the field gets no name entry.
                            _bitFieldDictByName.Add(info.aReg + "_" + bitFieldName, bitFieldInfo);
                            _regByBitFieldName.Add(info.aReg + "_" + bitFieldName, info.nRegAddr);
                            unique = false;
                        }
                        else unique = false;

                        // parameter j is the index of the register
                        if (info.aBitFields[x].aEnumElements.Count == 0 &&  !_regByFieldPos.ContainsKey(bitFieldName + j))
                        {
                            // The key appends the register's index within its group, e.g. field
                            // "EN" at index 5 gives "EN5"; because the index restarts in each
                            // group, the first group's entry wins.
                            _regByFieldPos.Add(bitFieldName + j, info.nRegAddr);
                        }

                        fieldForReg.Add(bitFieldName);
                    }

                    // Keeps the field list of the first register at an address and drops the lists
                    // of later duplicates.
                    if (!_fieldInfoByReg.ContainsKey(info.nRegAddr))
                        _fieldInfoByReg[info.nRegAddr] = fieldForReg;
                }
            }
            
            return unique;
        }

        /// <summary>
        /// Position is the field's lowest bit, and Mask covers width bits from bit 0 without being
        /// shifted, e.g. width 3 gives (1 &lt;&lt; 3) - 1 = 7.
        /// </summary>
        private BitFieldInfo GetBitFieldInfo(aA2BRegBitsstruct bitFieldInfoFromRealDb, uint addr)
        {
            BitFieldInfo rt = new BitFieldInfo();
            rt.Position = (uint)bitFieldInfoFromRealDb.nBitnum;
            rt.Mask = (uint)((1 << bitFieldInfoFromRealDb.nWidth) - 1);
            rt.RegAddr = addr;
            foreach (var enumElemStruct in bitFieldInfoFromRealDb.aEnumElements)
            {
                // Elements whose description is exactly "Reserved", compared case-sensitively, are
                // left out of both maps.
                if (enumElemStruct.sEnumDescr != "Reserved")
                {
                    // A repeated description is stored as "name_description" and dropped if that
                    // key is taken too; the value map keeps the first description for each value.
                    if(!rt.FieldvalByEnum.ContainsKey(enumElemStruct.sEnumDescr))
                        rt.FieldvalByEnum.Add(enumElemStruct.sEnumDescr, (uint)enumElemStruct.nEnumVal);
                    else if (!rt.FieldvalByEnum.ContainsKey(enumElemStruct.sName + "_" + enumElemStruct.sEnumDescr))
                        rt.FieldvalByEnum.Add(enumElemStruct.sName + "_" + enumElemStruct.sEnumDescr, (uint)enumElemStruct.nEnumVal);
                    
                    if(!rt.FieldEnumByValue.ContainsKey((uint)enumElemStruct.nEnumVal))
                        rt.FieldEnumByValue.Add((uint)enumElemStruct.nEnumVal, enumElemStruct.sEnumDescr);
                }
            }

            return rt;
        }

        /// <summary>
        /// Sets one bit per position of each public field whose name is not one of the reserved
        /// names below, compared case-sensitively; e.g. nBitnum 2 and width 3 set bits 2 to 4,
        /// giving 0x1C.
        /// </summary>
        private uint GetRegWritableMask(List<aA2BRegBitsstruct> bitfieldList)
        {
            uint regWMask = 0;
            for (int i = 0; i < bitfieldList.Count; i++)
            {
                if (bitfieldList[i].isPublic)
                {
                    var fieldName = bitfieldList[i].aBitField;
                    var begin = bitfieldList[i].nBitnum;
                    var width = bitfieldList[i].nWidth;
                    var start = begin;
                    var end = begin + width;

                    if (fieldName != "RESERVED" && fieldName != "ARESERVED" && fieldName != "BRESERVED" &&
                        fieldName != "CRESERVED" && fieldName != "DRESERVED" && fieldName != "ERESERVED" &&
                        fieldName != "FRESERVED" && fieldName != "GRESERVED" && fieldName != "HRESERVED" &&
                        fieldName != "IRESERVED" && fieldName != "RESERVED_1")
                    {
                        for (int k = start; k < end; k++)
                        {
                            regWMask |= (((uint)1) << k);
                        }
                    }
                }
            }
            return regWMask;
        }
    }

    /// <summary>
    /// Holds the group and register index pair that GetRegInfoByIndex takes.
    /// </summary>
    internal class Helper
    {
        internal int GroupIndex;
        internal int RegisterIndex;

        public Helper(int group, int register)
        {
            GroupIndex = group;
            RegisterIndex = register;
        }
    }
}
