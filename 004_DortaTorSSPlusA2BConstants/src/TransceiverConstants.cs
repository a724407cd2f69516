namespace DortaTor.SSPlus.A2BConstants
{
  /// <summary>
  /// Transceiver Constants
  /// </summary>
  public static class TransceiverConstants
  {
    /// <summary>
    /// MEF Interface Property Name of the  AD243x Transceiver EnumPart Numbers
    /// </summary>
    public const string TRANSCEIVER_243X_PARTIAL_ENUM_PART_NUMBER = "RALDAREN_A2B_AD243";

    /// <summary>
    /// AD243X high power mode rediscovery wait time in milliseconds
    /// </summary>
    public const int AD243X_HIGH_POWER_REDISCOVERY_WAIT_TIME_MILLI_SECONDS = 250;

    /// <summary>
    /// AD243X standard power mode rediscovery wait time in milliseconds
    /// </summary>
    public const int AD243X_STANDARD_POWER_REDISCOVERY_WAIT_TIME_MILLI_SECONDS = 25;

    // Maximum receive offsets for 24xx transceivers
    public const int AD24XX_MAX_RECEIVE_UPOFFSET = 31;
    /// <summary>
    /// Both limits are the highest allowed offset, so valid receive offsets run from 0 to 31 when
    /// counting from zero.
    /// </summary>
    public const int AD24XX_MAX_RECEIVE_DOWNOFFSET = 31;
  }
}
