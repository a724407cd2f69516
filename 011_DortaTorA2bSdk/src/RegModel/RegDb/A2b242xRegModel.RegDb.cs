namespace DortaTor.A2bSdk.RegModel
{
    public partial class A2b242xRegModel
    {
        /// <summary>
        /// Fills RegDB with the AD242x registers of a main node.
        /// </summary>
        public void Configure_Master_Reg()
        {
            RegDB = A2bRegDbTable.Build(RegDefine_ADGUINO242x.Groups, RegDefine_ADGUINO242x.Rows, "AD242X_", A2bRegDbTable.MAIN, "MAIN");
        }

        /// <summary>
        /// Fills RegDB with the AD242x registers of a sub node.
        /// </summary>
        public void Configure_Slave_Reg()
        {
            RegDB = A2bRegDbTable.Build(RegDefine_ADGUINO242x.Groups, RegDefine_ADGUINO242x.Rows, "AD242X_", A2bRegDbTable.SUB, "SUB");
        }
    }
}
