// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// Lists kept in step between server and clients: a list with change callbacks that serialises its
// items through SerializeItem/DeserializeItem.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Networking
{
	public abstract class SyncList<T> : IList<T>
	{
		public delegate void SyncListChanged(Operation op, int itemIndex);

		public enum Operation
		{
			OP_ADD,
			OP_CLEAR,
			OP_INSERT,
			OP_REMOVE,
			OP_REMOVEAT,
			OP_SET,
			OP_DIRTY
		}

		readonly List<T> m_Objects = new List<T>();
		SyncListChanged m_Callback;

		public int Count { get { return m_Objects.Count; } }

		public bool IsReadOnly { get { return false; } }

		public SyncListChanged Callback { get { return m_Callback; } set { m_Callback = value; } }

		public abstract void SerializeItem(NetworkWriter writer, T item);

		public abstract T DeserializeItem(NetworkReader reader);

		// The whole list, as sent with a spawn.
		public void OnSerializeAll(NetworkWriter writer)
		{
			writer.Write((ushort)m_Objects.Count);
			for (int i = 0; i < m_Objects.Count; i++)
			{
				SerializeItem(writer, m_Objects[i]);
			}
		}

		public void OnDeserializeAll(NetworkReader reader)
		{
			ushort count = reader.ReadUInt16();
			m_Objects.Clear();
			for (int i = 0; i < count; i++)
			{
				m_Objects.Add(DeserializeItem(reader));
			}
		}

		void Changed(Operation op, int itemIndex)
		{
			if (m_Callback != null)
			{
				m_Callback(op, itemIndex);
			}
		}

		public void Add(T item)
		{
			m_Objects.Add(item);
			Changed(Operation.OP_ADD, m_Objects.Count - 1);
		}

		public void Clear()
		{
			m_Objects.Clear();
			Changed(Operation.OP_CLEAR, 0);
		}

		public bool Contains(T item)
		{
			return m_Objects.Contains(item);
		}

		public void CopyTo(T[] array, int index)
		{
			m_Objects.CopyTo(array, index);
		}

		public int IndexOf(T item)
		{
			return m_Objects.IndexOf(item);
		}

		public void Insert(int index, T item)
		{
			m_Objects.Insert(index, item);
			Changed(Operation.OP_INSERT, index);
		}

		public bool Remove(T item)
		{
			int index = m_Objects.IndexOf(item);
			if (index < 0)
			{
				return false;
			}
			m_Objects.RemoveAt(index);
			Changed(Operation.OP_REMOVE, index);
			return true;
		}

		public void RemoveAt(int index)
		{
			m_Objects.RemoveAt(index);
			Changed(Operation.OP_REMOVEAT, index);
		}

		public void Dirty(int index)
		{
			Changed(Operation.OP_DIRTY, index);
		}

		public T this[int i]
		{
			get { return m_Objects[i]; }
			set
			{
				m_Objects[i] = value;
				Changed(Operation.OP_SET, i);
			}
		}

		public IEnumerator<T> GetEnumerator()
		{
			return m_Objects.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	// A list of structs; the subclass writes and reads its items.
	public abstract class SyncListStruct<T> : SyncList<T> where T : struct
	{
	}
}
