/*
 * Builds a register model, picking master or slave register setup by the sign of the constructor's
 * id.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    public partial class A2b242xRegModel
    {
        public aA2BRegDB[] RegDB;
        public UInt32 MaxTabsMaster = 12;
        public UInt32 MaxTabsSlave = 14;

        public A2b242xRegModel(int id)
        {
            // Zero counts as slave, not master.
            if (id < 0)
            {
                Configure_Master_Reg();
            }
            else
            {
                Configure_Slave_Reg();
            }
        }
    }
}
