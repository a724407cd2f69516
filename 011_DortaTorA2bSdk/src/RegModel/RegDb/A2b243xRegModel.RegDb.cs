namespace DortaTor.A2bSdk.RegModel
{
    public partial class A2b243xRegModel
    {
        /// <summary>
        /// Fills RegDB with every AD243x register, main- and sub-node ones together.
        /// </summary>
        public void InitRegDb243xHw()
        {
            RegDB = RegDefine_ADGUINO243x.Ar2BRegDBInit();
        }

        /// <summary>
        /// Keeps in RegDB only the registers a main node has.
        /// </summary>
        public void Configure_Master_Reg()
        {
            RegDB = A2bRegDbTable.Select(RegDB, RegDefine_ADGUINO243x.Rows, A2bRegDbTable.MAIN, "MAIN");
        }

        /// <summary>
        /// Keeps in RegDB only the registers a sub node has.
        /// </summary>
        public void Configure_Slave_Reg()
        {
            RegDB = A2bRegDbTable.Select(RegDB, RegDefine_ADGUINO243x.Rows, A2bRegDbTable.SUB, "SUB");
        }
    }
}
