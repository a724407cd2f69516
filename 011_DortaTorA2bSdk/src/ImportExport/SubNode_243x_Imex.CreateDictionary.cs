/*
 * Builds the default parameter dictionary for a node export. Each entry pairs a key string with a
 * default value string, both fetched from StringTable by numeric id, and some keys are built by
 * appending loop indices. The caller's dictionary reference is replaced with a fresh instance and
 * then filled by a fixed sequence of Add calls, some of which depend on the node's IsPlutus and
 * IsDemeter results. Partway through, ExportImportUtility.AddDemeterExportInDic receives the same
 * dictionary by ref, along with the node, so whatever it inserts sits between the fixed entries.
 * Every insert uses Add, so the whole build depends on keys being unique across all of these
 * sources.
 */
using DortaTor.A2bSdk.A2bNode;
using DortaTor.A2bSdk.Utility;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_243x_Imex
    {
        /// <summary>
        /// Returns its result only through the ref parameter. The dictionary the caller passed in
        /// is never read or cleared; the caller's variable is simply pointed at a new one. nNode is
        /// used only for the IsPlutus and IsDemeter checks and is passed on to the helper.
        /// </summary>
        public static void CreateDictionary(ref Dictionary<string, string> ExportNodeParam, ADI_A2B_NODE nNode)
        {
            // The new dictionary uses the default string comparer, which is ordinal and
            // case-sensitive, so keys differing only in letter case count as different keys. The
            // assignment goes straight to the caller's variable through ref, so if any later Add
            // throws, the caller is left holding this partly filled dictionary.
            ExportNodeParam = new Dictionary<string, string>();
            // Dictionary.Add throws ArgumentException when the key is already present. Any
            // repeated key id, or any key formed twice by the loops below, aborts the build at
            // that point. Values, by contrast, may repeat freely, and many entries share the value
            // from id 385056.
            ExportNodeParam.Add(StringTable.Get(5256), StringTable.Get(5914));
            ExportNodeParam.Add(StringTable.Get(5556), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(5564), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(384962), StringTable.Get(395608));

            // Both branches add keys 5648, 5586, 385028, 1574, 385066 and 385096. Only keys 5648
            // and 385066 get different values per branch: 23472 and 385084 for a Plutus node,
            // 23440 and 385132 otherwise. The other four keys get the same value either way.
            if (nNode.IsPlutus())
            {
                ExportNodeParam.Add(StringTable.Get(5648), StringTable.Get(23472));
                ExportNodeParam.Add(StringTable.Get(5586), StringTable.Get(2562));
                ExportNodeParam.Add(StringTable.Get(385028), StringTable.Get(385044));
                ExportNodeParam.Add(StringTable.Get(1574), StringTable.Get(385056));
                ExportNodeParam.Add(StringTable.Get(385066), StringTable.Get(385084));
                ExportNodeParam.Add(StringTable.Get(385096), StringTable.Get(9806));
            }
            else
            {
                ExportNodeParam.Add(StringTable.Get(5648), StringTable.Get(23440));
                ExportNodeParam.Add(StringTable.Get(5586), StringTable.Get(2562));
                // Key 5612 appears only in the non-Plutus branch, so a dictionary built for a
                // Plutus node has no entry for it at all, rather than a different value.
                ExportNodeParam.Add(StringTable.Get(5612), StringTable.Get(385120));
                ExportNodeParam.Add(StringTable.Get(385028), StringTable.Get(385044));
                ExportNodeParam.Add(StringTable.Get(1574), StringTable.Get(385056));
                ExportNodeParam.Add(StringTable.Get(385066), StringTable.Get(385132));
                ExportNodeParam.Add(StringTable.Get(385096), StringTable.Get(9806));
            }

            // From here on the entries are common to every node, regardless of the IsPlutus
            // result.
            ExportNodeParam.Add(StringTable.Get(385144), StringTable.Get(385200));
            ExportNodeParam.Add(StringTable.Get(395648), StringTable.Get(2550));
            ExportNodeParam.Add(StringTable.Get(385226), StringTable.Get(385288));
            ExportNodeParam.Add(StringTable.Get(385316), StringTable.Get(385336));
            ExportNodeParam.Add(StringTable.Get(385374), StringTable.Get(385396));
            ExportNodeParam.Add(StringTable.Get(385436), StringTable.Get(385458));
            ExportNodeParam.Add(StringTable.Get(385504), StringTable.Get(385530));
            ExportNodeParam.Add(StringTable.Get(385542), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(385560), StringTable.Get(385592));
            ExportNodeParam.Add(StringTable.Get(385602), StringTable.Get(385644));
            ExportNodeParam.Add(StringTable.Get(385654), StringTable.Get(7450));
            ExportNodeParam.Add(StringTable.Get(385684), StringTable.Get(385704));
            ExportNodeParam.Add(StringTable.Get(385756), StringTable.Get(385056));

            // Adds eight keys of the form prefix, index, suffix. For i = 3 the key is Get(7132) +
            // "3" + Get(385716). The same prefix 7132 is reused by the nested loop further down,
            // so those keys must differ from these in the text that follows the index.
            for (int i = 0; i < 8; i++)
            {
                ExportNodeParam.Add(StringTable.Get(7132) + i.ToString() + StringTable.Get(385716), StringTable.Get(385732));
            }

            // These four keys share one default value, taken from id 5268.
            ExportNodeParam.Add(StringTable.Get(395688), StringTable.Get(5268));
            ExportNodeParam.Add(StringTable.Get(395730), StringTable.Get(5268));
            ExportNodeParam.Add(StringTable.Get(395784), StringTable.Get(5268));
            ExportNodeParam.Add(StringTable.Get(395828), StringTable.Get(5268));
            ExportNodeParam.Add(StringTable.Get(385794), StringTable.Get(123088));
            ExportNodeParam.Add(StringTable.Get(385814), StringTable.Get(2450));
            ExportNodeParam.Add(StringTable.Get(385850), StringTable.Get(385872));
            ExportNodeParam.Add(StringTable.Get(385906), StringTable.Get(9694));
            ExportNodeParam.Add(StringTable.Get(385936), StringTable.Get(2664));
            ExportNodeParam.Add(StringTable.Get(394750), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(395874), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(385986), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(386044), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(16062), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(16104), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(395934), StringTable.Get(386582));
            ExportNodeParam.Add(StringTable.Get(15590), StringTable.Get(2664));
            ExportNodeParam.Add(StringTable.Get(395970), StringTable.Get(280318));
            ExportNodeParam.Add(StringTable.Get(396008), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(396046), StringTable.Get(396084));
            // Six consecutive keys share the same default value, taken from id 386736.
            ExportNodeParam.Add(StringTable.Get(396100), StringTable.Get(386736));
            ExportNodeParam.Add(StringTable.Get(386726), StringTable.Get(386736));
            ExportNodeParam.Add(StringTable.Get(386756), StringTable.Get(386736));
            ExportNodeParam.Add(StringTable.Get(386778), StringTable.Get(386736));
            ExportNodeParam.Add(StringTable.Get(386808), StringTable.Get(386736));
            ExportNodeParam.Add(StringTable.Get(386838), StringTable.Get(386736));
            ExportNodeParam.Add(StringTable.Get(396150), StringTable.Get(24318));
            ExportNodeParam.Add(StringTable.Get(386376), StringTable.Get(396202));
            ExportNodeParam.Add(StringTable.Get(396214), StringTable.Get(46056));
            ExportNodeParam.Add(StringTable.Get(396264), StringTable.Get(396300));
            ExportNodeParam.Add(StringTable.Get(386454), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(386484), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396320), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396380), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396448), StringTable.Get(385056));

            // Adds 32 keys with the index appended directly and no trailing suffix, from
            // Get(396494) + "0" to Get(396494) + "31". No collisions occur within the loop because
            // each index renders as a different digit string; for example, "1" and "10" yield
            // different keys.
            for (int i = 0; i < 32; i++)
            {
                ExportNodeParam.Add(StringTable.Get(396494) + i.ToString(), StringTable.Get(389720));
            }

            ExportNodeParam.Add(StringTable.Get(396510), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396544), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396596), StringTable.Get(2682));

            // Same shape as the previous loop, but with prefix 396654: 32 more keys, indices 0 to
            // 31, all with the value from id 389720. The two prefixes must not produce overlapping
            // key strings.
            for (int i = 0; i < 32; i++)
            {
                ExportNodeParam.Add(StringTable.Get(396654) + i.ToString(), StringTable.Get(389720));
            }

            ExportNodeParam.Add(StringTable.Get(396674), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396728), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396792), StringTable.Get(396826));
            ExportNodeParam.Add(StringTable.Get(396836), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396884), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(396928), StringTable.Get(396982));
            ExportNodeParam.Add(StringTable.Get(386688), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(396996), StringTable.Get(2682));
            // Eight consecutive groups of four keys follow, each group assigning the values
            // 386924, 386986, 9722 and 387102 in that order. They are written out individually
            // because every key has its own table id, not a shared prefix plus an index.
            ExportNodeParam.Add(StringTable.Get(386874), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(386942), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(387024), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(387066), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(387112), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(387162), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(387206), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(387248), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(387284), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(387334), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(387378), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(387420), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(387456), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(387506), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(387550), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(387592), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(387628), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(387678), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(387722), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(387764), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(387800), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(387850), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(387894), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(387936), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(387972), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(388022), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(388066), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(388108), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(388144), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(388194), StringTable.Get(386986));
            ExportNodeParam.Add(StringTable.Get(388238), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(388280), StringTable.Get(387102));
            // The run ends with three more keys, whose values reuse the group values in reverse
            // order.
            ExportNodeParam.Add(StringTable.Get(388316), StringTable.Get(387102));
            ExportNodeParam.Add(StringTable.Get(397020), StringTable.Get(9722));
            ExportNodeParam.Add(StringTable.Get(397040), StringTable.Get(386924));
            ExportNodeParam.Add(StringTable.Get(388432), StringTable.Get(388476));
            ExportNodeParam.Add(StringTable.Get(388492), StringTable.Get(388476));
            ExportNodeParam.Add(StringTable.Get(388536), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(388580), StringTable.Get(388600));
            ExportNodeParam.Add(StringTable.Get(388636), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(388682), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(388708), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(388758), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(388808), StringTable.Get(388842));
            ExportNodeParam.Add(StringTable.Get(15670), StringTable.Get(15712));
            // Sixteen keys, ending at 389444, all take the same default value from id 388910.
            ExportNodeParam.Add(StringTable.Get(388870), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(388940), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(388982), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389014), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389052), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389096), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389160), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(397058), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389192), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389228), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389264), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389300), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389336), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389372), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389408), StringTable.Get(388910));
            ExportNodeParam.Add(StringTable.Get(389444), StringTable.Get(388910));

            // Produces 8 × (2 + 8) = 80 entries. Each outer index adds two keys, the second being
            // the first plus the suffix from 389674, followed by eight inner keys. For i = 2, j =
            // 5 the inner key is Get(7132) + "2" + Get(389706) + "5".
            for (int i = 0; i < 8; i++)
            {
                ExportNodeParam.Add(StringTable.Get(389658) + i.ToString(), StringTable.Get(386924));
                ExportNodeParam.Add(StringTable.Get(389658) + i.ToString() + StringTable.Get(389674), StringTable.Get(386924));
                for (int j = 0; j < 8; j++)
                {
                    // These keys share prefix 7132 with the eight keys added earlier in the first
                    // loop. They stay distinct only because the text after the outer index, 389706
                    // followed by j, differs from that loop's suffix 385716.
                    ExportNodeParam.Add(StringTable.Get(7132) + i.ToString() + StringTable.Get(389706) + j.ToString(), StringTable.Get(389720));
                }
            }

            ExportNodeParam.Add(StringTable.Get(389732), StringTable.Get(27486));
            ExportNodeParam.Add(StringTable.Get(389766), StringTable.Get(27486));
            ExportNodeParam.Add(StringTable.Get(389802), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(389828), StringTable.Get(27486));
            ExportNodeParam.Add(StringTable.Get(389862), StringTable.Get(27486));
            ExportNodeParam.Add(StringTable.Get(389898), StringTable.Get(2682));
            ExportNodeParam.Add(StringTable.Get(389924), StringTable.Get(9806));
            ExportNodeParam.Add(StringTable.Get(389990), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390028), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390062), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390282), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390098), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390134), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390168), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(390200), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(397088), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(397122), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(397160), StringTable.Get(385056));
            ExportNodeParam.Add(StringTable.Get(392232), StringTable.Get(385056));

            // These two keys are added only when the node reports IsDemeter; for any other node,
            // the dictionary has no entry for them.
            if (nNode.IsDemeter())
            {
                ExportNodeParam.Add(StringTable.Get(15602), StringTable.Get(7450));
                ExportNodeParam.Add(StringTable.Get(15618), StringTable.Get(7450));
            }

            ExportNodeParam.Add(StringTable.Get(15634), StringTable.Get(385056));

            // The helper receives the dictionary by ref together with the node, so it can add
            // entries or even swap the instance. Any later Add goes to whichever instance the
            // variable refers to afterwards. Every key it inserts must differ from the keys added
            // after this call, or those Adds throw.
            ExportImportUtility.AddDemeterExportInDic(ref ExportNodeParam, nNode);

            ExportNodeParam.Add(StringTable.Get(397198), StringTable.Get(385056));

            // Runs for 16 indices. Each iteration adds 13 entries, or 15 when IsDemeter is true,
            // giving 208 or 240 entries in total. For i = 0, the first key is Get(6460) + "0" +
            // Get(397244).
            for (int i = 0; i < 16; i++)
            {
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397244), StringTable.Get(2550));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397290), StringTable.Get(385530));
                // IsDemeter is asked again on every pass, 16 times in all. These two per-index
                // entries line up with the pair added before the helper call only as long as the
                // node gives the same answer each time.
                if (nNode.IsDemeter())
                {
                    ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397318), StringTable.Get(2562));
                    ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397364), StringTable.Get(7450));
                }
                // Every key in this loop starts with prefix 6460 and the index and differs only in
                // its suffix, so each suffix id must give distinct text.
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(6466), StringTable.Get(4118));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397400), StringTable.Get(2562));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397428), StringTable.Get(2562));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397456), StringTable.Get(2562));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397484), StringTable.Get(2562));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397512), StringTable.Get(385056));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397554), StringTable.Get(385056));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397596), StringTable.Get(385056));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397638), StringTable.Get(385056));
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397680), StringTable.Get(2562));
                // The last entry for each index takes its value from a literal rather than from a
                // StringTable lookup, unlike every other entry in the method.
                ExportNodeParam.Add(StringTable.Get(6460) + i.ToString() + StringTable.Get(397748), "");
            }
        }
    }
}
