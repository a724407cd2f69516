namespace DortaTor.A2bSdk.Utility
{
    /// <summary>
    /// Plain texts GraphUtility and MessageBox compare with or show. The PART_ values are
    /// ADI_A2B_PART_NUM_TYPE member names (GetPartFromString parses the same strings); the GEN_
    /// values are the part-number stems that mark a generation.
    /// </summary>
    public static class StringValues
    {
        public const string Error = "Error";
        public const string ERR_INVALIDPANEL = "Invalid or unsupported part number";

        public const string GEN_AD241x = "AD241";
        public const string GEN_AD242x = "AD242";
        public const string GEN_AD2426 = "AD2426";
        public const string GEN_AD243x = "AD243";
        public const string GEN_AD244x = "AD244";

        public const string PART_2420 = "ADI_A2B_AD2420";
        public const string PART_2421 = "ADI_A2B_AD2421";
        public const string PART_2422 = "ADI_A2B_AD2422";
        public const string PART_2425 = "ADI_A2B_AD2425";
        public const string PART_AD2426 = "ADI_A2B_AD2426";
        public const string PART_2428 = "ADI_A2B_AD2428";
        public const string PART_2429 = "ADI_A2B_AD2429";
        public const string PART_2430 = "ADI_A2B_AD2430";
        public const string PART_2431 = "ADI_A2B_AD2431";
        public const string PART_2432 = "ADI_A2B_AD2432";
        public const string PART_2433 = "ADI_A2B_AD2433";
        public const string PART_2435 = "ADI_A2B_AD2435";
        public const string PART_2436 = "ADI_A2B_AD2436";
        public const string PART_2437 = "ADI_A2B_AD2437";
        public const string PART_2438 = "ADI_A2B_AD2438";
        public const string PART_2440 = "ADI_A2B_AD2440";
        public const string PART_2441 = "ADI_A2B_AD2441";
    }
}
