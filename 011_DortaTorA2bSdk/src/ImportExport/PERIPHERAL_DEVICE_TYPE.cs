namespace DortaTor.A2bSdk.ImportExport
{
    /// <summary>
    /// Peripheral classes of an AD243x sub node, compared with the peripheral's device type code
    /// (ADI_A2B_DEVICE_TYPE value): a source is a microphone, a sink an amplifier, a source and
    /// sink a codec.
    /// </summary>
    public enum PERIPHERAL_DEVICE_TYPE
    {
        Microphone = 0,
        Amplifier = 1,
        AudioCodec = 3,
        TransducerAV = 4,
        Transducer = 5
    }
}
