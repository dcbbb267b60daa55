/*
 * Engraver models. Display names give readable labels where the identifier cannot hold spaces or
 * parentheses.
 */
using System.ComponentModel.DataAnnotations;

namespace LaserTool.Core.Enums
{
	public enum WelmelioPrinterNameEnum
	{
		S400,
		[Display(Name = "Spirit (LS)")]
		SpiritLS,
		[Display(Name = "Spirit (GX) (GLS)")]
		SpiritGXGLS,
		C180,
		X252,
		X380,
		Mercury,
		Venus,
		E200,
		MG380Hybrid,
		T500,
		X500,
		S290LS,
		FMC280
	}
}
