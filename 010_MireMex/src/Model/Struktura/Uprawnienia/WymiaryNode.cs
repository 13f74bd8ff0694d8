/*
 * Builds the permissions tree for a dimension, with levels alternating between attribute nodes and
 * value nodes. WymiaryNode gives each node an icon, a name and an availability flag;
 * AtrybutWymiaruNode.UtworzDrzewo rebuilds the branch below one attribute. For each value of the
 * attribute, a value node is added, and under it a node for the subordinate attribute, which is
 * filled recursively until an attribute has no subordinate. Values come either from the data
 * server, for shared dimensions, or from the model, filtered by the values on the path above the
 * node.
 */
using System;
using Aga.Controls.Tree;
using System.Collections.Generic;
using System.Drawing;
using MireMex.Managers;
using MireMex.Properties;

namespace MireMex.Model.Struktura.Uprawnienia
{
    public abstract class WymiaryNode : MultilangNode
    {
        static readonly Lib.IManagerJezykow Lang = Lib.MenadzerJezykow.ForClass(typeof(WymiaryNode));
        public abstract System.Drawing.Image Ikona { get; }
        public abstract string Nazwa { get; }
        public abstract bool Dostepny { get; set; }
        public abstract System.Drawing.Image IkonaDostepny { get; }
    }
    
    public class AtrybutWymiaruNode : WymiaryNode
    {
        Model model;
        public Model Model
        {
            get { return model; }
            set { model = value; }
        }

        AtrybutWymiaru atrybutWymiaru;
        public AtrybutWymiaru AtrybutWymiaru
        {
            get { return atrybutWymiaru; }
            set { atrybutWymiaru = value; }
        }

        /// <summary>
        /// Starts false; IkonaDostepny picks the selected or unselected image from it.
        /// </summary>
        bool dostepny;

        public override Image Ikona
        {
            get { return MireMex.Properties.Resources.wymiar; }
        }

        public override string Nazwa
        {
            get { return atrybutWymiaru.Nazwa; }
        }

        public override bool Dostepny
        {
            get { return dostepny; }
            set { dostepny = value; }
        }
        
        public override Image IkonaDostepny
        {
            get { return dostepny ? Resources.selected : Resources.unselected; }
        }

        public AtrybutWymiaruNode(Model _model, AtrybutWymiaru _atrybutWymiaru)
        {
            model = _model;
            atrybutWymiaru = _atrybutWymiaru;
            dostepny = false;
        }

        public void UtworzDrzewo()
        {
            // Old children are dropped so that repeated calls do not duplicate branches.
            Nodes.Clear();

            // utworzenie galezi dla aktualnego atrybutu wymiaru
            UtworzGalazObiektuAtrybutuWymiaru(this, this.AtrybutWymiaru);
        }

        /// <summary>
        /// Adds a node for the subordinate attribute under a value node and fills in that
        /// attribute's values below it.
        /// </summary>
        void UtworzGalazAtrybutuWymiaru(WymiaryNode wn, AtrybutWymiaru aw)
        {
            // dodaj wezel
            AtrybutWymiaruNode nodeAtrybutWymiaru = new AtrybutWymiaruNode(model, aw);
            wn.Nodes.Add(nodeAtrybutWymiaru);

            UtworzGalazObiektuAtrybutuWymiaru(nodeAtrybutWymiaru, aw);
        }

        void UtworzGalazObiektuAtrybutuWymiaru(WymiaryNode wn, AtrybutWymiaru aw)
        {
            List<WartoscAtrybutuWymiaru> wartosciAtrybutuNadrzednego = PobierzWartosciAtrybutuWymiaru(wn, aw);
            // Without any values, one placeholder value with identifier int.MinValue and no text
            // is added, so the subordinate levels are still built.
            if (wartosciAtrybutuNadrzednego.Count == 0)
            {         
                ObiektWymiaruNode nodeObiektWymiaru = new ObiektWymiaruNode(
                    new WartoscAtrybutuWymiaru(
                    aw.Model, aw.NazwaSQL, aw.TypWartosci, int.MinValue, null, int.MinValue, aw.Wymiar.WymiarCzasu)
                    );
                wn.Nodes.Add(nodeObiektWymiaru);
                if (aw.AtrybutPodrzedny != null)
                    UtworzGalazAtrybutuWymiaru(nodeObiektWymiaru, aw.AtrybutPodrzedny);
            }
            else
            {
                foreach (WartoscAtrybutuWymiaru wartoscAtrybutuNadrzednego in wartosciAtrybutuNadrzednego)
                {
                    // dodaj wezel
                    ObiektWymiaruNode nodeObiektWymiaru = new ObiektWymiaruNode(wartoscAtrybutuNadrzednego);
                    wn.Nodes.Add(nodeObiektWymiaru);
                    if (aw.AtrybutPodrzedny != null)
                        UtworzGalazAtrybutuWymiaru(nodeObiektWymiaru, aw.AtrybutPodrzedny);
                }
            }
        }

        List<WartoscAtrybutuWymiaru> PobierzWartosciAtrybutuWymiaru(WymiaryNode wn, AtrybutWymiaru aw)
        {
            List<WartoscAtrybutuWymiaru> wartosciAtrybutu = new List<WartoscAtrybutuWymiaru>();
            if (aw.Wymiar.Wspolny)
            {
                // Connects first when no connection exists; if connecting fails, the list stays
                // empty and the caller adds the placeholder.
                if (((global::Serwery.ISerwerDanych)Model.SerwerDanych).Polaczony("MireMex") ||
                    ((global::Serwery.ISerwerDanych)Model.SerwerDanych).Polacz("MireMex"))
                {
                    Dictionary<int, string> tabelaWartosciAtrybutu =
                        Model.SerwerDanych.Instance.AtrybutWymiaruWspolnego_PobierzWartosci(
                            aw.NazwaSQL,
                            aw.AtrybutNadrzedny != null ? aw.AtrybutNadrzedny.NazwaSQL : null,
                            aw.AtrybutNadrzedny != null ? ((ObiektWymiaruNode)wn.Parent).WartoscAtrybutuWymiaru.Identyfikator : int.MinValue);
                    // Each dictionary entry gives one value: its key is the identifier and its
                    // string is the text.
                    foreach (int identyfikator in tabelaWartosciAtrybutu.Keys)
                        wartosciAtrybutu.Add(new WartoscAtrybutuWymiaru(aw.Model, aw.NazwaSQL, aw.TypWartosci, identyfikator, tabelaWartosciAtrybutu[identyfikator], 0, aw.Wymiar.WymiarCzasu));
                }
            }
            else
            {
                List<WartoscAtrybutuWymiaru> ListaWartosciAtrybutuNadrzednego = new List<WartoscAtrybutuWymiaru>();
                WymiaryNode wn1 = wn;
                // Walks up while parents are WymiaryNode nodes and collects the value of each
                // value node on the way, starting with the nearest.
                while (wn1 != null)
                {
                    if (wn1 is ObiektWymiaruNode)
                    {
                        ObiektWymiaruNode ond = (ObiektWymiaruNode)wn1;
                        ListaWartosciAtrybutuNadrzednego.Add(ond.WartoscAtrybutuWymiaru);
                    }

                    wn1 = (wn1.Parent is WymiaryNode) ? (WymiaryNode)wn1.Parent : null;
                }
                // After the reversal the list runs from the top: for a path top value A, then B,
                // then wn, [B, A] becomes [A, B].
                ListaWartosciAtrybutuNadrzednego.Reverse();
                wartosciAtrybutu = Model.PobierzListeWartosciAtrybutuWymiaru(aw, ListaWartosciAtrybutuNadrzednego);
            }
            return wartosciAtrybutu;
        }
    }
}
