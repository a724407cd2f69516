/*
 * Sends and receives A2B SDK packages through a target communication provider, translating each
 * one into a TargetPackage first. A2bWrite and A2bRead each wrap one translated package in a
 * collection. They wait up to DiscoveryBufferPacketInterval milliseconds for a static mutex shared
 * by all instances, then call the provider's Send or Receive. CommProvider and SenderIds must be
 * set before either call. DiscDone and DiscoveryDoneCounter carry state from one translation to
 * the next.
 */
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.Components;
using DortaTor.TypeDefinitions.Package;
using DortaTor.A2bSdk.Api;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;

namespace DortaTor.Plugins.Channels.A2BChannelInternals
{
    public class A2bChHwComm : IHwCommAdapter
    {
        /// <summary>
        /// Lazily created shared instance exposed through ChHwComm; the public constructor still
        /// allows separate instances, and these share m_commMutex.
        /// </summary>
        static readonly Lazy<A2bChHwComm> m_defInstance = new Lazy<A2bChHwComm>(() => new A2bChHwComm());
        static readonly Mutex m_commMutex = new Mutex();
        /// <summary>
        /// Cycles from 0 to 99, advanced only when DiscDone is set and a translated package targets
        /// address 0x16 or 0x17.
        /// </summary>
        int DiscoveryDoneCounter;
        int DiscoveryBufferPacketInterval;

        public static A2bChHwComm ChHwComm
        {
            get { return m_defInstance.Value; }
        }

        private ITargetCommProvider _commProvider;

        public ITargetCommProvider CommProvider
        {
            get { return _commProvider; }
            set { _commProvider = value; }
        }

        private IDictionary<int, string> _senderIds;

        public IDictionary<int, string> SenderIds
        {
            get { return _senderIds; }
            set { _senderIds = value; }
        }

        private bool _discoveryDone;

        public bool DiscDone
        {
            get { return _discoveryDone; }
            set { _discoveryDone = value; }
        }


        public A2bChHwComm()
        {
            // Lock wait timeout in milliseconds, used by both A2bWrite and A2bRead.
            DiscoveryBufferPacketInterval = 1000;
        }

        public bool A2bWrite(A2bSdkPackage pack)
        {
            var result = new AdiError();
            bool toReturn;

            var targetPacket = new TargetPackage();
            TranslatePackage(pack, targetPacket);

            ICollection<TargetPackage> collection = new Collection<TargetPackage> { targetPacket };

            try
            {
                // Returns false without sending when the lock is not obtained within the timeout;
                // later, the write counts as a success only if the provider reports no errors.
                if (!m_commMutex.WaitOne(DiscoveryBufferPacketInterval)) return false;
                result = CommProvider.Send(collection);

                m_commMutex.ReleaseMutex();
            }
            catch
            {
                m_commMutex.ReleaseMutex();
                return false;
            }

            if (result.Errors.Count > 0)
            {

                toReturn = false;
            }
            else
            {

                toReturn = true;
            }

            return toReturn;
        }

        public bool A2bRead(A2bSdkPackage pack)
        {
            var packet = new TargetPackage();

            TranslatePackage(pack, packet);



            ICollection<TargetPackage> outCollection = new Collection<TargetPackage> { packet };

            try
            {
                if (!m_commMutex.WaitOne(DiscoveryBufferPacketInterval)) return false;
                outCollection = CommProvider.Receive(outCollection);

                m_commMutex.ReleaseMutex();
            }
            catch
            {
                m_commMutex.ReleaseMutex();
                return false;
            }

            // Each returned package's values are copied into pack.values from index 0 before its
            // status is checked, so a CommError package still overwrites the caller's buffer and
            // then ends the loop with false.
            foreach (var target in outCollection)
            {
                target.Values.CopyTo(pack.values, 0); //copy the response into the package

                if (target.Status == EPackageState.CommError)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True when no provider has been assigned; otherwise follows the provider's connection
        /// state.
        /// </summary>
        public bool IsReady => CommProvider == null || CommProvider.IsDeviceConnected();

        public bool A2bFDWriteRead(A2bSdkPackage package)
        {
            return true;
        }

        private void TranslatePackage(A2bSdkPackage pkg, TargetPackage targetPkg)
        {
            targetPkg.DeviceID = (int)pkg.deviceAddress;
            targetPkg.Name = pkg.MetaInfo.ParamName;
            // A NodeId of 255 is replaced with -1 in the caller's own package, so SenderIds is
            // then queried with key -1.
            if(pkg.MetaInfo.NodeId == byte.MaxValue)
            {
                pkg.MetaInfo.NodeId = -1;
            }
            // Host-side I2C transactions use the sender named in the package; all others need
            // NodeId as a key in SenderIds, otherwise the lookup throws before any lock is taken.
            if (!(pkg.MetaInfo.TransactType == A2bTransactionType.Host && pkg.Protocol == A2bTransactProtocol.A2B_I2C)) targetPkg.PacketSender = SenderIds[pkg.MetaInfo.NodeId];
            else targetPkg.PacketSender = pkg.MetaInfo.TransactionSender;

            targetPkg.AddressByteLength = pkg.AddrByteLength;
            targetPkg.Address = pkg.address;
            targetPkg.Protocol = pkg.Protocol == A2bTransactProtocol.A2B_I2C ? EPartProtocol.I2C : EPartProtocol.SPI;
            targetPkg.Values = pkg.values;
            // Notes other than these three strings leave Mode at its existing value.
            if (pkg.MetaInfo.Notes == "Read") targetPkg.Mode = EPackageMode.Read;
            else if (pkg.MetaInfo.Notes == "Write") targetPkg.Mode = EPackageMode.Write;
            else if (pkg.MetaInfo.Notes == "DisSetup") targetPkg.Mode = EPackageMode.DiscSetup;


            targetPkg.PayloadType = EPayloadType.Byte;
            targetPkg.RegisterByteLength = pkg.RegByteLength;
            targetPkg.SplitDelay = pkg.SplitDealy;
            // Cleared first so the SPI command bytes are not appended after earlier ones.
            targetPkg.Command.Clear();
            ConvertInt32ToUint8(pkg.spiCmd, targetPkg.Command, (int)pkg.spiCmdWidth);

            if (DiscDone)
            {
                if (targetPkg.Address == 0x16 || targetPkg.Address == 0x17)
                {
                    if (DiscoveryDoneCounter == 0)
                    {
                        targetPkg.SkipCaptureWindowUpdate = false;
                    }
                    else
                    {
                        targetPkg.SkipCaptureWindowUpdate = false;
                    }

                    DiscoveryDoneCounter++;
                    DiscoveryDoneCounter = DiscoveryDoneCounter % 100;
                }
                else
                {
                    targetPkg.SkipCaptureWindowUpdate = false;
                }
            }
            else
            {
                targetPkg.SkipCaptureWindowUpdate = false;
            }
        }

        /// <summary>
        /// Appends the low NumOfBytes bytes of Input to Output, most significant first, on a
        /// little-endian platform; e.g. 0x00ABCDEF with 3 yields AB, CD, EF. NumOfBytes must be 0
        /// to 4, and 0 adds nothing.
        /// </summary>
        private static void ConvertInt32ToUint8(UInt32 Input, IList<Byte> Output, int NumOfBytes)
        {
            var tempOutput = BitConverter.GetBytes(Input);
            for (int byteInd = (int)(NumOfBytes - 1); byteInd >= 0; --byteInd)
            {
                Output.Add(tempOutput[byteInd]);
            }
        }
    }
}
