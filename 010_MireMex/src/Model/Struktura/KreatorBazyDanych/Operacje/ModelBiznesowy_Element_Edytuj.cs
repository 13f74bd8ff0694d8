/*
 * Immutable request to change an element's value from the previous one to the new one. Elements
 * are identified by value alone, with no parent given, and the operation reports no structural
 * change.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Operacje
{
   public class ModelBiznesowy_Element_Edytuj : IOperacja
   {
      private readonly string _wartoscElementuPoprzednia;
      private readonly string _wartoscElementuNowa;

      #region ITransformacje Members

      public bool ModyfikujeStrukture { get { return false; } }
      public string TAG { get { return this.GetType().Name; } }

      public string WartoscElementuPoprzednia { get { return _wartoscElementuPoprzednia; } }
      public string WartoscElementuNowa { get { return _wartoscElementuNowa; } }

      #endregion

      /// <summary>
      /// Both values are stored as given; nothing checks that they differ or that they are
      /// non-null.
      /// </summary>
      public ModelBiznesowy_Element_Edytuj(string wartoscElementuPoprzednia, string wartoscElementuNowa)
      {
         _wartoscElementuPoprzednia = wartoscElementuPoprzednia;
         _wartoscElementuNowa = wartoscElementuNowa;
      }

      public override string ToString()
      {
         return string.Format("ModelBiznesowy_Element_Edytuj(wartoscElementuPoprzednia={0}, wartoscElementuNowa={1})", _wartoscElementuPoprzednia, _wartoscElementuNowa);
      }
   }
}
