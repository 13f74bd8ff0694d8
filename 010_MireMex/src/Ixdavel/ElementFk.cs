/*
 * Value type holding two strings and three flags; its default has null strings and every flag
 * false.
 */
namespace Ixdavel
{
    public struct ElementFk
    {
        public string Pole;
        public string Konto;
        public bool Plus;
        public bool Zakres;
        public bool Maskowanie;
    }
}
