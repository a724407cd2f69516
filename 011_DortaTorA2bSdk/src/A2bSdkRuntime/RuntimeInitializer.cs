/*
 * Holds a static initialized flag and an internal Initialize entry point, which
 * SuppressIldasmAttribute's constructor calls.
 */
namespace A2bSdkRuntime
{
	internal class RuntimeInitializer
	{
		private static bool initialized;

		static RuntimeInitializer()
		{
		}

		internal static void Initialize()
		{
		}
	}
}
