namespace DortaTor.A2bSdk.BWcalc
{
    #region NwBwResDetails Class
    /// <summary>
    /// Locates the tightest downstream and upstream margins and the busiest point, by node index
    /// and port.
    /// </summary>
    public class NwBwResDetails
    {
        // Public members
        public int MaxBusActivityNode;   // Node at which Max. Bus activity occurs
        public string MaxBusActivityPort;   // Port at which Max. Bus activity occurs
        public int MinDSMarginNode;   // Node where DSMarg is Mini 
        public string MinDSMarginPort;   // Rx Port where Min. DSMarg occur

        public int MinUSMarginNode;   // Node where USMarg is Mini 
        public string MinUSMarginPort;   // Tx port whre Min. USMarg Occurs

        public int MinDSMargin;       // Minimum Downstream Margin in the entire Network ()
        public int MinUSMargin;       // Minimum Upstream Margin in the entire Network ()

        public string MaxBusActivityVerbose
        {
            get
            {
                // A node index of -1 is the main node and is shown with the invalid-node text.
                string Node = MaxBusActivityNode == -1 ? BwCalcConsts.InvalidNodeString : BwCalcConsts.NodeConst + MaxBusActivityNode.ToString();
                return Node + BwCalcConsts.PortConst + MaxBusActivityPort;
            }
        }

        public string MinDSMarginVerbose
        {
            get
            {
                string Node = MinDSMarginNode == -1 ? BwCalcConsts.InvalidNodeString : BwCalcConsts.NodeConst + MinDSMarginNode.ToString();
                return Node + BwCalcConsts.PortConst + MinDSMarginPort;
            }
        }

        public string MinUSMarginVerbose
        {
            get
            {
                string Node = MinUSMarginNode == -1 ? BwCalcConsts.InvalidNodeString : BwCalcConsts.NodeConst + MinUSMarginNode.ToString();
                return Node + BwCalcConsts.PortConst + MinUSMarginPort;
            }
        }

    }
    #endregion

}
