/*
 * Defines a holder for power calculation settings and two concrete versions of the A2B channel
 * plugin, which differ only in their reported version, network reference and upgrade type.
 */
using DortaTor.TypeDefinitions.Plugins;
using DortaTor.A2bSdk.Pwrcalc;
using System;
using System.Collections.Generic;

namespace DortaTor.Plugins.Channels
{

    /// <summary>
    /// Starts with an empty settings list, so callers can add entries without a null check;
    /// bStandbyMode defaults to false.
    /// </summary>
    public class PowerParamForCalc
    {
        public List<PowerCalcParams> PowerCalcSettings;
        public bool bStandbyMode;

        public PowerParamForCalc()
        {
            PowerCalcSettings = new List<PowerCalcParams>();
        }
    }

    public abstract partial class BaseA2BChannel : BaseChannel, IDisposable, IDiagramPlugin, IPlugin
    {
        
    }

    public class A2BChannel : BaseA2BChannel
    {
        

        public A2BChannel() : base()
        {

        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
        }

        public override string NetworkReference
        {
            get
            {
                return null;
            }
        }

        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                return EPluginUpgradeType.Standard;
            }
        }
    }

    public class A2BChannel_V2_0_0_0 : BaseA2BChannel
    {
        

        public A2BChannel_V2_0_0_0() : base()
        {

        }

        public override Version VersionNumber
        {
            get
            {
                return new Version(2, 0, 0, 0);
            }
        }

        public override string NetworkReference
        {
            get
            {
                return "A2BChannels";
            }
        }

        public override EPluginUpgradeType UpgradeType
        {
            get
            {
                return EPluginUpgradeType.Major;
            }
        }
    }
}
