// Plain stand-in for the native language machine, a host that is not rebuilt.
using System;
using System.Runtime.InteropServices;

public class CAccesVM
{
	public string sWDL;

	public string sErreur;

	public long nInstances;
}

public unsafe static class Module1
{
	public static CAccesVM gpclAccesVM;

	public static char* btc(CAccesVM p)
	{
		return (char*)Marshal.StringToHGlobalUni(p.sErreur);
	}

	public static void awy(char* psErreur)
	{
		throw new Exception(new string(psErreur));
	}

	public static void btv(CAccesVM p)
	{
		p.sWDL = null;
	}

	public static void btu(CAccesVM p)
	{
		p.sErreur = null;
	}

	public static int btk(CAccesVM p)
	{
		if (p.sWDL != null)
		{
			return 1;
		}
		p.sErreur = "No library is loaded";
		return 0;
	}

	public static int bti(CAccesVM p, string psVM, string psWDL, int nFlags, int nLanguage, string psWDP)
	{
		p.sWDL = string.IsNullOrEmpty(psWDL) ? null : psWDL;
		return Module1.btk(p);
	}

	public static int btm(CAccesVM p, uint nContext, ulong qwIdObjet, uint dwIdCode, int nOptions)
	{
		return Module1.btk(p);
	}

	public static long bta(CAccesVM p, uint nContext, string psClasse)
	{
		return 0 == Module1.btk(p) ? 0 : ++p.nInstances;
	}

	public static void btf(CAccesVM p, uint nContext, long pInstance)
	{
	}

	public static int btg(CAccesVM p, uint nContext, string sClasse, string sMembre)
	{
		return Module1.btk(p);
	}

	public static int bts(CAccesVM p, uint nContext, string sClasse, string sMembre)
	{
		return Module1.btk(p);
	}

	public static int btx(CAccesVM p, uint nContext, string sClasse, string sMembre)
	{
		return Module1.btk(p);
	}

	public static int bty(CAccesVM p, uint nContext, string sClasse, string sMembre)
	{
		return Module1.btk(p);
	}
}
