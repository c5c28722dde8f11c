/*
 * Declares a class whose only member is a parameterless constructor with an empty body.
 */
namespace AssemblyCSharp
{
	public class EmptyClass
	{
		public EmptyClass ()
		{
		}
	}
}
