/*
 * Event data for a crossbar view change. The constructor stores a property name, slot number text,
 * a crossbar position and TxRxPin text, and each value sits behind a public read-write property,
 * so handlers can read or overwrite it after the event is raised.
 */
using System;


namespace A2bControls.Transceiver.BaseViewModels
{
    public class CrossBarViewPropChangedEventArgs : EventArgs
    {
        private string _propertyName;

        private string _slotNo;

        private uint _crossbarPos;

        private string _txRxPin;

        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }

        public string SlotNo
        {
            get { return _slotNo; }
            set { _slotNo = value; }
        }

        public uint CrossbarPos
        {
            get { return _crossbarPos; }
            set { _crossbarPos = value; }

        }

        public string TxRxPin
        {
            get { return _txRxPin; }
            set { _txRxPin = value; }
 
        }

        /// <summary>
        /// Assigns through the property setters and checks no argument, so null strings are kept as
        /// given.
        /// </summary>
        public CrossBarViewPropChangedEventArgs(string sCbOp, string sSlotNo, uint nCrossbarPos, string nTxRxPin)
        {
            PropertyName = sCbOp;
            SlotNo = sSlotNo;
            CrossbarPos = nCrossbarPos;
            TxRxPin = nTxRxPin;
        }
    }
}
