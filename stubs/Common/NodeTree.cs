// Stand-in for the generic tree library (Common): a tree of nodes carrying data of type T under a
// root that carries none. Only the members the add-in calls.
using System.Collections.Generic;

namespace Common
{
	public interface INode<T>
	{
		T Data { get; }
		INode<T> Parent { get; }
		bool HasParent { get; }
		bool IsRoot { get; }
		bool HasChild { get; }
		INode<T> Child { get; }
		bool HasPrevious { get; }
		INode<T> Previous { get; }
		bool HasNext { get; }
		INode<T> Next { get; }
		DirectChildren<T> DirectChildren { get; }
		int DirectChildCount { get; }
		INode<T> AddChild(T data);
		bool Contains(T data);
	}

	public interface ITree<T>
	{
		INode<T> Root { get; }
	}

	public sealed class DirectChildren<T>
	{
		internal readonly List<NodeTree<T>> Lista = new List<NodeTree<T>>();

		public IEnumerable<INode<T>> Nodes { get { return Lista; } }
	}

	public class NodeTree<T> : INode<T>, ITree<T>
	{
		private readonly T _data;
		private readonly NodeTree<T> _rodzic;
		private readonly DirectChildren<T> _dzieci = new DirectChildren<T>();

		private NodeTree(NodeTree<T> rodzic, T data)
		{
			_rodzic = rodzic;
			_data = data;
		}

		public static ITree<T> NewTree() { return new NodeTree<T>(null, default(T)); }

		public INode<T> Root { get { return _rodzic == null ? this : _rodzic.Root; } }
		public T Data { get { return _data; } }
		public INode<T> Parent { get { return _rodzic; } }
		public bool HasParent { get { return _rodzic != null; } }
		public bool IsRoot { get { return _rodzic == null; } }
		public bool HasChild { get { return _dzieci.Lista.Count > 0; } }
		public INode<T> Child { get { return HasChild ? _dzieci.Lista[0] : null; } }
		public DirectChildren<T> DirectChildren { get { return _dzieci; } }
		public int DirectChildCount { get { return _dzieci.Lista.Count; } }
		public bool HasPrevious { get { return Sasiad(-1) != null; } }
		public INode<T> Previous { get { return Sasiad(-1); } }
		public bool HasNext { get { return Sasiad(1) != null; } }
		public INode<T> Next { get { return Sasiad(1); } }

		private NodeTree<T> Sasiad(int przesuniecie)
		{
			if (_rodzic == null) return null;
			List<NodeTree<T>> rodzenstwo = _rodzic._dzieci.Lista;
			int i = rodzenstwo.IndexOf(this) + przesuniecie;
			return i >= 0 && i < rodzenstwo.Count ? rodzenstwo[i] : null;
		}

		public INode<T> AddChild(T data)
		{
			NodeTree<T> wezel = new NodeTree<T>(this, data);
			_dzieci.Lista.Add(wezel);
			return wezel;
		}

		/// <summary>True when a direct child carries data equal to the given one.</summary>
		public bool Contains(T data)
		{
			foreach (NodeTree<T> dziecko in _dzieci.Lista)
				if (EqualityComparer<T>.Default.Equals(dziecko._data, data))
					return true;
			return false;
		}
	}
}
