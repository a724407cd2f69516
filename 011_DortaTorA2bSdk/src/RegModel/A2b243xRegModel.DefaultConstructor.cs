using System;

namespace DortaTor.A2bSdk.RegModel
{
    public partial class A2b243xRegModel
    {

		public A2b243xRegModel()
		{
			// RegDB is filled here, so GetRegDbSet returns it without further setup.
			InitRegDb243xHw();
			// Tab limits are fixed per node type: 14 main, 16 subordinate.
			MaxTabsMaster = 14;
			MaxTabsSlave = 16;
		}

		/// <summary>
		/// Get Reg DB set
		/// </summary>
		public aA2BRegDB[] GetRegDbSet() { return (RegDB); }

	}
}
