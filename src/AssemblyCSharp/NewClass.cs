/*
 * Declares an empty class holding only a parameterless constructor.
 */
using System.Linq.Expressions;
using System.Net.Security;

namespace AssemblyCSharp
{
    public class NewClass
    {
        public NewClass()
        {
        }
    }
}
