/*
 * Immutable request to remove the element with the given value. It holds only that value, reports
 * no structural change and prints the value in its log text.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class ModelBiznesowy_Element_Usun : IOperacja
   {
      private readonly string _wartoscElementu;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string WartoscElementu { get { return _wartoscElementu; } }

      #endregion

      public ModelBiznesowy_Element_Usun( string wartoscElementu )
      {
         _wartoscElementu = wartoscElementu;
      }

      public override string ToString()
      {
         return string.Format("ModelBiznesowy_Element_Usun(wartoscElementu={0})", _wartoscElementu );
      }
   }
}
