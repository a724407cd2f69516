/*
 * Holds one bit field's unshifted mask, lowest bit position and register address, plus two-way
 * maps between enum descriptions and values; description keys ignore case.
 */
using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public class BitFieldInfo
    {
        public uint Mask;
        public uint Position;
        public uint RegAddr;
        public Dictionary<string, uint> FieldvalByEnum;
        public Dictionary<uint, string> FieldEnumByValue;

        public BitFieldInfo()
        {
            FieldvalByEnum = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
            FieldEnumByValue = new Dictionary<uint, string>();
        }
    }
}
