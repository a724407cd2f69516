using System.ComponentModel;
using System.Reflection;
using A2bControls.Transceiver;
using A2bControls.Transceiver.BaseViewModels;
using DortaTor.A2bSdk;
using System.Timers;
using System;
using DortaTor.A2bSdk.Api;
using System.Windows.Controls.Primitives;

namespace A2bControls.Transceiver.BaseViewModels.GeneralView
{
    public partial class BaseGenViewModel : INotifyPropertyChanged
    {
        #region InnerClass
        public partial class GPIOFuncTable : BaseGenViewModel
        {
            #region Constructor
            /// <summary>
            /// One row of the pin function table. The mask arrives packed as an int and is unpacked
            /// into eight flags, bit 0 first.
            /// </summary>
            public GPIOFuncTable(BaseGenViewModel model, string pinName, string function, bool bIsinverted, bool bIsEnabled, int mask, bool bIsSelected, int gpioNumber)
            {
                _ViewModel = model;
                this.enblGPIO = bIsEnabled;
                this.IsInverted = bIsinverted;
                this.Checked = bIsSelected;
                this.gpioNum = gpioNumber;
                // Only the low eight bits are read. For example, mask 0x05 sets chkVP0 and chkVP2
                // and clears the rest.
                for (int bit = 0; bit < 8; bit++)
                {
                    // _virtualPortFlags is appended to, not reset, so indexes 0 to 7 only match this mask
                    // while the list starts empty.
                    _virtualPortFlags.Add(Convert.ToBoolean(mask & (0x1 << bit)));
                }

                this.chkVP0 = _virtualPortFlags[0];
                this.chkVP1 = _virtualPortFlags[1];
                this.chkVP2 = _virtualPortFlags[2];
                this.chkVP3 = _virtualPortFlags[3];
                this.chkVP4 = _virtualPortFlags[4];
                this.chkVP5 = _virtualPortFlags[5];
                this.chkVP6 = _virtualPortFlags[6];
                this.chkVP7 = _virtualPortFlags[7];

                this.PinName = pinName;
                this.Function = function;
            }

            /// <summary>
            /// Sets or clears the bits in value within this.mask, then writes those bits of the mask
            /// into the chkVP property named by bit. That property must exist, or pr_info is null and
            /// SetValue throws.
            /// </summary>
            private void setMask(int bit, int value, bool bfValue)
            {
                System.Reflection.PropertyInfo pr_info = this.GetType().GetProperty("chkVP" + bit.ToString());
                this.mask = bfValue == true ? this.mask | value : this.mask & ~value;
                // Convert.ChangeType turns the masked bits into the property's type. For a bool
                // property, any non-zero result gives true.
                pr_info.SetValue(this, Convert.ChangeType(this.mask & value, pr_info.PropertyType), null);
            }

            #endregion
        }
        #endregion InnerClass
        #region Model Keys
        public enum eConfigType
        {
            MAIN,
            SUB
        }

        public enum eEnDisBulb
        {
            SS0,
            SS1,
            SS2
        }
        public enum eSection
        {
            M_MAIN_CONFIG,
            M_UP_DOWN_STREAM,
            M_SLOT_RATE,
            M_SPREAD_SPECTRUM,
            M_CALC_RESP,
            S_SUB_CONFIG,
            S_SPREAD_SPECTRUM,
        }
        #endregion Model Keys

        #region Delegates
        public delegate void UpdateSIO();
        public delegate void UpdateSSCmbBox(string mode);

        #endregion Delegates
    }
    public class GeneralViewPropChangedEvent : EventArgs
    { 
        /// <summary>
        /// Only strValue is set here, and Value stays null.
        /// </summary>
        public GeneralViewPropChangedEvent(string propName, string sentValue)
        {
            PropertyName = propName;
            strValue = sentValue;
            return;
        }
        /// <summary>
        /// Only Value is set here, and strValue stays null.
        /// </summary>
        public GeneralViewPropChangedEvent(string propName, object sentValue)
        {
            PropertyName = propName;
            Value = sentValue;
            return;
        }

        public string PropertyName { get; set; }
        public string strValue { get; set; }

        public object Value { get; set; }
    }
}
