/*
 * Contract for a form that holds a symbol list it can populate.
 */
using System.Collections.Generic;

namespace CheetahRobot.Common
{
	public interface IFormWithSymbolsList
	{
		bool PopulateSymbolsFromFs();

		List<SymbolInfo> Symbols { get; set; }
	}
}
