/*
 * Holds a static catalog of validation rules keyed by rule ID and turns raw check results into
 * records ready for display. ValidationDBInit must run before any result is converted. It empties
 * and refills NoderuleDB, building each ID from a category prefix in ruleIDDictionary plus a
 * four-digit number. A check reports a nodevalidationRes whose ruleKey names one of those IDs, and
 * the ValdnResRepr constructor copies its values and looks up the key to pull in the rule's text,
 * category and severity. ruleSeverityverbose and complianceVerbose then render severity and
 * pass/fail as text.
 */
namespace DortaTor.A2bSdk.Utility
{
    using System.Collections.Generic;
    /// <summary>
    /// Mutable record for one rule. ValidationDBInit fills the ID, category, name, severity,
    /// message and description, and leaves ruleTips, ruleAddtionalInfo and threshhold at null, null
    /// and 0.
    /// </summary>
    public class nodeValidationInfo
    {
        public string userErrMsg;       // Error message for when validation fails.
        public string ruleName;         // Rule description.
        public string ruleCategory;     // Rule category.
        public string ruleID;           // Rule Unique Identifier.
        public int ruleSeverity;     // 0 - Critical, 1 - Good to have.
        public string ruleTips;       // Actionable step to take.
        public string ruleAddtionalInfo; // some other Info.
        public string ruleDescription;  // detailed description of rule.
        public int threshhold;          // numerical threshold value.
    }

    /// <summary>
    /// Database of all the available Rules
    /// </summary>
    public static class ValidationDB
    {
        /// <summary>
        /// Rules keyed by their full ID, such as "002-0001", which is the same string stored in
        /// each value's ruleID. ValdnResRepr reads from here, and it stays empty until
        /// ValidationDBInit runs.
        /// </summary>
        public static Dictionary<string, nodeValidationInfo> NoderuleDB = new Dictionary<string, nodeValidationInfo>();
        /// <summary>
        /// Maps a category name to the ID prefix that ValidationDBInit puts before each rule
        /// number. Looking up a name that is not here throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> ruleIDDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Cleare all validation rules and load them again.Add new validation rules here.
        /// </summary>
        public static void ValidationDBInit()
        {
            // Clearing both dictionaries first lets this method be called again. Dictionary.Add
            // throws ArgumentException on a key that is already present, so refilling without the
            // clear would fail on the first category.
            NoderuleDB.Clear();
            ruleIDDictionary.Clear();

            // setup catergories.
            ruleIDDictionary.Add("TOPO_CHK", "001-");
            ruleIDDictionary.Add("NODE", "002-");
            ruleIDDictionary.Add("PWR", "003-");
            ruleIDDictionary.Add("FIRMWARE", "004-");
            // Schematic rules (SchematicValidation), keyed as "R0" plus the rule number, e.g. R062.
            ruleIDDictionary.Add("R000", "R0");

            // One variable is reused for every rule, including inside the local function Rule,
            // which assigns it a fresh object each time.
            var rule = new nodeValidationInfo();

            // setup category.
            rule.ruleID = ruleIDDictionary["NODE"] + "0001";

            //Rule 0001
            rule.ruleCategory = "NODE";
            rule.ruleName = "Min slaves required";

            rule.ruleSeverity = 1;   //Do not block
            rule.userErrMsg = @"The conntected board must be composed of 4 nodes at least";
            rule.ruleDescription = @"To push the maximum downnstream bandwdith,a source node must be connected to at least three unique Slave nodes.";
            // The dictionary keeps a reference to this object, which is why each following rule
            // starts from a new instance. Reusing one object would make every entry show the last
            // rule's values.
            NoderuleDB.Add(rule.ruleID, rule);

            //Rule 0002
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0002";

            rule.ruleCategory = "NODE";
            rule.ruleName = "Min supp slaves required";

            rule.ruleSeverity = 1;   //Do not block
            rule.userErrMsg = @"The conntected board must be composed of 2 supplementary nodes at least";
            rule.ruleDescription = @"To push the lowest latency part of the downnstream bandwdith,a source node must be connected to at least one supplementary node.";
            NoderuleDB.Add(rule.ruleID, rule);

            //Rule 0003
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0003";

            rule.ruleCategory = "NODE";
            rule.ruleName = "Min loop slaves required";

            rule.ruleSeverity = 1;
            rule.userErrMsg = @"The conntected board must be composed of 1 loop nodes at least";
            rule.ruleDescription = @"To push the maximum upnstream bandwdith,a source node must be connected to at least one unique loop back SLAVE(Slave upstream looop back SLAVE) node.";
            NoderuleDB.Add(rule.ruleID, rule);

            //Rule 0004
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0004";

            rule.ruleCategory = "NODE";
            rule.ruleName = "Min primary slaves required";

            rule.ruleSeverity = 1;
            rule.userErrMsg = @"The conntected board must be composed of 2 primary nodes at least";
            rule.ruleDescription = @"To get access to the maximum upstream bandwdith,a source node must be connected to at least one downstream primary node.";
            NoderuleDB.Add(rule.ruleID, rule);

            //Rule 0005
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0005";

            rule.ruleCategory = "NODE";
            rule.ruleName = "Min primary loop slaves required";

            rule.ruleSeverity = 1;
            rule.userErrMsg = @"The conntected board must be composed of 1 loop primary node at least";
            rule.ruleDescription = @"To get access to the maximum upstream bandwdith,a source node must be connected to at least one loop-back primary node.";
            NoderuleDB.Add(rule.ruleID, rule);


            //Rule 0006
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0006";

            rule.ruleCategory = "NODE";
            rule.ruleName = "Min primary slaves required";

            rule.ruleSeverity = 1;
            rule.userErrMsg = @"The conntected board must be composed of 2 secondary nodes at least";
            rule.ruleDescription = @"To get access to the maximum upstream bandwdith,a source node must be connected to at least one downstream secondary node.";
            NoderuleDB.Add(rule.ruleID, rule);

            //Rule 0007
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0007";

            rule.ruleCategory = "NODE";
            rule.ruleName = "Min secondary loop slaves required";

            rule.ruleSeverity = 1;
            rule.userErrMsg = @"The conntected board must be composed of 1 loop secondary node at least";
            rule.ruleDescription = @"To get access to the maximum upstream bandwdith,a source node must be connected to at least one loop-back secondary node.";
            NoderuleDB.Add(rule.ruleID, rule);



            //Rule 0008
            rule = new nodeValidationInfo();
            rule.ruleID = ruleIDDictionary["NODE"] + "0008";
            rule.ruleCategory = "NODE";
            rule.ruleName = "All SPORTA connections";

            rule.ruleSeverity = 1;
            rule.userErrMsg = "All nodes are not connected in SPORTA configuration.Please verify the \"B\" ports ";
            rule.ruleDescription = "Ideally all the nodes must be connected in SPORTA configuration. Ensure that the termination switch of port \"A\" the nodes is turned \"On\"";
            NoderuleDB.Add(rule.ruleID, rule);

            // Rule is a local function declared at the end of this method, and C# allows calling
            // it before its declaration. The first argument picks the ID prefix and the third is
            // stored as the category. So this call yields ID "004-0001" in category FIRMWARE,
            // while the 0004 call below yields "004-0004" filed under PWR.
            Rule("FIRMWARE", "0001", "FIRMWARE", "PCFLAGS", 2, @"Enable NTHS network transaction hardware support", @"Enable NTHS network transaction hardware support");
            Rule("FIRMWARE", "0002", "FIRMWARE", "PCFLAGS", 2, @"Enable RAC implementation defined core functions", @"Enable RAC implementation defined core functions");
            Rule("FIRMWARE", "0003", "FIRMWARE", "PCFLAGS", 2, @"Enable CCCH cluster control channel for supported boards", @"Enable CCCH cluster control channel for supported boards");
            Rule("FIRMWARE", "0004", "PWR", "Master node power supply", 2, @"The master node can't be powered with a 5V or 12V source.Please consider using a 17V supply or powering the master mode with a 17V blade.", @"When designing with a master node powered with a 17V supply,ensure that the voltage available at the master is greater than or equal to the requirement for the master node controller processor's min operatinig voltage specification.");
            Rule("FIRMWARE", "0005", "PWR", "PCFLAGS", 2, @"Enable PDM Power distrubution management stratergy", @"Enable PDM Power distrubution management stratergy");
            Rule("FIRMWARE", "0006", "PWR", "Slave node power supply", 2, @"The slave nodes can't be powered with a5V supply.Please consider using a 12V or 17V supply.For 5V and 12V supplies, a boost regulator may be required", @"The CCC 8-bit header bitfield specifies that the device does not  support 5V and 23V power profiles. We recommend using a 12V or 17V supply for slave nodes. \nFor 5V or 12V supplies a boost regulaor may be required to support 14.5 V to 18 V power supply rqts for the slave nodes.\nThe choice of the boost regulator architecture will be application dependent. We recommend using a circuit with the boost regulators's shut down controlling the power for the expansion board.");
            // The TOPO_CHK prefix gives IDs "001-0001" to "001-0004". The PWR calls below give
            // "003-0001" to "003-0003", which cannot collide with the FIRMWARE rules filed under
            // PWR because those keep the "004-" prefix.
            Rule("TOPO_CHK", "0001", "TOPO_CHK", "Single master", 2, @"Main boards are not suppoted in A2B2,Make sure you have single main board config", @"Main boards are not suppoted in A2B2,Make sure you have single main board config");
            Rule("TOPO_CHK", "0002", "TOPO_CHK", "Min required for DAISY CHAIN", 2, @"The conntected board must be composed of 1 CASCADE nodes at least", @"The conntected board must be composed of 1 CASCADE nodes at least");
            Rule("TOPO_CHK", "0003", "TOPO_CHK", "SPORTA", 1, @"Consider using SPORTA connections net as multpile SPORTA connectsion are not used", @"Consider using SPORTA connections net as multpile SPORTA connectsion are not used");
            Rule("TOPO_CHK", "0004", "TOPO_CHK", "SPORTA", 1, @"Consider using SPORTA connections as daisy chain connections net are not used", @"Consider using SPORTA connections as daisy chain connections net are not used");
            Rule("PWR", "0001", "PWR", "Slave node power recommendations", 1, "When using a 17V power source,caution must be used to ensure that the voltage available at the master node is  greater or equal to the requirement for the controller under development. Otherwise,an extra 12V or 18V power source for the controller is required.", "When desiging with a master node powered fromm a 17V power blade,ensure that that master voltage is greater than or equal to the controller processor min operatinig voltage specification");
            Rule("PWR", "0002", "PWR", "Slave node termion switch", 1, "Slave nodes does not have the termination switch enabled.Please verify that the switch in the \"On\" position on the Port \"A\" of all the nodes ", "To push the lowest latency part of the downnstream bandwdith,a source node must be connected to at least one supplementary node.");
            Rule("PWR", "0003", "PWR", "Min required for SPORTA", 1, @"The conntected board must be composed of 1 SPORTA nodes at least", @"The conntected board must be composed of 1 SPORTA nodes at least");

            void Rule(string category, string ruleId, string ruleCategory, string ruleName, int severity, string userErrMsg, string ruleDescription)
            {
                rule = new nodeValidationInfo();
                // The ID is the prefix for category followed by ruleId, so "PWR" and "0002" give
                // "003-0002". Interpolating a string returns its text, and a null argument becomes
                // an empty string, which is not a key in ruleIDDictionary and makes the lookup
                // throw.
                rule.ruleID = ruleIDDictionary[$"{category}"] + $"{ruleId}";
                rule.ruleCategory = $"{ruleCategory}";
                rule.ruleName = $"{ruleName}";

                rule.ruleSeverity = severity;
                rule.userErrMsg = $"{userErrMsg}";
                rule.ruleDescription = $"{ruleDescription}";
                // If an ID repeats within one initialisation, Add throws. The rules added before
                // that point stay in the dictionary and the rest are never added.
                NoderuleDB.Add(rule.ruleID, rule);
            }



        }

    }
    /// <summary>
    /// class that holds result of a validation.
    /// </summary>
    public class nodevalidationRes
    {
        public bool compliance { get; set; }
        /// <summary>
        /// Must be a key of ValidationDB.NoderuleDB, such as "002-0003". Otherwise the ValdnResRepr
        /// constructor throws when it converts this result.
        /// </summary>
        public string ruleKey { get; set; }
        public int expectedVal { get; set; }
        public int currentVal { get; set; }
    }

    //class that holds validation results.
    public class ValdnResRepr
    {
        /// <summary>
        /// Flat copy of a result merged with its rule's metadata, with derived text properties for
        /// display.
        /// </summary>
        public bool compliance { get; set; }
        public int expectedVal { get; set; }
        public int currentVal { get; set; }
        public string userErrMsg { get; set; }
        public string ruleDescription { get; set; }
        public string ruleName { get; set; }
        public string ruleCategory { get; set; }
        public string ruleID { get; set; }
        public int ruleSeverity { get; set; }
        /// <summary>
        /// Derived from ruleSeverity alone: 0 gives "(Critical)", 1 gives "(Warning)", and any
        /// other value, such as the 2 passed by several calls in ValidationDBInit, gives "unknown".
        /// </summary>
        public string ruleSeverityverbose
        {
            get
            {
                if (ruleSeverity == 0)
                {
                    return "(Critical)";
                }
                else if (ruleSeverity == 1)
                {
                    return "(Warning)";
                }
                else
                {
                    return "unknown";
                }

            }
            // The empty setter discards any assigned value, so the text always follows
            // ruleSeverity.
            set { }
        }
        public string ruleTips { get; set; }
        public string ruleAddtionalInfo { get; set; }
        public int threshhold { get; set; }

        /// <summary>
        /// Maps compliance true to "Compliant" and false to "Non-compliant". Its setter below
        /// ignores assignments in the same way.
        /// </summary>
        public string complianceVerbose
        {
            get
            {
                if (compliance)
                { return "Compliant"; }
                else
                { return "Non-compliant"; }
            }
            set { }

        }

        /// <summary>
        /// Copies the three measured values from res, then reads the matching rule from NoderuleDB
        /// for everything else. A null res throws NullReferenceException and a null ruleKey throws
        /// ArgumentNullException. A key that is not present throws KeyNotFoundException, and so
        /// does every key before ValidationDBInit has run.
        /// </summary>
        public ValdnResRepr(nodevalidationRes res)
        {
            this.compliance = res.compliance;
            this.expectedVal = res.expectedVal;
            this.currentVal = res.currentVal;
            // Each field repeats the same lookup. The values are taken once here, so a later
            // ValidationDBInit, which replaces the stored rule objects, does not change an
            // existing ValdnResRepr.
            this.userErrMsg = ValidationDB.NoderuleDB[res.ruleKey].userErrMsg;
            this.ruleDescription = ValidationDB.NoderuleDB[res.ruleKey].ruleDescription;
            this.ruleName = ValidationDB.NoderuleDB[res.ruleKey].ruleName;
            this.ruleCategory = ValidationDB.NoderuleDB[res.ruleKey].ruleCategory;
            this.ruleID = ValidationDB.NoderuleDB[res.ruleKey].ruleID;
            this.ruleSeverity = ValidationDB.NoderuleDB[res.ruleKey].ruleSeverity;
            // ValidationDBInit never sets these three, so unless other code assigns them they copy
            // as null, null and 0.
            this.ruleTips = ValidationDB.NoderuleDB[res.ruleKey].ruleTips;
            this.ruleAddtionalInfo = ValidationDB.NoderuleDB[res.ruleKey].ruleAddtionalInfo;
            this.threshhold = ValidationDB.NoderuleDB[res.ruleKey].threshhold;
        }

    }

}
