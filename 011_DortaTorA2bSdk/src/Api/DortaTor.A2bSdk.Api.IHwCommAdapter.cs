/*
 * Adapter contract with a readiness flag and write, read and FD write-read calls, each returning
 * bool.
 */
namespace DortaTor.A2bSdk.Api
{
	public interface IHwCommAdapter
	{
		bool IsReady
		{
			get;
		}

		bool A2bWrite(A2bSdkPackage a2bPack);

		bool A2bRead(A2bSdkPackage a2bPack);

		bool A2bFDWriteRead(A2bSdkPackage a2bPack);
	}
}
