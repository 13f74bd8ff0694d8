/*
 * Tree node for the business model editor that stands either for the whole model (its text is the
 * model name) or for one model object (its text is the object's value). Renaming through Nazwa
 * checks characters and uniqueness, then either updates the model name or records an edit
 * operation in the shared ListaOperacji list before changing the object. Deleting records removal
 * operations for the whole subtree, children before the parent.
 */
using System;
using Aga.Controls.Tree;

using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using Lib;
using MireMex.Managers;

namespace MireMex.Model.Struktura.ModelBiznesowy
{
    public class ModelBiznesowyNode : MultilangNode
    {
        #region Delegates And Events

        /// <summary>
        /// Handlers get the node whose selection was set.
        /// </summary>
        public delegate void SelectionChange(ModelBiznesowyNode sender);
        public event SelectionChange OnSelectionChange;
        static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ModelBiznesowyNode));
        #endregion

        #region Fields

        readonly TreeViewAdv _tree;
        ModelBiznesowyObiekt _modelBiznesowyObiekt;
        Model _model;

        #endregion

        #region Constructors

        /// <summary>
        /// Root form: no ModelBiznesowyObiekt is held, so renaming changes the model's name and
        /// records no operation.
        /// </summary>
        public ModelBiznesowyNode(TreeViewAdv tree, Model model)
        {
            _tree = tree;
            _model = model;
            this.Text = model.ModelBiznesowy.NazwaModeluBiznesowego;
        }

        public ModelBiznesowyNode(TreeViewAdv tree, ModelBiznesowyObiekt modelBiznesowyObiekt)
        {
            _tree = tree;
            _modelBiznesowyObiekt = modelBiznesowyObiekt;
            _model = modelBiznesowyObiekt.Model;
            this.Text = _modelBiznesowyObiekt.Wartosc;
        }

        #endregion

        #region Public Properties

        public ModelBiznesowyObiekt ModelBiznesowyObiekt
        {
            get { return _modelBiznesowyObiekt; }
            set { _modelBiznesowyObiekt = value; }
        }

        public Model Model
        {
            get { return _model; }
            set { _model = value; }
        }

        public bool Selected
        {
            get { return AdvNode.IsSelected; }
            // The change only applies when the tree allows selecting this node; the event then
            // fires even if the value was already the same.
            set
            {
                if (_tree.CanSelect(AdvNode))
                {
                    AdvNode.IsSelected = value;
                    if (OnSelectionChange != null)
                        OnSelectionChange(this);
                }
            }
        }

        public string Nazwa
        {
            get { return Text; }
            set
            {
                // A name such as "A|B" is rejected here, an error is shown and Text is left
                // unchanged.
                char[] niedozwoloneZnaki = {'[', ']', '~', '|'};

                if (value.IndexOfAny(niedozwoloneZnaki) > -1)
                {
                    Komunikaty.ShowError(Lang.GetMsg("NazwaObiektuBledneZnaki"), null);
                    return;
                }

                // Names must be unique within the model; a taken name is rejected the same way.
                if (_model.CzyIstniejeObiektModeluBiznesowego(value, null, false))
                {
                    Komunikaty.ShowError(Lang.GetMsg("NazwaObiektuJuzIstnieje"), null);
                    return;
                }
                Text = value;
                if (_modelBiznesowyObiekt != null)
                {
                    // The operation is built before the assignment so that it captures the old
                    // value next to the new one.
                    ListaOperacji.Instance.Operacje.Add(new ModelBiznesowy_Element_Edytuj(_modelBiznesowyObiekt.Wartosc, value));
                    _modelBiznesowyObiekt.Wartosc = value;
                }
                else
                {
                    _model.ModelBiznesowy.NazwaModeluBiznesowego = value;
                }
            }
        }

        #endregion

        #region Public Methods

        public void DodajOperacjeUsunieciaWezla()
        {
            // Every child is cast to ModelBiznesowyNode, so the subtree may hold only nodes of
            // this type.
            foreach (ModelBiznesowyNode modelBiznesowyNode in Nodes)
            {
                modelBiznesowyNode.DodajOperacjeUsunieciaWezla();
            }

            // The parent's removal is added after its children's, so a replay of the list removes
            // the deepest nodes first.
            ListaOperacji.Instance.Operacje.Add(new ModelBiznesowy_Element_Usun(_modelBiznesowyObiekt.Wartosc));
        }

        #endregion
    }
}
