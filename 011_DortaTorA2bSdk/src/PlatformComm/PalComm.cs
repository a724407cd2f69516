/*
 * Wraps an IHwCommAdapter for A2B register transactions. Each single-package Write or Read sets a
 * zero register byte length to 1, picks the transaction protocol from the stored interface name,
 * and hands the package to the adapter. The name starts at StringsResource.String_1, which maps to
 * USB; setHardwareInterface with any other string sends later transactions via SPI.
 */
using DortaTor.A2bSdk.Api;
namespace DortaTor.A2bSdk.PlatformComm
{
	public class PalComm
	{

		private IHwCommAdapter mHwAdapterInterface = null;
		/// <summary>
		/// Each transaction compares this by value against StringsResource.String_1: equal selects
		/// USB, anything else SPI.
		/// </summary>
		private string mInterface = StringsResource.String_1;

		public PalComm(IHwCommAdapter hwComm)
		{
			mHwAdapterInterface = hwComm;
		}

		public bool IsReady
		{
			get
			{
				return mHwAdapterInterface.IsReady;
			}
		}

		public void setHardwareInterface(string intrface)
		{
			mInterface = intrface;
		}

		public bool DoCommunicationInit()
		{
			return true;
		}

		public bool CheckForUsbiWorkaround()
		{
			return true;
		}

		//Called at the start to check if we need to enable the interface.
		public void EnableUsbiWorkaround(bool Enable)
		{

		}

		public bool Write(A2bSdkPackage pack)
		{

			// A zero length is treated as one byte. The caller's package is modified in place
			// before the adapter sees it.
			pack.RegByteLength = (pack.RegByteLength == 0) ? 1 : pack.RegByteLength;
			pack.Protocol = (mInterface == StringsResource.String_1) ?
				A2bTransactProtocol.A2B_TRANSACT_VIA_USB :
				A2bTransactProtocol.A2B_TRANSACT_VIA_SPI;
			return mHwAdapterInterface.A2bWrite(pack);
		}

		public bool Write(A2bSdkPackage pack, bool bSkip)
		{
			// When bSkip is true the adapter is never called and success is reported.
			return (bSkip) ? true : Write(pack);
		}

		public bool Write(A2bSdkPackage[] packs)
		{
			return true;
		}

		public A2bSdkPackageReturn Read(A2bSdkPackage pack)
		{
			A2bSdkPackageReturn pkg = new A2bSdkPackageReturn();

			pack.RegByteLength = (pack.RegByteLength == 0) ? 1 : pack.RegByteLength;
			pack.Protocol = (mInterface == StringsResource.String_1) ?
				A2bTransactProtocol.A2B_TRANSACT_VIA_USB :
				A2bTransactProtocol.A2B_TRANSACT_VIA_SPI;
			// ReturnData is taken from pack.values after the adapter call. A failed read gives
			// null rather than an empty package.
			if (mHwAdapterInterface.A2bRead(pack) == true)
			{
				pkg.ReturnData = pack.values;
				return pkg;
			}
			return null;
		}

		public A2bSdkPackageReturn Read(A2bSdkPackage pack, bool bCapture)
		{
			// bCapture is not consulted, so this behaves exactly like Read(pack).
			return Read(pack);
		}

		public A2bSdkPackageReturn Read(A2bSdkPackage[] packs)
		{
			A2bSdkPackageReturn retpackage = new A2bSdkPackageReturn();

			// Reads run in array order and stop at the first failure, which returns null. Data
			// from the individual reads is not copied into retpackage.
			foreach (A2bSdkPackage pack in packs)
			{
				if (Read(pack) == null)
				{
					return null;
				}
			}

			return retpackage;
		}

		//To switch between writing to Hardware or Pipe. Used only for iWorkAround
		public void setUSBiWriteToHardware(bool bEnable)
		{
		}


	}
}
