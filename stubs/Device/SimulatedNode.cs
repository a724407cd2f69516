// Stand-in for the A2B device: one A2B transceiver (main or sub node) of the simulated bus, as a register file.
using System.Collections.Generic;

namespace A2bDevice
{
    /// <summary>
    /// An A2B transceiver register file with the register semantics the SDK relies on: identity,
    /// page select, node selection (main node), interrupts, discovery status and bit-error counters.
    /// Every other register reads back what was written.
    /// </summary>
    public class SimulatedNode : SimulatedPeripheral
    {
        public const uint CHIP = 0x00;        // sub node: 7-bit I2C address of the peripheral to forward to
        public const uint NODEADR = 0x01;     // main node: node number (low nibble), PERI 0x20, BRCST 0x80
        public const uint VENDOR = 0x02;
        public const uint PRODUCT = 0x03;
        public const uint VERSION = 0x04;
        public const uint CAPABILITY = 0x05;
        public const uint SWCTL = 0x09;       // bit 0 ENSW
        public const uint CONTROL = 0x12;     // bit 0 NEWSTRCT, bit 1 ENDDSC, bit 2 SOFTRST (action bits)
        public const uint DISCVRY = 0x13;     // main node: a write discovers the next sub node
        public const uint SWSTAT = 0x14;      // bit 0 FIN (switch on)
        public const uint INTSRC = 0x16;      // bit 7 MSTINT: an interrupt is pending
        public const uint INTTYPE = 0x17;     // type of the pending interrupt; reading it clears it
        public const uint BECCTL = 0x1E;      // bits 0-4 enable counting of the error kinds
        public const uint BECNT = 0x1F;       // bit error count; any write clears it
        public const uint TESTMODE = 0x20;    // bits 0-1: PRBS test mode
        public const uint ERRCNT0 = 0x21;     // ERRCNT0..3 (0x21-0x24): 32-bit PRBS error count, LSB first
        public const uint NODE = 0x29;        // sub node: LAST 0x80, DISCVD 0x20, NUMBER in the low nibble
        public const uint DISCSTAT = 0x2B;    // main node: DSCACT 0x80, number of discovered sub nodes in the low nibble
        public const uint GENERR = 0x55;      // bits 0-4 generate errors of the matching kind
        public const uint MMRPAGE = 0xE0;     // bit 0 selects register page 1 (registers 0x1xx)

        public const byte INT_DISCOVERY_DONE = 0x18;
        public const byte INT_MAIN_RUNNING = 0xFF;

        private readonly SimulatedBus _bus;
        private readonly Queue<byte> _interrupts = new Queue<byte>();
        private bool _discoveryActive;
        private uint _prbsErrors;

        internal SimulatedNode(SimulatedBus bus, int index, byte productId)
            : base(1)
        {
            _bus = bus;
            Index = index;
            ProductId = productId;
            if (IsMain)
                _interrupts.Enqueue(INT_MAIN_RUNNING);
        }

        /// <summary>-1 for the main node, 0.. for the sub nodes in bus order.</summary>
        public int Index { get; }

        public bool IsMain { get { return Index < 0; } }

        public byte VendorId { get; set; } = 0xAD;
        public byte ProductId { get; set; }
        public byte Version { get; set; } = 0x01;
        public byte Capability { get; set; } = 0x01;

        /// <summary>A sub node answers on the bus only once the main node has discovered it.</summary>
        public bool Discovered { get; internal set; }

        /// <summary>
        /// Peripherals by 7-bit I2C address. Behind a sub node they are reached through CHIP and the
        /// PERI bit of the main node's NODEADR; behind the main node they sit on the host's I2C bus.
        /// </summary>
        public IDictionary<byte, SimulatedPeripheral> Peripherals { get; } = new Dictionary<byte, SimulatedPeripheral>();

        public SimulatedPeripheral AddPeripheral(byte i2cAddress7Bit, int addressBytes = 1)
        {
            var peripheral = new SimulatedPeripheral(addressBytes);
            Peripherals[i2cAddress7Bit] = peripheral;
            return peripheral;
        }

        internal byte NodeAddress { get { return Load(NODEADR); } }

        internal byte ChipAddress { get { return Load(CHIP); } }

        private uint Page { get { return (uint)(Load(MMRPAGE) & 0x01); } }

        protected override byte ReadRegister(uint register)
        {
            register &= 0xFF;
            if (register == MMRPAGE)
                return Load(MMRPAGE);
            if (Page == 1)
                return Load(0x100 | register);
            switch (register)
            {
                case VENDOR: return VendorId;
                case PRODUCT: return ProductId;
                case VERSION: return Version;
                case CAPABILITY: return Capability;
                case SWSTAT: return (byte)(Load(SWCTL) & 0x01);
                case INTSRC: return (byte)(_interrupts.Count > 0 ? 0x80 : 0x00);
                case INTTYPE: return _interrupts.Count > 0 ? _interrupts.Dequeue() : (byte)0x00;
                case ERRCNT0:
                case ERRCNT0 + 1:
                case ERRCNT0 + 2:
                case ERRCNT0 + 3:
                    return (byte)(_prbsErrors >> (int)(8 * (register - ERRCNT0)));
                case NODE:
                    if (IsMain)
                        return Load(NODE);
                    return (byte)((Index == _bus.SubNodes.Count - 1 ? 0x80 : 0x00) | (Discovered ? 0x20 : 0x00) | (Index & 0x0F));
                case DISCSTAT:
                    if (!IsMain)
                        return Load(DISCSTAT);
                    return (byte)((_discoveryActive ? 0x80 : 0x00) | (_bus.DiscoveredSubNodes & 0x0F));
                case GENERR: return 0x00;
                default: return Load(register);
            }
        }

        protected override void WriteRegister(uint register, byte value)
        {
            register &= 0xFF;
            if (register == MMRPAGE)
            {
                Store(MMRPAGE, value);
                return;
            }
            if (Page == 1)
            {
                Store(0x100 | register, value);
                return;
            }
            switch (register)
            {
                case VENDOR:
                case PRODUCT:
                case VERSION:
                case CAPABILITY:
                case SWSTAT:
                case INTSRC:
                case INTTYPE:
                case ERRCNT0:
                case ERRCNT0 + 1:
                case ERRCNT0 + 2:
                case ERRCNT0 + 3:
                case NODE:
                case DISCSTAT:
                    return; // read-only
                case CONTROL:
                    if ((value & 0x04) != 0)
                    {
                        Reset();
                    }
                    if ((value & 0x02) != 0 && IsMain)
                        _discoveryActive = false;
                    Store(CONTROL, (byte)(value & ~0x07));
                    return;
                case DISCVRY:
                    Store(DISCVRY, value);
                    if (IsMain)
                    {
                        // Discovery of the next sub node succeeds only if the bus has one more node.
                        _discoveryActive = true;
                        if (_bus.DiscoverNextSubNode())
                        {
                            _discoveryActive = false;
                            _interrupts.Enqueue(INT_DISCOVERY_DONE);
                        }
                    }
                    return;
                case BECNT:
                    Store(BECNT, 0);
                    return;
                case TESTMODE:
                    Store(TESTMODE, value);
                    _prbsErrors = 0;
                    return;
                case GENERR:
                    GenerateErrors(value);
                    return;
                default:
                    Store(register, value);
                    return;
            }
        }

        /// <summary>Each error kind generated (GENERR bits 0-4) is counted where BECCTL enables it,
        /// and in PRBS test mode by the 32-bit ERRCNT counter.</summary>
        private void GenerateErrors(byte kinds)
        {
            int counted = 0;
            int generated = 0;
            for (int bit = 0; bit < 5; bit++)
            {
                if ((kinds & (1 << bit)) == 0)
                    continue;
                generated++;
                if ((Load(BECCTL) & (1 << bit)) != 0)
                    counted++;
            }
            int count = Load(BECNT) + counted;
            Store(BECNT, (byte)(count > 0xFF ? 0xFF : count));
            if ((Load(TESTMODE) & 0x03) != 0)
                _prbsErrors += (uint)generated;
        }

        /// <summary>Soft reset: registers cleared; a main node reports "running" again and its bus
        /// loses all discovered sub nodes.</summary>
        private void Reset()
        {
            ClearRegisters();
            _prbsErrors = 0;
            if (IsMain)
            {
                _discoveryActive = false;
                _interrupts.Clear();
                _interrupts.Enqueue(INT_MAIN_RUNNING);
                _bus.ResetSubNodes();
            }
        }

        internal void PowerDown()
        {
            ClearRegisters();
            _prbsErrors = 0;
            Discovered = false;
        }
    }
}
