/*
 * Holds a Perl SV for a MixPerl::Regex object and defines its Perl constructor on first use.
 */
using PerlRuntime;
namespace MixPerl
{
	public sealed class Regex{
		internal SV __SeLF;
		internal Regex(object self, __PureProxy ignored) 
		{
			this.__SeLF = (SV) self;
		}
		static Regex()
{
__perl.Interp.eval("*MixPerl::Regex::new = sub {bless {} => 'MixPerl::Regex'} unless defined &MixPerl::Regex::new");
}
}
}
