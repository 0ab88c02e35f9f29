/*
 * Wraps a native VM reached through Module1.gpclAccesVM. Static methods start, query and stop it,
 * call static methods, and read or write static members and collection variables. Each instance
 * owns at most one class-instance handle, which the finalizer or bxv releases using the context it
 * was allocated with. Where a Module1 call's result is checked, zero means failure and leads to
 * xThrowVMError; overloads without nContext pass 0.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace WLangage.Runtime
{
	public partial class CClasseWDL
	{
		/// <summary>
		/// Calls CModuleInit.CheckInit before the first use of the type, so static calls trigger it
		/// too.
		/// </summary>
		static CClasseWDL()
		{
			CModuleInit.CheckInit();
		}

		/// <summary>
		/// Holds the handle from Module1.bta. A value of 0 means nothing is allocated or it was
		/// already released, and the finalizer relies on that.
		/// </summary>
		private long m_pClassInstance;

		/// <summary>
		/// Kept so the release in the finalizer passes the same context the handle was allocated
		/// with.
		/// </summary>
		private int m_nContext;

		public CClasseWDL()
		{
			this.m_nContext = 0;
		}

		/// <summary>
		/// Called whenever a checked Module1 call returns zero. It passes Module1.btc's result to
		/// Module1.awy.
		/// </summary>
		public unsafe static void xThrowVMError()
		{
			Module1.awy(Module1.btc(Module1.gpclAccesVM));
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool bInitDone()
		{
			return Module1.btk(Module1.gpclAccesVM) != 0;
		}

		public static int nInitWDL(string psVM, string psWDL, int nFlags, int nLanguage)
		{
			return Module1.bti(Module1.gpclAccesVM, psVM, psWDL, nFlags, nLanguage, null);
		}

		public static int nRunWDL(string psVM, string psWDL, int nFlags, int nLanguage, string psWDP)
		{
			return Module1.bti(Module1.gpclAccesVM, psVM, psWDL, nFlags, nLanguage, psWDP);
		}

		public static void InitVM(string psVM, string psWDL, int nFlags, int nLanguage)
		{
			// The status from nInitVM is discarded here.
			nInitVM(psVM, psWDL, nFlags, nLanguage, null);
		}

		public static int nInitVM(string psVM, string psWDL, int nFlags, int nLanguage, string psWDP)
		{
			int result;

			// Both branches end in Module1.bti and differ only in passing psWDP or null as the
			// last argument.
			if (psWDP != null)
			{
				result = CClasseWDL.nRunWDL(psVM, psWDL, nFlags, nLanguage, psWDP);
			}
			else
			{
				result = CClasseWDL.nInitWDL(psVM, psWDL, nFlags, nLanguage);
			}

			return result;
		}

		unsafe public static void TermVM()
		{
			Module1.btv(Module1.gpclAccesVM);
		}

		unsafe public static void PrepareAppel()
		{
			Module1.btu(Module1.gpclAccesVM);
		}

		unsafe public static void TermineAppel()
		{
			Module1.btu(Module1.gpclAccesVM);
		}

		public void AlloueInstance(string psClasse)
		{
			AlloueInstance(0, psClasse);
		}

		public void AlloueInstance(int nContext, string psClasse)
		{
			this.m_nContext = nContext;
			// The uint cast reinterprets a negative context, so -1 becomes 4294967295.
			this.m_pClassInstance = Module1.bta(Module1.gpclAccesVM, (uint)nContext, psClasse);
			if (0 == this.m_pClassInstance)
			{
				CClasseWDL.xThrowVMError();
			}
		}

		public long nGetInstance()
		{
			return this.m_pClassInstance;
		}

		unsafe public static void AppelMethodeStatique(int nContext, ulong qwIdObjet, uint dwIdCode, int nOptions)
		{
			// The same zero-check pattern is used by every static wrapper below.
			if (0 == Module1.btm(Module1.gpclAccesVM, (uint)nContext, qwIdObjet, dwIdCode, nOptions))
			{
				CClasseWDL.xThrowVMError();
			}
		}

		public static void AppelMethodeStatique(ulong qwIdObjet, uint dwIdCode, int nOptions)
		{
			AppelMethodeStatique(0, qwIdObjet, dwIdCode, nOptions);
		}

		public static void GetMembreStatique(int nContext, string sClasse, string sMembre)
		{
			if (0 == Module1.btg(Module1.gpclAccesVM, (uint)nContext, sClasse, sMembre))
			{
				CClasseWDL.xThrowVMError();
			}
		}

		public static void GetMembreStatique(string sClasse, string sMembre)
		{
			GetMembreStatique(0, sClasse, sMembre);
		}

		public static void SetMembreStatique(int nContext, string sClasse, string sMembre)
		{
			if (0 == Module1.bts(Module1.gpclAccesVM, (uint)nContext, sClasse, sMembre))
			{
				CClasseWDL.xThrowVMError();
			}
		}

		public static void SetMembreStatique(string sClasse, string sMembre)
		{
			SetMembreStatique(0, sClasse, sMembre);
		}

		public static void GetVariableCollection(int nContext, string sClasse, string sMembre)
		{
			if (0 == Module1.btx(Module1.gpclAccesVM, (uint)nContext, sClasse, sMembre))
			{
				CClasseWDL.xThrowVMError();
			}
		}

		public static void GetVariableCollection(string sClasse, string sMembre)
		{
			GetVariableCollection(0, sClasse, sMembre);
		}

		public static void SetVariableCollection(int nContext, string sClasse, string sMembre)
		{
			if (0 == Module1.bty(Module1.gpclAccesVM, (uint)nContext, sClasse, sMembre))
			{
				CClasseWDL.xThrowVMError();
			}
		}

		public static void SetVariableCollection(string sClasse, string sMembre)
		{
			SetVariableCollection(0, sClasse, sMembre);
		}

		~CClasseWDL()
		{
			// Releases only a held handle, then zeroes it so a repeated run does nothing.
			if (this.m_pClassInstance != 0)
			{
				Module1.btf(Module1.gpclAccesVM, (uint)this.m_nContext, this.m_pClassInstance);
				this.m_pClassInstance = 0;
			}
		}

		public void bxv()
		{
			// This stops the GC from finalizing later. Invoke dispatches virtually, so the
			// ~CClasseWDL body runs right now, releasing the handle exactly once.
			GC.SuppressFinalize(this);
			typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
		}
	}
}
