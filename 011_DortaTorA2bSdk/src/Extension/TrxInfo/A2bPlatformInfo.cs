/*
 * Builds fixed tables of typical values, one per device variant named in the properties, as lists
 * of RegAddrValPair objects that each take two numbers. The constructor is the only code here that
 * fills them. It assigns all twenty properties, so a newly created instance exposes no null list.
 * Each constructor call creates new lists and new pair objects, so two instances never share a
 * list. There is no lookup, validation or sorting logic: each list keeps its initializer order,
 * and the public setters let any holder replace a list outright.
 */
using DortaTor.A2bSdk.Api;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    /// <summary>
    /// Additional supporting information for various A2B DUTS.
    /// </summary>
    public class A2bPlatformInfo
    {
        /// <summary>
        /// Main-node table for the 242x variants. Its nine pairs, in the same order, are also the
        /// content of TypicalValues2428WD1BZMainNode, so a change meant for both must be made in
        /// both initializers.
        /// </summary>
        public List<RegAddrValPair> TypicalValues242xMainNode { get; set; }
        /// <summary>
        /// Sub-node table for the 242x variants. TypicalValues2428WD1BZSubNode holds the same
        /// twelve pairs, but with (71,28) moved earlier in the list.
        /// </summary>
        public List<RegAddrValPair> TypicalValues242xSubNode { get; set; }

        /// <summary>
        /// Same nine pairs, in the same order, as TypicalValues242xMainNode.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2428WD1BZMainNode { get; set; }
        /// <summary>
        /// Same twelve pairs, in the same order, as TypicalValues2428WC1BZ, even though that
        /// property has no main/sub split in its name.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2428WD1BZSubNode { get; set; }

        /// <summary>
        /// Holds TypicalValues242xSubNode's pairs without (71,28) and (30,239); the remaining ten
        /// keep the same relative order.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2428WB1BZ { get; set; }
        /// <summary>
        /// Same content and order as TypicalValues2428WD1BZSubNode.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2428WC1BZ { get; set; }

        /// <summary>
        /// Main-node table for the 243x WAZ variants. Compared with TypicalValues242xMainNode it
        /// adds (178,3) and (82,128) and sets 65, 4 and 3 to 228, 33 and 53 instead of 36, 2 and
        /// 40.
        /// </summary>
        public List<RegAddrValPair> TypicalValues243xWAZMainNode { get; set; }
        /// <summary>
        /// Sub-node table for the 243x WAZ variants. TypicalValues2435WJ3LZ is this list plus
        /// (93,20) and (71,24).
        /// </summary>
        public List<RegAddrValPair> TypicalValues243xWAZSubNode { get; set; }

        /// <summary>
        /// Differs from TypicalValues2433WB1BZ only in two pairs: (4,33) against (4,32) and (3,53)
        /// against (3,51).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2435WJ3LZ { get; set; }

        /// <summary>
        /// The initializer for this property follows the //2433WB1BZ marker. It has the same
        /// fifteen first numbers, in the same order, as TypicalValues2435WJ3LZ.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2433WB1BZ { get; set; }

        /// <summary>
        /// Differs from TypicalValues2430WD1BZ in one pair only: this list has (3,56) where that
        /// one has (3,48).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2438WD1BZ { get; set; }

        /// <summary>
        /// Starts like a main-node list, with (16,68),(17,3), even though its name carries no
        /// main/sub suffix.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2430WD1BZ { get; set; }
        /// <summary>
        /// Matches TypicalValues2435WJ3LZ except that it has no (178,3), uses (82,64), (4,17) and
        /// (3,48), and orders its entries differently.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2430WC1BZ { get; set; }
        /// <summary>
        /// Same fourteen pairs, in the same order, as TypicalValues2430WC1BZ.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2430WG1BZ { get; set; }

        /// <summary>
        /// Has no first number 16 or 17. It differs from TypicalValues2437B1MZ by (9,49) against
        /// (9,17) and by ending with (77,4) rather than (18,16).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2437B1NZ { get; set; }
        /// <summary>
        /// Main-node table for 2437A1NZ. The sub-node list is this one without its first two pairs,
        /// (16,68) and (17,3).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2437A1NZMainNode { get; set; }
        /// <summary>
        /// Ten pairs, equal in value and order to the main-node list from (65,228) onward.
        /// </summary>
        public List<RegAddrValPair> TypicalValues2437A1NZSubNode { get; set; }


        /// <summary>
        /// Same as TypicalValues2437A1NZMainNode except that 9 maps to 17 instead of 49 and there
        /// is no (77,4).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2437A1MZMainNode { get; set; }
        /// <summary>
        /// Like the main-node list without (16,68),(17,3), but with (18,16) inserted after (66,25).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2437A1MZSubNode { get; set; }
        /// <summary>
        /// Eight pairs whose first numbers match TypicalValues2437B1NZ's. It uses (9,17) and ends
        /// with (18,16) in place of (77,4).
        /// </summary>
        public List<RegAddrValPair> TypicalValues2437B1MZ { get; set; }

        /// <summary>
        /// Takes no arguments and only assigns lists. Every list built here includes first numbers
        /// 3, 4, 65 and 66, and no list repeats a first number. A caller that looks up a single
        /// pair by its first number therefore gets at most one match per list. Nothing enforces
        /// that, so an edit that adds a duplicate would change such a lookup.
        /// </summary>
        public A2bPlatformInfo()
        {

            // Opens with (16,68),(17,3). That opening pair appears in every main-node list here
            // and in the 2438WD1BZ and 2430WD1BZ lists, but in no sub-node list.
            TypicalValues242xMainNode = new List<RegAddrValPair>() {
                                                    new RegAddrValPair(16,68),
                                                    new RegAddrValPair(17,3),
                                                    new RegAddrValPair(65,36),
                                                    new RegAddrValPair(66,25),
                                                    new RegAddrValPair(27,119),
                                                    new RegAddrValPair(28,120),
                                                    new RegAddrValPair(29,15),
                                                    new RegAddrValPair(4,2),
                                                    new RegAddrValPair(3,40)
                                                };
            // Ends with (90,129), the value for 90 in every 242x and 2428 sub-style list. The
            // 243x, 2435, 2433 and 2430 lists use (90,193) instead.
            TypicalValues242xSubNode = new List<RegAddrValPair>() {
                                                    new RegAddrValPair(77,16),
                                                    new RegAddrValPair(74,16),
                                                    new RegAddrValPair(4,2),
                                                    new RegAddrValPair(3,40),
                                                    new RegAddrValPair(63,1),
                                                    new RegAddrValPair(65,224),
                                                    new RegAddrValPair(66,145),
                                                    new RegAddrValPair(71,28),
                                                    new RegAddrValPair(30,239),
                                                    new RegAddrValPair(27,119),
                                                    new RegAddrValPair(28,127),
                                                    new RegAddrValPair(90,129)
                                                };

            // Written out separately from TypicalValues242xMainNode. Both produce separate List
            // objects, so editing one at run time leaves the other as built.
            TypicalValues2428WD1BZMainNode = new List<RegAddrValPair>() {
                                                      new RegAddrValPair(16,68),
                                                      new RegAddrValPair(17,3),
                                                      new RegAddrValPair(65,36),
                                                      new RegAddrValPair(66,25),
                                                      new RegAddrValPair(27,119),
                                                      new RegAddrValPair(28,120),
                                                      new RegAddrValPair(29,15),
                                                      new RegAddrValPair(4,2),
                                                      new RegAddrValPair(3,40)
                                                 };
            // Here (71,28) sits between (74,16) and (4,2), whereas TypicalValues242xSubNode places
            // it after (66,145).
            TypicalValues2428WD1BZSubNode = new List<RegAddrValPair>() {
                new RegAddrValPair(77,16),
                new RegAddrValPair(74,16),
                new RegAddrValPair(71,28),
                new RegAddrValPair(4,2),
                new RegAddrValPair(3,40),
                new RegAddrValPair(63,1),
                new RegAddrValPair(65,224),
                new RegAddrValPair(66,145),
                new RegAddrValPair(30,239),
                new RegAddrValPair(27,119),
                new RegAddrValPair(28,127),
                new RegAddrValPair(90,129)
            };
            // Ten entries, the shortest of the 2428 sub-style lists.
            TypicalValues2428WB1BZ = new List<RegAddrValPair>() {
                                                new RegAddrValPair(77,16),
                                                new RegAddrValPair(74,16),
                                                new RegAddrValPair(4,2),
                                                new RegAddrValPair(3,40),
                                                new RegAddrValPair(63,1),
                                                new RegAddrValPair(65,224),
                                                new RegAddrValPair(66,145),
                                                new RegAddrValPair(27,119),
                                                new RegAddrValPair(28,127),
                                                new RegAddrValPair(90,129)
                                                };
            // Entry for entry the same initializer as TypicalValues2428WD1BZSubNode, but built as
            // its own list.
            TypicalValues2428WC1BZ = new List<RegAddrValPair>() {
                                                new RegAddrValPair(77,16),
                                                new RegAddrValPair(74,16),
                                                new RegAddrValPair(71,28),
                                                new RegAddrValPair(4,2),
                                                new RegAddrValPair(3,40),
                                                new RegAddrValPair(63,1),
                                                new RegAddrValPair(65,224),
                                                new RegAddrValPair(66,145),
                                                new RegAddrValPair(30,239),
                                                new RegAddrValPair(27,119),
                                                new RegAddrValPair(28,127),
                                                new RegAddrValPair(90,129)
                                                };

            // Eleven entries. (178,3) appears only in this list and in the 243x WAZ sub-node, 2435
            // and 2433 lists.
            TypicalValues243xWAZMainNode = new List<RegAddrValPair>() {
                                                new RegAddrValPair(16,68),
                                                new RegAddrValPair(17,3),
                                                new RegAddrValPair(178,3),
                                                new RegAddrValPair(65,228),
                                                new RegAddrValPair(66,25),
                                                new RegAddrValPair(27,119),
                                                new RegAddrValPair(28,120),
                                                new RegAddrValPair(29,15),
                                                new RegAddrValPair(4,33),
                                                new RegAddrValPair(3,53),
                                                new RegAddrValPair(82,128)
                                    };

            // Thirteen entries. (74,24) and (77,24) are listed in the reverse order of the 242x
            // sub-node's (77,16),(74,16).
            TypicalValues243xWAZSubNode = new List<RegAddrValPair>() {
                new RegAddrValPair(178,3),
                new RegAddrValPair(74,24),
                new RegAddrValPair(77,24),
                new RegAddrValPair(4,33),
                new RegAddrValPair(3,53),
                new RegAddrValPair(63,1),
                new RegAddrValPair(65,224),
                new RegAddrValPair(66,25),
                new RegAddrValPair(30,239),
                new RegAddrValPair(27,119),
                new RegAddrValPair(28,127),
                new RegAddrValPair(82,128),
                new RegAddrValPair(90,193)
            };

            // Fifteen entries, tied with TypicalValues2433WB1BZ as the longest lists here. (93,20)
            // follows (77,24), and (71,24) follows (66,25).
            TypicalValues2435WJ3LZ = new List<RegAddrValPair>() {
                new RegAddrValPair(178,3),
                new RegAddrValPair(74,24),
                new RegAddrValPair(77,24),
                new RegAddrValPair(93,20),
                new RegAddrValPair(4,33),
                new RegAddrValPair(3,53),
                new RegAddrValPair(63,1),
                new RegAddrValPair(65,224),
                new RegAddrValPair(66,25),
                new RegAddrValPair(71,24),
                new RegAddrValPair(30,239),
                new RegAddrValPair(27,119),
                new RegAddrValPair(28,127),
                new RegAddrValPair(82,128),
                new RegAddrValPair(90,193)
            };
            //2433WB1BZ
            TypicalValues2433WB1BZ = new List<RegAddrValPair>() {
                new RegAddrValPair(178,3),
                new RegAddrValPair(74,24),
                new RegAddrValPair(77,24),
                new RegAddrValPair(93,20),
                new RegAddrValPair(4,32),
                new RegAddrValPair(3,51),
                new RegAddrValPair(63,1),
                new RegAddrValPair(65,224),
                new RegAddrValPair(66,25),
                new RegAddrValPair(71,24),
                new RegAddrValPair(30,239),
                new RegAddrValPair(27,119),
                new RegAddrValPair(28,127),
                new RegAddrValPair(82,128),
                new RegAddrValPair(90,193)
            };


            // Ten entries. Unlike the 242x and 243x main lists, 65 and 66 map to 100 and 9 here,
            // and 82 maps to 64.
            TypicalValues2438WD1BZ = new List<RegAddrValPair>() {
                                                    new RegAddrValPair(16,68),
                                                    new RegAddrValPair(17,3),
                                                    new RegAddrValPair(65,100),
                                                    new RegAddrValPair(66,9),
                                                    new RegAddrValPair(27,119),
                                                    new RegAddrValPair(28,120),
                                                    new RegAddrValPair(29,15),
                                                    new RegAddrValPair(4,17),
                                                    new RegAddrValPair(3,56),
                                                    new RegAddrValPair(82,64)
                                               };
            // Same first numbers, in the same order, as TypicalValues2438WD1BZ. Only the value
            // paired with 3 differs.
            TypicalValues2430WD1BZ = new List<RegAddrValPair>() {
                                                    new RegAddrValPair(16,68),
                                                    new RegAddrValPair(17,3),
                                                    new RegAddrValPair(65,100),
                                                    new RegAddrValPair(66,9),
                                                    new RegAddrValPair(27,119),
                                                    new RegAddrValPair(28,120),
                                                    new RegAddrValPair(29,15),
                                                    new RegAddrValPair(4,17),
                                                    new RegAddrValPair(3,48),
                                                    new RegAddrValPair(82,64)
                                          };

            // Fourteen entries, ordered unlike the other sub-style lists: (74,24) and (77,24) come
            // near the end, and (4,17),(3,48) close the list.
            TypicalValues2430WC1BZ = new List<RegAddrValPair>() {
                                                new RegAddrValPair(63,1),
                                                new RegAddrValPair(65,224),
                                                new RegAddrValPair(66,25),
                                                new RegAddrValPair(71,24),
                                                new RegAddrValPair(93,20),
                                                new RegAddrValPair(27,119),
                                                new RegAddrValPair(28,127),
                                                new RegAddrValPair(30,239),
                                                new RegAddrValPair(90,193),
                                                new RegAddrValPair(74,24),
                                                new RegAddrValPair(77,24),
                                                new RegAddrValPair(82,64),
                                                new RegAddrValPair(4,17),
                                                new RegAddrValPair(3,48)
                                    };

            // Repeats the TypicalValues2430WC1BZ initializer verbatim as a separate list.
            TypicalValues2430WG1BZ = new List<RegAddrValPair>() {
                                                    new RegAddrValPair(63,1),
                                                    new RegAddrValPair(65,224),
                                                    new RegAddrValPair(66,25),
                                                    new RegAddrValPair(71,24),
                                                    new RegAddrValPair(93,20),
                                                    new RegAddrValPair(27,119),
                                                    new RegAddrValPair(28,127),
                                                    new RegAddrValPair(30,239),
                                                    new RegAddrValPair(90,193),
                                                    new RegAddrValPair(74,24),
                                                    new RegAddrValPair(77,24),
                                                    new RegAddrValPair(82,64),
                                                    new RegAddrValPair(4,17),
                                                    new RegAddrValPair(3,48)
                                      };
            // Eight entries, with no 27, 28, 30 or 90 pairs, which the 242x and 243x sub-style
            // lists all set.
            TypicalValues2437B1NZ = new List<RegAddrValPair>() {
                                                   new RegAddrValPair(65,224),
                                                   new RegAddrValPair(66,10),
                                                   new RegAddrValPair(9,49),
                                                   new RegAddrValPair(160,4),
                                                   new RegAddrValPair(163,1),
                                                   new RegAddrValPair(4,33),
                                                   new RegAddrValPair(3,55),
                                                   new RegAddrValPair(77,4)
                                      };

            // Twelve entries. None has first number 27, unlike every 242x and 243x main list,
            // which sets 27 to 119.
            TypicalValues2437A1NZMainNode = new List<RegAddrValPair>() {
                                                          new RegAddrValPair(16,68),
                                                          new RegAddrValPair(17,3),
                                                          new RegAddrValPair(65,228),
                                                          new RegAddrValPair(66,25),
                                                          new RegAddrValPair(9,49),
                                                          new RegAddrValPair(160,4),
                                                          new RegAddrValPair(163,1),
                                                          new RegAddrValPair(28,120),
                                                          new RegAddrValPair(29,15),
                                                          new RegAddrValPair(4,33),
                                                          new RegAddrValPair(3,55),
                                                          new RegAddrValPair(77,4)
                                                  };

            // Starts with (65,228) directly, since sub-node lists here carry no 16 or 17 pair.
            TypicalValues2437A1NZSubNode = new List<RegAddrValPair>() {
                                                        new RegAddrValPair(65,228),
                                                        new RegAddrValPair(66,25),
                                                        new RegAddrValPair(9,49),
                                                        new RegAddrValPair(160,4),
                                                        new RegAddrValPair(163,1),
                                                        new RegAddrValPair(28,120),
                                                        new RegAddrValPair(29,15),
                                                        new RegAddrValPair(4,33),
                                                        new RegAddrValPair(3,55),
                                                        new RegAddrValPair(77,4)
                                                  };

            // Eleven entries. It is one shorter than the NZ main list because it has no (77,4) at
            // the end.
            TypicalValues2437A1MZMainNode = new List<RegAddrValPair>() {
                                                      new RegAddrValPair(16,68),
                                                      new RegAddrValPair(17,3),
                                                      new RegAddrValPair(65,228),
                                                      new RegAddrValPair(66,25),
                                                      new RegAddrValPair(9,17),
                                                      new RegAddrValPair(160,4),
                                                      new RegAddrValPair(163,1),
                                                      new RegAddrValPair(28,120),
                                                      new RegAddrValPair(29,15),
                                                      new RegAddrValPair(4,33),
                                                      new RegAddrValPair(3,55)
                                  };

            // Ten entries. (18,16) is placed third, between (66,25) and (9,17).
            TypicalValues2437A1MZSubNode = new List<RegAddrValPair>() {
                                                        new RegAddrValPair(65,228),
                                                        new RegAddrValPair(66,25),
                                                        new RegAddrValPair(18,16),
                                                        new RegAddrValPair(9,17),
                                                        new RegAddrValPair(160,4),
                                                        new RegAddrValPair(163,1),
                                                        new RegAddrValPair(28,120),
                                                        new RegAddrValPair(29,15),
                                                        new RegAddrValPair(4,33),
                                                        new RegAddrValPair(3,55)
                                                 };

            // Eight entries. (18,16) comes last, whereas the A1MZ sub-node list places it third.
            TypicalValues2437B1MZ = new List<RegAddrValPair>() {
                                                 new RegAddrValPair(65,224),
                                                 new RegAddrValPair(66,10),
                                                 new RegAddrValPair(9,17),
                                                 new RegAddrValPair(160,4),
                                                 new RegAddrValPair(163,1),
                                                 new RegAddrValPair(4,33),
                                                 new RegAddrValPair(3,55),
                                                 new RegAddrValPair(18,16)
                                 };



        }
    }
}
