/*
 * Immutable request to remove the named measure. It reports no structural change, in contrast to
 * removing a dimension attribute, and its log text shows the name.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class Miara_Usun : IOperacja
   {
      private readonly string _nazwa;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string Nazwa { get { return _nazwa; } }

      #endregion

      public Miara_Usun(string nazwa)
      {
         _nazwa = nazwa;
      }

      public override string ToString()
      {
         return string.Format("Miara_Usun(nazwa={0})", _nazwa);
      }
   }
}
