/*
 * Holds an identifier and a name, both fixed at construction and read-only afterwards; ToString
 * returns only the name, so the identifier never appears in text output.
 */
namespace MireMex.BuforStruktury.Obiekty
{
    public class ElementWartosc
    {
        private readonly string _id;
        private readonly string _name;

        public string Id
        {
            get { return _id; }
        }

        public string Name
        {
            get { return _name; }
        }

        public ElementWartosc(string id, string name)
        {
            _id = id;
            _name = name;
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
