/*
 * Declares MIARA, a public class with no members, in the Ixdavel namespace.
 */
namespace Ixdavel
{
    public class MIARA
    {
    }
}
