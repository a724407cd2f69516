using System;

namespace DortaTor.A2bSdk.Api
{
    /// <summary>
    /// Message Event argument for Messages
    /// </summary>
    public class A2bSdkMsgEventArgs : EventArgs
    {
        /// <summary>
        /// Get/Set message type (Ex: Info, Warning, Error)
        /// </summary>
        public string MessageType { get; set; }

        /// <summary>
        /// Get/Set message to display
        /// </summary>
        public string MessageInfo { get; set; }
    }

    /// <summary>
    /// Debug Log Event argument for debug logging
    /// </summary>
    public class A2bSdkDebugLogEventArgs : EventArgs
    {
        /// <summary>
        /// Get/Set Log Level
        /// </summary>
        public string Level { get; set; }

        public string TextLog { get; set; }

        public string TimeStamp { get; set; }
    }

    /// <summary>
    /// Interface declaration for A2B SDK Message and Debug log event triggering
    /// </summary>
    public class A2bSdkEvents : IA2bSdkEvents
    {
        /// <summary>
        /// Both events are public, so subscribers attach directly; the Send methods only forward to
        /// whoever is attached at call time.
        /// </summary>
        public event A2bSdkMessageEventHandler MessageEvent;
        public event A2bSdkDebugLogEventHandler DebugLogEvent;

        /// <summary>
        /// Interface declaration for A2B SDK Message sending
        /// </summary>
        /// <param name="e">Message event argument</param>
        public void SendMessage(A2bSdkMsgEventArgs e)
        {
            // The null-conditional call makes sending with no subscribers a no-op instead of
            // throwing.
            MessageEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Interface declaration for A2B Event Debug Log sending
        /// </summary>
        /// <param name="e">Debug Log event argument</param>
        public void SendDebugLog(A2bSdkDebugLogEventArgs e)
        {
            // Same as SendMessage: no subscribers means the log entry is dropped silently.
            DebugLogEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Event Reset Function, triggers reset of event mechanism
        /// </summary>
        public void A2bSDkEventReset()
        {
            MessageEvent = null;
            DebugLogEvent = null;
        }
    }
}
