/*
 * Builds an ordered list of the columns expected in an import sheet and lets the user rearrange it
 * before finishing. The constructor fills a flat TreeModel in a fixed order: the business model
 * (unless it is marked unused), then every dimension's attribute chain, then an optional numeric
 * "wersja" column, then the physical measures. Each row is a KolumnaNode, whose Nazwa, IkonaTypu
 * and IkonaTypuWartosci properties are read by the designer's node controls through their
 * DataPropertyName. Rows move by drag-and-drop or with the up/down buttons, and all of these edit
 * tmListaKolumn.Nodes directly. Finish raises Koniec so the subscriber can read ListaKolumn, while
 * cancel just closes the form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Model.Struktura;
using MireMex.Properties;
using Aga.Controls.Tree;
using Lib;

namespace MireMex.Model.AsystentImportu
{
    public partial class AsystentImportuKolejnoscKolumn : Form 
    {
        #region KolumnaNode

        /// <summary>
        /// One row of the list, wrapping a model object; the Typ set in the constructor decides
        /// which of the ObiektAs casts is valid and which branch each display property takes.
        /// </summary>
        public class KolumnaNode : Node
        {
            public enum TypObiektu
            {
                toModelBiznesowy,
                toAtrybutWymiaru,
                toMiara
            }

            TypObiektu typ;
            public TypObiektu Typ
            {
                get { return typ; }
                set { typ = value; }
            }

            object obiekt;
            public object Obiekt
            {
                get { return obiekt; }
                set { obiekt = value; }
            }

            /// <summary>
            /// Unchecked casts: each one throws InvalidCastException if obiekt holds an object of a
            /// different type, so callers switch on Typ first, as Nazwa does.
            /// </summary>
            public ModelBiznesowy ObiektAsModelBiznesowy
            {
                get { return (ModelBiznesowy)obiekt; }
            }

            public AtrybutWymiaru ObiektAsAtrybutWymiaru
            {
                get { return (AtrybutWymiaru)obiekt; }
            }

            public Measure ObiektAsMiara
            {
                get { return (Measure)obiekt; }
            }

            public string Nazwa
            {
                get
                {
                    switch (typ)
                    {
                        case TypObiektu.toModelBiznesowy: return ObiektAsModelBiznesowy.NazwaModeluBiznesowego;
                        case TypObiektu.toAtrybutWymiaru: return ObiektAsAtrybutWymiaru.Nazwa;
                        case TypObiektu.toMiara: return ObiektAsMiara.Nazwa;
                        default: return null;

                    }
                }
            }

            public Image IkonaTypu
            {
                get
                {
                    switch (typ)
                    {
                        case TypObiektu.toModelBiznesowy: return Resources.model_biznesowy;
                        case TypObiektu.toAtrybutWymiaru: return Resources.wymiar;
                        case TypObiektu.toMiara: return Resources.miara;
                        default: return null;

                    }
                }
            }

            /// <summary>
            /// The business model row always shows the text-value icon; attributes and measures map
            /// their TypWartosci, and a null result leaves the second column empty.
            /// </summary>
            public Image IkonaTypuWartosci
            {
                get
                {
                    switch (typ)
                    {
                        case TypObiektu.toModelBiznesowy: return Resources.wartosc_tekstowa;
                        case TypObiektu.toAtrybutWymiaru: return ZwrocIkoneTypuWartosci(ObiektAsAtrybutWymiaru.TypWartosci);
                        case TypObiektu.toMiara: return ZwrocIkoneTypuWartosci(ObiektAsMiara.TypWartosci);
                        default: return null;

                    }
                }
            }

            private Image ZwrocIkoneTypuWartosci(TypWartosci typWartosci)
            { 
                switch (typWartosci)
                {
                    case TypWartosci.twLiczba: return Resources.wartosc_liczbowa;
                    case TypWartosci.twLiczbaZmiennoprzecinkowa: return Resources.wartosc_zmiennoprzecinkowa;
                    case TypWartosci.twMoneta: return Resources.wartosc_monetarna;
                    case TypWartosci.twTekst: return Resources.wartosc_tekstowa;
                    default: return null;
                }
            }

            /// <summary>
            /// The type checks are independent ifs, and an object matching none of them leaves typ
            /// at its default, toModelBiznesowy, the first enum member.
            /// </summary>
            public KolumnaNode(object _obiekt)
            {
                if (_obiekt is ModelBiznesowy) typ = TypObiektu.toModelBiznesowy;
                if (_obiekt is AtrybutWymiaru) typ = TypObiektu.toAtrybutWymiaru;
                if (_obiekt is Measure) typ = TypObiektu.toMiara;
                obiekt = _obiekt;
            }
        }
        #endregion

        /// <summary>
        /// Raised only from bZakoncz_Click with this form, so the handler can read the final order
        /// from ListaKolumn.
        /// </summary>
        public delegate void KoniecDelegate(AsystentImportuKolejnoscKolumn aikk);
        public event KoniecDelegate Koniec;

        Model model;
	    public Model Model
	    {
	    	get { return model;}
	    	set { model = value;}
	    }

        /// <summary>
        /// The constructor replaces this instance, and every later move edits the replacement's
        /// Nodes, so ListaKolumn always returns the current order.
        /// </summary>
        TreeModel tmListaKolumn = new TreeModel();
        public TreeModel ListaKolumn
        {
            get { return tmListaKolumn; }
        }

        public AsystentImportuKolejnoscKolumn(Model model)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);

            tmListaKolumn = new TreeModel();
            if (!model.ModelBiznesowyNiewykorzystywany) tmListaKolumn.Nodes.Add(new KolumnaNode(model.ModelBiznesowy));
            
            AtrybutWymiaru atrWymiaru;
            foreach (Wymiar wymiar in model.Wymiary)
            { 
                // Follows the chain from the dimension's first attribute through AtrybutPodrzedny
                // until null, so a chain A→B→C adds three consecutive rows A, B, C.
                for(atrWymiaru = wymiar.AtrybutWymiaru; atrWymiaru != null; atrWymiaru = atrWymiaru.AtrybutPodrzedny)
                {
                    tmListaKolumn.Nodes.Add(new KolumnaNode(atrWymiaru));
                }                
            }

            if (model.PosiadaWersjonowanieMiar)
            {
                // This attribute is created only to appear as a column here; it is not attached to
                // any dimension in this code.
                atrWymiaru = new AtrybutWymiaru(model, null, "wersja", MireMex.Model.Struktura.TypWartosci.twLiczba,false,false);
                tmListaKolumn.Nodes.Add(new KolumnaNode(atrWymiaru));
            }

            foreach (Measure miara in model.MiaryFizyczne) tmListaKolumn.Nodes.Add(new KolumnaNode(miara));
               
            tvListaKolumn.Model = tmListaKolumn;

            // Called by hand because no Resize event fires during construction, and the column
            // widths must match the initial control size.
            tvListaKolumn_Resize(tvListaKolumn, new EventArgs());
            
        }

        private void tvListaKolumn_Resize(object sender, EventArgs e)
        {
            // With the designer width of 357, the first column gets 317 px, leaving 20 px for the
            // fixed icon column and another 20 px spare.
            tvListaKolumn.Columns[0].Width = tvListaKolumn.Width - 20 - 20;
            tvListaKolumn.Columns[1].Width = 20;
        }

        /// <summary>
        /// Permits a Move only for a drop before or after a row other than the dragged one; Inside
        /// drops are refused, so the list stays flat. The format string matches the full type name
        /// of the node array that ItemDrag passes to DoDragDrop.
        /// </summary>
        private void tvListaKolumn_DragOver(object sender, DragEventArgs e)
        {
            TreeNodeAdv nodePrzeciagana = tvListaKolumn.DropPosition.Node;
            TreeNodeAdv[] wybraneElementy = (TreeNodeAdv[])e.Data.GetData("Aga.Controls.Tree.TreeNodeAdv[]");

            if (nodePrzeciagana == null || wybraneElementy == null || wybraneElementy.Length == 0)
            {
                e.Effect = DragDropEffects.None;
                return;
            }

            KolumnaNode nodeCel = (KolumnaNode)nodePrzeciagana.Tag;
            KolumnaNode node = (KolumnaNode)wybraneElementy[0].Tag;

            e.Effect = (tvListaKolumn.DropPosition.Position == NodePosition.Before || tvListaKolumn.DropPosition.Position == NodePosition.After) && !nodeCel.Equals(node) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// Only the first dragged node is moved. Because nodeCel.Index is read after the removal,
        /// it already reflects the shift: in A,B,C,D, dragging A after C removes A to give B,C,D,
        /// where C has index 1, and inserting at 2 yields B,C,A,D.
        /// </summary>
        private void tvListaKolumn_DragDrop(object sender, DragEventArgs e)
        {
            TreeNodeAdv nodePrzeciagana = tvListaKolumn.DropPosition.Node;
            TreeNodeAdv[] wybraneElementy = (TreeNodeAdv[])e.Data.GetData("Aga.Controls.Tree.TreeNodeAdv[]");

            switch (tvListaKolumn.DropPosition.Position)
	        {
                case NodePosition.Before:
                    {
                        KolumnaNode nodeCel = (KolumnaNode)nodePrzeciagana.Tag;
                        KolumnaNode node = (KolumnaNode)wybraneElementy[0].Tag;
                        if (!nodeCel.Equals(node))
                        {
                            node.Parent.Nodes.Remove(node);
                            nodeCel.Parent.Nodes.Insert(nodeCel.Index, node);
                        }
                        break;
                    }
                case NodePosition.After:
                    {
                        KolumnaNode nodeCel = (KolumnaNode)nodePrzeciagana.Tag;
                        KolumnaNode node = (KolumnaNode)wybraneElementy[0].Tag;
                        if (!nodeCel.Equals(node))
                        {
                            node.Parent.Nodes.Remove(node);
                            nodeCel.Parent.Nodes.Insert(nodeCel.Index + 1, node);
                        }
                        break;
                    }
                
            }
        }

        /// <summary>
        /// Passes the tree's drag item on unchanged so that DragOver and DragDrop can fetch it by
        /// its type name.
        /// </summary>
        private void tvListaKolumn_ItemDrag(object sender, ItemDragEventArgs e)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }

        /// <summary>
        /// The index is taken before the removal, and the node is reinserted into the root
        /// collection one slot higher; a row at index 2 ends up at 1. Reselecting keeps the moved
        /// row current, so repeated clicks keep moving it.
        /// </summary>
        private void bPrzesunWGore_Click(object sender, EventArgs e)
        {
            if (tvListaKolumn.CurrentNode != null && tvListaKolumn.CurrentNode.Index>0)
            {
                TreeNodeAdv nodePrzeciagana = tvListaKolumn.CurrentNode;
                KolumnaNode node = (KolumnaNode)nodePrzeciagana.Tag;

                int index = node.Index;
                node.Parent.Nodes.Remove(node);
                tmListaKolumn.Nodes.Insert(index - 1, node);

                tvListaKolumn.SelectedNode = node.AdvNode;
            }
        }

        /// <summary>
        /// The guard keeps the last row in place; in a list of 4, a row at 1 is removed, leaving 3
        /// rows, and is reinserted at 2.
        /// </summary>
        private void bPrzesunWDol_Click(object sender, EventArgs e)
        {
            if (tvListaKolumn.CurrentNode != null && tvListaKolumn.CurrentNode.Index < tmListaKolumn.Nodes.Count - 1)
            {
                TreeNodeAdv nodePrzeciagana = tvListaKolumn.CurrentNode;
                KolumnaNode node = (KolumnaNode)nodePrzeciagana.Tag;

                int index = node.Index;
                node.Parent.Nodes.Remove(node);
                tmListaKolumn.Nodes.Insert(index + 1, node);

                tvListaKolumn.SelectedNode = node.AdvNode;
            }
        }

        /// <summary>
        /// Both buttons are disabled first, so with no current row neither is enabled; the first
        /// row cannot move up and the last cannot move down.
        /// </summary>
        private void tvListaKolumn_SelectionChanged(object sender, EventArgs e)
        {
            bPrzesunWGore.Enabled = false;
            bPrzesunWDol.Enabled = false;
            if (tvListaKolumn.CurrentNode != null)
            {
                bPrzesunWGore.Enabled = tvListaKolumn.CurrentNode.Index>0;
                bPrzesunWDol.Enabled = tvListaKolumn.CurrentNode.Index<tmListaKolumn.Nodes.Count-1;
            }
        }

        /// <summary>
        /// Does not close the form; closing, if wanted, is left to the Koniec handler, and with no
        /// subscriber the click does nothing.
        /// </summary>
        private void bZakoncz_Click(object sender, EventArgs e)
        {
            if (Koniec != null) Koniec(this);
        }

        /// <summary>
        /// Closes without raising Koniec, so the subscriber never receives the reordered list.
        /// </summary>
        private void bAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
