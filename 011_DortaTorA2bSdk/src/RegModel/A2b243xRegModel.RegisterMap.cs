/*
 * Builds a table that maps numeric register addresses for the 243x register model to an
 * A2BRegNameValMap entry. Each entry holds a name constant from A2BRegDef243x, a current value and
 * a reset value. Get243xRegModel creates a new Dictionary and a new entry object for each register
 * on every call, fills sRegName, nCurrRegVal and nResetRegVal, and returns the table. Nothing is
 * cached or kept, so each caller owns what it receives. In every entry the current and reset
 * values start equal, and every starting value lies between 0 and 255. Keys are added out of
 * numeric order, and because Dictionary.Add rejects a repeated key, each address may appear only
 * once.
 */
using System.Collections.Generic;


namespace DortaTor.A2bSdk.RegModel
{
    public partial class A2b243xRegModel
    {
        /// <summary>
        /// Returns a freshly built map from register address to entry. Two calls produce two
        /// separate dictionaries whose entries are separate objects, so writing nCurrRegVal through
        /// one result never shows up in the other. The method takes no input and has no branches.
        /// It either returns the complete table or throws ArgumentException from Dictionary.Add at
        /// the first repeated key. In that case the partly filled dictionary is discarded along
        /// with the exception.
        /// </summary>
        public Dictionary<uint, A2BRegNameValMap> Get243xRegModel()
        {
            // The dictionary starts at default capacity and grows as the Add calls run. The key
            // type uint matters because addresses in this table go from 0 up to 480, past what a
            // byte can hold. Reading an address that was never added through the indexer throws
            // KeyNotFoundException, while TryGetValue returns false. Code that probes arbitrary
            // addresses, such as 6, 7 or 8, which this method never adds, should therefore use
            // TryGetValue.
            Dictionary<uint, A2BRegNameValMap> RegModelList = new System.Collections.Generic.Dictionary<uint, A2BRegNameValMap>();

            // Adding Registers -1 index 1 ------------------------------------------
            A2BRegNameValMap ADDR = new A2BRegNameValMap();
            // Every block repeats four steps: make a fresh A2BRegNameValMap, set its name
            // constant, set the current and reset values from the same literal, and add it under
            // its address. Here the key 1 equals the number at the end of the constant's name.
            // That holds for every block whose constant ends in a number. The named registers such
            // as FRAMESIZE, INCTL, PWMGLEN and the PD1CH series do not show their address in the
            // name.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_1;
            // Current and reset values start identical, so right after the method returns, the map
            // describes the reset state. Any later difference between nCurrRegVal and nResetRegVal
            // can only come from writes made to the returned entry. If the two literals in a block
            // ever differ, that entry looks already changed from the moment it is created.
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            // Add, unlike assigning through the indexer, throws ArgumentException when the key
            // already exists. A copied block whose key was not updated therefore stops the whole
            // method instead of silently replacing the earlier entry. When adding a register,
            // check the new key against every other Add in the method.
            RegModelList.Add(1, ADDR);

            // Adding Registers -1 index 9 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // ADDR is reused for every block but is first reassigned to a new instance. If
            // A2BRegNameValMap is a class, dropping that new would leave keys 1 and 9 pointing at
            // one shared object. Every later block would then overwrite it, so all keys would
            // report the values set last.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_9;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(9, ADDR);

            // Adding Registers -1 index 10 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_10;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(10, ADDR);

            // Adding Registers -1 index 11 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_11;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(11, ADDR);

            // Adding Registers -1 index 12 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 9 through 14 form an unbroken run of consecutive addresses, all starting at 0.
            // Key 15 follows, but it is added under a named constant rather than a numbered one. A
            // search for the literal 15 in constant names would miss it, so look at the Add key
            // instead.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_12;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(12, ADDR);

            // Adding Registers -1 index 13 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_13;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(13, ADDR);

            // Adding Registers -1 index 14 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_14;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(14, ADDR);

            // Adding Registers -1 FRAMESIZE ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // The constant's name does not contain its address, so the literal 15 in the Add call
            // is the only link between this entry and its place between 14 and 16. Renaming the
            // constant leaves lookups unchanged. Changing the 15 moves the entry, and using a key
            // another block already uses makes Add throw.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_FRAMESIZE;
            // 64 is one of the few non-zero starting values so far. It is written twice, once for
            // the current value and once for the reset value. Changing only one of the two would
            // make this entry look modified as soon as it is created.
            ADDR.nCurrRegVal = 64;
            ADDR.nResetRegVal = 64;
            RegModelList.Add(15, ADDR);

            // Adding Registers -1 index 16 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_16;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(16, ADDR);

            // Adding Registers -1 index 17 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 16 to 19 continue the run after 15 without a gap, so the addresses from 9 up to
            // 19 are all present. A loop from 9 to 19 that reads through the indexer therefore
            // finds an entry at every step.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_17;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(17, ADDR);

            // Adding Registers -1 index 18 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_18;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(18, ADDR);

            // Adding Registers -1 index 19 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_19;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(19, ADDR);

            // Adding Registers -1 index 91 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // From here the calls no longer follow address order: 91 comes before 160 to 164, then
            // 175, then 124 to 127 and 176 onward. The order of Add calls changes only the
            // dictionary's enumeration order, which the framework leaves unspecified. Code that
            // walks this table and needs addresses in order should sort the keys itself.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_91;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(91, ADDR);

            // Adding Registers -1 index 160 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_160;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(160, ADDR);

            // Adding Registers -1 index 161 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_161;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(161, ADDR);

            // Adding Registers -1 index 162 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 160 through 164 are consecutive and all start at 0. Key 165 is added much
            // later, after 166, so a search for where 165 is defined should not stop at this
            // group.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_162;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(162, ADDR);

            // Adding Registers -1 index 163 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_163;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(163, ADDR);

            // Adding Registers -1 index 164 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_164;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(164, ADDR);

            // Adding Registers -1 index 175 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 175 stands alone between the 160s and the 124 group. Keys 167 to 174 are not added
            // anywhere in this method, so the 175 entry has no neighbours on its lower side in the
            // table.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_175;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(175, ADDR);

            // Adding Registers -1 index 124 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Key 124 is added after 175. That does not matter for lookups by key, but enumerating
            // the dictionary will not yield these addresses in ascending order. Reordering these
            // blocks changes enumeration order only and never changes which entry a key returns.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_124;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(124, ADDR);

            // Adding Registers -1 index 125 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_125;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(125, ADDR);

            // Adding Registers -1 index 126 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_126;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(126, ADDR);

            // Adding Registers -1 index 127 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_127;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(127, ADDR);

            // Adding Registers -1 index 176 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 176 to 183 form a consecutive group that starts at 0. Together with 175 before
            // it and the 184 to 191 group added much later, they give an unbroken span from 175 to
            // 191. That span is split across distant parts of the method.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_176;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(176, ADDR);

            // Adding Registers -1 index 177 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_177;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(177, ADDR);

            // Adding Registers -1 index 178 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_178;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(178, ADDR);

            // Adding Registers -1 index 179 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_179;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(179, ADDR);

            // Adding Registers -1 index 180 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_180;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(180, ADDR);

            // Adding Registers -1 index 181 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_181;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(181, ADDR);

            // Adding Registers -1 index 182 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_182;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(182, ADDR);

            // Adding Registers -1 index 183 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_183;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(183, ADDR);

            // Adding Registers -1 index 96 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // The run 96 to 105 is added here, after the 170s and 180s. Each key again equals the
            // number at the end of its constant. Adding a register inside this range therefore
            // only needs the matching constant and a key that has not been used.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_96;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(96, ADDR);

            // Adding Registers -1 index 97 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_97;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(97, ADDR);

            // Adding Registers -1 index 98 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_98;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(98, ADDR);

            // Adding Registers -1 index 99 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_99;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(99, ADDR);

            // Adding Registers -1 index 100 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_100;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(100, ADDR);

            // Adding Registers -1 index 101 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_101;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(101, ADDR);

            // Adding Registers -1 index 102 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_102;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(102, ADDR);

            // Adding Registers -1 index 103 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_103;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(103, ADDR);

            // Adding Registers -1 index 104 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_104;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(104, ADDR);

            // Adding Registers -1 index 105 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_105;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(105, ADDR);

            // Adding Registers -1 INCTL ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // The lowest address, 0, is added in the middle of the method under a named constant.
            // Callers must ask for key 0. Nothing in the name ADI_A2B_REG_INCTL reveals the
            // address, so only this Add call fixes where the entry lives.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_INCTL;
            // 80 is written to both the current and reset fields, like every other literal pair.
            // Because the two start equal, a caller that compares them to decide whether this
            // register was changed sees no change until something writes nCurrRegVal on the
            // returned entry.
            ADDR.nCurrRegVal = 80;
            ADDR.nResetRegVal = 80;
            RegModelList.Add(0, ADDR);

            // Adding Registers -1 index 63 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 63 to 67 are added in ascending order. The next block jumps to 70 before 68 is
            // added. Of the values between 63 and 72, only 69 is never added by this method, so
            // TryGetValue(69, ...) on the result returns false.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_63;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(63, ADDR);

            // Adding Registers -1 index 64 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_64;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(64, ADDR);

            // Adding Registers -1 index 65 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_65;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(65, ADDR);

            // Adding Registers -1 index 66 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_66;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(66, ADDR);

            // Adding Registers -1 index 67 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_67;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(67, ADDR);

            // Adding Registers -1 index 70 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 70 is added before 68. This has no effect on lookups but shows that block order here
            // is arbitrary. When inserting a new register, place its block anywhere. The key is
            // all that matters, as long as it is unique.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_70;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(70, ADDR);

            // Adding Registers -1 index 68 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_68;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(68, ADDR);

            // Adding Registers -1 index 71 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_71;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(71, ADDR);

            // Adding Registers -1 index 72 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_72;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(72, ADDR);

            // Adding Registers -1 index 83 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 83 is added straight after 72. The 74 to 82 group that lies between them numerically
            // comes much later. Someone tracing the addresses from 72 upward has to look further
            // down the method to find them.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_83;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(83, ADDR);

            // Adding Registers -1 index 86 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_86;
            // Key 86 starts at 1 rather than 0 in both fields. It is one of two entries in the
            // 80s, with 82, that do not start at 0. Tests that expect a default of 0 for every
            // numbered register would fail on these two.
            ADDR.nCurrRegVal = 1;
            ADDR.nResetRegVal = 1;
            RegModelList.Add(86, ADDR);

            // Adding Registers -1 index 87 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_87;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(87, ADDR);

            // Adding Registers -1 index 88 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 87 and 88 follow 86 in order, and 89 and 90 are added much later after 62. The full
            // span 83 to 93 is present in the table, but it is built across several distant
            // groups.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_88;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(88, ADDR);

            // Adding Registers -1 index 92 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 92 and 93 join 91, which was added near the top, to complete a span from 91 to 94.
            // Key 94 itself is added further down, between 165 and 128.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_92;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(92, ADDR);

            // Adding Registers -1 index 93 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_93;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(93, ADDR);

            // Adding Registers -1 index 21 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 21 to 31 form the longest consecutive run among the low numbered registers
            // added in one place. Key 20, just below it, is added later after 36. Key 32 and above
            // continue in a separate group.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_21;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(21, ADDR);

            // Adding Registers -1 index 22 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_22;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(22, ADDR);

            // Adding Registers -1 index 23 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_23;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(23, ADDR);

            // Adding Registers -1 index 24 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_24;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(24, ADDR);

            // Adding Registers -1 index 25 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_25;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(25, ADDR);

            // Adding Registers -1 index 26 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_26;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(26, ADDR);

            // Adding Registers -1 index 27 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_27;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(27, ADDR);

            // Adding Registers -1 index 28 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_28;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(28, ADDR);

            // Adding Registers -1 index 29 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_29;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(29, ADDR);

            // Adding Registers -1 index 30 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_30;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(30, ADDR);

            // Adding Registers -1 index 31 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_31;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(31, ADDR);

            // Adding Registers -1 index 84 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 84 and 85 fill the gap between 83 and 86. Once this block has run, the keys from 83
            // to 88 are all present even though they were added in three separate places.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_84;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(84, ADDR);

            // Adding Registers -1 index 85 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_85;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(85, ADDR);

            // Adding Registers -1 index 62 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 62 is added on its own, well after 63 to 67. With it, the span from 62 to 68 is
            // complete. Its starting value is 0 in both fields.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_62;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(62, ADDR);

            // Adding Registers -1 index 89 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 89 and 90 complete the span from 83 up to 94 that earlier blocks had left open. A
            // repeat of either key anywhere in the method would make Add throw at whichever of the
            // two calls comes second.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_89;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(89, ADDR);

            // Adding Registers -1 index 90 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_90;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(90, ADDR);

            // Adding Registers -1 index 74 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 74 to 82 are added as one ascending group, matching the trailing numbers of
            // their constants. Key 73 is not added in this method, so the 70s stop at 72 and
            // resume at 74.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_74;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(74, ADDR);

            // Adding Registers -1 index 75 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_75;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(75, ADDR);

            // Adding Registers -1 index 76 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_76;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(76, ADDR);

            // Adding Registers -1 index 77 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_77;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(77, ADDR);

            // Adding Registers -1 index 78 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_78;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(78, ADDR);

            // Adding Registers -1 index 79 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_79;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(79, ADDR);

            // Adding Registers -1 index 80 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_80;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(80, ADDR);

            // Adding Registers -1 index 81 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_81;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(81, ADDR);

            // Adding Registers -1 index 82 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_82;
            // Key 82 starts at 1 in both fields, the same as 86. Because current and reset begin
            // equal, a reset routine that copies nResetRegVal into nCurrRegVal would leave this
            // entry at 1.
            ADDR.nCurrRegVal = 1;
            ADDR.nResetRegVal = 1;
            RegModelList.Add(82, ADDR);

            // Adding Registers -1 index 32 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 32 to 36 extend the run 21 to 31, and key 20 comes right after this group.
            // Within this method, then, the addresses 20 through 36 are all present. Keys 37 to 40
            // are not added here, so the next present key is 41.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_32;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(32, ADDR);

            // Adding Registers -1 index 33 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_33;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(33, ADDR);

            // Adding Registers -1 index 34 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_34;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(34, ADDR);

            // Adding Registers -1 index 35 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_35;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(35, ADDR);

            // Adding Registers -1 index 36 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_36;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(36, ADDR);

            // Adding Registers -1 index 20 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Key 20 is added after 32 to 36 although it sits just below 21. Position in the
            // method carries no meaning; only the key does. With 20 in place, the low registers
            // from 9 to 36 form an unbroken span.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_20;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(20, ADDR);

            // Adding Registers -1 index 41 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 128 is the starting value for key 41, written to both fields. Key 42 is added much
            // further down, near the end of the method, so the neighbours of 41 are scattered.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_41;
            ADDR.nCurrRegVal = 128;
            ADDR.nResetRegVal = 128;
            RegModelList.Add(41, ADDR);

            // Adding Registers -1 index 43 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 43 is added here, while 42, 44 and up are added near the end. Keeping these apart
            // has no effect on the result. Because the scattered layout hides how the keys relate,
            // it is worth checking for duplicates before adding a register in this range.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_43;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(43, ADDR);

            // Adding Registers -1 index 166 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 166 is added before 165, the reverse of their numeric order. With both present, the
            // span 160 to 166 is complete.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_166;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(166, ADDR);

            // Adding Registers -1 index 165 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_165;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(165, ADDR);

            // Adding Registers -1 index 94 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 94 closes the span from 83 to 94. Like most numbered registers it starts at 0 in
            // both fields.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_94;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(94, ADDR);

            // Adding Registers -1 index 128 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 128 to 138 are added in one ascending group, each starting at 0. Together with
            // 124 to 127 added earlier, they give an unbroken span from 124 to 138.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_128;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(128, ADDR);

            // Adding Registers -1 index 129 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_129;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(129, ADDR);

            // Adding Registers -1 index 130 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_130;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(130, ADDR);

            // Adding Registers -1 index 131 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_131;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(131, ADDR);

            // Adding Registers -1 index 132 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_132;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(132, ADDR);

            // Adding Registers -1 index 133 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_133;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(133, ADDR);

            // Adding Registers -1 index 134 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_134;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(134, ADDR);

            // Adding Registers -1 index 135 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_135;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(135, ADDR);

            // Adding Registers -1 index 136 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_136;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(136, ADDR);

            // Adding Registers -1 index 137 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_137;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(137, ADDR);

            // Adding Registers -1 index 138 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_138;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(138, ADDR);

            // Adding Registers -1 PWMGLEN ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // The register named PWMGLEN lives at key 2, so keys 0 to 5 are all present only once
            // this block and the three after it have run. 173 is written to both fields like every
            // other starting value. Changing the key here would move the entry away from address
            // 2, and any lookup of key 2 would then fail.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PWMGLEN;
            ADDR.nCurrRegVal = 173;
            ADDR.nResetRegVal = 173;
            RegModelList.Add(2, ADDR);

            // Adding Registers -1 index 3 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 3 and 4 follow directly after the named register at key 2. Keys 6, 7 and 8 are
            // not added anywhere in this method, so the low span stops at 5 and resumes at 9.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_3;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(3, ADDR);

            // Adding Registers -1 index 4 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_4;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(4, ADDR);

            // Adding Registers -1 index 5 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Key 5 starts at 3 in both fields. Since the value is set from one literal written
            // twice, a change to the reset value has to be mirrored in the current value, or the
            // entry looks changed from the moment it is created.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_5;
            ADDR.nCurrRegVal = 3;
            ADDR.nResetRegVal = 3;
            RegModelList.Add(5, ADDR);

            // Adding Registers -1 index 106 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 106 to 111 continue the run 96 to 105 added earlier, so addresses 96 through
            // 111 are all present. Keys 112 to 123 are not added in this method, and the next
            // present key above 111 is 124.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_106;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(106, ADDR);

            // Adding Registers -1 index 107 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_107;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(107, ADDR);

            // Adding Registers -1 index 108 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_108;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(108, ADDR);

            // Adding Registers -1 index 109 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_109;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(109, ADDR);

            // Adding Registers -1 index 110 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_110;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(110, ADDR);

            // Adding Registers -1 index 111 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_111;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(111, ADDR);

            // Adding Registers -1 index 144 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 144 to 155 are added in ascending order. Keys 145, 150 and 151 start at 2, and
            // the rest of the group starts at 0. Keys 139 to 143 are not added in this method, so
            // this group does not join the 128 to 138 span below it.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_144;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(144, ADDR);

            // Adding Registers -1 index 145 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_145;
            ADDR.nCurrRegVal = 2;
            ADDR.nResetRegVal = 2;
            RegModelList.Add(145, ADDR);

            // Adding Registers -1 index 146 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_146;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(146, ADDR);

            // Adding Registers -1 index 147 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_147;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(147, ADDR);

            // Adding Registers -1 index 148 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_148;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(148, ADDR);

            // Adding Registers -1 index 149 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_149;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(149, ADDR);

            // Adding Registers -1 index 150 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_150;
            // 150 and 151 both start at 2, matching 145 earlier in the group. Starting values are
            // not tied to position, so each block's literals have to be checked on their own when
            // this group is edited.
            ADDR.nCurrRegVal = 2;
            ADDR.nResetRegVal = 2;
            RegModelList.Add(150, ADDR);

            // Adding Registers -1 index 151 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_151;
            ADDR.nCurrRegVal = 2;
            ADDR.nResetRegVal = 2;
            RegModelList.Add(151, ADDR);

            // Adding Registers -1 index 152 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_152;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(152, ADDR);

            // Adding Registers -1 index 153 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_153;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(153, ADDR);

            // Adding Registers -1 index 154 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_154;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(154, ADDR);

            // Adding Registers -1 index 155 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_155;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(155, ADDR);

            // Adding Registers -1 PD1CH0 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // The PD1CH blocks map names ending 0 to 31 onto keys 192 to 223. Each starting value
            // equals the number in the name, which is also key minus 192. For example, PD1CH0 is
            // key 192 with value 0, PD1CH5 is key 197 with value 5, and PD1CH31 is key 223 with
            // value 31.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH0;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(192, ADDR);

            // Adding Registers -1 PD1CH1 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH1;
            // Key 193 starts at 1 because its value follows the key-minus-192 pattern, 193 minus
            // 192. Inserting or removing a PD1CH block without adjusting the neighbouring keys
            // would break that pattern and could produce a duplicate key.
            ADDR.nCurrRegVal = 1;
            ADDR.nResetRegVal = 1;
            RegModelList.Add(193, ADDR);

            // Adding Registers -1 PD1CH2 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH2;
            ADDR.nCurrRegVal = 2;
            ADDR.nResetRegVal = 2;
            RegModelList.Add(194, ADDR);

            // Adding Registers -1 PD1CH3 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH3;
            ADDR.nCurrRegVal = 3;
            ADDR.nResetRegVal = 3;
            RegModelList.Add(195, ADDR);

            // Adding Registers -1 PD1CH4 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH4;
            ADDR.nCurrRegVal = 4;
            ADDR.nResetRegVal = 4;
            RegModelList.Add(196, ADDR);

            // Adding Registers -1 PD1CH5 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH5;
            ADDR.nCurrRegVal = 5;
            ADDR.nResetRegVal = 5;
            RegModelList.Add(197, ADDR);

            // Adding Registers -1 PD1CH6 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH6;
            ADDR.nCurrRegVal = 6;
            ADDR.nResetRegVal = 6;
            RegModelList.Add(198, ADDR);

            // Adding Registers -1 PD1CH7 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH7;
            ADDR.nCurrRegVal = 7;
            ADDR.nResetRegVal = 7;
            RegModelList.Add(199, ADDR);

            // Adding Registers -1 PD1CH8 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH8;
            ADDR.nCurrRegVal = 8;
            ADDR.nResetRegVal = 8;
            RegModelList.Add(200, ADDR);

            // Adding Registers -1 PD1CH9 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // PD1CH9 at key 201 keeps the same rule, 201 minus 192 giving 9. The rule holds for
            // every PD1CH block in the method, so the value in any of them can be checked by
            // subtracting 192 from its key.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH9;
            ADDR.nCurrRegVal = 9;
            ADDR.nResetRegVal = 9;
            RegModelList.Add(201, ADDR);

            // Adding Registers -1 PD1CH10 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH10;
            ADDR.nCurrRegVal = 10;
            ADDR.nResetRegVal = 10;
            RegModelList.Add(202, ADDR);

            // Adding Registers -1 PD1CH11 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH11;
            ADDR.nCurrRegVal = 11;
            ADDR.nResetRegVal = 11;
            RegModelList.Add(203, ADDR);

            // Adding Registers -1 PD1CH12 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH12;
            ADDR.nCurrRegVal = 12;
            ADDR.nResetRegVal = 12;
            RegModelList.Add(204, ADDR);

            // Adding Registers -1 PD1CH13 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH13;
            ADDR.nCurrRegVal = 13;
            ADDR.nResetRegVal = 13;
            RegModelList.Add(205, ADDR);

            // Adding Registers -1 PD1CH14 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH14;
            ADDR.nCurrRegVal = 14;
            ADDR.nResetRegVal = 14;
            RegModelList.Add(206, ADDR);

            // Adding Registers -1 PD1CH15 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH15;
            ADDR.nCurrRegVal = 15;
            ADDR.nResetRegVal = 15;
            RegModelList.Add(207, ADDR);

            // Adding Registers -1 PD1CH16 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH16;
            ADDR.nCurrRegVal = 16;
            ADDR.nResetRegVal = 16;
            RegModelList.Add(208, ADDR);

            // Adding Registers -1 PD1CH17 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH17;
            ADDR.nCurrRegVal = 17;
            ADDR.nResetRegVal = 17;
            RegModelList.Add(209, ADDR);

            // Adding Registers -1 PD1CH18 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH18;
            ADDR.nCurrRegVal = 18;
            ADDR.nResetRegVal = 18;
            RegModelList.Add(210, ADDR);

            // Adding Registers -1 PD1CH19 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // PD1CH19 at key 211 has the value 19. Key 211 minus 192 is 19, the same number as in
            // the name. An edit that breaks this agreement between name, key and value for one
            // block leaves the series inconsistent.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH19;
            ADDR.nCurrRegVal = 19;
            ADDR.nResetRegVal = 19;
            RegModelList.Add(211, ADDR);

            // Adding Registers -1 PD1CH20 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH20;
            ADDR.nCurrRegVal = 20;
            ADDR.nResetRegVal = 20;
            RegModelList.Add(212, ADDR);

            // Adding Registers -1 PD1CH21 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH21;
            ADDR.nCurrRegVal = 21;
            ADDR.nResetRegVal = 21;
            RegModelList.Add(213, ADDR);

            // Adding Registers -1 PD1CH22 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH22;
            ADDR.nCurrRegVal = 22;
            ADDR.nResetRegVal = 22;
            RegModelList.Add(214, ADDR);

            // Adding Registers -1 PD1CH23 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH23;
            ADDR.nCurrRegVal = 23;
            ADDR.nResetRegVal = 23;
            RegModelList.Add(215, ADDR);

            // Adding Registers -1 PD1CH24 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH24;
            ADDR.nCurrRegVal = 24;
            ADDR.nResetRegVal = 24;
            RegModelList.Add(216, ADDR);

            // Adding Registers -1 PD1CH25 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH25;
            ADDR.nCurrRegVal = 25;
            ADDR.nResetRegVal = 25;
            RegModelList.Add(217, ADDR);

            // Adding Registers -1 PD1CH26 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH26;
            ADDR.nCurrRegVal = 26;
            ADDR.nResetRegVal = 26;
            RegModelList.Add(218, ADDR);

            // Adding Registers -1 PD1CH27 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH27;
            ADDR.nCurrRegVal = 27;
            ADDR.nResetRegVal = 27;
            RegModelList.Add(219, ADDR);

            // Adding Registers -1 PD1CH28 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH28;
            ADDR.nCurrRegVal = 28;
            ADDR.nResetRegVal = 28;
            RegModelList.Add(220, ADDR);

            // Adding Registers -1 PD1CH29 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH29;
            ADDR.nCurrRegVal = 29;
            ADDR.nResetRegVal = 29;
            RegModelList.Add(221, ADDR);

            // Adding Registers -1 PD1CH30 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH30;
            ADDR.nCurrRegVal = 30;
            ADDR.nResetRegVal = 30;
            RegModelList.Add(222, ADDR);

            // Adding Registers -1 PD1CH31 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // PD1CH31 at key 223 is the last of the series. The 32 keys from 192 to 223 are all
            // present. Key 224, the next address, is added near the end of the method rather than
            // here.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_PD1CH31;
            ADDR.nCurrRegVal = 31;
            ADDR.nResetRegVal = 31;
            RegModelList.Add(223, ADDR);

            // Adding Registers -1 index 184 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 184 to 191 all start at 255, the largest starting value in the table, in both
            // fields. This group sits directly below the PD1CH series at 192, so together they
            // cover addresses 175 through 224.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_184;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(184, ADDR);

            // Adding Registers -1 index 185 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_185;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(185, ADDR);

            // Adding Registers -1 index 186 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_186;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(186, ADDR);

            // Adding Registers -1 index 187 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_187;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(187, ADDR);

            // Adding Registers -1 index 188 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_188;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(188, ADDR);

            // Adding Registers -1 index 189 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_189;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(189, ADDR);

            // Adding Registers -1 index 190 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_190;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(190, ADDR);

            // Adding Registers -1 index 191 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 191 closes the group of 255-valued keys that began at 184. Reordering these eight
            // blocks is harmless. Copying one of them for a new register must still change both
            // the key and the constant.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_191;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(191, ADDR);

            // Adding Registers -1 index 256 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys from 256 upward need more than one byte, which the uint key type holds without
            // trouble. Keys 256 to 259 start at 0. The next keys added in this region are 264 to
            // 267 and 271.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_256;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(256, ADDR);

            // Adding Registers -1 index 257 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_257;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(257, ADDR);

            // Adding Registers -1 index 258 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_258;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(258, ADDR);

            // Adding Registers -1 index 259 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_259;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(259, ADDR);

            // Adding Registers -1 index 264 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 264 to 267 form a group of four, each starting at 0. Keys 260 to 263 and 268 to
            // 270 are not added in this method, so lookups there return nothing.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_264;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(264, ADDR);

            // Adding Registers -1 index 265 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_265;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(265, ADDR);

            // Adding Registers -1 index 266 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_266;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(266, ADDR);

            // Adding Registers -1 index 267 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_267;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(267, ADDR);

            // Adding Registers -1 index 271 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 271 is added alone between the 264 group and the 288 group. Like its neighbours it
            // starts at 0 in both fields.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_271;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(271, ADDR);

            // Adding Registers -1 index 288 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 288 to 311 follow a repeating pattern of three. The key at 288 plus 3k plus 1
            // starts at 255, and the other two start at 0. For example, k = 0 gives 289 with 255,
            // 290 and 291 start at 0, and k = 7 gives 310 with 255, ending at 311.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_288;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(288, ADDR);

            // Adding Registers -1 index 289 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_289;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(289, ADDR);

            // Adding Registers -1 index 290 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_290;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(290, ADDR);

            // Adding Registers -1 index 291 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_291;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(291, ADDR);

            // Adding Registers -1 index 292 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_292;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(292, ADDR);

            // Adding Registers -1 index 293 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_293;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(293, ADDR);

            // Adding Registers -1 index 294 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_294;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(294, ADDR);

            // Adding Registers -1 index 295 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_295;
            // 295 is 288 plus 3 times 2 plus 1, so it starts at 255 as the pattern predicts.
            // Adding a register in this range out of step with the pattern is allowed by the code
            // but would make the pattern misleading as a check.
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(295, ADDR);

            // Adding Registers -1 index 296 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_296;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(296, ADDR);

            // Adding Registers -1 index 297 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_297;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(297, ADDR);

            // Adding Registers -1 index 298 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_298;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(298, ADDR);

            // Adding Registers -1 index 299 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_299;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(299, ADDR);

            // Adding Registers -1 index 300 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_300;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(300, ADDR);

            // Adding Registers -1 index 301 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_301;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(301, ADDR);

            // Adding Registers -1 index 302 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_302;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(302, ADDR);

            // Adding Registers -1 index 303 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_303;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(303, ADDR);

            // Adding Registers -1 index 304 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 304, which is 288 plus 3 times 5 plus 1, starts at 255, while 305 and 306 after it
            // start at 0. The pattern continues unchanged until 311.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_304;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(304, ADDR);

            // Adding Registers -1 index 305 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_305;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(305, ADDR);

            // Adding Registers -1 index 306 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_306;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(306, ADDR);

            // Adding Registers -1 index 307 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_307;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(307, ADDR);

            // Adding Registers -1 index 308 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_308;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(308, ADDR);

            // Adding Registers -1 index 309 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_309;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(309, ADDR);

            // Adding Registers -1 index 310 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_310;
            ADDR.nCurrRegVal = 255;
            ADDR.nResetRegVal = 255;
            RegModelList.Add(310, ADDR);

            // Adding Registers -1 index 311 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 311 ends the 288 group and starts at 0, as the third member of its set of three.
            // Keys 312 to 319 are not added in this method, so the next present key is 320.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_311;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(311, ADDR);

            // Adding Registers -1 index 320 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 320 to 323 start at 0 and are followed by 328 to 335. Keys 324 to 327 are not
            // added in this method, so this region is split into two groups of present addresses.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_320;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(320, ADDR);

            // Adding Registers -1 index 321 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_321;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(321, ADDR);

            // Adding Registers -1 index 322 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_322;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(322, ADDR);

            // Adding Registers -1 index 323 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_323;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(323, ADDR);

            // Adding Registers -1 index 328 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 328 to 335 form an eight-key group, each starting at 0. The method then returns
            // to low addresses with 42, so the last high-numbered keys before 480 are 224 and 240
            // to 244.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_328;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(328, ADDR);

            // Adding Registers -1 index 329 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_329;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(329, ADDR);

            // Adding Registers -1 index 330 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_330;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(330, ADDR);

            // Adding Registers -1 index 331 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_331;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(331, ADDR);

            // Adding Registers -1 index 332 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_332;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(332, ADDR);

            // Adding Registers -1 index 333 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_333;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(333, ADDR);

            // Adding Registers -1 index 334 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_334;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(334, ADDR);

            // Adding Registers -1 index 335 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_335;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(335, ADDR);

            // Adding Registers -1 index 42 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Key 42 finally joins 41 and 43, which were added far above. This shows again that
            // block placement is arbitrary. Only the uniqueness of each key keeps Add from
            // throwing.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_42;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(42, ADDR);

            // Adding Registers -1 index 44 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_44;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(44, ADDR);

            // Adding Registers -1 index 46 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_46;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(46, ADDR);

            // Adding Registers -1 index 47 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_47;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(47, ADDR);

            // Adding Registers -1 index 45 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 45 is added after 46 and 47. With it, keys 41 through 49 are all present, although
            // 41, 43 and the rest were added in separate parts of the method.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_45;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(45, ADDR);

            // Adding Registers -1 index 48 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_48;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(48, ADDR);

            // Adding Registers -1 index 49 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_49;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(49, ADDR);

            // Adding Registers -1 index 58 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 58 and 59 are added as a pair. Keys 50 to 57 and 60 to 61 are not added in this
            // method, so the next present key above 59 is 62.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_58;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(58, ADDR);

            // Adding Registers -1 index 59 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_59;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(59, ADDR);

            // Adding Registers -1 index 224 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 224 directly follows the PD1CH series, which ends at key 223, but it is added near
            // the end of the method. Its starting value is 0, not the key-minus-192 value the
            // PD1CH blocks follow.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_224;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(224, ADDR);

            // Adding Registers -1 index 240 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // Keys 240 to 244 are the last consecutive group added. Like the other groups they
            // start at 0. Keys 225 to 239 are not added in this method.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_240;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(240, ADDR);

            // Adding Registers -1 index 241 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_241;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(241, ADDR);

            // Adding Registers -1 index 242 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_242;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(242, ADDR);

            // Adding Registers -1 index 243 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_243;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(243, ADDR);

            // Adding Registers -1 index 244 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_244;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(244, ADDR);

            // Adding Registers -1 index 480 ------------------------------------------
            ADDR = new A2BRegNameValMap();
            // 480 is the largest key in the table. Being added last has no effect on lookups,
            // because the key alone decides where an entry can be found.
            ADDR.sRegName = A2BRegDef243x.ADI_A2B_REG_480;
            ADDR.nCurrRegVal = 0;
            ADDR.nResetRegVal = 0;
            RegModelList.Add(480, ADDR);

            // The dictionary is returned as is, not wrapped read-only. Callers can change values
            // on the entries and can also add or remove keys. Every such change stays with this
            // one instance, because the method keeps no other reference to the dictionary or its
            // entries.
            return RegModelList;
        }
    }
}
