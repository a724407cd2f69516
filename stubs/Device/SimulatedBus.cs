// Stand-in for the A2B device: the simulated A2B bus (main transceiver, sub nodes, peripherals) at I2C and SPI level.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace A2bDevice
{
    /// <summary>
    /// A main transceiver and N sub nodes, reached over the host's I2C bus (main node at
    /// <see cref="MainAddress"/>, bus address <see cref="BusAddress"/>) or over SPI. An access at the
    /// bus address goes to the sub node the main node's NODEADR selects (to every discovered sub node
    /// for a broadcast write, to the peripheral named by that sub node's CHIP register when PERI is
    /// set). Other I2C addresses reach the main node's peripherals. A missing target does not
    /// acknowledge: the call returns false.
    /// </summary>
    public class SimulatedBus
    {
        private readonly object _sync = new object();
        private readonly List<SimulatedNode> _subNodes = new List<SimulatedNode>();
        private Func<byte[], bool> _spiPendingRead;

        public SimulatedBus(int subNodeCount, byte mainProductId = 0x28, byte subProductId = 0x28)
        {
            MainNode = new SimulatedNode(this, -1, mainProductId);
            for (int i = 0; i < subNodeCount; i++)
                _subNodes.Add(new SimulatedNode(this, i, subProductId));
            SubNodes = new ReadOnlyCollection<SimulatedNode>(_subNodes);
        }

        /// <summary>7-bit I2C address of the main transceiver.</summary>
        public byte MainAddress { get; set; } = 0x68;

        /// <summary>7-bit I2C bus address (reaches the selected sub node).</summary>
        public byte BusAddress { get; set; } = 0x69;

        public SimulatedNode MainNode { get; }

        public IList<SimulatedNode> SubNodes { get; }

        /// <summary>Number of sub nodes the main node has discovered so far.</summary>
        public int DiscoveredSubNodes { get; private set; }

        internal bool DiscoverNextSubNode()
        {
            if (DiscoveredSubNodes >= _subNodes.Count)
                return false;
            _subNodes[DiscoveredSubNodes].Discovered = true;
            DiscoveredSubNodes++;
            return true;
        }

        internal void ResetSubNodes()
        {
            foreach (var node in _subNodes)
                node.PowerDown();
            DiscoveredSubNodes = 0;
        }

        #region I2C

        /// <summary>Write <paramref name="data"/> to register <paramref name="register"/>, sent as
        /// <paramref name="addressByteLength"/> address bytes (most significant first), of the device at
        /// the 8-bit address <paramref name="deviceAddress8Bit"/>.</summary>
        public bool Write(int deviceAddress8Bit, uint register, byte[] data, int addressByteLength)
        {
            var bytes = new byte[addressByteLength + data.Length];
            AddressBytes(register, addressByteLength).CopyTo(bytes, 0);
            data.CopyTo(bytes, addressByteLength);
            return I2cWrite((byte)(deviceAddress8Bit >> 1), bytes);
        }

        /// <summary>Fill <paramref name="buffer"/> from register <paramref name="register"/> on: the
        /// address bytes are written first (none if <paramref name="addressByteLength"/> is 0), then read.</summary>
        public bool Read(int deviceAddress8Bit, uint register, byte[] buffer, int addressByteLength)
        {
            return I2cWriteRead((byte)(deviceAddress8Bit >> 1), AddressBytes(register, addressByteLength), buffer);
        }

        /// <summary>One I2C write transfer to a 7-bit address.</summary>
        public bool I2cWrite(byte address7Bit, byte[] data)
        {
            lock (_sync)
            {
                var targets = Targets(address7Bit, true);
                foreach (var target in targets)
                    target.I2cWrite(data);
                return targets.Count > 0 || IsBroadcast(address7Bit);
            }
        }

        /// <summary>An I2C write (skipped when <paramref name="write"/> is empty) followed by a read.</summary>
        public bool I2cWriteRead(byte address7Bit, byte[] write, byte[] read)
        {
            lock (_sync)
            {
                var targets = Targets(address7Bit, false);
                if (targets.Count == 0)
                    return false;
                if (write.Length > 0)
                    targets[0].I2cWrite(write);
                return targets[0].I2cRead(read);
            }
        }

        private bool IsBroadcast(byte address7Bit)
        {
            return address7Bit == BusAddress && (MainNode.NodeAddress & 0x80) != 0;
        }

        private List<SimulatedPeripheral> Targets(byte address7Bit, bool write)
        {
            var targets = new List<SimulatedPeripheral>();
            SimulatedPeripheral peripheral;
            if (address7Bit == MainAddress)
            {
                targets.Add(MainNode);
            }
            else if (address7Bit == BusAddress)
            {
                byte nodeAddress = MainNode.NodeAddress;
                if (write && (nodeAddress & 0x80) != 0)
                {
                    targets.AddRange(_subNodes.FindAll(n => n.Discovered));
                }
                else
                {
                    SimulatedNode node = SubNode(nodeAddress & 0x0F);
                    if (node == null)
                        return targets;
                    if ((nodeAddress & 0x20) == 0)
                        targets.Add(node);
                    else if (node.Peripherals.TryGetValue(node.ChipAddress, out peripheral))
                        targets.Add(peripheral);
                }
            }
            else if (MainNode.Peripherals.TryGetValue(address7Bit, out peripheral))
            {
                targets.Add(peripheral);
            }
            return targets;
        }

        private SimulatedNode SubNode(int number)
        {
            return number < _subNodes.Count && _subNodes[number].Discovered ? _subNodes[number] : null;
        }

        private static byte[] AddressBytes(uint register, int addressByteLength)
        {
            var bytes = new byte[addressByteLength];
            for (int i = 0; i < addressByteLength; i++)
                bytes[i] = (byte)(register >> (8 * (addressByteLength - 1 - i)));
            return bytes;
        }

        #endregion

        #region SPI

        /// <summary>
        /// An SPI write: <paramref name="command"/> bytes, then <paramref name="addressByteLength"/>
        /// address bytes, then <paramref name="data"/>. Commands: 0x00/0x01 main node register write;
        /// 0x02 n sub node n (0x80: all sub nodes) register write; 0xC0 n post a register read of sub
        /// node n; 0x07 n write to the I2C peripheral behind sub node n (CHIP); 0x08 n read data[0]+1
        /// bytes from that peripheral. Posted reads are fetched with command 0x05.
        /// </summary>
        public bool SpiWrite(byte[] command, uint address, int addressByteLength, byte[] data)
        {
            if (command.Length == 0)
                return false;
            byte[] addressBytes = AddressBytes(address, addressByteLength);
            var bytes = new byte[addressBytes.Length + data.Length];
            addressBytes.CopyTo(bytes, 0);
            data.CopyTo(bytes, addressBytes.Length);
            lock (_sync)
            {
                byte opcode = command[0];
                if (opcode == 0x00 || opcode == 0x01)
                    return MainNode.I2cWrite(bytes);
                if (command.Length < 2)
                    return false;
                int number = command[1];
                if (opcode == 0x02 && number == 0x80)
                {
                    foreach (var node in _subNodes.FindAll(n => n.Discovered))
                        node.I2cWrite(bytes);
                    return true;
                }
                SimulatedNode subNode = SubNode(number & 0x7F);
                if (subNode == null)
                    return false;
                if (opcode == 0x02)
                    return subNode.I2cWrite(bytes);
                if ((opcode & 0xC0) == 0xC0)
                {
                    subNode.I2cWrite(addressBytes);
                    _spiPendingRead = subNode.I2cRead;
                    return true;
                }
                SimulatedPeripheral peripheral;
                if (!subNode.Peripherals.TryGetValue(subNode.ChipAddress, out peripheral))
                    return false;
                if (opcode == 0x07)
                    return peripheral.I2cWrite(bytes);
                if (opcode == 0x08 && data.Length > 0)
                {
                    var result = new byte[data[0] + 1];
                    peripheral.I2cRead(result);
                    _spiPendingRead = buffer =>
                    {
                        Array.Copy(result, buffer, Math.Min(result.Length, buffer.Length));
                        return true;
                    };
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// An SPI read into <paramref name="buffer"/>. Commands: 0x00/0x01 main node registers from the
        /// first address byte on; 0x04 status (bit 0 busy, never set); 0x05 fetch a posted read.
        /// </summary>
        public bool SpiRead(byte[] command, uint address, int addressByteLength, byte[] buffer)
        {
            if (command.Length == 0)
                return false;
            byte[] addressBytes = AddressBytes(address, addressByteLength);
            lock (_sync)
            {
                switch (command[0])
                {
                    case 0x00:
                    case 0x01:
                        if (addressBytes.Length > 0)
                            MainNode.I2cWrite(new[] { addressBytes[0] });
                        return MainNode.I2cRead(buffer);
                    case 0x04:
                        Array.Clear(buffer, 0, buffer.Length);
                        return true;
                    case 0x05:
                        if (_spiPendingRead == null)
                            return false;
                        var pending = _spiPendingRead;
                        _spiPendingRead = null;
                        return pending(buffer);
                    default:
                        return false;
                }
            }
        }

        #endregion
    }
}
