/*
 * Shows the locally configured data sources as a tree under a single root node and lets the user
 * select several of them. After construction, Init must be called to load the sources from the
 * configuration manager, give each one a node type and icon, and attach the model to the tree
 * view. Each selection change raises OnZmienionoWybraneWezly with the number of selected tree
 * nodes. WybraneZrodla maps the selected nodes back to the source objects that the nodes hold.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Lib;

using Aga.Controls.Tree;
using Aga.Controls.Tree.NodeControls;

using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Properties;

namespace MireMex.Model.Zrodla
{
  public class ZrodlaDanychSelect : UserControl
  {

    /// <summary>
    /// The argument is the raw count of selected tree nodes, and that count includes the root node
    /// if it is selected.
    /// </summary>
    public delegate void OnZmienionoWybraneWezlyDelegate(int iloscWybranychWezlow);

    /// <summary>
    /// Delegat wywoływany po zmianie wybranych węzłów.
    /// </summary>
    public event OnZmienionoWybraneWezlyDelegate OnZmienionoWybraneWezly;

    /// <summary>
    /// Typ węzła w kontrolce wyboru źródeł.
    /// </summary>
    private enum TypWezlaKonfiguracji
    {
      /// <summary>
      /// Lista źródeł - katalog.
      /// </summary>
      ListaZrodel,

      /// <summary>
      /// Źródło - baza danych MsSQL.
      /// </summary>
      Zrodlo_MsSQL,

      /// <summary>
      /// Źródło - baza access
      /// </summary>
      Zrodlo_Access,

      /// <summary>
      /// Źródło - kostka OLAP serwer analysis Services.
      /// </summary>
      Zrodlo_OLAP_AS,

      /// <summary>
      /// Źródło - kostka OLAP serwer localcube.
      /// </summary>
      Zrodlo_OLAP_Local,

      /// <summary>
      /// Źródło - kostka w pamięci lub na dysku
      /// </summary>
      Zrodlo_Model,

      /// <summary>
      /// Serwer bazodanowy mssql.
      /// </summary>
      Serwer_MsSQL,

      /// <summary>
      /// Serwer bazodanowy access.
      /// </summary>
      Serwer_Access
    }

    /// <summary>
    /// Węzeł w drzewie konfiguracji.
    /// </summary>
    private class KonfiguracjaNode : Node
    {
      #region Właściwości

      /// <summary>
      /// The type is set once in the constructor. WybraneZrodla uses it to tell the root node,
      /// whose object is null, apart from the source nodes.
      /// </summary>
      private TypWezlaKonfiguracji typWezla;
      /// <summary>
      /// Typ węzła.
      /// </summary>
      public TypWezlaKonfiguracji TypWezla
      {
        get { return typWezla; }
      }

      private System.Drawing.Image ikona;
      /// <summary>
      /// Ikona.
      /// </summary>
      public System.Drawing.Image Ikona
      {
        get { return ikona; }
      }

      /// <summary>
      /// For source nodes this holds the IZrodlo that WybraneZrodla returns. For the root it is
      /// null.
      /// </summary>
      private object obj;
      /// <summary>
      /// Obiekt elementu.
      /// </summary>
      public object Obj
      {
        get { return obj; }
      }

      #endregion

      #region Konstruktor

      /// <summary>
      /// Tworzy nowy element konfiguracji.
      /// </summary>
      public KonfiguracjaNode(TypWezlaKonfiguracji typWezla, string text, System.Drawing.Image ikona, object obj)
      {
        Text = text;
        this.typWezla = typWezla;
        this.ikona = ikona;
        this.obj = obj;
      }

      #endregion

    }

    private IContainer components = null;
    private TreeViewAdv tvKonfiguracja;
    private NodeIcon nodeIconType;
    private NodeTextBox nodeTextBoxName;
    private NodeIcon nodeIconDefault;
    /// <summary>
    /// Stays null until Init runs, because the designer code leaves the tree's Model unset.
    /// </summary>
    private TreeModel tvKonfiguracjaModel;

    /// <summary>
    /// Lista zaznaczonych źródel danych.
    /// </summary>
    public List<IZrodlo> WybraneZrodla
    {
      get 
      {
        List<IZrodlo> result = new List<IZrodlo>();

        // The cast of Tag to KonfiguracjaNode holds because Init puts only KonfiguracjaNode
        // objects into the model. The selection mode is MultiSameParent, so the selection is
        // either the root alone (which gives an empty list) or sibling sources.
        foreach (TreeNodeAdv node in tvKonfiguracja.SelectedNodes)
          if (((KonfiguracjaNode)node.Tag).TypWezla != TypWezlaKonfiguracji.ListaZrodel)
            result.Add((IZrodlo)((KonfiguracjaNode)node.Tag).Obj);

        return result;
      }
    }

    #region Konstruktor

    /// <summary>
    /// Tworzy nowy obiekt wyboru źródeł danych.
    /// </summary>
    public ZrodlaDanychSelect()
    {
      InitializeComponent();
      // Runs after InitializeComponent so that the child controls already exist when the language
      // texts are applied.
      MenadzerJezykow.Instance.ApplyForControl(this);
    }

    #endregion

    /// <summary>
    /// Inicjalizuje kontrolkę wyboru źródeł.
    /// </summary>
    public void Init()
    {
      // Each call builds a new model from scratch, so calling Init again reloads the current
      // source list.
      tvKonfiguracjaModel = new TreeModel();
      KonfiguracjaNode listaZrodelNode = new KonfiguracjaNode(TypWezlaKonfiguracji.ListaZrodel, MenadzerJezykow.Instance.GetMsg(
        this, "Zrodla"), Resources.zrodla_lista, null);

      foreach (IZrodlo zrodlo in MenadzerKonfiguracji.Instance.PobierzListeLokalnychZrodel().Values)
      {
        // Model sources are matched by their own class. All other sources are classified by the
        // class of their Serwer.
        if (zrodlo is Zrodla.ZrodloModel) 
          listaZrodelNode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_Model, zrodlo.NazwaZrodla, Resources.ikona_zrodla_model, zrodlo)); 
        else
        {
          // These checks are independent ifs, not else-if. A source whose server matches none of
          // the four classes gets no node.
          if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerDanychMsSQL)
            listaZrodelNode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_MsSQL, zrodlo.NazwaZrodla, Resources.ikona_zrodla_baza_mssql, zrodlo));
          if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerDanychMsAccess)
            listaZrodelNode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_Access, zrodlo.NazwaZrodla, Resources.ikona_zrodla_baza_access, zrodlo));
          if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerKostekAnalysisServices)
            listaZrodelNode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_OLAP_AS, zrodlo.NazwaZrodla, Resources.ikona_zrodla_kostka_as, zrodlo));
          if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerKostekLocalCube)
            listaZrodelNode.Nodes.Add(new KonfiguracjaNode(TypWezlaKonfiguracji.Zrodlo_OLAP_Local, zrodlo.NazwaZrodla, Resources.ikona_zrodla_kostka_lokalna, zrodlo));
        }
      }

      // The root is added only after all of its children, so the model is attached to the tree in
      // its final shape.
      tvKonfiguracjaModel.Nodes.Add(listaZrodelNode);
      tvKonfiguracja.Model = tvKonfiguracjaModel;

      // Expands the root so the sources are visible at once. This step comes after the model has
      // been assigned to the tree view.
      listaZrodelNode.AdvNode.Expand();
    }

    private void tvKonfiguracja_SelectionChanged(object sender, EventArgs e)
    {
      // Subscribers get the node count rather than the sources. If the root alone is selected,
      // they receive 1 even though WybraneZrodla is empty.
      if (OnZmienionoWybraneWezly != null)
        OnZmienionoWybraneWezly(tvKonfiguracja.SelectedNodes.Count);
    }

    /// <summary>
    /// Zwalnia zasoby.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The components container is released only on an explicit Dispose, not from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      // Always called so that the base UserControl can release its handle and its child controls.
      base.Dispose(disposing);
    }

    /// <summary>
    /// Inicjalizacja komponentu.
    /// </summary>
    private void InitializeComponent()
    {
      this.tvKonfiguracja = new Aga.Controls.Tree.TreeViewAdv();
      this.nodeIconDefault = new Aga.Controls.Tree.NodeControls.NodeIcon();
      this.nodeIconType = new Aga.Controls.Tree.NodeControls.NodeIcon();
      this.nodeTextBoxName = new Aga.Controls.Tree.NodeControls.NodeTextBox();
      this.SuspendLayout();
      // 
      // tvKonfiguracja
      // 
      this.tvKonfiguracja.BackColor = System.Drawing.SystemColors.Window;
      this.tvKonfiguracja.Cursor = System.Windows.Forms.Cursors.Default;
      this.tvKonfiguracja.DefaultToolTipProvider = null;
      this.tvKonfiguracja.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tvKonfiguracja.DragDropMarkColor = System.Drawing.Color.Black;
      this.tvKonfiguracja.LineColor = System.Drawing.SystemColors.ControlDark;
      this.tvKonfiguracja.Location = new System.Drawing.Point(0, 0);
      this.tvKonfiguracja.Model = null;
      this.tvKonfiguracja.Name = "tvKonfiguracja";
      this.tvKonfiguracja.NodeControls.Add(this.nodeIconDefault);
      this.tvKonfiguracja.NodeControls.Add(this.nodeIconType);
      this.tvKonfiguracja.NodeControls.Add(this.nodeTextBoxName);
      this.tvKonfiguracja.RowHeight = 18;
      this.tvKonfiguracja.SelectedNode = null;
      this.tvKonfiguracja.SelectionMode = Aga.Controls.Tree.TreeSelectionMode.MultiSameParent;
      this.tvKonfiguracja.Size = new System.Drawing.Size(195, 155);
      this.tvKonfiguracja.TabIndex = 24;
      this.tvKonfiguracja.Text = "treeViewAdv1";
      this.tvKonfiguracja.SelectionChanged += new System.EventHandler(this.tvKonfiguracja_SelectionChanged);
      // 
      // nodeIconDefault
      // 
      this.nodeIconDefault.DataPropertyName = "Domyslne";
      this.nodeIconDefault.LeftMargin = 1;
      this.nodeIconDefault.ParentColumn = null;
      // 
      // nodeIconType
      // 
      this.nodeIconType.DataPropertyName = "Ikona";
      this.nodeIconType.LeftMargin = 1;
      this.nodeIconType.ParentColumn = null;
      // 
      // nodeTextBoxName
      // 
      this.nodeTextBoxName.DataPropertyName = "Text";
      this.nodeTextBoxName.EditEnabled = false;
      this.nodeTextBoxName.IncrementalSearchEnabled = true;
      this.nodeTextBoxName.LeftMargin = 3;
      this.nodeTextBoxName.ParentColumn = null;
      // 
      // ZrodlaDanychSelect
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tvKonfiguracja);
      this.Name = "ZrodlaDanychSelect";
      this.Size = new System.Drawing.Size(195, 155);
      this.ResumeLayout(false);

    }
  }
}
