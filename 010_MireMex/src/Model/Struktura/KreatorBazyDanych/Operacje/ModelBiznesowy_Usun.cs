/*
 * Parameterless marker operation for removing the business model; it carries no data and always
 * reports a structural change.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class ModelBiznesowy_Usun : IOperacja
   {
      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return true; } }
      public string TAG { get { return this.GetType().Name; } }

      #endregion

      public override string ToString()
      {
         return string.Format("ModelBiznesowy_Usun()");
      }
   }
}
