/*
 * Tree node for an Aga TreeViewAdv that classifies itself by the runtime type of its Tag and
 * derives its icon and last-processing date text from that class. The check state spreads in two
 * ways. Setting Checked pushes the value down through every WtyczkaNode descendant. Checking also
 * marks every WtyczkaNode ancestor as checked.
 */
using System;
using System.Drawing;
using Aga.Controls.Tree;
using MireMex.Plugins.Model;
using MireMex.Properties;

namespace MireMex.Plugins.Dialogs.TreeNodes
{
    public class WtyczkaNode : Node
    {
        private bool isChecked;

        /// <summary>
        /// Any Tag not matched by the first three tests falls through to Kostka, including null.
        /// </summary>
        public TypWezla Typ
        {
            get
            {
                if (Tag is KonfiguracjaAplikacji)
                    return TypWezla.Aplikacja;
                else if (Tag is WtyczkaZrodlo)
                    return TypWezla.Zrodlo;
                else if (Tag is string)
                    return TypWezla.Zakres;
                else
                    return TypWezla.Kostka;
            }
        }

        public Image Ikona
        {
            get
            {
                switch (Typ)
                {
                    case TypWezla.Aplikacja:
                        return Resources.ikona_menu_mala_konfiguracja;
                    case TypWezla.Zrodlo:
                        return Resources.ikona_zrodla_baza_mssql;
                    case TypWezla.Zakres:
                        return Resources.bullet_blue;
                    case TypWezla.Kostka:
                        return Resources.kostka;
                    default:
                        return null;
                }
            }
        }

        public bool Checked
        {
            
            get { return isChecked; }
            // Each child's setter recurses, so the whole subtree takes the value.
            set { 
                isChecked = value;
                if (Nodes != null)
                    foreach (Node projektNodeTmp in Nodes)
                        if (projektNodeTmp is WtyczkaNode)
                            ((WtyczkaNode)projektNodeTmp).Checked = value;

                // Ancestors are set through the field, not the property, so their other children
                // are not cascaded. Unchecking leaves ancestors checked.
                if (isChecked)
                    for (WtyczkaNode wezelP = Parent as WtyczkaNode; wezelP != null; wezelP = wezelP.Parent as WtyczkaNode)
                    {
                        wezelP.isChecked = true;
                    }

            }
        }

        /// <summary>
        /// Returns an empty string when there is no date.
        /// </summary>
        public string DataOstatniegoProcesowaniaString
        {
            get
            {
                DateTime date;
                if (Typ == TypWezla.Kostka)
                {
                    date = ((WtyczkaKostka)Tag).DataOstatniegoProcesowania;
                    // DateTime.MinValue marks "never processed", so it yields the empty string.
                    if (date > DateTime.MinValue)
                        return date.ToString("yyyy-MM-dd HH:mm");
                }
                else if (Typ == TypWezla.Zakres)
                {
                    // A Zakres node's date comes from its parent source's DatyAktualizacjiDanych,
                    // looked up with this node's string Tag as the key.
                    WtyczkaNode rodzic = (WtyczkaNode) Parent;
                    WtyczkaZrodlo zrodlo = rodzic.Tag as WtyczkaZrodlo;
                    if (zrodlo != null && zrodlo.DatyAktualizacjiDanych.ContainsKey((String)Tag))
                    {
                        date = zrodlo.DatyAktualizacjiDanych[(String)Tag];
                        if (date > DateTime.MinValue)
                            return date.ToString("yyyy-MM-dd HH:mm");
                    }
                }

                return "";
            }
        }

        public WtyczkaNode(String text, Object tag)
        {
            Text = text;
            Tag = tag;
        }

        public string ToString()
        {
            return Text;
        }
    }
}
