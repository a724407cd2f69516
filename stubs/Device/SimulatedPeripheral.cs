// Stand-in for the A2B device: a plain I2C register device (an EEPROM, a codec, ...) on the simulated bus.
using System.Collections.Generic;

namespace A2bDevice
{
    /// <summary>
    /// An I2C register device. The first <see cref="AddressBytes"/> bytes of a write set the
    /// register pointer (most significant first); further bytes are stored from the pointer on,
    /// with auto-increment. A read returns the registers from the pointer on, also incrementing.
    /// </summary>
    public class SimulatedPeripheral
    {
        private readonly Dictionary<uint, byte> _registers = new Dictionary<uint, byte>();
        private uint _pointer;

        public SimulatedPeripheral(int addressBytes = 1)
        {
            AddressBytes = addressBytes;
        }

        /// <summary>Register address width in bytes (1 for most devices, 2 for an EEPROM).</summary>
        public int AddressBytes { get; }

        /// <summary>Register contents as a bus read would return them (for set-up and checks).</summary>
        public byte this[uint register]
        {
            get { return ReadRegister(register); }
            set { Store(register, value); }
        }

        protected byte Load(uint key)
        {
            byte value;
            return _registers.TryGetValue(key, out value) ? value : (byte)0;
        }

        protected void Store(uint key, byte value)
        {
            _registers[key] = value;
        }

        protected void ClearRegisters()
        {
            _registers.Clear();
        }

        protected virtual byte ReadRegister(uint register)
        {
            return Load(register);
        }

        protected virtual void WriteRegister(uint register, byte value)
        {
            Store(register, value);
        }

        private uint Wrap(uint register)
        {
            return AddressBytes >= 4 ? register : register & ((1u << (8 * AddressBytes)) - 1);
        }

        /// <summary>One I2C write transfer: pointer bytes, then data.</summary>
        internal bool I2cWrite(byte[] data)
        {
            int pointerBytes = data.Length < AddressBytes ? data.Length : AddressBytes;
            if (pointerBytes > 0)
            {
                uint pointer = 0;
                for (int i = 0; i < pointerBytes; i++)
                    pointer = (pointer << 8) | data[i];
                _pointer = pointer;
            }
            for (int i = pointerBytes; i < data.Length; i++)
            {
                WriteRegister(_pointer, data[i]);
                _pointer = Wrap(_pointer + 1);
            }
            return true;
        }

        /// <summary>One I2C read transfer from the current pointer.</summary>
        internal bool I2cRead(byte[] buffer)
        {
            for (int i = 0; i < buffer.Length; i++)
            {
                buffer[i] = ReadRegister(_pointer);
                _pointer = Wrap(_pointer + 1);
            }
            return true;
        }
    }
}
