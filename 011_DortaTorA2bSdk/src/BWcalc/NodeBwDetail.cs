namespace DortaTor.A2bSdk.BWcalc
{
    #region NodeBwDetail Class
    /// <summary>
    /// Bandwidth figures for one port of one node. The default constructor fills Scf, Srf and TT
    /// from BwCalcConsts.
    /// </summary>
    public class NodeBwDetail
    {
        // Public members
        public int DsDelay;   // Current Network Frame Position
        public int Scf;       // (bytes) Start of the current Network Frame
        public int DsData;    // (bytes) Total data transmitted downstream in this sub network
        public int DsTT;  //Transition Time
        public int DsIdle;    // (bytes) Total data sent upstream in this sub network
        public int Srf;       // (bytes) End of the current network frame
        public int UsData;    // (bytes) Total data received upstream in this sub network
        public int UsTT;
        public int UsIdle;

        public int USTDMIdleB;

        public NodeBwDetail()
        {
            Scf = BwCalcConsts.Scf;
            Srf = BwCalcConsts.Srf;
            DsTT = BwCalcConsts.TT;
            UsTT = BwCalcConsts.TT;
        }

        /// <summary>
        /// Passing true makes a zeroed placeholder, used for ports that carry no traffic.
        /// </summary>
        public NodeBwDetail(bool ClearAll)
        {
            if (ClearAll)
            {
                Scf = 0;
                Srf = 0;
                DsTT = 0;
                UsTT = 0;
            }
            else
            {
                Scf = BwCalcConsts.Scf;
                Srf = BwCalcConsts.Srf;
                DsTT = BwCalcConsts.TT;
                UsTT = BwCalcConsts.TT;
            }
        }
    }
    #endregion
}
