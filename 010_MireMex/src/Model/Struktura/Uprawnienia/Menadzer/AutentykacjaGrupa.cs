/*
 * Holds one permission group as loaded for authentication. The constructor sets its id, group type
 * and name once, and read-only properties expose them.
 */
namespace MireMex.Model.Struktura.Uprawnienia.Menadzer
{
    public class AutentykacjaGrupa
    {
        private int id;
        private TypGrupy typ;
        private string nazwa;
        
        public int Id { get { return id; } }
        /// <summary>
        /// Typ grupy uprawnień
        /// </summary>
        public TypGrupy Typ { get { return typ; } }
        /// <summary>
        /// Nazwa grupy
        /// </summary>
        public string Nazwa { get { return nazwa; } }

        /// <summary>
        /// Stores the arguments exactly as given, with no check for null or range.
        /// </summary>
        public AutentykacjaGrupa(int _id, TypGrupy _typ, string _nazwa)
        {
            id = _id;
            typ = _typ;
            nazwa = _nazwa;
        }
    }
}
