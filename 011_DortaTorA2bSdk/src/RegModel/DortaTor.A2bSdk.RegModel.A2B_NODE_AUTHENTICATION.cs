/*
 * Node ID bytes and a bTwoStepDisc byte, plus bIgnoreAuth, which is the only bool field.
 */
namespace DortaTor.A2bSdk.RegModel
{
	public struct A2B_NODE_AUTHENTICATION
	{
		public byte nVendorID;

		public byte nVersionID;

		public byte nProductID;

		public byte nCapability;

		public byte bTwoStepDisc;

		public bool bIgnoreAuth;
	}
}
