/*
 * Callback that receives an array of packages and returns a bool.
 */
namespace DortaTor.A2bSdk.Api
{
	public delegate bool ReadReturn(A2bSdkPackage[] packs);
}
