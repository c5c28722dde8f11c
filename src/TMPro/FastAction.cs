/*
 * Listener lists for zero to three arguments that invoke callbacks in the order they were added.
 * Each class keeps a linked list for call order and a dictionary from each delegate to its list
 * node. The dictionary lets Add reject duplicates and Remove find the node without scanning. The
 * two structures must change together, and every Add and Remove updates both.
 */
using System; // for Action
using System.Collections.Generic; // for LinkedList and Dictionary

namespace TMPro
{
	public class FastAction
	{
		private LinkedList<Action> delegates = new LinkedList<Action>();
		private Dictionary<Action, LinkedListNode<Action>> lookup = new Dictionary<Action, LinkedListNode<Action>>();

		public void Add(Action rhs)
		{
			// Delegates with the same target and method compare equal, so adding the same handler
			// twice keeps one entry at its first position.
			if (lookup.ContainsKey(rhs))
				return;

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(Action rhs)
		{
			LinkedListNode<Action> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call()
		{
			// Listeners added during a call are appended and reached in the same pass. The next node
			// is kept before each call, so a listener that removes itself still lets the rest run.
			for (LinkedListNode<Action> node = delegates.First, next; node != null; node = node.List != null ? node.Next : next)
			{
				next = node.Next;
				node.Value();
			}
		}
	}

	/// <summary>
	/// Same scheme as FastAction, passing one argument to every listener.
	/// </summary>
	public class FastAction<A>
	{
		private LinkedList<Action<A>> delegates = new LinkedList<Action<A>>();
		private Dictionary<Action<A>, LinkedListNode<Action<A>>> lookup = new Dictionary<Action<A>, LinkedListNode<Action<A>>>();

		public void Add(Action<A> rhs)
		{
			if (lookup.ContainsKey(rhs))
			{
				return;
			}

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(Action<A> rhs)
		{
			LinkedListNode<Action<A>> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a)
		{
			for (LinkedListNode<Action<A>> node = delegates.First, next; node != null; node = node.List != null ? node.Next : next)
			{
				next = node.Next;
				node.Value(a);
			}
		}
	}

	/// <summary>
	/// Same scheme with two arguments.
	/// </summary>
	public class FastAction<A, B>
	{
		private LinkedList<Action<A, B>> delegates = new LinkedList<Action<A, B>>();
		private Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>> lookup = new Dictionary<Action<A, B>, LinkedListNode<Action<A, B>>>();

		public void Add(Action<A, B> rhs)
		{
			if (lookup.ContainsKey(rhs))
			{
				return;
			}

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(Action<A, B> rhs)
		{
			LinkedListNode<Action<A, B>> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a, B b)
		{
			for (LinkedListNode<Action<A, B>> node = delegates.First, next; node != null; node = node.List != null ? node.Next : next)
			{
				next = node.Next;
				node.Value(a, b);
			}
		}
	}


	/// <summary>
	/// Same scheme with three arguments.
	/// </summary>
	public class FastAction<A, B, C>
	{
		private LinkedList<Action<A, B, C>> delegates = new LinkedList<Action<A, B, C>>();
		private Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>> lookup = new Dictionary<Action<A, B, C>, LinkedListNode<Action<A, B, C>>>();

		public void Add(Action<A, B, C> rhs)
		{
			if (lookup.ContainsKey(rhs))
			{
				return;
			}

			lookup[rhs] = delegates.AddLast(rhs);
		}

		public void Remove(Action<A, B, C> rhs)
		{
			LinkedListNode<Action<A, B, C>> node;
			if (lookup.TryGetValue(rhs, out node))
			{
				lookup.Remove(rhs);
				delegates.Remove(node);
			}
		}

		public void Call(A a, B b, C c)
		{
			for (LinkedListNode<Action<A, B, C>> node = delegates.First, next; node != null; node = node.List != null ? node.Next : next)
			{
				next = node.Next;
				node.Value(a, b, c);
			}
		}
	}

}
