/*
 * Contract for package writes and reads, an on/off access switch, and a settable current interface
 * name.
 */
using DortaTor.A2bSdk.Api;

namespace DortaTor.A2bSdk.AccessMgmt
{
	public interface IHwAccess
	{
		string currentInterface
		{
			get;
			set;
		}

		bool Write(A2bSdkPackage pack);

		void SetHwAccess(bool enable);

		A2bSdkPackageReturn Read(A2bSdkPackage pack);

		A2bSdkPackageReturn read(A2bSdkPackage pack, bool bUpdateCapture);
	}
}
