/*
 * Parameterless marker for enabling measure versioning; it carries no data and reports no
 * structural change, unlike its removal counterpart.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class WersjonowanieMiar_Dodaj : IOperacja
   {
      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      #endregion

      public override string ToString()
      {
         return string.Format("WersjonowanieMiar_Dodaj()");
      }
   }
}
