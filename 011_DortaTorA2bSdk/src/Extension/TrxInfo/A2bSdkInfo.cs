using System.Collections.Generic;
using System.Linq;
using DortaTor.A2bSdk.RegModel;

namespace DortaTor.A2bSdk.Extension.TrxInfo
{
    public static class A2bSdkInfo
    {
        /// <summary>
        /// Merged register table keyed by address, rebuilt by loadformemory on every GetRegInfo
        /// call.
        /// </summary>
        static Dictionary<uint, A2bSdk.RegModel.A2BRegNameValMap> _regMapAD242x;
        public static A2bTrxDbQuery AD243xMainNode;
        public static A2bTrxDbQuery AD243xSubNode;
        public static A2bTrxDbQuery AD242xMainNode;
        public static A2bTrxDbQuery AD242xSubNode;
        public static A2bSdk.RegModel.A2b243xRegModel _regSubNodeAd243xModel;
        public static A2bSdk.RegModel.A2b243xRegModel _regMainNodeAd243xModel;
        public static A2bSdk.RegModel.A2b242xRegModel _regSubNodeAd242xModel;
        public static A2bSdk.RegModel.A2b242xRegModel _regMainNodeAd242xModel;
        public static FunctionAssignHelper FuncAssign;
        public static A2bPlatformInfo PlatfrmInfo;
        public static A2bMiscInfo MiscInfo;
        public static A2bVariantInfo VariantInfo;
        public static A2bModuleInfo ModueInfo;
        /// <summary>
        /// Order matters: the register models must exist before the queries and before
        /// loadformemory, which reads the main-node models.
        /// </summary>
        static A2bSdkInfo()
        {
            _regSubNodeAd243xModel = new A2b243xRegModel(0);
            // -1 marks the main node, matching ADI_A2B_MAIN_NODEID; 0 is used for the sub-node
            // model.
            _regMainNodeAd243xModel = new A2b243xRegModel(-1);

            _regSubNodeAd242xModel = new A2b242xRegModel(0);
            _regMainNodeAd242xModel = new A2b242xRegModel(-1);

            MiscInfo = new A2bMiscInfo();


            AD243xMainNode = new A2bTrxDbQuery(_regMainNodeAd243xModel.GetRegDbSet(), _regMainNodeAd243xModel.Get243xRegModel());
            AD243xSubNode = new A2bTrxDbQuery(_regSubNodeAd243xModel.GetRegDbSet(), _regMainNodeAd243xModel.Get243xRegModel());
            AD242xMainNode = new A2bTrxDbQuery(_regMainNodeAd242xModel.GetRegDbSet(), _regMainNodeAd242xModel.Get242xRegModel());
            AD242xSubNode = new A2bTrxDbQuery(_regSubNodeAd242xModel.GetRegDbSet(), _regMainNodeAd242xModel.Get242xRegModel());
            FuncAssign = new FunctionAssignHelper();
            PlatfrmInfo = new A2bPlatformInfo();
            VariantInfo = new A2bVariantInfo();
            ModueInfo = new A2bModuleInfo();
            _regMapAD242x = loadformemory();

        }
        /// <summary>
        /// Rebuilds the merged table on every call instead of returning the cached one, so callers
        /// get a fresh dictionary each time.
        /// </summary>
        public static Dictionary<uint, A2bSdk.RegModel.A2BRegNameValMap> GetRegInfo()
        {
            _regMapAD242x = loadformemory();
            return _regMapAD242x;
        }

        /// <summary>
        /// Merges the 242x and 243x main-node register tables into one lookup by address.
        /// </summary>
        static Dictionary<uint, A2bSdk.RegModel.A2BRegNameValMap> loadformemory()
        {

            var ad242x_regs = A2bSdkInfo._regMainNodeAd242xModel.Get242xRegModel();
            var ad243x_regs = A2bSdkInfo._regMainNodeAd243xModel.Get243xRegModel();
            
            // Where both tables define the same address, the A2B register entry wins because it
            // comes first in the concatenation and First() keeps it: its names are the ones the
            // node's register fields carry.
            return ad243x_regs.Concat(ad242x_regs).ToLookup(x => x.Key, x => x.Value).ToDictionary(x => x.Key, g => g.First());
        }

        /// <summary>
        /// Names of the node properties a platform hands to its child transceivers and devices.
        /// </summary>
        public static class PropName
        {
            public const string Node_ICType = "NodeProperty";
            public const string Node_CableType = "CableType";
            public const string Node_TransceiverPart = "PartNumber";
            public const string Node_Address = "I2CAddress";
            public const string Node_ExpectedVendor = "ExpectedVendor";
            public const string Node_ConfDefSrcRate = "ConfDefSrcRate";
            public const string Node_Status = "Status";
            public const string Node_GpioDef = "GpioDef";
            public const string Node_PinDef = "PinDef";
        }

        /// <summary>
        /// Transceiver control property names. Each is both the plug-in property name and the view
        /// model's property name (the control looks the notified name up by reflection).
        /// </summary>
        public static class Property
        {
            public const string SelectedPartName = "SelectedItem";
            public const string SPIEnable = "SpiEn";
            public const string SPIEnablePresent = "SpiEnIsEnabled";
            public const string SPIInterrupt = "SPIInterrupt";
            public const string TransceiverStatus = "nodeStatus";
            public const string A2BTrxColor = "A2BTrxColor";
        }

        /// <summary>
        /// Transceiver status colours: discovered, not discovered, discovered with a failure.
        /// </summary>
        public static class UIColorInfo
        {
            public const string Green = "Green";
            public const string Gray = "Gray";
            public const string Red = "Red";
        }
    }
}
