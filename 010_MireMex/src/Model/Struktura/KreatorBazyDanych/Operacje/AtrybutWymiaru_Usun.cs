/*
 * Immutable request to remove the attribute with the given name under the given parent. It always
 * counts as a structural change, and ToString prints both names.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class AtrybutWymiaru_Usun : IOperacja
   {
      private readonly string _nazwaNadrzednego;
      private readonly string _nazwa;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }
      public string NazwaNadrzednego { get { return _nazwaNadrzednego; } }

      public string Nazwa { get { return _nazwa; } }

      #endregion

      public AtrybutWymiaru_Usun(string nazwaNadrzednego, string nazwa)
      {
         // Neither name is checked for null or empty; both are stored as given.
         _nazwaNadrzednego = nazwaNadrzednego;
         _nazwa = nazwa;
      }

      public override string ToString()
      {
         return string.Format("AtrybutWymiaru_Usun(nazwaNadrzednego={0}, nazwa={1})",
            _nazwaNadrzednego, _nazwa);
      }
   }
}
