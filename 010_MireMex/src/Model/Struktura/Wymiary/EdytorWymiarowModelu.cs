using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace MireMex.Model.Struktura.Wymiary
{
    public partial class EdytorWymiarowModelu : UserControl
    {
        private enum DisplayContext
        {
            ObiektyWymiaruWidoczne = 0,
            ObiektyWymiaruNiewidoczne = 1
        }

        private DisplayContext displayContext;

        public delegate void OnModifiedDelegate(bool modified);
        private OnModifiedDelegate onModified;
        public event OnModifiedDelegate OnModified
        {
            add { onModified += value; }
            remove { onModified -= value; }
        }

        private Model model;

        public TreeModel Wymiary
        {
            get { return UtworzDrzewoWymiarow(model, DisplayContext.ObiektyWymiaruNiewidoczne); }
        }

        public EdytorWymiarowModelu()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForControl(this);
            this.itemCzyscPowiazaneDane.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "CzyscPowiazaneDane");
            this.treeColumn1.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "treeColumn1");
            this.treeColumn2.Header = Lib.MenadzerJezykow.Instance.GetMsg(this, "treeColumn2");
            this.toolTip.ToolTipTitle = Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_Informacja");
            this.toolTip.SetToolTip(this.bwDrzewo_DodajGlowny, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_0"));
            this.toolTip.SetToolTip(this.bwDrzewo_DodajPodrzedny, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_1"));
            this.toolTip.SetToolTip(this.bwDrzewo_Usun, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_2"));
            this.toolTip.SetToolTip(this.bwDrzewo_Wlasciwosci, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_3"));
            this.toolTip.SetToolTip(this.bwDrzewo_DodajWymiarCzasu, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_4"));
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Dodaj, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_5"));
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Usun, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_6"));
            this.toolTip.SetToolTip(this.bwDrzewo_ObiektWymiaru_Importuj, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_7"));
            this.toolTip.SetToolTip(this.bwDrzewoBezObiektow, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_8"));
            this.toolTip.SetToolTip(this.bwDrzewoZObiektami, Lib.MenadzerJezykow.Instance.GetMsg(this, "tooltip_9"));
            displayContext = DisplayContext.ObiektyWymiaruNiewidoczne;
        }

        public void Init(Model _model)
        {
            model = _model;
            tvWymiary.Model = UtworzDrzewoWymiarow(model, displayContext);
            tvWymiary.ExpandAll();
            tvWymiary_SelectionChanged(tvWymiary, new EventArgs());
        }

        public void OdswierzDrzewoWymiarow()
        {
            if (displayContext == DisplayContext.ObiektyWymiaruNiewidoczne)
                bwDrzewoBezObiektow_Click(this, new EventArgs());
            else
                bwDrzewoZObiektami_Click(this, new EventArgs());
        }

        #region Obsługa guzików

        private void bwDrzewo_DodajGlowny_Click(object sender, EventArgs e)
        {
            DodajWymiar dw = new DodajWymiar(model);
            if (dw.ShowDialog() == DialogResult.OK)
            {
                if (dw.DodajNowyWymiar || dw.DodajWymiarWspolny)
                {
                    Wymiar wymiar = dw.UtworzNowyWymiar();
                    model.Wymiary.Add(wymiar);
                    AtrybutWymiaru aw = wymiar.AtrybutWymiaru;
                    WymiarNode wn = new WymiarNode(wymiar, aw);

                    ((TreeModel)tvWymiary.Model).Nodes.Add(wn);
                    ZaznaczWezel(wn, true);

                    #region odłożenie na liście 'do zrobienia' operacji - po wykonaniu publikacja dodanego atrybutu

                    while (aw != null)
                    {
                        if (dw.DodajNowyWymiar)
                        {
                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaru_Dodaj(
                                    aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL,
                                    aw.NazwaSQL, aw.TypWartosci, false));
                        }
                        else if (dw.DodajWymiarWspolny && aw.AtrybutPodrzedny == null)
                        {
                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaruWspolnego_Dodaj(
                                    aw.NazwaSQL));
                        }
                        aw = aw.AtrybutPodrzedny;
                    }
                    #endregion

                    if (wymiar.WymiarCzasu)
                    {
                        DodajEdytujWymiarCzasu dewc = new DodajEdytujWymiarCzasu(new List<string>(), wymiar, true);
                        dewc.DodajWartosciAtrybutowWymiarow(new List<KreatorBazyDanych.Operacje.IOperacja>(), model);
                    }

                    wn.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);

                    if (onModified != null) onModified(true);
                }
            }
        }

        private void bwDrzewo_DodajPodrzedny_Click(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode.Tag is WymiarNode)
            {
                WymiarNode wn = (WymiarNode)tvWymiary.CurrentNode.Tag;

                if (wn.Wymiar.WymiarCzasu) return;
                if (wn.Wymiar.Wspolny) return;

                if (wn.AtrybutWymiaru.AtrybutPodrzedny == null)
                {
                    AtrybutWymiaru aw = wn.AtrybutWymiaru;

                    Dialogs.DodajEdytujAtrybutWymiaru dodaeaw = new Dialogs.DodajEdytujAtrybutWymiaru(aw.Wymiar);
                    if (dodaeaw.ShowDialog() == DialogResult.OK)
                    {
                        dodaeaw.AtrybutWymiaru.AtrybutNadrzedny = aw;
                        aw.AtrybutPodrzedny = dodaeaw.AtrybutWymiaru;
                        KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                            new KreatorBazyDanych.Operacje.AtrybutWymiaru_Dodaj(
                                aw.NazwaSQL, dodaeaw.AtrybutWymiaru.NazwaSQL, dodaeaw.AtrybutWymiaru.TypWartosci, false));

                        #region dodanie (ewentualne) atrybutu do istniejących elementów wymiaru

                        if (wn.Nodes.Count != 0)
                        {
                            WymiarNode wn2 = null;
                            ObiektWymiaruNode own;
                            foreach (ObiektWymiaruNode own2 in wn.Nodes)
                            {
                                wn2 = new WymiarNode(dodaeaw.AtrybutWymiaru.Wymiar, dodaeaw.AtrybutWymiaru);
                                own = new ObiektWymiaruNode(
                                    new WartoscAtrybutuWymiaru(model, dodaeaw.AtrybutWymiaru.NazwaSQL,
                                    TypWartosci.twLiczba, int.MinValue, null, int.MinValue, false));
                                wn2.Nodes.Add(own);
                                own2.Nodes.Add(wn2);
                                own2.AdvNode.Expand();
                            }
                            if (wn2 != null)
                                wn2.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                            ZaznaczWezel(wn2, true);
                        }
                        else
                        {
                            WymiarNode wn2 = new WymiarNode(dodaeaw.AtrybutWymiaru.Wymiar, dodaeaw.AtrybutWymiaru);
                            wn.Nodes.Add(wn2);
                            wn.AdvNode.Expand();
                            wn2.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                            ZaznaczWezel(wn2, true);
                        }
                        #endregion
                    }

                    if (onModified != null) onModified(true);
                }
                else
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "MozeBycTylkoJedenPodrzednyAtrybut"));
                }
            }
        }

        private void bwDrzewo_Usun_Click(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode.Tag is WymiarNode)
            {
                WymiarNode wn = (WymiarNode)tvWymiary.CurrentNode.Tag;

                if (wn.Wymiar.Wspolny && wn.AtrybutWymiaru.AtrybutNadrzedny != null) return;
                if (wn.Wymiar.WymiarCzasu && wn.AtrybutWymiaru.AtrybutNadrzedny != null) return;

                if (sender == null || Lib.Komunikaty.ShowQuestionYesNo(Lib.MenadzerJezykow.Instance.GetMsg(this, "CzyUsunacWymiar")) == DialogResult.Yes)
                {
                    AtrybutWymiaru aw;

                    if (wn.Parent is WymiarNode)
                    {
                        if (wn.Wymiar.Wspolny)
                        {
                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaruWspolnego_Usun(
                                    wn.Wymiar.Leaf.NazwaSQL));
                        }
                        else
                        {
                            model.UsunWartosciAtrybutuWymiaru(wn.AtrybutWymiaru, null, false);

                            aw = wn.Wymiar.Leaf;
                            while (wn.AtrybutWymiaru.NazwaSQL != aw.NazwaSQL && aw != null)
                            {
                                KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                    new KreatorBazyDanych.Operacje.AtrybutWymiaru_Usun(
                                        aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL));
                                aw = aw.AtrybutNadrzedny;
                            }

                            #region odłożenie na liście 'do zrobienia' operacji z atrybutem

                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaru_Usun(
                                    wn.AtrybutWymiaru.AtrybutNadrzedny == null ? null : wn.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL,
                                    wn.AtrybutWymiaru.NazwaSQL));

                            #endregion
                        }

                        if (model.AtrybutyWymiarowWWersjonowaniuMiar.Contains(wn.AtrybutWymiaru.NazwaSQL))
                            model.AtrybutyWymiarowWWersjonowaniuMiar.Remove(wn.AtrybutWymiaru.NazwaSQL);

                        if (wn.AtrybutWymiaru.AtrybutNadrzedny != null)
                            wn.AtrybutWymiaru.AtrybutNadrzedny.AtrybutPodrzedny = null;
                        wn.AtrybutWymiaru = null;

                        ZaznaczWezel(wn.Parent, true);
                        wn.Parent.Nodes.Remove(wn);
                    }
                    else if (wn.Parent is ObiektWymiaruNode)
                    {
                        if (wn.Wymiar.Wspolny)
                        {
                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaruWspolnego_Usun(
                                    wn.Wymiar.Leaf.NazwaSQL));
                        }
                        else
                        {
                            model.UsunWartosciAtrybutuWymiaru(wn.AtrybutWymiaru, null, false);

                            aw = wn.Wymiar.Leaf;
                            while (wn.AtrybutWymiaru.NazwaSQL != aw.NazwaSQL && aw != null)
                            {
                                KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                    new KreatorBazyDanych.Operacje.AtrybutWymiaru_Usun(
                                        aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL));
                                aw = aw.AtrybutNadrzedny;
                            }

                            #region odłożenie na liście 'do zrobienia' operacji z atrybutem

                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaru_Usun(
                                    wn.AtrybutWymiaru.AtrybutNadrzedny == null ? null : wn.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL,
                                    wn.AtrybutWymiaru.NazwaSQL));

                            #endregion
                        }

                        if (model.AtrybutyWymiarowWWersjonowaniuMiar.Contains(wn.AtrybutWymiaru.NazwaSQL))
                            model.AtrybutyWymiarowWWersjonowaniuMiar.Remove(wn.AtrybutWymiaru.NazwaSQL);

                        if (wn.AtrybutWymiaru.AtrybutNadrzedny != null)
                            wn.AtrybutWymiaru.AtrybutNadrzedny.AtrybutPodrzedny = null;
                        wn.AtrybutWymiaru = null;

                        ZaznaczWezel(wn.Parent.Parent, true);
                        foreach (ObiektWymiaruNode own in wn.Parent.Parent.Nodes)
                            own.Nodes.Clear();
                    }
                    else // jeśli nie jest 'podrzędnym' - (oznacza to, że jest 'główny')
                    {
                        if (wn.Wymiar.Wspolny)
                        {
                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaruWspolnego_Usun(
                                    wn.Wymiar.Leaf.NazwaSQL));
                        }
                        else
                        {
                            model.UsunWartosciAtrybutuWymiaru(wn.AtrybutWymiaru, null, false);

                            aw = wn.Wymiar.Leaf;
                            while (wn.AtrybutWymiaru.NazwaSQL != aw.NazwaSQL && aw != null)
                            {
                                KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                    new KreatorBazyDanych.Operacje.AtrybutWymiaru_Usun(
                                        aw.AtrybutNadrzedny == null ? null : aw.AtrybutNadrzedny.NazwaSQL, aw.NazwaSQL));
                                aw = aw.AtrybutNadrzedny;
                            }

                            #region odłożenie na liście 'do zrobienia' operacji z atrybutem

                            KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                                new KreatorBazyDanych.Operacje.AtrybutWymiaru_Usun(
                                    wn.Wymiar.AtrybutWymiaru.AtrybutNadrzedny == null
                                        ? null : wn.Wymiar.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL,
                                    wn.Wymiar.AtrybutWymiaru.NazwaSQL));

                            #endregion
                        }

                        if (model.AtrybutyWymiarowWWersjonowaniuMiar.Contains(wn.AtrybutWymiaru.NazwaSQL))
                            model.AtrybutyWymiarowWWersjonowaniuMiar.Remove(wn.AtrybutWymiaru.NazwaSQL);

                        model.Wymiary.Remove(wn.Wymiar);
                        if (wn.PreviousNode != null) ZaznaczWezel(wn.PreviousNode, true);
                        else if (wn.NextNode != null) ZaznaczWezel(wn.NextNode, true);
                        ((TreeModel)tvWymiary.Model).Nodes.Remove(wn);
                    }

                    if (onModified != null) onModified(true);
                }
            }
        }

        private void bwDrzewo_Wlasciwosci_Click(object sender, EventArgs e)
        {
            #region TEST NA NULL-a
            if (tvWymiary.CurrentNode != null)
            {
                #endregion

                if (tvWymiary.CurrentNode.Tag is WymiarNode)
                {
                    WymiarNode wn = (WymiarNode)tvWymiary.CurrentNode.Tag;

                    if (wn.Wymiar.Wspolny && !wn.Wymiar.WymiarCzasu)
                    {
                        Node n = wn.Parent;
                        if (n is ObiektWymiaruNode) n = n.Parent;

                        if (n is WymiarNode)
                        {
                            Dialogs.EdytujAtrybutWymiaruWspolnego eawp = new Dialogs.EdytujAtrybutWymiaruWspolnego(wn.AtrybutWymiaru);
                            if (eawp.ShowDialog() == DialogResult.OK)
                            {
                                wn.Aktualizuj(eawp.AtrybutWymiaru, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                                tvWymiary.Refresh();
                            }
                        }
                        else
                        {
                            EdytujWymiarWspolny ew = new EdytujWymiarWspolny(wn.Wymiar);
                            if (ew.ShowDialog() == DialogResult.OK)
                            {
                                wn.Aktualizuj(ew.Wymiar, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                                tvWymiary.Refresh();
                            }
                        }
                    }
                    else if (wn.Wymiar.WymiarCzasu)
                    {
                        List<string> nazwySQL = new List<string>();
                        AtrybutWymiaru taw;
                        foreach (Wymiar w in model.Wymiary)
                        {
                            if (!w.Equals(wn.Wymiar))
                            {
                                taw = w.AtrybutWymiaru;
                                while (taw != null)
                                {
                                    nazwySQL.Add(taw.NazwaSQL);
                                    taw = taw.AtrybutPodrzedny;
                                }
                            }
                        }

                        DodajEdytujWymiarCzasu dewc = new DodajEdytujWymiarCzasu(nazwySQL, wn.Wymiar, wn.Wymiar.Wspolny);

                        #region wyświetlenie i ew. modyfikacja danych

                        if (dewc.ShowDialog() == DialogResult.OK)
                        {
                            /// zmiana rodzaju - 
                            /// usunięcie starych atrybutów i wstawienie nowych
                            if (dewc.Rodzaj != wn.Wymiar.RodzajWymiaruCzasu)
                            {
                                /// usunięcie wymiaru
                                bwDrzewo_Usun_Click(null, new EventArgs());
                                /// dodanie nowego wymiaru
                                dewc.DodajWartosciAtrybutowWymiarow(new List<KreatorBazyDanych.Operacje.IOperacja>(), model);
                                dewc.DodajDoDrzewaWymiarow(model, (TreeModel)tvWymiary.Model, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                            }
                            else
                            {
                                wn.Wymiar.WymiarCzasuOd = dewc.DataOd;
                                wn.Wymiar.WymiarCzasuDo = dewc.DataDo;
                                wn.Wymiar.Nazwa = dewc.NazwaWymiaru;
                                wn.Wymiar.WymiarCzasuNumeryczny = dewc.Numeryczny;

                                taw = wn.AtrybutWymiaru;
                                while (taw != null)
                                {
                                    taw.WidocznyJakoWiecejPolWKostce = dewc.WidocznyJakoWiecejPolWKostce;
                                    taw = taw.AtrybutPodrzedny;
                                }

                                /// usunięcie wszystkich wartości atrybutów tego wymiaru
                                model.UsunWartosciAtrybutuWymiaru(wn.AtrybutWymiaru, null, true);

                                /// modyfikacja węzłów drzewa - przygotowanie do dodania wartości atrybutów
                                while (wn.Parent != null && wn.Parent is WymiarNode)
                                    wn = (WymiarNode)wn.Parent;

                                List<KreatorBazyDanych.Operacje.IOperacja> newOpe = new List<KreatorBazyDanych.Operacje.IOperacja>();
                                int i = 0;
                                List<string> labels = dewc.NazwyPoziomow;
                                while (wn != null)
                                {
                                    if (wn.AtrybutWymiaru.NazwaSQL != Model.KonwertujNaNazweSQL(labels[i]))
                                    {
                                        List<string> menyAtr = new List<string>();
                                        taw = wn.AtrybutWymiaru.AtrybutPodrzedny;
                                        while (taw != null)
                                        {
                                            menyAtr.Add(taw.NazwaSQL);
                                            taw = taw.AtrybutPodrzedny;
                                        }

                                        newOpe.Add(new KreatorBazyDanych.Operacje.AtrybutWymiaru_Edytuj(
                                                wn.AtrybutWymiaru.AtrybutNadrzedny != null ? wn.AtrybutWymiaru.AtrybutNadrzedny.NazwaSQL : null,
                                                menyAtr,
                                                wn.AtrybutWymiaru.NazwaSQL, labels[i], wn.AtrybutWymiaru.TypWartosci,
                                                wn.AtrybutWymiaru.TypWartosci, wn.AtrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu));

                                        wn.AtrybutWymiaru.Nazwa = labels[i];
                                        wn.AtrybutWymiaru.NazwaSQL = Model.KonwertujNaNazweSQL(labels[i]);
                                        wn.AtrybutWymiaru.WidocznyJakoWiecejPolWKostce = dewc.WidocznyJakoWiecejPolWKostce;

                                        wn.Text = labels[i];
                                    }

                                    Node nastepny = (wn.Nodes.Count > 0 ? wn.Nodes[0] : null);
                                    if (nastepny is ObiektWymiaruNode) nastepny = (nastepny.Nodes.Count > 0 ? nastepny.Nodes[0] : null);
                                    wn = nastepny as WymiarNode;
                                    i++;
                                }

                                /// dodanie wartości atrybutów
                                dewc.DodajWartosciAtrybutowWymiarow(newOpe, model);
                            }

                            if (displayContext == DisplayContext.ObiektyWymiaruWidoczne)
                                bwDrzewoZObiektami_Click(bwDrzewoZObiektami, new EventArgs());
                        }

                        #endregion
                    }
                    else
                    {
                        Node n = wn.Parent;
                        if (n is ObiektWymiaruNode) n = n.Parent;

                        string nazwaSQL;
                        TypWartosci twBefore;

                        if (n is WymiarNode)
                        {
                            /// pobranie starych danych
                            nazwaSQL = wn.AtrybutWymiaru.NazwaSQL;
                            twBefore = wn.AtrybutWymiaru.TypWartosci;

                            Dialogs.DodajEdytujAtrybutWymiaru ew = new Dialogs.DodajEdytujAtrybutWymiaru(wn.AtrybutWymiaru);
                            if (ew.ShowDialog() == DialogResult.OK)
                            {
                                if (twBefore != ew.AtrybutWymiaru.TypWartosci || nazwaSQL != ew.AtrybutWymiaru.NazwaSQL)
                                {
                                    model.UsunWartosciAtrybutuWymiaru_BledneTypy(ew.AtrybutWymiaru, null);
                                    if (nazwaSQL != ew.AtrybutWymiaru.NazwaSQL)
                                        model.UaktualnijNazweAtrybutuWymiaruWDrzewieWartosciAtrybutowWymiarow(
                                            null, nazwaSQL, ew.AtrybutWymiaru.NazwaSQL);
                                }

                                wn.Aktualizuj(ew.AtrybutWymiaru, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                                tvWymiary.Refresh();
                            }
                        }
                        else
                        {
                            /// pobranie starych danych
                            nazwaSQL = wn.Wymiar.AtrybutWymiaru.NazwaSQL;
                            twBefore = wn.Wymiar.AtrybutWymiaru.TypWartosci;

                            EdytujWymiar ew = new EdytujWymiar(wn.Wymiar);
                            if (ew.ShowDialog() == DialogResult.OK)
                            {
                                if (twBefore != ew.Wymiar.AtrybutWymiaru.TypWartosci || nazwaSQL != ew.Wymiar.AtrybutWymiaru.NazwaSQL)
                                {
                                    model.UsunWartosciAtrybutuWymiaru_BledneTypy(ew.Wymiar.AtrybutWymiaru, null);
                                    if (nazwaSQL != ew.Wymiar.AtrybutWymiaru.NazwaSQL)
                                        model.UaktualnijNazweAtrybutuWymiaruWDrzewieWartosciAtrybutowWymiarow(
                                            null, nazwaSQL, ew.Wymiar.AtrybutWymiaru.NazwaSQL);
                                }

                                wn.Aktualizuj(ew.Wymiar, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                                tvWymiary.Refresh();
                            }
                        }
                    }

                    if (onModified != null) onModified(true);
                }
                else //jeśli nie wymiar, to musi być kolumna z wartościami obiektów wymiaru
                {
                    if (tvWymiary.CurrentNode != null) // musi być zaznaczony jakiś węzeł
                    {
                        NodeTextBox nap = (NodeTextBox)tvWymiary.NodeControls[1];
                        nap.EditEnabled = true;
                        nap.BeginEdit();
                        nap.EditEnabled = false;
                    }
                }
            }
        }

        private void bwDrzewo_DodajWymiarCzasu_Click(object sender, EventArgs e)
        {
            List<string> nazwySQL = new List<string>();
            foreach (Wymiar w in model.Wymiary)
            {
                AtrybutWymiaru taw = w.AtrybutWymiaru;
                while (taw != null)
                {
                    nazwySQL.Add(taw.NazwaSQL.ToLower());
                    taw = taw.AtrybutPodrzedny;
                }
            }

            DodajEdytujWymiarCzasu dewc = new DodajEdytujWymiarCzasu(nazwySQL);
            if (dewc.ShowDialog() == DialogResult.OK)
            {
                dewc.DodajDoDrzewaWymiarow(model, (TreeModel)tvWymiary.Model, displayContext == DisplayContext.ObiektyWymiaruWidoczne);
                dewc.DodajWartosciAtrybutowWymiarow(new List<KreatorBazyDanych.Operacje.IOperacja>(), model);

                TreeModel tm = (TreeModel)tvWymiary.Model;
                WymiarNode wn = (WymiarNode)(tm.Nodes[tm.Nodes.Count - 1]);
                wn.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);

                if (onModified != null) onModified(true);
            }
        }

        private void bwDrzewo_ObiektWymiaru_Dodaj_Click(object sender, EventArgs e)
        {
            if (displayContext != DisplayContext.ObiektyWymiaruWidoczne)
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "DodawanieWartosciTylkoWWidokuWartosci"));
                return;
            }

            if ((tvWymiary.CurrentNode != null) && ((tvWymiary.CurrentNode.Tag is WymiarNode) || (tvWymiary.CurrentNode.Tag is ObiektWymiaruNode)))
            {
                WymiarNode wn = (tvWymiary.CurrentNode.Tag is WymiarNode ? (WymiarNode)tvWymiary.CurrentNode.Tag : (WymiarNode)tvWymiary.CurrentNode.Parent.Tag);

                if (wn.Wymiar.WymiarCzasu) return;
                if (wn.Wymiar.Wspolny) return;

                List<string> wartosci = new List<string>();

                foreach (Node node in wn.Nodes)
                {
                    ObiektWymiaruNode child = (ObiektWymiaruNode)node;
                    if (child.WartoscAtrybutuWymiaru.Wartosc != null)
                        wartosci.Add(child.WartoscAtrybutuWymiaru.Wartosc.ToLower());
                }

                Dialogs.InputForm inputform = new Dialogs.InputForm(Lib.MenadzerJezykow.Instance.GetMsg(this, "PodajWartosc"));
                if (inputform.ShowDialog() == DialogResult.OK)
                {
                    #region sprawdzenie, czy podrzędny/główny wymiar może mieć wpisaną taką wartość

                    if (wn.Parent is ObiektWymiaruNode)
                    {
                        ObiektWymiaruNode own = (ObiektWymiaruNode)wn.Parent;
                        if (own.WartoscAtrybutuWymiaru.Wartosc == null)
                        {
                            Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "NalezyZdefiniowacListeWartosciNadrzednego"));
                            return;
                        }
                    }

                    #endregion

                    #region sprawdzenie typu wartości

                    if (wn.AtrybutWymiaru.TestujWartosc(inputform.Value, true))
                        if (!wartosci.Contains(inputform.Value.ToLower()))
                        {
                            DodajWartoscAtrybutuWymiaru(wn, inputform.Value);

                            if (onModified != null) onModified(true);
                        }
                        else
                        {
                            Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "AtrybutPosiadaTakaWartosc"));
                        }
                    else
                    {
                        Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "WartoscNiezgodnaZTypem"));
                    }

                    #endregion
                }
            }
            else
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "AbyDodacNalezyWskazacWezelWymiaru"));
            }
        }

        private void bwDrzewo_ObiektWymiaru_Usun_Click(object sender, EventArgs e)
        {
            if ((tvWymiary.CurrentNode != null) && (tvWymiary.CurrentNode.Tag is ObiektWymiaruNode))
            {
                ObiektWymiaruNode own = (ObiektWymiaruNode)tvWymiary.CurrentNode.Tag;
                WymiarNode wn = (WymiarNode)own.Parent;

                if (wn.Wymiar.Wspolny) return;
                if (wn.Wymiar.WymiarCzasu) return;

                if (own.WartoscAtrybutuWymiaru.Wartosc != null)
                {
                    if (own.WartoscAtrybutuWymiaru.WartoscAtrybutuWymiaruNadrzedna == null)
                        model.ListaWartosciAtrybutowWymiarow.Remove(own.WartoscAtrybutuWymiaru);
                    else
                        own.WartoscAtrybutuWymiaru.WartoscAtrybutuWymiaruNadrzedna.WartosciAtrybutuWymiaruPodrzedne.Remove(own.WartoscAtrybutuWymiaru);

                    own.WartoscAtrybutuWymiaru.DodajOperacjeUsunieciaWartosciAtrybutuWymiaru();

                    if (own.WartoscAtrybutuWymiaru.Identyfikator != int.MinValue && !wn.Wymiar.Wspolny && !wn.Wymiar.WymiarCzasu)
                        model.ListaWartosciAtrybutowWymiarowUsunietych.Add(own.WartoscAtrybutuWymiaru);

                    // Zabezpieczenie przed usunięciem ostatniego atrybutu
                    if (wn.Nodes.Count > 1)
                    {
                        if (own.PreviousNode != null) ZaznaczWezel(own.PreviousNode, true);
                        else if (own.NextNode != null) ZaznaczWezel(own.NextNode, true);
                        wn.Nodes.Remove(own);
                    }
                    else
                    {
                        own.WartoscAtrybutuWymiaru = new WartoscAtrybutuWymiaru(model,
                        own.WartoscAtrybutuWymiaru.NazwaSQLAtrybutWymiaru,
                        own.WartoscAtrybutuWymiaru.TypWartosci, int.MinValue,
                        null, int.MinValue, own.WartoscAtrybutuWymiaru.WymiarCzasu);

                        if (own.Nodes.Count > 0)
                            ((WymiarNode)own.Nodes[0]).OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);

                        tvWymiary.Refresh();
                        ZaznaczWezel(wn.Nodes[0], true);
                    }

                    if (onModified != null) onModified(true);
                }
                else
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "NieMoznaUsunacWezla"));
                }
            }
            else
            {
                Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "AbyUsunacObiektNalezyWskazacWezelWartosciWymiaru"));
            }
        }

        /// <summary>
        /// Importuje wartości z zaznaczonych komórek arkusza do wskazanego atrybutu wymiaru:
        /// 1. pobiera wskazany atrybut
        /// 2. pobiera zaznaczone komórki
        /// 3. pomija puste wartości, wartości niezgodne z typem atrybutu oraz te, które już istnieją
        /// </summary>
        private void bwDrzewo_ObiektWymiaru_Importuj_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
			tvWymiary.BeginUpdate();
			bool msgWithError = false;
			if (displayContext != DisplayContext.ObiektyWymiaruWidoczne)
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "DodawanieWartosciTylkoWWidokuWartosci"));
				return;
			}

			if ((tvWymiary.CurrentNode != null) && ((tvWymiary.CurrentNode.Tag is WymiarNode) || (tvWymiary.CurrentNode.Tag is ObiektWymiaruNode)))
			{
				WymiarNode wn = (tvWymiary.CurrentNode.Tag is WymiarNode ? (WymiarNode)tvWymiary.CurrentNode.Tag : (WymiarNode)tvWymiary.CurrentNode.Parent.Tag);
				List<string> wartosci = new List<string>();

				foreach (Node node in wn.Nodes)
				{
					ObiektWymiaruNode child = (ObiektWymiaruNode)node;
					if (child.WartoscAtrybutuWymiaru.Wartosc != null)
						wartosci.Add(child.WartoscAtrybutuWymiaru.Wartosc.ToLower());
				}

				List<object> nowewartosci = ModulStartowy.Connector.GetValueListFromCurrentSelection();

				if (wn.Parent is ObiektWymiaruNode)
				{
					ObiektWymiaruNode own = (ObiektWymiaruNode)wn.Parent;
					if (own.WartoscAtrybutuWymiaru.Wartosc == null)
					{
                        Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "NalezyZdefiniowacListeWartosciNadrzednego"));
                        tvWymiary.EndUpdate();
                        System.Windows.Forms.Cursor.Current = Cursors.Default;
						return;
					}
                    
					bool modif = false; //Dla optymalizacji dodawania tylko wtedy gdy cos dodano.
					foreach(object obj in nowewartosci)
					{
						object value = obj;
						if (value != null && Lib.Conv.ToString(value).Trim() != "")
						{
							if (wn.AtrybutWymiaru.TestujWartosc(value, false) && !wartosci.Contains(Lib.Conv.ToString(value).ToLower()))
							{
								DodajWartoscAtrybutuWymiaru(wn, Lib.Conv.ToString(value));
								wartosci.Add(Lib.Conv.ToString(value).ToLower());
								modif = true;
							}
							else
								msgWithError = true;
						}
					}

					if (modif)
					{
						foreach(Node n in wn.Nodes)
						{
							Node nn = n;
							nn.AdvNode.ExpandAll();
						}
					}
					
					if(modif&& onModified != null) onModified(true);
				}
				else
				{
					bool modif = false;
					foreach(object obj in nowewartosci)
					{
						object value = obj;
						if (value != null && Lib.Conv.ToString(value).Trim() != "")
						{
							if (wn.AtrybutWymiaru.TestujWartosc(value, false) && !wartosci.Contains(Lib.Conv.ToString(value).ToLower()))
							{
								DodajWartoscAtrybutuWymiaru(wn, Lib.Conv.ToString(value));
								wartosci.Add(Lib.Conv.ToString(value).ToLower());
								modif = true;
							}
							else
								msgWithError = true;
						}
					}

					if (modif)
					{
						foreach(Node n in wn.Nodes)
						{
							Node nn = n;
							nn.AdvNode.ExpandAll();
						}
					}

					if(modif&& onModified != null) onModified(true);
				}
			}
			else
			{
				Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "AbyDodacNalezyWskazacWezelWymiaru"));
			}
            tvWymiary.EndUpdate();
			System.Windows.Forms.Cursor.Current = Cursors.Default;

			if(msgWithError)
				Lib.Komunikaty.ShowWarning(Lib.MenadzerJezykow.Instance.GetMsg(this,"NieWszystkoZaimportowano"));
		}

        private void bwDrzewoBezObiektow_Click(object sender, EventArgs e)
        {
            #region zapamiętanie zaznaczonego węzła - wymiaru lub atrybutu wymiaru
            string selectedNode = null;
            bool selectedWartoscAtrybutu = false;
            if (tvWymiary.CurrentNode != null)
            {
                selectedNode = ((Node)tvWymiary.CurrentNode.Tag).Text;
                selectedWartoscAtrybutu = tvWymiary.CurrentNode.Tag is ObiektWymiaruNode;
            }
            #endregion

            displayContext = DisplayContext.ObiektyWymiaruNiewidoczne;
            tvWymiary.SelectionMode = TreeSelectionMode.Single;
            tvWymiary.Model = null;

            tvWymiary.Model = UtworzDrzewoWymiarow(model, displayContext);
            tvWymiary.ExpandAll();
            tvWymiary_SelectionChanged(tvWymiary, new EventArgs());

            bwDrzewoBezObiektow.Transparent = false;
            bwDrzewoZObiektami.Transparent = true;
            pIkonyEdycjiObiektow.Visible = false;

            ZaznaczWezel(selectedNode, selectedWartoscAtrybutu, false);
        }

        private void bwDrzewoZObiektami_Click(object sender, EventArgs e)
        {
            #region zapamiętanie zaznaczonego węzła - wymiaru lub atrybutu wymiaru
            string selectedNode = null;
            bool selectedWartoscAtrybutu = false;
            if (tvWymiary.CurrentNode != null)
            {
                selectedNode = ((Node)tvWymiary.CurrentNode.Tag).Text;
                selectedWartoscAtrybutu = tvWymiary.CurrentNode.Tag is ObiektWymiaruNode;
            }
            #endregion

            displayContext = DisplayContext.ObiektyWymiaruWidoczne;
            tvWymiary.SelectionMode = TreeSelectionMode.Multi;
            tvWymiary.Model = null;

            tvWymiary.Model = UtworzDrzewoWymiarow(model, displayContext);
            tvWymiary.ExpandAll();
            tvWymiary_SelectionChanged(tvWymiary, new EventArgs());

            bwDrzewoBezObiektow.Transparent = true;
            bwDrzewoZObiektami.Transparent = false;
            pIkonyEdycjiObiektow.Visible = true;

            ZaznaczWezel(selectedNode, selectedWartoscAtrybutu, false);
        }

        private void tvWymiary_NodeMouseDoubleClick(object sender, TreeNodeAdvMouseEventArgs e)
        {
            if (e.Control.Equals(tvWymiary.NodeControls[1]))
            {
                tvWymiary.SelectedNode = e.Node;
                bwDrzewo_Wlasciwosci_Click(tvWymiary, new EventArgs());
            }
        }
        private void tvWymiary_Resize(object sender, EventArgs e)
        {
            this.tvWymiary.Columns[0].Width = this.tvWymiary.Width - 75 - 4;
            this.tvWymiary.Columns[1].Width = 75;
        }

        private void tvWymiary_SelectionChanged(object sender, EventArgs e)
        {
            if (tvWymiary.CurrentNode != null)
            {
                if (tvWymiary.CurrentNode.Tag is ObiektWymiaruNode)
                {
                    ((NodeTextBox)tvWymiary.NodeControls[1]).EditEnabled =
                       ((ObiektWymiaruNode)tvWymiary.CurrentNode.Tag).WartoscAtrybutuWymiaru.Wartosc != null &&
                        !((WymiarNode)tvWymiary.CurrentNode.Parent.Tag).Wymiar.WymiarCzasu &&
                        !((WymiarNode)tvWymiary.CurrentNode.Parent.Tag).Wymiar.Wspolny;

                    nodeMenu.Enabled = model.Opublikowany;
                }

                if (tvWymiary.CurrentNode.Tag is WymiarNode)
                {
                    ((NodeTextBox)tvWymiary.NodeControls[1]).EditEnabled =
                        !((WymiarNode)tvWymiary.CurrentNode.Tag).Wymiar.Wspolny;

                    nodeMenu.Enabled = false;
                }
            }

            AktualizujAktywnoscIkon();
        }

        private void tvWymiary_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
                if (tvWymiary.CurrentNode != null)
                {
                    if (tvWymiary.CurrentNode.Tag is WymiarNode) bwDrzewo_Usun_Click(tvWymiary, new EventArgs());
                    else bwDrzewo_ObiektWymiaru_Usun_Click(tvWymiary, new EventArgs());
                }
            if (e.KeyCode == Keys.Insert)
                if (tvWymiary.CurrentNode != null)
                {
                    if (tvWymiary.CurrentNode.Tag is WymiarNode) bwDrzewo_DodajPodrzedny_Click(tvWymiary, new EventArgs());
                    else bwDrzewo_ObiektWymiaru_Dodaj_Click(tvWymiary, new EventArgs());
                }
            if (e.KeyCode == Keys.F2)
            {
                if (tvWymiary.CurrentNode != null && tvWymiary.CurrentNode.Tag is ObiektWymiaruNode)
                    if (((WymiarNode)tvWymiary.CurrentNode.Parent.Tag).Wymiar.WymiarCzasu ||
                        ((WymiarNode)tvWymiary.CurrentNode.Parent.Tag).Wymiar.Wspolny) return;

                if (tvWymiary.CurrentNode != null && tvWymiary.CurrentNode.Tag is WymiarNode)
                    if (((WymiarNode)tvWymiary.CurrentNode.Tag).Wymiar.Wspolny) return;

                NodeTextBox nap = (NodeTextBox)tvWymiary.NodeControls[1];
                nap.EditEnabled = true;
                nap.BeginEdit();
                nap.EditEnabled = false;

                if (onModified != null) onModified(true);
            }
        }
        #endregion

        #region AktualizujAktywnoscIkon
        /// <summary>
        /// Aktualizuje aktywność ikon dla edycji poszczególnych elementów wymiarów.
        /// </summary>
        private void AktualizujAktywnoscIkon()
        {
            if (tvWymiary.SelectedNodes.Count > 1)
            {
                bwDrzewo_DodajGlowny.Enabled = false;
                bwDrzewo_DodajPodrzedny.Enabled = false;
                bwDrzewo_Usun.Enabled = false;
                bwDrzewo_Wlasciwosci.Enabled = false;
                bwDrzewo_DodajWymiarCzasu.Enabled = false;
                bwDrzewo_ObiektWymiaru_Dodaj.Enabled = false;
                bwDrzewo_ObiektWymiaru_Usun.Enabled = false;
                bwDrzewo_ObiektWymiaru_Importuj.Enabled = false;
            }
            else
            {
                bwDrzewo_DodajWymiarCzasu.Enabled = true;

                if (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is WymiarNode)
                {
                    WymiarNode wn = (WymiarNode)tvWymiary.SelectedNode.Tag;
                    bwDrzewo_DodajPodrzedny.Enabled = !wn.Wymiar.WymiarCzasu && !wn.Wymiar.Wspolny && wn.AtrybutWymiaru.AtrybutPodrzedny == null;
                    bwDrzewo_Usun.Enabled = !((wn.Wymiar.WymiarCzasu && wn.AtrybutWymiaru.AtrybutNadrzedny != null) || (wn.Wymiar.Wspolny)) || (wn.AtrybutWymiaru.AtrybutNadrzedny == null);
                    bwDrzewo_Wlasciwosci.Enabled = (!wn.Wymiar.WymiarCzasu || (wn.Wymiar.WymiarCzasu && wn.AtrybutWymiaru.AtrybutNadrzedny == null));
                }
                else
                {
                    bwDrzewo_DodajPodrzedny.Enabled = false;
                    bwDrzewo_Usun.Enabled = false;
                    bwDrzewo_Wlasciwosci.Enabled = (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is ObiektWymiaruNode);
                }

                bwDrzewo_DodajGlowny.Enabled = true;

                if (displayContext == DisplayContext.ObiektyWymiaruNiewidoczne)
                {
                    bwDrzewo_ObiektWymiaru_Dodaj.Enabled = false;
                    bwDrzewo_ObiektWymiaru_Importuj.Enabled = false;
                    bwDrzewo_ObiektWymiaru_Usun.Enabled = false;
                }
                else
                {
                    if (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is WymiarNode)
                    {
                        WymiarNode wn = (tvWymiary.SelectedNode != null ? (WymiarNode)tvWymiary.SelectedNode.Tag : null);
                        bwDrzewo_ObiektWymiaru_Dodaj.Enabled = wn != null && !wn.Wymiar.WymiarCzasu && !wn.Wymiar.Wspolny;
                        bwDrzewo_ObiektWymiaru_Importuj.Enabled = wn != null && !wn.Wymiar.WymiarCzasu && !wn.Wymiar.Wspolny;
                        bwDrzewo_ObiektWymiaru_Usun.Enabled = false;
                    }
                    else if (tvWymiary.SelectedNode != null && tvWymiary.SelectedNode.Tag is ObiektWymiaruNode)
                    {
                        WymiarNode wn = (tvWymiary.SelectedNode.Parent != null ? (WymiarNode)tvWymiary.SelectedNode.Parent.Tag : null);
                        bwDrzewo_ObiektWymiaru_Dodaj.Enabled = wn != null && !wn.Wymiar.WymiarCzasu && !wn.Wymiar.Wspolny;
                        bwDrzewo_ObiektWymiaru_Importuj.Enabled = wn != null && !wn.Wymiar.WymiarCzasu && !wn.Wymiar.Wspolny;
                        bwDrzewo_ObiektWymiaru_Usun.Enabled = wn != null && !wn.Wymiar.WymiarCzasu && !wn.Wymiar.Wspolny &&
                            ((ObiektWymiaruNode)tvWymiary.SelectedNode.Tag).WartoscAtrybutuWymiaru.Wartosc != null;
                    }
                    else
                    {
                        bwDrzewo_ObiektWymiaru_Dodaj.Enabled = false;
                        bwDrzewo_ObiektWymiaru_Importuj.Enabled = false;
                        bwDrzewo_ObiektWymiaru_Usun.Enabled = false;
                    }
                }
            }
        }
        #endregion

        private TreeModel UtworzDrzewoWymiarow(Model model, DisplayContext context)
        {
            TreeModel tm = new TreeModel();
            foreach (Wymiar w in model.Wymiary)
            {
                if (w.Wspolny) w.Zablokowany = true;

                WymiarNode wn = new WymiarNode(w, w.AtrybutWymiaru);
                tm.Nodes.Add(wn);
                wn.OdswiezGalezie(context == DisplayContext.ObiektyWymiaruWidoczne);
            }
            return tm;
        }

        #region metody wewnętrzne

        /// <summary>
        /// Dodaje wartość atrybutu wymiaru - wraz z typem tej wartości do wymiaru.
        /// Na liście operacji do wykonania umieszcza polecenie dodania wartości obiektu wymiaru.
        /// </summary>
        /// <param name="wn">Wymiar, w którym dodawana będzie wartość.</param>
        private void DodajWartoscAtrybutuWymiaru(WymiarNode wn, string wartosc)
        {
            WartoscAtrybutuWymiaru wawr = new WartoscAtrybutuWymiaru(model, wn.AtrybutWymiaru.NazwaSQL,
                wn.AtrybutWymiaru.TypWartosci, int.MinValue, wartosc, int.MinValue, wn.AtrybutWymiaru.Wymiar.WymiarCzasu);

            List<KreatorBazyDanych.Operacje.SkladnikHierarchii> hierarchia =
                KreatorBazyDanych.Operacje.SkladnikHierarchii.PrzeksztalcWymiarNodeNaListeSkladnikowHierarchii(wn);
            hierarchia.Add(new KreatorBazyDanych.Operacje.SkladnikHierarchii(wawr));

            /// Dodanie wartości atrybutu wymiaru i operacji do wykonania
            /// jeżeli wartość atrybutu dodawana jest do rodzica (zdefiniowano i jest)
            if (wn.Parent is ObiektWymiaruNode)
            {
                ObiektWymiaruNode own = (ObiektWymiaruNode)wn.Parent;
                wawr.WartoscAtrybutuWymiaruNadrzedna = own.WartoscAtrybutuWymiaru;
                own.WartoscAtrybutuWymiaru.WartosciAtrybutuWymiaruPodrzedne.Add(wawr);

                KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                    new KreatorBazyDanych.Operacje.WartoscAtrybutuWymiaru_Dodaj(hierarchia));
            }
            else
            {
                model.ListaWartosciAtrybutowWymiarow.Add(wawr);

                KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(
                    new KreatorBazyDanych.Operacje.WartoscAtrybutuWymiaru_Dodaj(hierarchia));
            }

            wn.OdswiezGalezie(displayContext == DisplayContext.ObiektyWymiaruWidoczne);

            ZaznaczWezel(wn.Nodes[wn.Nodes.Count - 1], true);
        }

        /// <summary>
        /// Rekurencyjnie zbiera identyfikatory obiektów w wymiarze w postaci słownika.
        /// </summary>
        /// <param name="own">Obiekt wymiaru na którym iterujemy.</param>
        /// <param name="lista">Lista identyfikatorów dla wymiarów.</param>
        private void zbierzListeIdentyfikatorow(ObiektWymiaruNode own, string nazwaSQL, ref Dictionary<string, List<int>> lista)
        {
            if (own.Nodes.Count == 0)
            {
                nazwaSQL = own.WartoscAtrybutuWymiaru.NazwaSQLAtrybutWymiaru;
                if (!lista.ContainsKey(nazwaSQL)) lista.Add(nazwaSQL, new List<int>());
                lista[nazwaSQL].Add(own.WartoscAtrybutuWymiaru.Identyfikator);
            }
            else
            {
                foreach (ObiektWymiaruNode own2 in own.Nodes[0].Nodes)
                    zbierzListeIdentyfikatorow(own2, nazwaSQL, ref lista);
            }
        }
        #endregion

        #region Menu kontekstowe

        private void itemCzyscPowiazaneDane_Click(object sender, EventArgs e)
        {
            if (Lib.Komunikaty.ShowQuestionYesNo(
                Lib.MenadzerJezykow.Instance.GetMsg(this, "CzyNaPewnoUsunacPowiazaneDane")) == DialogResult.Yes)
            {
                Dictionary<string, List<int>> wybierzOdowane = new Dictionary<string, List<int>>();
                ObiektWymiaruNode own;
                foreach (TreeNodeAdv node in tvWymiary.SelectedNodes)
                {
                    own = node.Tag as ObiektWymiaruNode;
                    if (own != null)
                        zbierzListeIdentyfikatorow(own, null, ref wybierzOdowane);
                }

                long cAll = 1;
                string wymNazwaSQL;
                foreach (string key in wybierzOdowane.Keys)
                {
                    wymNazwaSQL = key;
                    cAll *= wybierzOdowane[wymNazwaSQL].Count;
                }

                if (cAll > 0 && (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy)))
                {
                    bool msgError = false;
                    for (long i = 0; i < cAll; i++)
                    {
                        Dictionary<string, int> tn = new Dictionary<string, int>();
                        long reszta = i;

                        foreach (string wn in wybierzOdowane.Keys)
                        {
                            wymNazwaSQL = wn;
                            int p = (int)(reszta % wybierzOdowane[wymNazwaSQL].Count);
                            reszta /= wybierzOdowane[wymNazwaSQL].Count;
                            tn.Add(wymNazwaSQL, wybierzOdowane[wymNazwaSQL][p]);
                        }

                        if (!model.SerwerDanych.Instance.UsunDanePowiazane(model, tn))
                            msgError = true;
                    }

                    if (msgError)
                        Lib.Komunikaty.ShowError("Wystąpił błąd podczas usuwania danych powiązanych z obiektem wymiaru.");
                    else
                        Lib.Komunikaty.ShowInfo("Dane zostały usunięte.");

                    model.SerwerDanych.Rozlacz();
                }
            }
        }
        #endregion

        #region wyszukiwanie ala Excel

        private void tbSzukaj_OnTextChanged()
        {
            string serachString = tbSzukaj.Text.ToLower().Trim();
            TreeModel tm = (TreeModel)tvWymiary.Model;

            bool znalezione = false;
            foreach (Node node in tm.Nodes)
            {
                if (tbSzukaj_Szukaj(node, serachString, true))
                {
                    znalezione = true;
                    break;
                }
            }

            if (!znalezione)
            {
                foreach (Node node in tm.Nodes)
                {
                    if (tbSzukaj_Szukaj(node, serachString, false))
                    {
                        break;
                    }
                }
            }
        }

        private void tbSzukaj_OnSearchNext()
        {
            string serachString = tbSzukaj.Text.ToLower().Trim();
            if (tvWymiary.SelectedNode != null)
            {
                Node selectedNode = (Node)tvWymiary.SelectedNode.Tag;
                if (selectedNode != null)
                {
                    // najpierw szukamy wśród dzieci
                    foreach (Node node in selectedNode.Nodes)
                    {
                        if (tbSzukaj_Szukaj(node, serachString, true))
                        {
                            return;
                        }
                    }

                    while (selectedNode != null)
                    {
                        Node node = selectedNode.NextNode;
                        while (node != null)
                        {
                            if (tbSzukaj_Szukaj(node, serachString, true))
                            {
                                return;
                            }

                            node = node.NextNode;
                        }
                        selectedNode = selectedNode.Parent;
                    }

                    // teraz ponowne przeszukanie w dół
                    selectedNode = (Node)tvWymiary.SelectedNode.Tag;
                    foreach (Node node in selectedNode.Nodes)
                    {
                        if (tbSzukaj_Szukaj(node, serachString, true))
                        {
                            return;
                        }
                    }

                    // ostatni krok to wyszukanie stringa w całości (nie wyrazu)
                    while (selectedNode != null)
                    {
                        Node node = selectedNode.NextNode;
                        while (node != null)
                        {
                            if (tbSzukaj_Szukaj(node, serachString, false))
                            {
                                return;
                            }

                            node = node.NextNode;
                        }
                        selectedNode = selectedNode.Parent;
                    }
                }
            }
        }

        private bool tbSzukaj_Szukaj(Node node, string serachString, bool dokladnie)
        {
            if (node is ObiektWymiaruNode)
            {
                ObiektWymiaruNode own = (ObiektWymiaruNode)node;
                if ((dokladnie && own.Nazwa.ToLower().Trim() == serachString) ||
                    (!dokladnie && own.Nazwa.ToLower().Trim().Contains(serachString)))
                {
                    tvWymiary.SelectedNode = node.AdvNode;
                    return true;
                }
            }
            else
            {
                if ((dokladnie && node.Text.ToLower().Trim() == serachString) ||
                    (!dokladnie && node.Text.ToLower().Trim().Contains(serachString)))
                {
                    tvWymiary.SelectedNode = node.AdvNode;
                    return true;
                }
            }

            foreach (Node subnode in node.Nodes)
                if (tbSzukaj_Szukaj(subnode, serachString, dokladnie))
                    return true;

            return false;
        }
        #endregion

        #region zaznaczanie węzła w drzewie

        private void ZaznaczWezel(Node node, bool expandAll)
        {
            tvWymiary.SelectedNode = node.AdvNode;
            if (expandAll) node.AdvNode.ExpandAll();
        }

        private void ZaznaczWezel(String nazwa, bool obiektWymiaru, bool expandAll)
        {
            TreeModel tm = (TreeModel)tvWymiary.Model;
            foreach (Node root in tm.Nodes)
                if (ZaznaczWezel(root, nazwa, obiektWymiaru, expandAll)) return;
        }

        private bool ZaznaczWezel(Node node, String nazwa, bool obiektWymiaru, bool expandAll)
        {
            if ((obiektWymiaru && node is ObiektWymiaruNode && ((ObiektWymiaruNode)node).Nazwa == nazwa) ||
                (!obiektWymiaru && node is WymiarNode && ((WymiarNode)node).Nazwa == nazwa))
            {
                tvWymiary.SelectedNode = node.AdvNode;
                if (expandAll) node.AdvNode.ExpandAll();
                return true;
            }

            foreach (Node subnode in node.Nodes)
                if (ZaznaczWezel(subnode, nazwa, obiektWymiaru, expandAll))
                    return true;
            return false;
        }
        #endregion
    }
}
