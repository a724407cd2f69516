using System;
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Utility;

namespace DortaTor.A2bSdk.RegModel
{
    /// <summary>
    /// Describes one peripheral attached to a target: its ID and type, which Tx/Rx pins it uses,
    /// how many local channels per pin, and its peripheral properties.
    /// </summary>
    public class RALDAREN_A2B_CONNECTED_DEVICE
    {
        /// <summary>
        /// Stays null unless set through Prop or the PeriProp constructor. The parameterless
        /// constructor does not assign it.
        /// </summary>
        PeriProp mProp;

        /*
         * @brief   The connected device ID from RALDAREN_A2B_DEVICE_ID enum. Or generic
         */
        public RALDAREN_A2B_DEVICE_ID eDeviceID;

        /*
         * @brief    The Connected device type from RALDAREN_A2B_DEVICE_TYPE enum. Or generic
         */
        public ADI_A2B_DEVICE_TYPE eDeviceType;

        /* 
         * @brief  Flags indicating whether Tx0 Pin is in use or not
         */
        public byte bTx0PinInUse;

        /*
         * @brief  Flags indicating whether Tx1 Pin is in use or not
         */
        public byte bTx1PinInUse;

        /*
         * @brief  Flags indicating whether Rx0 Pin is in use or not
         */
        public byte bRx0PinInUse;

        /*
         * @brief  Flags indicating whether Rx1 Pin is in use or not
         */
        public byte bRx1PinInUse;

        /*
         * @brief  Number of local Tx0 channels used by connected device
         */
        public ushort nNumLocalTx0Chnls;

        /*
         * @brief  Number of local Rx0 channels used by connected device
         */
        public ushort nNumLocalRx0Chnls;

        /*
         * @brief  Number of local Tx1 channels used by connected device
         */
        public ushort nNumLocalTx1Chnls;

        /*
         * @brief  Number of local Rx1 channels used by connected device
         */
        public ushort nNumLocalRx1Chnls;

        /*
         * @brief  Schematic File
         */
        public string sSchematicFile;

        /*
         * @brief Connection Enable from Target
         */
        public ushort bActive;

        /// <summary>
        /// Peripheral property of the connected device
        /// </summary>
        public PeriProp Prop
        {
            get
            {
                return mProp;
            }
            set
            {
                mProp = value;
            }
        }

        /// <summary>
        /// Constructor for Target connected device
        /// </summary>
        public RALDAREN_A2B_CONNECTED_DEVICE()
        {
            // The defaults are a generic device of unknown audio type with no pins or channels in
            // use and the connection inactive.
            eDeviceID = RALDAREN_A2B_DEVICE_ID.GENERIC;
            eDeviceType = ADI_A2B_DEVICE_TYPE.A2B_AUDIO_UNKNOWN;

            // Pin-in-use flags are bytes, with 0 meaning unused.
            bTx0PinInUse = 0;
            bTx1PinInUse = 0;
            bRx0PinInUse = 0;
            bRx1PinInUse = 0;

            nNumLocalTx0Chnls = 0;
            nNumLocalRx0Chnls = 0;
            nNumLocalTx1Chnls = 0;
            nNumLocalRx1Chnls = 0;

            sSchematicFile = "";

            // Connection stays disabled until the target enables it.
            bActive = 0;
        }

        /// <summary>
        /// Constructor for Target connected device
        /// </summary>
        /// <param name="prop">Peripheral property</param>
        public RALDAREN_A2B_CONNECTED_DEVICE(PeriProp prop): this()
        {
            // this() runs first, so every other field already holds its default. The value stored
            // is what DeepCopier.Duplicate returns, not the caller's reference.
            this.Prop = DeepCopier.Duplicate<PeriProp>(prop);
        }
    }
}
