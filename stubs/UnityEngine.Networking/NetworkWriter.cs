// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// NetworkWriter serialises for real, in UNet's wire format (little-endian, packed integers,
// strings as a ushort byte count and UTF-8 bytes).
using System;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkWriter
	{
		const int k_MaxStringLength = 1024 * 32;
		byte[] m_Buffer;
		int m_Position;

		public NetworkWriter()
		{
			m_Buffer = new byte[64];
		}

		public NetworkWriter(byte[] buffer)
		{
			m_Buffer = buffer;
		}

		public short Position { get { return (short)m_Position; } }

		public byte[] ToArray()
		{
			byte[] copy = new byte[m_Position];
			Array.Copy(m_Buffer, copy, m_Position);
			return copy;
		}

		public byte[] AsArray()
		{
			return m_Buffer;
		}

		public void SeekZero()
		{
			m_Position = 0;
		}

		void Reserve(int count)
		{
			if (m_Position + count <= m_Buffer.Length)
			{
				return;
			}
			int size = Math.Max(m_Buffer.Length * 2, m_Position + count);
			Array.Resize(ref m_Buffer, size);
		}

		void WriteByteInternal(byte value)
		{
			Reserve(1);
			m_Buffer[m_Position++] = value;
		}

		// Writes the two-short header: a length placeholder and the message type.
		public void StartMessage(short msgType)
		{
			SeekZero();
			Write((short)0);
			Write(msgType);
		}

		// Fills in the body length (everything after the four header bytes) at the start.
		public void FinishMessage()
		{
			ushort sz = (ushort)(m_Position - 4);
			m_Buffer[0] = (byte)(sz & 0xff);
			m_Buffer[1] = (byte)((sz >> 8) & 0xff);
		}

		public void WritePackedUInt32(uint value)
		{
			if (value <= 240)
			{
				Write((byte)value);
				return;
			}
			if (value <= 2287)
			{
				Write((byte)((value - 240) / 256 + 241));
				Write((byte)((value - 240) % 256));
				return;
			}
			if (value <= 67823)
			{
				Write((byte)249);
				Write((byte)((value - 2288) / 256));
				Write((byte)((value - 2288) % 256));
				return;
			}
			if (value <= 16777215)
			{
				Write((byte)250);
				Write((byte)(value & 0xFF));
				Write((byte)((value >> 8) & 0xFF));
				Write((byte)((value >> 16) & 0xFF));
				return;
			}
			Write((byte)251);
			Write((byte)(value & 0xFF));
			Write((byte)((value >> 8) & 0xFF));
			Write((byte)((value >> 16) & 0xFF));
			Write((byte)((value >> 24) & 0xFF));
		}

		public void WritePackedUInt64(ulong value)
		{
			if (value <= 67823)
			{
				WritePackedUInt32((uint)value);
				return;
			}
			int bytes;
			if (value <= 16777215UL)
			{
				bytes = 3;
			}
			else if (value <= 4294967295UL)
			{
				bytes = 4;
			}
			else if (value <= 1099511627775UL)
			{
				bytes = 5;
			}
			else if (value <= 281474976710655UL)
			{
				bytes = 6;
			}
			else if (value <= 72057594037927935UL)
			{
				bytes = 7;
			}
			else
			{
				bytes = 8;
			}
			Write((byte)(247 + bytes));
			for (int i = 0; i < bytes; i++)
			{
				Write((byte)((value >> (8 * i)) & 0xFF));
			}
		}

		public void Write(NetworkInstanceId value)
		{
			WritePackedUInt32(value.Value);
		}

		public void Write(char value)
		{
			Write((ushort)value);
		}

		public void Write(byte value)
		{
			WriteByteInternal(value);
		}

		public void Write(sbyte value)
		{
			WriteByteInternal((byte)value);
		}

		public void Write(short value)
		{
			Write((ushort)value);
		}

		public void Write(ushort value)
		{
			WriteByteInternal((byte)(value & 0xff));
			WriteByteInternal((byte)((value >> 8) & 0xff));
		}

		public void Write(int value)
		{
			Write((uint)value);
		}

		public void Write(uint value)
		{
			for (int i = 0; i < 4; i++)
			{
				WriteByteInternal((byte)((value >> (8 * i)) & 0xff));
			}
		}

		public void Write(long value)
		{
			Write((ulong)value);
		}

		public void Write(ulong value)
		{
			for (int i = 0; i < 8; i++)
			{
				WriteByteInternal((byte)((value >> (8 * i)) & 0xff));
			}
		}

		public void Write(float value)
		{
			Write((uint)BitConverter.SingleToInt32Bits(value));
		}

		public void Write(double value)
		{
			Write((ulong)BitConverter.DoubleToInt64Bits(value));
		}

		public void Write(bool value)
		{
			WriteByteInternal((byte)(value ? 1 : 0));
		}

		// A null string goes out as an empty one.
		public void Write(string value)
		{
			if (value == null)
			{
				Write((ushort)0);
				return;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(value);
			if (bytes.Length >= k_MaxStringLength)
			{
				throw new IndexOutOfRangeException("Serialize(string) too long: " + value.Length);
			}
			Write((ushort)bytes.Length);
			Write(bytes, 0, bytes.Length);
		}

		public void Write(byte[] buffer, int count)
		{
			Write(buffer, 0, count);
		}

		public void Write(byte[] buffer, int offset, int count)
		{
			Reserve(count);
			Array.Copy(buffer, offset, m_Buffer, m_Position, count);
			m_Position += count;
		}

		public void WriteBytesAndSize(byte[] buffer, int count)
		{
			if (buffer == null || count == 0)
			{
				Write((ushort)0);
				return;
			}
			Write((ushort)count);
			Write(buffer, 0, count);
		}

		public void WriteBytesFull(byte[] buffer)
		{
			if (buffer == null)
			{
				Write((ushort)0);
				return;
			}
			Write((ushort)buffer.Length);
			Write(buffer, 0, buffer.Length);
		}

		public void Write(Vector2 value)
		{
			Write(value.x);
			Write(value.y);
		}

		public void Write(Vector3 value)
		{
			Write(value.x);
			Write(value.y);
			Write(value.z);
		}

		public void Write(Color value)
		{
			Write(value.r);
			Write(value.g);
			Write(value.b);
			Write(value.a);
		}

		public void Write(Quaternion value)
		{
			Write(value.x);
			Write(value.y);
			Write(value.z);
			Write(value.w);
		}

		public void Write(NetworkHash128 value)
		{
			Write(value.i0); Write(value.i1); Write(value.i2); Write(value.i3);
			Write(value.i4); Write(value.i5); Write(value.i6); Write(value.i7);
			Write(value.i8); Write(value.i9); Write(value.i10); Write(value.i11);
			Write(value.i12); Write(value.i13); Write(value.i14); Write(value.i15);
		}

	}
}
