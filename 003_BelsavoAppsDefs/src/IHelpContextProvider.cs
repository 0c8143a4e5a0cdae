/*
 * Lets an implementer supply the help context identifier that applies to it.
 */
using Belsavo.Help;

namespace Belsavo.Apps.Defs {
	public interface IHelpContextProvider
	{
		BelsavoHelpId HelpContextId();
	}
}
