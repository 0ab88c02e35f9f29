/*
 * Tests the runtime's start and stop, static calls, member and collection access, and instance
 * allocation. The tests share the static access object in Module1, so each test starts the machine
 * itself. Once TermVM has run, each call must throw an exception whose message matches the error
 * text held by that object.
 */
#:package xunit.v3@3.2.2
#:project ../src/WLangage.Runtime.csproj
using WLangage.Runtime;
using Xunit;

public class CClasseWDLTests
{
	/// <summary>
	/// Stops the machine before running the action. The action must then throw with the access
	/// object's stored error text as its message.
	/// </summary>
	static void ThrowsAfterTermVM(Action a)
	{
		CClasseWDL.TermVM();
		string s = Assert.Throws<Exception>(a).Message;
		Assert.Equal(Module1.gpclAccesVM.sErreur, s);
	}

	[Fact]
	public void StartsAndStopsTheMachine()
	{
		// Stops first, since an earlier test may have left the machine started in the shared
		// static state.
		CClasseWDL.TermVM();
		Assert.False(CClasseWDL.bInitDone());
		CClasseWDL.InitVM("", "G.wdl", 0, 0);
		Assert.True(CClasseWDL.bInitDone());
		CClasseWDL.TermVM();
		Assert.False(CClasseWDL.bInitDone());
		// An empty library path makes start-up return 0 and leaves the machine not started.
		Assert.Equal(0, CClasseWDL.nInitVM("", "", 0, 0, null));
		Assert.False(CClasseWDL.bInitDone());
		Assert.NotEqual(0, CClasseWDL.nInitVM("", "G.wdl", 0, 0, "G.wdp"));
	}

	[Fact]
	public void CallsStaticMethods()
	{
		CClasseWDL.InitVM("", "G.wdl", 0, 0);
		CClasseWDL.PrepareAppel();
		CClasseWDL.AppelMethodeStatique(1, 2, 0);
		CClasseWDL.AppelMethodeStatique(3, 1, 2, 0);
		CClasseWDL.TermineAppel();
		ThrowsAfterTermVM(() => CClasseWDL.AppelMethodeStatique(1, 2, 0));
	}

	[Fact]
	public void ReadsAndWritesMembers()
	{
		CClasseWDL.InitVM("", "G.wdl", 0, 0);
		CClasseWDL.SetMembreStatique("C", "M");
		CClasseWDL.GetMembreStatique(3, "C", "M");
		CClasseWDL.SetVariableCollection(3, "C", "M");
		CClasseWDL.GetVariableCollection("C", "M");
		ThrowsAfterTermVM(() => CClasseWDL.GetMembreStatique("C", "M"));
		ThrowsAfterTermVM(() => CClasseWDL.SetMembreStatique("C", "M"));
		ThrowsAfterTermVM(() => CClasseWDL.GetVariableCollection("C", "M"));
		ThrowsAfterTermVM(() => CClasseWDL.SetVariableCollection("C", "M"));
	}

	[Fact]
	public void AllocatesAndReleasesInstances()
	{
		CClasseWDL.InitVM("", "G.wdl", 0, 0);
		CClasseWDL a = new CClasseWDL(), b = new CClasseWDL();
		a.AlloueInstance("C");
		b.AlloueInstance(3, "C");
		Assert.NotEqual(0, a.nGetInstance());
		// The two objects must get different nonzero numbers even though they allocate the same
		// class.
		Assert.NotEqual(a.nGetInstance(), b.nGetInstance());
		a.bxv();
		Assert.Equal(0, a.nGetInstance());
		Assert.NotEqual(0, b.nGetInstance());
	}
}
