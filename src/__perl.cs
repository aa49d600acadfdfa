/*
 * Holds the shared Perl interpreter, which is constructed once, before any use of Interp.
 */
using PerlRuntime;

class __perl
{
	public static Interpreter Interp;
	static __perl()
	{
		new Interpreter(ref Interp, null, false);
	}
}
