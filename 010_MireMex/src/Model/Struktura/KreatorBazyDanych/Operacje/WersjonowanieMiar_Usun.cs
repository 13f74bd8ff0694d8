/*
 * Parameterless marker for removing measure versioning; it carries no data and always reports a
 * structural change, unlike adding it.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class WersjonowanieMiar_Usun : IOperacja
   {
      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }

      #endregion

      public override string ToString()
      {
         return string.Format("WersjonowanieMiar_Usun()");
      }
   }
}
