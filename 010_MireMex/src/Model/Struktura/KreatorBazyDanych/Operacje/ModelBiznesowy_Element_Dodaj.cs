/*
 * Immutable request to add an element, identified by its value, beneath the element with the
 * parent value. It reports no structural change, and ToString prints both values.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class ModelBiznesowy_Element_Dodaj : IOperacja
   {
      private readonly string _wartoscElementuNadrzednego;
      private readonly string _wartoscElementu;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string WartoscElementuNadrzednego { get { return _wartoscElementuNadrzednego; } }
      public string WartoscElementu { get { return _wartoscElementu; } }

      #endregion

      /// <summary>
      /// The argument order here is parent first and element second, the reverse of
      /// ModelBiznesowy_Element_Przenies.
      /// </summary>
      public ModelBiznesowy_Element_Dodaj(string wartoscElementuNadrzednego, string wartoscElementu)
      {
         _wartoscElementuNadrzednego = wartoscElementuNadrzednego;
         _wartoscElementu = wartoscElementu;
      }

      public override string ToString()
      {
         return string.Format("ModelBiznesowy_Element_Dodaj(wartoscElementuNadrzednego={0}, wartoscElementu={1})", _wartoscElementuNadrzednego, _wartoscElementu);
      }
   }
}
