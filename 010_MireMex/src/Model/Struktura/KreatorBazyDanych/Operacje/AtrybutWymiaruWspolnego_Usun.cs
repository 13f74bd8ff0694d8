/*
 * Immutable record of a request to remove the shared dimension attribute with the given name. Like
 * the add counterpart, it always reports a structural change and carries no other data.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class AtrybutWymiaruWspolnego_Usun : IOperacja
   {
      private readonly string _nazwa;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }

      public string Nazwa { get { return _nazwa; } }

      #endregion

      public AtrybutWymiaruWspolnego_Usun(string nazwa)
      {
         _nazwa = nazwa;
      }

      public override string ToString()
      {
         return string.Format("AtrybutWymiaruWspolnego_Usun(nazwa={0})", _nazwa);
      }
   }
}
