namespace DortaTor.Plugins.Transceivers.Main
{
    /// <summary>
    /// The slot maps an AD232x main transceiver can use (its "mapType" property).
    /// </summary>
    public enum MAP
    {
        _32x32
    }

    /// <summary>
    /// Names of the AD232x main transceiver's control and audio pins.
    /// </summary>
    public static class PinNames
    {
        public const string ControlPinName = "Control";
        public const string InAudio = "AudioIn";
        public const string OutAudio = "AudioOut";
    }
}
