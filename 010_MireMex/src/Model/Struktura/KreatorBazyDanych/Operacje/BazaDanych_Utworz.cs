/*
 * Parameterless marker operation for creating the database; it carries no data and always reports
 * a structural change.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class BazaDanych_Utworz : IOperacja
   {
      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }

      #endregion

      public override string ToString()
      {
         return string.Format( "BazaDanych_Utworz()" );
      }
   }
}
