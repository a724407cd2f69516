/*
 * Declares a sealed attribute in System.Runtime.CompilerServices whose constructor calls
 * RuntimeInitializer.Initialize.
 */
namespace System.Runtime.CompilerServices
{
	public sealed class SuppressIldasmAttribute : Attribute
	{
		public SuppressIldasmAttribute()
		{
			A2bSdkRuntime.RuntimeInitializer.Initialize();
		}
	}
}
