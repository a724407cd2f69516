/*
 * Holds the inputs for a bandwidth calculation as public fields. The constructor fills in
 * defaults. Nothing here validates the fields or relates them to one another.
 */
namespace DortaTor.A2bSdk.Api
{
    public class BwParams
    {

        public double cableDelayns;

        public int SampleRateHz;

        public bool ConservativeRespcyc;

        public bool OptimizedRespCyc;

        public bool bFormulaB;

        public bool bFormulaA;

        public bool bAutoCalcCheckbox;

        public bool bManualRespCycleCalc;

        public ADI_A2B_CABLE_TYPE CableType;

        public double overAllCableLen;

        /// <summary>
        /// Defaults choose formula B over A with auto calculation on, a 48000 Hz sample rate, UTP
        /// cable, a length of 4.0 and a delay of 6.5.
        /// </summary>
        public BwParams()
        {
            cableDelayns = 6.5;
            bFormulaB = true;
            bFormulaA = false;
            bAutoCalcCheckbox = true;
            bManualRespCycleCalc = false;
            OptimizedRespCyc = false;
            SampleRateHz = 48000;
            ConservativeRespcyc = false;
            CableType = ADI_A2B_CABLE_TYPE.UTP;
            overAllCableLen = 4.0;
        }
    }
}
