namespace DortaTor.A2bSdk.BWcalc
{
    #region NwBwResSummary Class
    /// <summary>
    /// Network bandwidth totals. The percentages are relative to one superframe (SF).
    /// </summary>
    public class NwBwResSummary
    {
        // Public members
        public int MaxBusActivity;     // (bytes) Max bus activity at a given point since the last SF cycle on the entire network including the main stream and control channels
        public int ReqBusIdle;         // (bytes) Required Idle data in each SF cycle for the network to work fine
        public int ActualIdle;         // (bytes) Actual Idle data available in each SF cycle 
        public int TotalBwUsed;          // (bytes) Actual Bandwidth Used as the sum of the required Downstream and Upstream Network IDLE


        /// <summary>
        /// True only while total use stays strictly below the superframe length.
        /// </summary>
        public bool EnoughBw
        {
            get { return (TotalBwUsed < BwCalcConsts.SF); }
        }

        public double BwUtilFactor
        {
            get { return (TotalBwUsed * 100.0) / BwCalcConsts.SF; }
        }

        public double MaxBusActivityFactor
        {
            get { return (MaxBusActivity * 100.0) / BwCalcConsts.SF; }
        }

        public double ReqBusIdleFactor
        {
            get { return (ReqBusIdle * 100.0) / BwCalcConsts.SF; }
        }

        public double ActualIdleFactor
        {
            get { return (ActualIdle * 100.0) / BwCalcConsts.SF; }
        }
    }
    #endregion

}
