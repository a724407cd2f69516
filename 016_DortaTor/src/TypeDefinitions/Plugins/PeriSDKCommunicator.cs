/*
 * Forwards peripheral configuration, register access, block programming and status queries for the
 * peripheral at NodeID and Pos to an A2bSdkClient. Every SDK call is gated by SdkCommAllowed,
 * which can change only while SdkClient is set, so the client must be assigned before the flag is
 * enabled. When the flag is off, SetPeriProperty and BulkProgram return true, while the other
 * methods return false.
 */
using DortaTor.A2bSdk.Api;
using DortaTor.A2bSdk.Api.SingleMain;
using DortaTor.TypeDefinitions.Plugins.A2BPeriDevice;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DortaTor.TypeDefinitions.Plugins
{
    public class PeriSDKCommunicator : IPeriComm
    {
        private bool sdkCommAllowed;

        public int NodeID { get; set; }
        public int Pos { get; set; }

        public bool SdkCommAllowed
        {
            get
            {
                return sdkCommAllowed;
            }

            // Assignments made while SdkClient is null are ignored, and the flag keeps its
            // previous value.
            set
            {
                if (SdkClient != null)
                {
                    sdkCommAllowed = value;
                }
            }
        }

        public A2bSdkClient SdkClient { get; set; }

        public bool SetPeriProperty(PeriProp prop)
        {
            if (!SdkCommAllowed)
            {
                return true;
            }
            return SdkClient.A2bSetPeriConfig(NodeID, Pos, prop);
        }

        public bool GetPeriProperty(out PeriProp prop)
        {
            prop = new PeriProp();
            if (!SdkCommAllowed)
            {
                return false;
            }
            return SdkClient.A2bGetPeriConfig(NodeID, Pos, out prop);
        }

        /// <summary>
        /// Converts Data to its low DataWidth bytes, most significant first, before the flag is
        /// checked, so Data 0x1234 with DataWidth 2 becomes 12 34. The address is passed as a
        /// number together with its width. DataWidth must be 0 to 4.
        /// </summary>
        public bool RegWrite(ReadWritePacket pack)
        {
            PeriOpInfo periParam = new PeriOpInfo
            {
                Addr = pack.Addr,
                AddrWidth = pack.AddrWidth,
                SpiCmdWidth = pack.SPICmdWidth,
                SpiCmd = pack.SPICmd
            };

            int dataWidth = pack.DataWidth;
            byte[] dataBytes = BitConverter.GetBytes(pack.Data);
            if (BitConverter.IsLittleEndian == true)
            {
                Array.Reverse(dataBytes);
            }

            byte[] tempArray = new byte[dataWidth];
            Array.Copy(dataBytes, 4 - dataWidth, tempArray, 0, dataWidth);
            periParam.DataBytes = new List<byte>(tempArray);

            if (!SdkCommAllowed)
            {
                return false;
            }
            return SdkClient.A2bPeriWrite(NodeID, Pos, periParam);
        }

        public bool RegRead(ReadWritePacket pack)
        {

            PeriOpInfo periParam = new PeriOpInfo
            {
                Addr = pack.Addr,
                AddrWidth = pack.AddrWidth,
                ParamName = " ",
                SpiCmdWidth = pack.SPICmdWidth,
                SpiCmd = pack.SPICmd
            };

            int dataWidth = pack.DataWidth;
            byte[] tempArray = new byte[4];
            byte[] dataBytes = new byte[dataWidth];
            // DataBytes starts as DataWidth zero bytes, which gives the SDK the number of bytes to
            // read.
            periParam.DataBytes = new List<byte>(dataBytes);

            bool retVal;
            if (!SdkCommAllowed)
            {
                retVal = false;
            }
            else
            {
                retVal = SdkClient.A2bPeriRead(NodeID, Pos, periParam);
            }
            // The bytes are padded at the front to four, read as most significant first and turned
            // into an int, so AB CD becomes 0xABCD. This runs even when reading is disabled or
            // fails, so pack.Data is always overwritten, and it becomes 0 when the bytes stay
            // zero. The list must not exceed four bytes at this point.
            periParam.DataBytes.InsertRange(0, Enumerable.Repeat((byte)0, (4 - dataWidth)));
            periParam.DataBytes.CopyTo(tempArray);
            if (BitConverter.IsLittleEndian == true)
            {
                Array.Reverse(tempArray);
            }
            pack.Data = BitConverter.ToInt32(tempArray, 0);
            return retVal;
        }

        public bool BulkProgram()
        {
            if (!SdkCommAllowed)
            {
                return true;
            }
            return SdkClient.A2bPeriBlockProgram(NodeID, Pos);
        }

        /// <summary>
        /// The status comes from the SDK, but the SDK call's return value is not used; the method
        /// returns only the permission flag.
        /// </summary>
        public bool GetPeriStatus(out A2B_PERI_STATUS stat)
        {
            if (SdkCommAllowed == false)
            {
                stat = A2B_PERI_STATUS.ERROR;
            }
            else
            {
                SdkClient.A2bGetPeriStatus(NodeID, Pos, out stat);
            }
            return SdkCommAllowed;
        }
    }
}
