/*
 * Values are NA at 0 and then GPIO0 to GPIO7, so each GPIOn equals n plus 1; GPIO7 is 8.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public enum A2B_PIN_IO_MAPPING
	{
		NA,
		GPIO0,
		GPIO1,
		GPIO2,
		GPIO3,
		GPIO4,
		GPIO5,
		GPIO6,
		GPIO7
	}
}
