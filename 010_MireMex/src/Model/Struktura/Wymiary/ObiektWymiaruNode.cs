/*
 * A tree node that wraps one dimension attribute value, shows its text, an icon for its value type
 * and a state bullet, and turns edits of Nazwa into model changes. If the wrapped value has text,
 * a rename is checked against the parent node's attribute type, logged as an edit operation and
 * then applied. If it has none, setting Nazwa instead creates a new value and links it under the
 * grandparent node's value or into a top-level list. The parent's kind picks the operation log and
 * the top-level list: ListaOperacji and the model's list for WymiarNode, ListaOperacjiWW and the
 * editor's list for WymiarWspolnyNode.
 */
using System.Collections.Generic;
using System.Drawing;
using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using Lib;
using MireMex.Managers;
using MireMex.Model;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using MireMex.Model.Struktura.Wymiary;


namespace MireMex.Model.Struktura.Wymiary
{
	public class ObiektWymiaruNode: MultilangNode
	{
		public WartoscAtrybutuWymiaru WartoscAtrybutuWymiaru
		{
			get{return wartoscAtrybutuWymiaru;}
			set{wartoscAtrybutuWymiaru = value;}
		}

		public string Nazwa
		{
			get
			{
				// A null Wartosc marks an empty entry, so a localized placeholder is shown instead
				// of text.
				if (wartoscAtrybutuWymiaru.Wartosc != null)
					return wartoscAtrybutuWymiaru.Wartosc;
				else
					return Lang.GetMsg("BrakListyWartosci");
			}
			set
			{
				if (wartoscAtrybutuWymiaru.Wartosc != null)
				{
					// In each branch the hierarchy path is built before Wartosc and Text are
					// overwritten.
					if (Parent is WymiarNode)
					{
						WymiarNode wymiarNode = (WymiarNode)Parent;
						if (wymiarNode.AtrybutWymiaru.TestujWartosc(value, true))
						{
							ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Edytuj(SkladnikHierarchii.PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(this), value));
							wartoscAtrybutuWymiaru.Wartosc = value;
							this.Text = value;
						} else
							Komunikaty.ShowError(Lang.GetMsg("WartoscNiezgodnaZTypem"));
					} else if (Parent is WymiarWspolnyNode)
					{
						WymiarWspolnyNode wymiarWspolnyNode = (WymiarWspolnyNode)Parent;
						if (wymiarWspolnyNode.AtrybutWymiaru.TestujWartosc(value, true))
						{
							ListaOperacjiWW.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Edytuj(SkladnikHierarchii.PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(this), value));
							wartoscAtrybutuWymiaru.Wartosc = value;
							this.Text = value;
						} else
							Komunikaty.ShowError(Lang.GetMsg("WartoscNiezgodnaZTypem"));
					} else
					{
						// Under any other parent the rename is logged and applied with no type
						// check.
						ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Edytuj(SkladnikHierarchii.PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(this), value));
						wartoscAtrybutuWymiaru.Wartosc = value;
						this.Text = value;
					}
				}
				else
				{
					if (Parent is WymiarNode)
					{
						WymiarNode wymiarNode = (WymiarNode)Parent;
						// Time dimensions take no new values here, so the edit is ignored without
						// a message.
						if (wymiarNode.Wymiar.WymiarCzasu) return;
						// A nested dimension needs its parent object to hold a defined value
						// before child values can be added.
						if (wymiarNode.Parent is ObiektWymiaruNode)
						{
							ObiektWymiaruNode odWa = (ObiektWymiaruNode)wymiarNode.Parent;
							if (odWa.WartoscAtrybutuWymiaru.Wartosc == null)
							{
								Komunikaty.ShowError(Lang.GetMsg("NalezyZdefiniowacListeWartosciNadrzednego"));
								return;
							}
						}
						if (wymiarNode.AtrybutWymiaru.TestujWartosc(value, true))
						{
							WartoscAtrybutuWymiaru wartoscAtrybutu = new WartoscAtrybutuWymiaru(wymiarNode.AtrybutWymiaru.Model, wymiarNode.AtrybutWymiaru.NazwaSQL,
								wymiarNode.AtrybutWymiaru.TypWartosci, int.MinValue, value, int.MinValue, wymiarNode.AtrybutWymiaru.Wymiar.WymiarCzasu);
							// The new value is linked both ways: the parent points down to it, and
							// it points up to the parent.
							if (wymiarNode.Parent is ObiektWymiaruNode)
							{
								ObiektWymiaruNode odWa = (ObiektWymiaruNode)wymiarNode.Parent;
								wartoscAtrybutu.WartoscAtrybutuWymiaruNadrzedna = odWa.WartoscAtrybutuWymiaru;
								odWa.WartoscAtrybutuWymiaru.WartosciAtrybutuWymiaruPodrzedne.Add(wartoscAtrybutu);
							} else {
								// With no parent object, the value goes into the model-wide list.
								wymiarNode.AtrybutWymiaru.Model.ListaWartosciAtrybutowWymiarow.Add(wartoscAtrybutu);
							}
							List<SkladnikHierarchii> slist = SkladnikHierarchii.PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(this);
							// The path's last element takes the typed text, so the add operation
							// carries the new value.
							slist[slist.Count - 1].WartoscAtrybutuWymiaru = value;
							ListaOperacji.Instance.Operacje.Add(new WartoscAtrybutuWymiaru_Dodaj(slist));
							// Refreshing the dimension node's branches makes the new value appear
							// in the tree.
							wymiarNode.OdswiezGalezie(true);
						} else
							Komunikaty.ShowError(Lang.GetMsg("WartoscNiezgodnaZTypem"));
					} else if (Parent is WymiarWspolnyNode)
					{
						WymiarWspolnyNode wymiarWspolnyNode = (WymiarWspolnyNode)Parent;
						if (wymiarWspolnyNode.Wymiar.WymiarCzasu) return;
						if (wymiarWspolnyNode.Parent is ObiektWymiaruNode)
						{
							ObiektWymiaruNode odWa = (ObiektWymiaruNode)wymiarWspolnyNode.Parent;
							if (odWa.WartoscAtrybutuWymiaru.Wartosc == null)
							{
								Komunikaty.ShowError(Lang.GetMsg("NalezyZdefiniowacListeWartosciNadrzednego"));
								return;
							}
						}
						if (wymiarWspolnyNode.AtrybutWymiaru.TestujWartosc(value, true))
						{
							WartoscAtrybutuWymiaru wartoscAtrybutu = new WartoscAtrybutuWymiaru(wymiarWspolnyNode.AtrybutWymiaru.Model, wymiarWspolnyNode.AtrybutWymiaru.NazwaSQL,
								wymiarWspolnyNode.AtrybutWymiaru.TypWartosci, int.MinValue, value, int.MinValue, wymiarWspolnyNode.AtrybutWymiaru.Wymiar.WymiarCzasu);
							if (wymiarWspolnyNode.Parent is ObiektWymiaruNode)
							{
								ObiektWymiaruNode odWa = (ObiektWymiaruNode)wymiarWspolnyNode.Parent;
								wartoscAtrybutu.WartoscAtrybutuWymiaruNadrzedna = odWa.WartoscAtrybutuWymiaru;
								odWa.WartoscAtrybutuWymiaru.WartosciAtrybutuWymiaruPodrzedne.Add(wartoscAtrybutu);
							} else {
								// A top-level value in a shared dimension goes into the editor's
								// ListaWartosci, not the model list.
								wymiarWspolnyNode.Edytor.ListaWartosci.Add(wartoscAtrybutu);
							}
							wymiarWspolnyNode.OdswiezGalezie(true);
						} else
							Komunikaty.ShowError(Lang.GetMsg("WartoscNiezgodnaZTypem"));
					}
				}
			}
		}

		/// <summary>
		/// Unrecognized value types fall back to the numeric icon, as twLiczba does.
		/// </summary>
		public Image TypWartosciIkona
		{
			get
			{
				switch (this.WartoscAtrybutuWymiaru.TypWartosci)
				{
					case TypWartosci.twLiczbaZmiennoprzecinkowa:
						return Properties.Resources.wartosc_zmiennoprzecinkowa;
					case TypWartosci.twLiczba:
						return Properties.Resources.wartosc_liczbowa;
					case TypWartosci.twMoneta:
						return Properties.Resources.wartosc_monetarna;
					case TypWartosci.twTekst:
						return Properties.Resources.wartosc_tekstowa;
					default:
						return Properties.Resources.wartosc_liczbowa;
				}
			}
		}

		/// <summary>
		/// A gray bullet marks an empty entry; any defined value shows blue.
		/// </summary>
		public Image Ikona
		{
			get
			{
				if (wartoscAtrybutuWymiaru.Wartosc == null)
					return Properties.Resources.bullet_gray;
				else
					return Properties.Resources.bullet_blue;
			}
		}

		public ObiektWymiaruNode(WartoscAtrybutuWymiaru _wartoscAtrybutuWymiaru)
		{
			// Every member reads this reference without a null check, so the argument must not be
			// null.
			wartoscAtrybutuWymiaru = _wartoscAtrybutuWymiaru;
		}

		private WartoscAtrybutuWymiaru wartoscAtrybutuWymiaru;
		/// <summary>
		/// Messages are looked up through a language manager scoped to this class.
		/// </summary>
		private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ObiektWymiaruNode));
	}
}
