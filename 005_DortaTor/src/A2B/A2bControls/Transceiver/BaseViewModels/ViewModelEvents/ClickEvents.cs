using System;

namespace A2B.A2bControls.Transceiver.BaseViewModels.ViewModelEvents
{
    public class ChangeRegisterview : EventArgs
    {
        public string regAddr { get; set; }

        public int regVal { get; set; }

        public ChangeRegisterview()
        {
            // Starts empty rather than null, so consumers can read it without a null check.
            this.regAddr = string.Empty;
        }
    }

    public class RegisterViewPropChangedEvent : EventArgs
    {
        public int Address { get; set; }

        public int Value { get; set; }

        /// <summary>Gets or sets the contents of the register write read.</summary>
        /// <value>The contents of the register write read.</value>
        public System.Collections.Generic.List<int> RegWriteRead { get; set; }

        /// <summary>Gets or sets a value indicating whether this  is read.</summary>
        /// <value>true if read, false if not.</value>
        public bool Read { get; set; }

        /// <summary>
        /// Used for a single address-and-value change; RegWriteRead stays null.
        /// </summary>
        public RegisterViewPropChangedEvent(int regAddr, int regVal)
        {
            this.Address = regAddr;
            this.Value   = regVal;
        }

        /// <summary>Initializes a new instance of the RegisterViewPropChangedEvent class.</summary>
        /// <param name="regToWriteRead">The addresses of the register to write.</param>
        /// <param name="read">          Indicate if it is a read or write event.</param>
        public RegisterViewPropChangedEvent(System.Collections.Generic.List<int> regToWriteRead, bool read)
        {
            // The list is stored as given, not copied, so later changes by the caller are visible
            // here.
            this.RegWriteRead = regToWriteRead;
            this.Read = read;
        }

        /// <summary>
        /// Value stays 0 and RegWriteRead stays null.
        /// </summary>
        public RegisterViewPropChangedEvent(int regAddr)
        {
            this.Address = regAddr;
        }
    }
}
