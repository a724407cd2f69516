/*
 * Has two failure kinds, LineFault 0 and BusDrop 1, and None is an alias of value 0.
 */
namespace DortaTor.A2bSdk.Api
{
	public enum A2bPostDiscFailureType
	{
		LineFault,
		BusDrop,
		None = LineFault,
	}
}
