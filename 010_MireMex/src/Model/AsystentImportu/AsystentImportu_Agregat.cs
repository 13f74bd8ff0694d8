/*
 * Models a node in a tree of aggregates. Each node holds a dimension attribute, an index, a parent
 * link, children keyed by int, and measures keyed by name. The constructor sets the parent but
 * does not add the node to the parent's Child, so callers must link both ways.
 */
using System;
using System.Collections.Generic;

namespace MireMex.Model.AsystentImportu
{
    class AsystentImportu_Agregat
    {
        private AtrybutWymiaru atrybutWymiaru;

        private int index;

        private AsystentImportu_Agregat parent;

        /// <summary>
        /// Created in the constructor and never replaced; the getter returns the live dictionary
        /// for callers to fill.
        /// </summary>
        private Dictionary<Int32, AsystentImportu_Agregat> child;

        /// <summary>
        /// Stays null until a caller assigns a dictionary.
        /// </summary>
        private Dictionary<string, double> miary;

        public AtrybutWymiaru AtrybutWymiaru
        {
            get
            {
                return (atrybutWymiaru);
            }
            set
            {
                atrybutWymiaru = value;
            }
        }

        public int Index
        {
            get
            {
                return (index);
            }
            set
            {
                index = value;
            }
        }

        public AsystentImportu_Agregat Parent
        {
            get
            {
                return (parent);
            }
            set
            {
                parent = value;
            }
        }

        public Dictionary<Int32, AsystentImportu_Agregat> Child
        {
            get
            {
                return (child);
            }
        }

        public Dictionary<string, double> Miary
        {
            get
            {
                return (miary);
            }
            set
            {
                miary = value;
            }
        }

        public AsystentImportu_Agregat(AsystentImportu_Agregat _parent, AtrybutWymiaru _atrybutWymiaru, int _index)
        {

            parent = _parent;
            atrybutWymiaru = _atrybutWymiaru;
            index = _index;
            child = new Dictionary<Int32,AsystentImportu_Agregat>();
            miary = null;
        }

        /// <summary>
        /// Builds a root: no parent, no attribute, and Index set to Int32.MinValue.
        /// </summary>
        public AsystentImportu_Agregat()
            : this(null, null, Int32.MinValue)
        {
        }
    }
}
