/*
 * Fills a caller-supplied string dictionary with a fixed list of key/value pairs used when an
 * import or export starts. Each key and each value comes from calling WdsulIFn5P with an integer
 * index, and the method never decodes or checks the strings itself. CreateDictionary reads or
 * writes neither static field, and it keeps no state between calls. The order of the Add calls is
 * the order in which keys are inserted, and a fixed block of eight keys is generated by a loop
 * partway through.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace DortaTor.A2bSdk.ImportExport
{
    //This Class builds the Dictionary for HLD Dump when Import/Export is started
    public static partial class MainNode_Imex
    {
        //assign corresponding values based on the XL doc.
       public static string DocName = oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5184);

        //To retain exceptions.
        public static string exceptions = "";

        /// <summary>
        /// Adds exactly 100 entries when it returns normally, because every Add either inserts one
        /// pair or throws. The dictionary must be non-null, since the first Add is called on it
        /// directly. Although it is passed by ref, the method never assigns a new dictionary to the
        /// parameter, so the caller's reference is unchanged. A second call on the same dictionary
        /// throws at the first Add if WdsulIFn5P(5256) yields the same string as before.
        /// </summary>
        public static void CreateDictionary(ref Dictionary<string, string> ExportNodeParam)
        {
            // Dictionary.Add throws ArgumentException on a key that is already present. Nothing is
            // rolled back, so the entries added before the failing line stay in the dictionary.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5256), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5268));
            // Value index 385056 recurs for many later keys, so all of those keys map to the same
            // string.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5556), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5564), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(8858));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5648), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(19680));
            // Both indexes on each line are looked up separately. The key and the value of one
            // pair need not be related.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(384962), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(384982));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385028), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385044));
            // A low index such as 1574 only selects a string. It says nothing about where the
            // entry sits in the dictionary.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(1574), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(392852));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385066), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(392864));
            // Value index 9806 is used here and once more near the end, so the two keys share a
            // value.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385096), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9806));
            // Value indexes 2562, 2450 and 2664 each appear once. They sit beside the larger
            // indexes without any ordering rule in the code.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(5586), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2562));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385144), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385200));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385226), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385288));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385316), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385336));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385374), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385396));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385436), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385458));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385504), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385530));
            // Value 385056 is reused here for a third key.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385542), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385560), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385592));
            // Value index 385644 is shared with two later keys.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385602), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385644));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385654), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(7450));
            // This is the last fixed pair before the loop. At this point 21 entries have been
            // added.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385684), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385704));
            // Runs with number from 0 through 7, adding eight generated keys. Changing the bound
            // changes the total count of entries.
            for (int number = 0; number < 8; number++)
            {
                // Each key is the prefix string from index 7132, followed by the digit, followed
                // by the suffix from index 385716. For example, number 3 gives prefix + "3" +
                // suffix. All eight keys get the value from index 385732.
                ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(7132) + number.ToString() + oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385716), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385732));
            }
            // After the loop the count stands at 29, and the fixed pairs resume.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385756), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385794), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(123112));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385814), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2450));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385850), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385872));
            // Value index 9694 is shared with a key a few lines below.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385906), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9694));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385936), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2664));
            // Value index 9722 also recurs in the repeating block further down.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385986), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9722));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386044), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9694));
            // Value index 2682 is the most common one here, and it is given to many keys.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(16062), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(16104), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            // Two consecutive keys both take value 385056.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386100), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386158), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386214), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386296), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            // Value index 392876 is used only here. Values 392852 and 392864 earlier are also
            // single uses.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386376), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(392876));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386422), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386442));
            // Two consecutive keys reuse value 385644, which was first used before the loop.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386454), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385644));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386484), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385644));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386518), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386548));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386560), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386582));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386606), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386660), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            // Starts the first of four blocks of four keys. Each block assigns values 386924,
            // 386986, 9722 and 387102, in that order.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387456), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386924));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387506), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386986));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387550), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9722));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387592), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387102));
            // The second block repeats the same four values for its own four keys.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387628), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386924));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387678), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386986));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387722), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9722));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387764), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387102));
            // The third block follows the same four-value pattern.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387800), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386924));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387850), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386986));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387894), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9722));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387936), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387102));
            // The fourth and last block of the pattern ends here at four keys.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387972), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386924));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388022), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(386986));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388066), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9722));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388108), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387102));
            // Value 387102 is given a fifth time, outside the repeating blocks.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388316), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(387102));
            // Two keys share value index 388476.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388432), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388476));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388492), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388476));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388536), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            // Value 388600 appears once, between entries that take 2682.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388580), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388600));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388636), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388682), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388708), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388758), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(2682));
            // Value index 388842 is used only for this key.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388808), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388842));
            // Begins a run of fifteen consecutive keys that all take value index 388910.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388870), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388940), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388982), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389014), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389052), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389096), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389160), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389300), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389336), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389372), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389408), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389480), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389518), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389562), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            // This is the last of the fifteen keys that share value 388910.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389608), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(388910));
            // Reuses value 9806, matching the key added before the loop.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389924), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(9806));
            // The seven final keys all take value 385056.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389956), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(389990), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(390028), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(390062), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(390098), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(390134), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
            // Once this Add succeeds, the dictionary holds 100 more entries than on entry. That is
            // 21 + 8 + 71.
            ExportNodeParam.Add(oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(390168), oQrAHb2wOTTNbhmIyS.TOe19bUr8XLUW6WlCL.WdsulIFn5P(385056));
        }
    }
}
