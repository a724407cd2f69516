using System.ComponentModel;
using System.Linq;
using DortaTor.A2bSdk.Extensions;

namespace DortaTor.A2bSdk.Api.SdkFacadeHelpers
{
    /// <summary>
    /// Class handles the methods required to Stream Properties
    /// </summary>
    public partial class StreamPropertyHelper
    {
        #region  -- Objects --
        private ADI_A2B_STREAM _oCurrentStream;
        #endregion
    
        #region -- Constructor --

        /// <summary>
        /// Constructor to create an instance
        /// </summary>
        public StreamPropertyHelper()
        {
            // A default stream lets the members run before UpdateStream supplies a real one.
            _oCurrentStream = new ADI_A2B_STREAM();
        }

        #endregion
    
        #region  -- Internal Functions --
        /// <summary>
        /// Function to update the stream reference
        /// </summary>
        /// <param name="oCStream"></param>
        internal void UpdateStreamProp(ADI_A2B_STREAM oCStream)
        {
            UnsubscribePropertyChanged();
            _oCurrentStream = oCStream;
            SubscribePropertyChanged();
        }

        /// <summary>
        /// Function to Register the properties changed event
        /// </summary>
        internal void RegisterPropertyChangedEvent()
        {
            SubscribePropertyChanged();
        }

        /// <summary>
        /// Function to Update Channels to be Skipped as per number of channels
        /// </summary>
        internal void UpdateChannelsToSkip()
        {
            ValidateChannelsToSkip();
        }

        /// <summary>
        /// Function to get the A2B IDLE Stream Allowed
        /// </summary>
        /// <param name="oCStream"></param>
        /// <returns></returns>
        internal bool IsIdleStreamAllowed(ADI_A2B_STREAM oCStream)
        {
            bool isIdleStreamAllowed = true;
            // Idle is refused when any destination is the source node itself. An empty DestID
            // leaves it allowed.
            if (oCStream.DestID.Any(i => i == oCStream.StreamSourceNodeID))
                isIdleStreamAllowed = false;

            return isIdleStreamAllowed;
        }
        #endregion

        #region -- Private Functions --

        /// <summary>
        /// Function to Update Channels to be Skipped as per number of channels
        /// </summary>
        void ValidateChannelsToSkip()
        {
            // ChannelsToSkip is checked against nNumCh as an inclusive maximum, so skipping every
            // channel still passes.
            _oCurrentStream.ChannelsToSkip = Extensions.NumericExtensions.ValidateAgainstMaximumIncluding(_oCurrentStream.ChannelsToSkip, _oCurrentStream.nNumCh.ToUInt32());
        }

        /// <summary>
        /// Function to Subscribe to the properties changed event
        /// calls an event whenever any of the properties values are changed
        /// </summary>
        void SubscribePropertyChanged()
        {
            _oCurrentStream.AddPropertyChangedHandler(OnStreamPropertyChanged);
        }

        /// <summary>
        /// Function to Un-subscribe the properties changed event
        /// </summary>
        void UnsubscribePropertyChanged()
        {
            _oCurrentStream.RemovePropertyChangedHandler(OnStreamPropertyChanged);
        }

        /// <summary>
        /// Method to handle the stream properties changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnStreamPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            _oCurrentStream.AddPropertyChangedHandler(OnStreamPropertyChanged);

            // Only these two property names trigger revalidation; other changes are ignored.
            switch (e.PropertyName)
            {
                case "nStreamDestNodeCount":
                case "TotalAcquiredStreamDataPackets":
                    ValidateChannelsToSkip();
                    break;
            }

            _oCurrentStream.RemovePropertyChangedHandler(OnStreamPropertyChanged);
        }
        #endregion
    }
}
