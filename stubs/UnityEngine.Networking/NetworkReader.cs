// Stands in for the engine's networking (UNet HLAPI, UnityEngine.Networking): see README.md.
// NetworkReader reads back what NetworkWriter wrote, in the same wire format.
using System;
using System.Text;

namespace UnityEngine.Networking
{
	public class NetworkReader
	{
		const int k_MaxStringLength = 1024 * 32;
		byte[] m_Buffer;
		int m_Position;
		int m_Length;

		public NetworkReader()
		{
			m_Buffer = new byte[0];
		}

		public NetworkReader(byte[] buffer)
		{
			m_Buffer = buffer;
			m_Length = buffer.Length;
		}

		internal NetworkReader(byte[] buffer, int length)
		{
			m_Buffer = buffer;
			m_Length = length;
		}

		public uint Position { get { return (uint)m_Position; } }

		public int Length { get { return m_Length; } }

		public void SeekZero()
		{
			m_Position = 0;
		}

		public byte ReadByte()
		{
			if (m_Position >= m_Length)
			{
				throw new IndexOutOfRangeException("NetworkReader:ReadByte out of range:" + ToString());
			}
			return m_Buffer[m_Position++];
		}

		public uint ReadPackedUInt32()
		{
			byte a0 = ReadByte();
			if (a0 < 241)
			{
				return a0;
			}
			byte a1 = ReadByte();
			if (a0 >= 241 && a0 <= 248)
			{
				return (uint)(240 + 256 * (a0 - 241) + a1);
			}
			byte a2 = ReadByte();
			if (a0 == 249)
			{
				return (uint)(2288 + 256 * a1 + a2);
			}
			byte a3 = ReadByte();
			if (a0 == 250)
			{
				return a1 + (((uint)a2) << 8) + (((uint)a3) << 16);
			}
			byte a4 = ReadByte();
			// Any first byte from 251 to 255 is read here as a four-byte value, so 252 to 255
			// return a number; UNet accepts only 251 and throws with the failure message below for
			// the others.
			if (a0 >= 251)
			{
				return a1 + (((uint)a2) << 8) + (((uint)a3) << 16) + (((uint)a4) << 24);
			}
			throw new IndexOutOfRangeException("ReadPackedUInt32() failure: " + a0);
		}

		public ulong ReadPackedUInt64()
		{
			byte a0 = ReadByte();
			if (a0 < 241)
			{
				return a0;
			}
			byte a1 = ReadByte();
			if (a0 >= 241 && a0 <= 248)
			{
				return 240 + 256 * (a0 - 241UL) + a1;
			}
			byte a2 = ReadByte();
			if (a0 == 249)
			{
				return 2288 + 256UL * a1 + a2;
			}
			// 250..255 carry 3..8 little-endian bytes.
			int bytes = a0 - 247;
			ulong value = a1 + ((ulong)a2 << 8);
			for (int i = 2; i < bytes; i++)
			{
				value += (ulong)ReadByte() << (8 * i);
			}
			return value;
		}

		public NetworkInstanceId ReadNetworkId()
		{
			return new NetworkInstanceId(ReadPackedUInt32());
		}

		public sbyte ReadSByte()
		{
			return (sbyte)ReadByte();
		}

		public short ReadInt16()
		{
			return (short)ReadUInt16();
		}

		public ushort ReadUInt16()
		{
			uint value = ReadByte();
			value |= (uint)ReadByte() << 8;
			return (ushort)value;
		}

		public int ReadInt32()
		{
			return (int)ReadUInt32();
		}

		public uint ReadUInt32()
		{
			uint value = 0;
			for (int i = 0; i < 4; i++)
			{
				value |= (uint)ReadByte() << (8 * i);
			}
			return value;
		}

		public long ReadInt64()
		{
			return (long)ReadUInt64();
		}

		public ulong ReadUInt64()
		{
			ulong value = 0;
			for (int i = 0; i < 8; i++)
			{
				value |= (ulong)ReadByte() << (8 * i);
			}
			return value;
		}

		public float ReadSingle()
		{
			return BitConverter.Int32BitsToSingle((int)ReadUInt32());
		}

		public double ReadDouble()
		{
			return BitConverter.Int64BitsToDouble((long)ReadUInt64());
		}

		public string ReadString()
		{
			ushort numBytes = ReadUInt16();
			if (numBytes == 0)
			{
				return "";
			}
			if (numBytes >= k_MaxStringLength)
			{
				throw new IndexOutOfRangeException("ReadString() too long: " + numBytes);
			}
			byte[] bytes = ReadBytes(numBytes);
			return Encoding.UTF8.GetString(bytes);
		}

		public char ReadChar()
		{
			return (char)ReadUInt16();
		}

		public bool ReadBoolean()
		{
			return ReadByte() == 1;
		}

		public byte[] ReadBytes(int count)
		{
			if (count < 0 || m_Position + count > m_Length)
			{
				throw new IndexOutOfRangeException("NetworkReader:ReadBytes out of range: (" + count + ") " + ToString());
			}
			byte[] value = new byte[count];
			Array.Copy(m_Buffer, m_Position, value, 0, count);
			m_Position += count;
			return value;
		}

		// An empty array was written as size zero and comes back as null, as in UNet.
		public byte[] ReadBytesAndSize()
		{
			ushort sz = ReadUInt16();
			if (sz == 0)
			{
				return null;
			}
			return ReadBytes(sz);
		}

		public Vector2 ReadVector2()
		{
			float x = ReadSingle();
			float y = ReadSingle();
			return new Vector2(x, y);
		}

		public Vector3 ReadVector3()
		{
			float x = ReadSingle();
			float y = ReadSingle();
			float z = ReadSingle();
			return new Vector3(x, y, z);
		}

		public Color ReadColor()
		{
			float r = ReadSingle();
			float g = ReadSingle();
			float b = ReadSingle();
			float a = ReadSingle();
			return new Color(r, g, b, a);
		}

		public Quaternion ReadQuaternion()
		{
			float x = ReadSingle();
			float y = ReadSingle();
			float z = ReadSingle();
			float w = ReadSingle();
			return new Quaternion(x, y, z, w);
		}

		public NetworkHash128 ReadNetworkHash128()
		{
			NetworkHash128 hash;
			hash.i0 = ReadByte(); hash.i1 = ReadByte(); hash.i2 = ReadByte(); hash.i3 = ReadByte();
			hash.i4 = ReadByte(); hash.i5 = ReadByte(); hash.i6 = ReadByte(); hash.i7 = ReadByte();
			hash.i8 = ReadByte(); hash.i9 = ReadByte(); hash.i10 = ReadByte(); hash.i11 = ReadByte();
			hash.i12 = ReadByte(); hash.i13 = ReadByte(); hash.i14 = ReadByte(); hash.i15 = ReadByte();
			return hash;
		}

		public override string ToString()
		{
			return "NetBuf sz:" + m_Length + " pos:" + m_Position;
		}
	}
}
