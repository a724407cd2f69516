/*
 * Turns compact register tables into the aA2BRegDB group lists the register models use. G, Reg, F,
 * E and Bits8 are small factories for table literals. Build walks the groups by index and gathers
 * matching rows into fresh register and bit-field objects through MakeReg. Select instead prunes
 * an already built set by looking up each register's address in a table. Node types are bit flags,
 * so a row marked BOTH matches either a MAIN or a SUB request.
 */
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// One register row of a transceiver register table: group, node types it exists on, address,
    /// name, reset value and bit fields.
    /// </summary>
    internal sealed class A2bRegRow
    {
        /// <summary>
        /// Position in the groups array passed to Build, not a name.
        /// </summary>
        internal int Group;
        /// <summary>
        /// Bit mask of MAIN and SUB; a row matches a request when the two masks share a bit.
        /// </summary>
        internal int Nodes;
        internal uint Addr;
        internal string Name;
        internal uint Reset;
        /// <summary>
        /// One of RW, R, W or W1C; only R makes the built register read-only.
        /// </summary>
        internal string Access;
        internal string Desc;
        /// <summary>
        /// Reg's params argument makes this an empty array when no fields are passed.
        /// </summary>
        internal A2bFieldRow[] Fields;
    }

    internal sealed class A2bFieldRow
    {
        internal string Name;
        /// <summary>
        /// Lowest bit of the field within the register value.
        /// </summary>
        internal int Bit;
        internal int Width;
        internal string Access;
        internal string Desc;
        /// <summary>
        /// Each pair becomes one enum element whose minimum, maximum and value all equal the key.
        /// </summary>
        internal KeyValuePair<int, string>[] Enums;
    }

    internal sealed class A2bGroupRow
    {
        internal string Name;
        internal string Uid;
        internal string Desc;
        /// <summary>
        /// Copied to the group's isTabReq and to each register's isGrpReq.
        /// </summary>
        internal bool IsTab;
    }

    /// <summary>
    /// Builds aA2BRegDB sets from register tables. Every build makes new objects, so two models
    /// never share a register entry.
    /// </summary>
    internal static class A2bRegDbTable
    {
        internal const int MAIN = 1;
        internal const int SUB = 2;
        /// <summary>
        /// BOTH is 3, so (BOTH &amp; MAIN) and (BOTH &amp; SUB) are both nonzero.
        /// </summary>
        internal const int BOTH = MAIN | SUB;

        internal const string RW = "RW";
        internal const string R = "R";
        internal const string W = "W";
        internal const string W1C = "W1C";

        internal static A2bGroupRow G(string name, string uid, string desc, bool isTab = true)
        {
            return new A2bGroupRow { Name = name, Uid = uid, Desc = desc, IsTab = isTab };
        }

        internal static A2bRegRow Reg(int group, int nodes, uint addr, string name, uint reset, string access, string desc, params A2bFieldRow[] fields)
        {
            return new A2bRegRow { Group = group, Nodes = nodes, Addr = addr, Name = name, Reset = reset, Access = access, Desc = desc, Fields = fields };
        }

        internal static A2bFieldRow F(string name, int bit, int width, string access, string desc, params KeyValuePair<int, string>[] enums)
        {
            return new A2bFieldRow { Name = name, Bit = bit, Width = width, Access = access, Desc = desc, Enums = enums };
        }

        internal static KeyValuePair<int, string> E(int val, string desc)
        {
            return new KeyValuePair<int, string>(val, desc);
        }

        /// <summary>
        /// Eight one-bit fields named prefix + bit + suffix ("IO" 3 "DAT" is IO3DAT).
        /// </summary>
        internal static A2bFieldRow[] Bits8(string prefix, string suffix, string access, string desc)
        {
            A2bFieldRow[] fields = new A2bFieldRow[8];
            for (int i = 0; i < 8; i++)
            {
                // The field for bit i is stored at index 7 - i, so the array runs from bit 7 down
                // to bit 0; MakeReg numbers nIndex by array position, so bit 7 gets index 0.
                fields[7 - i] = F(prefix + i + suffix, i, 1, access, desc + " " + i);
            }
            return fields;
        }

        /// <summary>
        /// Groups in table order holding the rows for the given node types (MAIN, SUB or BOTH).
        /// Groups left without registers are dropped.
        /// </summary>
        internal static aA2BRegDB[] Build(A2bGroupRow[] groups, A2bRegRow[] rows, string uidPrefix, int nodes, string nodeType)
        {
            List<aA2BRegDB> regDb = new List<aA2BRegDB>();
            // Because g is compared with row.Group, a row whose Group lies outside the groups
            // array is never picked.
            for (int g = 0; g < groups.Length; g++)
            {
                List<aA2BRegsstruct> regs = new List<aA2BRegsstruct>();
                // Each group scans every row, so rows need not be sorted and keep table order
                // within their group.
                foreach (A2bRegRow row in rows)
                {
                    if (row.Group == g && (row.Nodes & nodes) != 0)
                    {
                        regs.Add(MakeReg(row, uidPrefix, groups[g].IsTab));
                    }
                }
                // A group with no rows for the requested node types produces no entry at all.
                if (regs.Count == 0)
                {
                    continue;
                }
                aA2BRegDB grp = new aA2BRegDB();
                grp.aGrpName = groups[g].Name;
                grp.aGrpDescr = groups[g].Desc;
                grp.aGrpUID = uidPrefix + groups[g].Uid;
                grp.nodeType = nodeType;
                grp.isTabReq = groups[g].IsTab;
                // All would be true for an empty list, but the skip above guarantees at least one
                // register here.
                grp.isGrpReadOnly = regs.All(x => x.isReadOnly);
                // All of the group's registers go into one list, aRegisters[0].
                grp.aRegisters.Add(regs);
                regDb.Add(grp);
            }
            return regDb.ToArray();
        }

        /// <summary>
        /// Keeps, in place order, only the registers whose address the table gives for the node
        /// types asked for, and marks the groups with the node type.
        /// </summary>
        internal static aA2BRegDB[] Select(aA2BRegDB[] regDb, A2bRegRow[] rows, int nodes, string nodeType)
        {
            Dictionary<uint, int> nodesByAddr = new Dictionary<uint, int>();
            foreach (A2bRegRow row in rows)
            {
                // For a repeated address the first row's node mask wins; later rows with that
                // address are ignored.
                if (!nodesByAddr.ContainsKey(row.Addr))
                {
                    nodesByAddr.Add(row.Addr, row.Nodes);
                }
            }
            List<aA2BRegDB> selected = new List<aA2BRegDB>();
            foreach (aA2BRegDB grp in regDb)
            {
                foreach (List<aA2BRegsstruct> regs in grp.aRegisters)
                {
                    // Registers whose address has no table row are kept whatever the node type.
                    // With a SUB request, a MAIN-only row gives 1 & 2 = 0 and is removed, while a
                    // BOTH row gives 3 & 2 = 2 and stays. RemoveAll edits the lists in place, so
                    // the lists reachable from the passed regDb shrink too.
                    regs.RemoveAll(x => nodesByAddr.ContainsKey(x.nRegAddr) && (nodesByAddr[x.nRegAddr] & nodes) == 0);
                }
                // Only list 0 decides whether a group survives: a group whose first list is empty
                // is dropped even if other lists still hold registers.
                if (grp.aRegisters.Count > 0 && grp.aRegisters[0].Count > 0)
                {
                    grp.nodeType = nodeType;
                    selected.Add(grp);
                }
            }
            return selected.ToArray();
        }

        private static aA2BRegsstruct MakeReg(A2bRegRow row, string uidPrefix, bool isTab)
        {
            aA2BRegsstruct reg = new aA2BRegsstruct();
            reg.aReg = row.Name;
            reg.aRegUID = uidPrefix + row.Name;
            reg.nRegAddr = row.Addr;
            reg.sRegDesc = row.Desc;
            reg.sRegNotes = "";
            reg.sRegDoc = "";
            reg.isGrpReq = isTab;
            // W, W1C and RW registers all count as writable.
            reg.isReadOnly = row.Access == R;
            reg.nRegVal = row.Reset;
            for (int i = 0; i < row.Fields.Length; i++)
            {
                A2bFieldRow f = row.Fields[i];
                aA2BRegBitsstruct bits = new aA2BRegBitsstruct();
                bits.aBitField = f.Name;
                bits.aBitFieldUID = reg.aRegUID + "_" + f.Name;
                bits.sBitFieldDesc = f.Desc;
                bits.nBitnum = f.Bit;
                bits.nWidth = f.Width;
                // Reset 0x34 with Bit 4 and Width 3 gives (0x34 >> 4) & 7 = 3.
                bits.nBitVal = (int)((row.Reset >> f.Bit) & ((1u << f.Width) - 1));
                bits.nIndex = i;
                bits.isPublic = true;
                bits.sAccess = f.Access;
                bits.bExists = true;
                foreach (KeyValuePair<int, string> e in f.Enums)
                {
                    aEnumElemStruct elem = new aEnumElemStruct();
                    // Every enum element takes the field's name; the option's own text goes into
                    // sEnumDescr.
                    elem.sName = f.Name;
                    elem.sEnumDescr = e.Value;
                    elem.nEnumVal = e.Key;
                    elem.nEnumMinVal = e.Key;
                    elem.nEnumMaxVal = e.Key;
                    elem.isPublic = true;
                    bits.aEnumElements.Add(elem);
                }
                reg.aBitFields.Add(bits);
            }
            return reg;
        }
    }
}
