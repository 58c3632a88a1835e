/*
 * Describes device memory entries. CloneTestMatrixItem links a test type and memory id to further
 * ids. MemoryMap holds one id's address, access, type, size, bit offset, range and list type. Its
 * Value method turns a raw value into display text, caching resource strings on its first call.
 */
using System;
namespace BriroMex
{

	public class CloneTestMatrixItem
	{
		BralaVex.ETestType m_TestType;
		BralaVex.EMemoryID m_ID;
		BralaVex.EMemoryID[] m_IdList;

		public CloneTestMatrixItem(BralaVex.ETestType testType, BralaVex.EMemoryID configItem, params BralaVex.EMemoryID[] idList)
		{
			m_ID = configItem;
			m_IdList = idList;
			m_TestType = testType;
		}

		public BralaVex.EMemoryID MemoryId
		{
			get {return m_ID;}
		}

		public BralaVex.EMemoryID[] MemoryIdList
		{
			get {return m_IdList;}
		}

		public BralaVex.ETestType TestType
		{
			get {return m_TestType;}
		}
	}

	public class MemoryMap
	{
		BralaVex.EMemoryID m_ID;
		short m_iAddress;
		BralaVex.EReadWrite m_iReadWrite;
		BralaVex.EMemoryType m_iType;
		byte m_iSize;
		byte m_bBitOffset;
		long m_lRangeLow;
		long m_lRangeHigh;
		BralaVex.EListType m_iListType;
		int[] m_iStringIDList;
		string [] m_sValuesList;

		public MemoryMap(BralaVex.EMemoryID configItem, short address, 
			BralaVex.EReadWrite readWrite, BralaVex.EMemoryType type, byte size, 
			byte bitOffset, long rangeLow, long rangeHigh, BralaVex.EListType listType, params int[] stringIDList)
		{
			m_ID =				configItem;
			m_iAddress =		address;		
			m_iReadWrite =		readWrite;		
			m_iType =			type;			
			m_iSize =			size;			
			m_bBitOffset =		bitOffset;		
			m_lRangeLow =		rangeLow;		
			m_lRangeHigh =		rangeHigh;		
			m_iListType =		listType;		
			m_iStringIDList =	stringIDList;
		}

		public string Value(string theValue)
		{
			// Strings are loaded once; params with no ids gives an empty array, not null.
			if (m_iStringIDList != null && m_sValuesList == null)
			{
				m_sValuesList = new string[m_iStringIDList.Length];
				for (int i = 0; i < m_iStringIDList.Length; i++)
				{
					m_sValuesList.SetValue(ZalvaRel.CyneNo.ResString(m_iStringIDList[i]), i);
				}
			}

			switch (m_iListType) //find char value e.g 1 is "Cell", else return nummeric value
			{
				case BralaVex.EListType.Desc:
					return m_sValuesList[0];
				case BralaVex.EListType.None:
					return theValue;
				case BralaVex.EListType.ERang:
					return theValue;
				case BralaVex.EListType.List:
					// Entries have the form key:text; e.g. "5:abc" with theValue "5" returns
					// "abc", the part after the first colon.
					foreach (string s in m_sValuesList)
					{
						if (s != null && s.StartsWith(theValue +":"))
						{
							return s.Substring(s.IndexOf(":") + 1);
						}
					}
					break;
				case BralaVex.EListType.ECONST:
					// Constants return the stored low bound and ignore theValue.
					return m_lRangeLow.ToString();
			}
			// Unmatched list values and other list types end here.
			return "?:" + theValue;
		}

	
		public BralaVex.EMemoryID MemoryId
		{
			get {return m_ID;}
		}

		public BralaVex.EListType ListType
		{
			get {return m_iListType;}
		}

		public long RangeHigh
		{
			get {return m_lRangeHigh;}
		}

		public long RangeLow
		{
			get {return m_lRangeLow;}
		}

		public BralaVex.EReadWrite ReadWrite
		{
			get {return m_iReadWrite;}
		}
		public byte AddressMsb
		{
			get 
			{
				return Msb(m_iAddress);
			}
		}
		public byte Msb(short address)
		{
			// The mask drops sign bits from the shift: 0x1234 gives 0x12, -1 gives 0xFF.
			return (byte)((address >> 8) & 0xFF);
		}

		public byte AddressLsb
		{
			get 
			{
				return Lsb(m_iAddress);
			}
		}

		public byte Lsb(short address)
		{	
			// 0x1234 gives 0x34.
			return (byte)(address & 0xFF);	
		}

		public short Address
		{
			get {return m_iAddress;}
		}
		
		public byte BitOffset
		{
			get {return m_bBitOffset;}
		}
		
		public BralaVex.EMemoryType Type
		{
			get {return m_iType;}
		}
		
		public short Size
		{
			get {return m_iSize;}
		}

		public string[] ValueList
		{
			// Null until Value has run once with string ids.
			get {return m_sValuesList;}
		}
	}

}
