/*
 * Immutable description of adding an attribute under a named parent, carrying its name, value type
 * and sort-column flag. Every value is fixed in the constructor and only read afterwards.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class AtrybutWymiaru_Dodaj : IOperacja
   {
      private readonly string _nazwaNadrzednego;
      private readonly string _nazwa;
      private readonly bool _kolumnaSortowania;
      private readonly TypWartosci _typ;

      #region ITransformacje Members

      /// <summary>
      /// Constant true: adding this attribute always counts as a structural change, unlike the
      /// measure and value operations in this namespace.
      /// </summary>
      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }
      public string NazwaNadrzednego { get { return _nazwaNadrzednego; } }

      public string Nazwa { get { return _nazwa; } }
      public bool KolumnaSortowania { get { return _kolumnaSortowania; } }
      public TypWartosci Typ { get { return _typ; } }

      #endregion

      public AtrybutWymiaru_Dodaj(string nazwaNadrzednego, string nazwa, TypWartosci typ, bool kolumnaSortowania)
      {
         _nazwaNadrzednego = nazwaNadrzednego;
         _nazwa = nazwa;
         _typ = typ;
         _kolumnaSortowania = kolumnaSortowania;
      }

      public override string ToString()
      {
         // The enum and bool fields print through their own ToString, so the log shows the enum
         // member name and True or False.
         return string.Format("AtrybutWymiaru_Dodaj(nazwaNadrzednego={0}, nazwa={1}, typ={2}, kolumnaSortowania={3})",
            _nazwaNadrzednego, _nazwa, _typ, _kolumnaSortowania);
      }
   }
}
