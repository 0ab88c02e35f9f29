/*
 * Starts the runtime with the first argument as library, allocates one instance and prints its
 * number, or prints the exception's message.
 */
#:project ../src/WLangage.Runtime.csproj
using WLangage.Runtime;

try
{
	CClasseWDL.InitVM("", args.Length > 0 ? args[0] : "", 0, 0);
	CClasseWDL o = new CClasseWDL();
	o.AlloueInstance("Client");
	Console.WriteLine("Instance " + o.nGetInstance());
	o.bxv();
}
catch (Exception ex)
{
	Console.WriteLine(ex.Message);
}
