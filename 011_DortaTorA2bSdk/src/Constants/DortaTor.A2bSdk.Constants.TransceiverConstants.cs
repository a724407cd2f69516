/*
 * Nests transceiver constants inside the partial Constants class: a part-number prefix string, two
 * rediscovery waits in milliseconds, and receive up and down offset limits of 31.
 */
namespace DortaTor.A2bSdk
{
    public static partial class Constants
    {
	public static class TransceiverConstants
	{
		public const string TRANSCEIVER_243X_PARTIAL_ENUM_PART_NUMBER = "ADI_A2B_AD243";

		public const int AD243X_HIGH_POWER_REDISCOVERY_WAIT_TIME_MILLI_SECONDS = 250;

		public const int AD243X_STANDARD_POWER_REDISCOVERY_WAIT_TIME_MILLI_SECONDS = 25;

		public const int AD24XX_MAX_RECEIVE_UPOFFSET = 31;

		public const int AD24XX_MAX_RECEIVE_DOWNOFFSET = 31;
	}
    }
}
