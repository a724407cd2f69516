/*
 * Event data pairing a property name with an untyped value. Handlers must cast Value to whatever
 * type the raiser stored, and both properties stay writable.
 */
using System;

namespace A2bControls.Transceiver.BaseViewModels
{
    public class StreamViewPropChangedEvent : EventArgs
    {
        
        private string _propertyName;
        
        private object _value;
        
        public string PropertyName
        {
            
            get { return _propertyName; }
            set { _propertyName = value; }
        }
        
        public object Value
        {
            get { return _value; }
            set { _value = value; }
 
        }
 
        /// <summary>
        /// Neither argument is checked, so a null name or value is kept as given.
        /// </summary>
        public StreamViewPropChangedEvent(string propName, object sentValue)
        {
            PropertyName = propName;
            Value = sentValue;
        } 
    }
}
