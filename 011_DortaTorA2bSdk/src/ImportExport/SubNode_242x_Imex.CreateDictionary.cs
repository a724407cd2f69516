/*
 * Builds a fresh string-to-string map whose keys and values are all read from the shared string
 * pool by integer id, apart from one empty-string value. Most entries are added one by one. Loops
 * add numbered families of keys, formed from a pool prefix, the loop index as decimal digits and
 * sometimes a pool suffix. Many keys share the same value id, so the map groups keys under a small
 * set of repeated values. The caller receives the result through the ref parameter and then looks
 * entries up by key.
 */
using System;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    public partial class SubNode_242x_Imex
    {
        /// <summary>
        /// The ref parameter is overwritten, not merged into, so whatever dictionary the caller
        /// passed in is left untouched and simply dropped from the caller's variable. Because the
        /// assignment goes straight to the caller's storage, an exception part way through leaves
        /// the caller holding a partly filled map.
        /// </summary>
        public static void CreateDictionary(ref Dictionary<string, string> ExportNodeParam)
        {
            // Caching the pool lookup as a delegate keeps every row short, and each call resolves
            // one integer id to its pooled string.
            Func<int, string> Text = StringPool.Table.Get;

            // Every key added below must differ from all earlier keys, because Dictionary.Add
            // throws ArgumentException on a duplicate and the remaining rows are then never added.
            ExportNodeParam = new Dictionary<string, string>();

            // Several rows share a value id such as 385056, so many keys map to one identical
            // string, while each key id here is used once.
            ExportNodeParam.Add(Text(5256), Text(5914));
            ExportNodeParam.Add(Text(5556), Text(385056));
            ExportNodeParam.Add(Text(5564), Text(385056));
            ExportNodeParam.Add(Text(5648), Text(23312));
            ExportNodeParam.Add(Text(384962), Text(395608));
            ExportNodeParam.Add(Text(385028), Text(385044));
            ExportNodeParam.Add(Text(1574), Text(385056));
            ExportNodeParam.Add(Text(385066), Text(394664));
            ExportNodeParam.Add(Text(385096), Text(9806));
            ExportNodeParam.Add(Text(385226), Text(386736));
            ExportNodeParam.Add(Text(385316), Text(385336));
            ExportNodeParam.Add(Text(385504), Text(385530));
            ExportNodeParam.Add(Text(385542), Text(385056));
            ExportNodeParam.Add(Text(385560), Text(385592));
            ExportNodeParam.Add(Text(385602), Text(385644));
            ExportNodeParam.Add(Text(385654), Text(394736));
            ExportNodeParam.Add(Text(385374), Text(385396));
            ExportNodeParam.Add(Text(385436), Text(385458));

            // Adds 8 keys, i = 0 to 7; for i = 3 the key is Text(7132) + "3" + Text(385716), each
            // with the same value.
            for (int i = 0; i < 8; i++)
            {
                // The prefix Text(7132) reappears in the nested loop further down, so these keys
                // stay distinct from those only because the pooled strings that follow the digit
                // differ.
                ExportNodeParam.Add(Text(7132) + i.ToString() + Text(385716), Text(385732));
            }
            ExportNodeParam.Add(Text(385684), Text(385704));
            ExportNodeParam.Add(Text(385756), Text(385056));
            ExportNodeParam.Add(Text(395688), Text(5268));
            ExportNodeParam.Add(Text(395730), Text(5268));
            ExportNodeParam.Add(Text(395784), Text(5268));
            ExportNodeParam.Add(Text(395828), Text(5268));
            ExportNodeParam.Add(Text(385794), Text(123088));
            ExportNodeParam.Add(Text(385814), Text(2450));
            ExportNodeParam.Add(Text(385850), Text(385872));
            ExportNodeParam.Add(Text(385906), Text(9694));
            ExportNodeParam.Add(Text(385936), Text(2664));
            ExportNodeParam.Add(Text(394750), Text(2682));
            ExportNodeParam.Add(Text(395874), Text(385056));
            ExportNodeParam.Add(Text(385986), Text(9722));
            ExportNodeParam.Add(Text(386044), Text(9722));
            ExportNodeParam.Add(Text(16062), Text(2682));
            ExportNodeParam.Add(Text(16104), Text(2682));
            ExportNodeParam.Add(Text(395934), Text(386582));
            ExportNodeParam.Add(Text(395970), Text(280318));
            ExportNodeParam.Add(Text(396008), Text(2682));
            ExportNodeParam.Add(Text(396046), Text(396084));
            ExportNodeParam.Add(Text(396100), Text(386736));
            ExportNodeParam.Add(Text(386726), Text(386736));
            ExportNodeParam.Add(Text(386756), Text(386736));
            ExportNodeParam.Add(Text(386778), Text(386736));
            ExportNodeParam.Add(Text(386808), Text(386736));
            ExportNodeParam.Add(Text(386838), Text(386736));
            ExportNodeParam.Add(Text(396150), Text(385056));
            ExportNodeParam.Add(Text(386376), Text(396202));
            ExportNodeParam.Add(Text(396214), Text(46056));
            ExportNodeParam.Add(Text(396996), Text(2682));
            ExportNodeParam.Add(Text(396264), Text(396300));
            ExportNodeParam.Add(Text(386454), Text(385056));
            ExportNodeParam.Add(Text(386484), Text(385056));
            ExportNodeParam.Add(Text(396320), Text(385056));
            ExportNodeParam.Add(Text(396380), Text(385056));
            ExportNodeParam.Add(Text(396448), Text(385056));
            // Adds 32 keys with no suffix, and the index is not padded, so i = 9 appends "9" and i
            // = 10 appends "10".
            for (int i = 0; i < 32; i++)
            {
                ExportNodeParam.Add(Text(396494) + i.ToString(), Text(389720));
            }
            ExportNodeParam.Add(Text(396510), Text(385056));
            ExportNodeParam.Add(Text(396544), Text(385056));
            ExportNodeParam.Add(Text(396596), Text(2682));
            // A second run of 32 numbered keys on a different prefix, sharing the value id 389720
            // with the loop above and the nested loop below.
            for (int i = 0; i < 32; i++)
            {
                ExportNodeParam.Add(Text(396654) + i.ToString(), Text(389720));
            }
            ExportNodeParam.Add(Text(396674), Text(385056));
            ExportNodeParam.Add(Text(396728), Text(385056));
            ExportNodeParam.Add(Text(396792), Text(396826));
            ExportNodeParam.Add(Text(396836), Text(385056));
            ExportNodeParam.Add(Text(396884), Text(385056));
            ExportNodeParam.Add(Text(396928), Text(396982));
            // From here the values cycle through the same four ids, 386924, 386986, 9722 and
            // 387102, in eight consecutive groups of four keys, so each group gets the same value
            // sequence.
            ExportNodeParam.Add(Text(386874), Text(386924));
            ExportNodeParam.Add(Text(386942), Text(386986));
            ExportNodeParam.Add(Text(387024), Text(9722));
            ExportNodeParam.Add(Text(387066), Text(387102));
            ExportNodeParam.Add(Text(387112), Text(386924));
            ExportNodeParam.Add(Text(387162), Text(386986));
            ExportNodeParam.Add(Text(387206), Text(9722));
            ExportNodeParam.Add(Text(387248), Text(387102));
            ExportNodeParam.Add(Text(387284), Text(386924));
            ExportNodeParam.Add(Text(387334), Text(386986));
            ExportNodeParam.Add(Text(387378), Text(9722));
            ExportNodeParam.Add(Text(387420), Text(387102));
            ExportNodeParam.Add(Text(387456), Text(386924));
            ExportNodeParam.Add(Text(387506), Text(386986));
            ExportNodeParam.Add(Text(387550), Text(9722));
            ExportNodeParam.Add(Text(387592), Text(387102));
            ExportNodeParam.Add(Text(387628), Text(386924));
            ExportNodeParam.Add(Text(387678), Text(386986));
            ExportNodeParam.Add(Text(387722), Text(9722));
            ExportNodeParam.Add(Text(387764), Text(387102));
            ExportNodeParam.Add(Text(387800), Text(386924));
            ExportNodeParam.Add(Text(387850), Text(386986));
            ExportNodeParam.Add(Text(387894), Text(9722));
            ExportNodeParam.Add(Text(387936), Text(387102));
            ExportNodeParam.Add(Text(387972), Text(386924));
            ExportNodeParam.Add(Text(388022), Text(386986));
            ExportNodeParam.Add(Text(388066), Text(9722));
            ExportNodeParam.Add(Text(388108), Text(387102));
            ExportNodeParam.Add(Text(388144), Text(386924));
            ExportNodeParam.Add(Text(388194), Text(386986));
            ExportNodeParam.Add(Text(388238), Text(9722));
            ExportNodeParam.Add(Text(388280), Text(387102));
            ExportNodeParam.Add(Text(388316), Text(387102));
            ExportNodeParam.Add(Text(394614), Text(387102));
            ExportNodeParam.Add(Text(397020), Text(9722));
            ExportNodeParam.Add(Text(397040), Text(386924));
            // Most of the following rows map different keys onto the one value id 388910.
            ExportNodeParam.Add(Text(388432), Text(388476));
            ExportNodeParam.Add(Text(388492), Text(388476));
            ExportNodeParam.Add(Text(388536), Text(2682));
            ExportNodeParam.Add(Text(388580), Text(388600));
            ExportNodeParam.Add(Text(388636), Text(2682));
            ExportNodeParam.Add(Text(388682), Text(2682));
            ExportNodeParam.Add(Text(388708), Text(2682));
            ExportNodeParam.Add(Text(388758), Text(2682));
            ExportNodeParam.Add(Text(388808), Text(388842));
            ExportNodeParam.Add(Text(388870), Text(388910));
            ExportNodeParam.Add(Text(388940), Text(388910));
            ExportNodeParam.Add(Text(388982), Text(388910));
            ExportNodeParam.Add(Text(389014), Text(388910));
            ExportNodeParam.Add(Text(389052), Text(388910));
            ExportNodeParam.Add(Text(389096), Text(388910));
            ExportNodeParam.Add(Text(389160), Text(388910));
            ExportNodeParam.Add(Text(397058), Text(388910));
            ExportNodeParam.Add(Text(389192), Text(388910));
            ExportNodeParam.Add(Text(389228), Text(388910));
            ExportNodeParam.Add(Text(389264), Text(388910));
            ExportNodeParam.Add(Text(389300), Text(388910));
            ExportNodeParam.Add(Text(389336), Text(388910));
            ExportNodeParam.Add(Text(389372), Text(388910));
            ExportNodeParam.Add(Text(389408), Text(388910));
            ExportNodeParam.Add(Text(389444), Text(388910));
            // Runs 8 times and adds 2 + 8 = 10 entries per pass, 80 in total.
            for (int i = 0; i < 8; i++)
            {
                // The second row appends the suffix Text(389674) to the same prefix-plus-index, so
                // both rows need the suffix to keep their keys apart.
                ExportNodeParam.Add(Text(389658) + i.ToString(), Text(386924));
                ExportNodeParam.Add(Text(389658) + i.ToString() + Text(389674), Text(386924));
                // For each outer i, adds 8 keys Text(7132) + i + Text(389706) + j. For i = 2, j =
                // 5 that is Text(7132) + "2" + Text(389706) + "5", which gives 64 keys across the
                // whole nested loop.
                for (int j = 0; j < 8; j++)
                {
                    ExportNodeParam.Add(Text(7132) + i.ToString() + Text(389706) + j.ToString(), Text(389720));
                }
            }
            ExportNodeParam.Add(Text(389732), Text(27486));
            ExportNodeParam.Add(Text(389766), Text(27486));
            ExportNodeParam.Add(Text(389802), Text(2682));
            ExportNodeParam.Add(Text(389828), Text(27486));
            ExportNodeParam.Add(Text(389862), Text(27486));
            ExportNodeParam.Add(Text(389898), Text(2682));
            ExportNodeParam.Add(Text(389924), Text(9806));
            // These keys all take the value id 385056, which also appears on many earlier rows.
            ExportNodeParam.Add(Text(389990), Text(385056));
            ExportNodeParam.Add(Text(390028), Text(385056));
            ExportNodeParam.Add(Text(390062), Text(385056));
            ExportNodeParam.Add(Text(390282), Text(385056));
            ExportNodeParam.Add(Text(390098), Text(385056));
            ExportNodeParam.Add(Text(390134), Text(385056));
            ExportNodeParam.Add(Text(390168), Text(385056));
            ExportNodeParam.Add(Text(390200), Text(385056));
            ExportNodeParam.Add(Text(397088), Text(385056));
            ExportNodeParam.Add(Text(397122), Text(385056));
            ExportNodeParam.Add(Text(397160), Text(385056));
            ExportNodeParam.Add(Text(390234), Text(385056));
            ExportNodeParam.Add(Text(394788), Text(385056));
            ExportNodeParam.Add(Text(15634), Text(385056));
            ExportNodeParam.Add(Text(397198), Text(385056));
            // Adds 13 entries for each of 16 indices, 208 in total. Each key is Text(6460), then
            // the index, then a per-row pool suffix, so the suffixes within one pass must all
            // differ.
            for (int i = 0; i < 16; i++)
            {
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397244), Text(2550));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397290), Text(385530));
                // Unlike the other rows in this loop, the suffix Text(6466) is a low id like the
                // prefix, and the value id 399226 appears nowhere else in the map.
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(6466), Text(399226));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397400), Text(2562));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397428), Text(2562));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397456), Text(2562));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397484), Text(2562));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397512), Text(385056));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397554), Text(385056));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397596), Text(385056));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397638), Text(385056));
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397680), Text(2562));
                // This is the only entry whose value is a literal empty string rather than a
                // pooled string, so it is always added with that value regardless of the pool's
                // contents.
                ExportNodeParam.Add(Text(6460) + i.ToString() + Text(397748), "");
            }
        }
    }
}
