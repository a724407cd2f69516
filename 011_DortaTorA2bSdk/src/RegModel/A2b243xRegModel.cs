/*
 * Loads the register table, sets tab limits, then applies master or slave register setup depending
 * on the sign of the constructor id.
 */
using System;

namespace DortaTor.A2bSdk.RegModel
{
    //! A2B 243x Register Model
    [Serializable]
    public partial class A2b243xRegModel
    {
        public aA2BRegDB[] RegDB;
        public UInt32 MaxTabsMaster;
        public UInt32 MaxTabsSlave;

        public A2b243xRegModel(int id)
        {
            RegDB = RegDefine_ADGUINO243x.Ar2BRegDBInit();
            MaxTabsMaster = 14u;
            MaxTabsSlave = 16u;

            // A negative id such as -1 selects master setup; zero and above select slave setup.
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
