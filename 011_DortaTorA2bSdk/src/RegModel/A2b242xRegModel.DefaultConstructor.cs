/*
 * The constructor fixes the master and slave tab limits, and GetRegDbSet exposes the RegDB array.
 */
using Newtonsoft.Json;
using System.Security.Cryptography;

namespace DortaTor.A2bSdk.RegModel
{
    public partial class A2b242xRegModel
    {

        //Member functions
        public A2b242xRegModel()
        {
            MaxTabsMaster = 12;
            MaxTabsSlave = 14;
        }


        /// <summary>
        /// Returns the field's own array reference, so callers' element edits change this model's
        /// RegDB.
        /// </summary>
        public aA2BRegDB[] GetRegDbSet()
        {
            return RegDB;
        }


    }
}
