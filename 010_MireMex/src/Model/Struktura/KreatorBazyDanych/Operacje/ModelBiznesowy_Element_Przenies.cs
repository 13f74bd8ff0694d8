/*
 * Immutable request to move the element with the given value under the element with the parent
 * value. It reports no structural change and logs both values.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class ModelBiznesowy_Element_Przenies : IOperacja
   {
      private readonly string _wartoscElementu;
      private readonly string _wartoscElementuNadrzednego;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string WartoscElementu { get { return _wartoscElementu; } }
      public string WartoscElementuNadrzednego { get { return _wartoscElementuNadrzednego; } }

      #endregion

      /// <summary>
      /// The element value comes first and the parent value second, the opposite order to
      /// ModelBiznesowy_Element_Dodaj, so swapped arguments still compile.
      /// </summary>
      public ModelBiznesowy_Element_Przenies(string wartoscElementu, string wartoscElementuNadrzednego)
      {
         _wartoscElementu = wartoscElementu;
         _wartoscElementuNadrzednego = wartoscElementuNadrzednego;
      }

      public override string ToString()
      {
         return string.Format("ModelBiznesowy_Element_Przenies(wartoscElementu={0}, wartoscElementuNadrzednego={1})", _wartoscElementu, _wartoscElementuNadrzednego);
      }
   }
}
