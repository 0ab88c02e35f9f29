/*
 * Creates the shared machine access object on the first check and reuses it afterwards.
 */
namespace WLangage.Runtime
{
	public static class CModuleInit
	{
		public static void CheckInit()
		{
			if (Module1.gpclAccesVM == null)
			{
				Module1.gpclAccesVM = new CAccesVM();
			}
		}
	}
}
