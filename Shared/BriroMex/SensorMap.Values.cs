/*
 * Reads and writes typed configuration values in a sensor memory image held as a byte array,
 * finding each value through a memory-map entry looked up by ID. The string setter Value parses
 * text according to the entry's type and writes bits or bytes through the indexer, which also
 * marks each written address as valid. RawValue and Value decode the same bytes back to text, and
 * Value passes several types through the entry's own Value method. Private Add helpers fill the
 * command, memory, clone-test and config tables, and Serialize and Deserialize save and restore
 * the validity bitmaps and the memory image.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;
using BralaVex;
namespace BriroMex
{
	/// <summary>
	/// creates a collection of available configurations for a given MCU hex image
	/// </summary>
	/// 
	public partial class SensorMap
	{
		public delegate void SensorMapDataChangeEventHandler(EMemoryID memoryId);

		/// <summary>
		/// Returns true only when setValue is non-empty and memoryId has a map entry. A type not
		/// matched below still returns true with nothing written. Parse errors from the Convert
		/// calls are not caught; every case parses before it writes, so no byte changes when
		/// parsing fails.
		/// </summary>
		public bool Value(EMemoryID memoryId, string setValue)
		{
			string.Concat("Value(", memoryId, ",", setValue, ")");
			bool isItemInMap = false;
			if (setValue.Length > 0)
			{
				MemoryMap memoryMap = MemoryMapItem(memoryId);
				if (memoryMap != null)
				{
					isItemInMap = true;
					switch (memoryMap.Type)
					{
						case EMemoryType.EBITS:
						{
							byte config = this[memoryMap.Address];
            
							// Builds a mask of Size low bits. For Size 3 and BitOffset 2: the mask
							// is 0xFF>>5 = 0x07, the value "5" gives 5, and the shifted mask is
							// 0x1C. A byte of 0xFF is cleared to 0xE3 and then ORed with 0x14 to
							// give 0xF7.
							byte bitMask = (byte) ((byte) (0xFF) >> (8 - memoryMap.Size));
							byte bitset = (byte) (System.Convert.ToByte(setValue) & bitMask);
							bitMask = (byte) (bitMask << memoryMap.BitOffset);
							// The field is cleared before the OR so that bits left from the old
							// value cannot survive the write.
							config &= (byte) ~bitMask;
							bitset = (byte) (bitset << memoryMap.BitOffset);
							config |= bitset;

							this[memoryMap.Address] = config;
						}
							break;
						case EMemoryType.EBIT:
						{
							bool bitset;

							// Accepts "0" and "1" in addition to the Boolean text that
							// Convert.ToBoolean takes, such as "True" and "False". Any other text
							// throws FormatException.
							if ("0" == setValue)
								bitset = false;
							else if ("1" == setValue)
								bitset = true;
							else
								bitset = System.Convert.ToBoolean(setValue);

							byte config = this[memoryMap.Address];

							byte bitMask = (byte) (((byte) 0x01) << memoryMap.BitOffset);

							if(bitset)
								this[memoryMap.Address] = (byte) (config | bitMask);
							else
								this[memoryMap.Address] = (byte) (config & ~bitMask);
							break;
						}
						case EMemoryType.EBYTE:
							this[memoryMap.Address] = setValue.Length > 0 ? 
								System.Convert.ToByte(setValue) : (Byte) 0;
							break;
						case EMemoryType.EDATE:
						{
							// A '#' marks the placeholder text that RawValue produces for an unset
							// or undecodable date. Such text is skipped and the memory is left
							// unchanged.
							if(-1 != setValue.IndexOf("#"))
								break;

							System.DateTime dtTemp = System.Convert.ToDateTime(setValue);

							// Packs the fields into one int: seconds halved in bits 0-4, minutes
							// in 5-10, hours in 11-15, day in 16-20, month in 21-24 and the
							// two-digit year from bit 25.
							int	itemp = dtTemp.Second/2;
							itemp |= dtTemp.Minute<<5;
							itemp |= dtTemp.Hour<<11;
							itemp |= dtTemp.Day<<16;
							itemp |= dtTemp.Month<<21;
							itemp |= (dtTemp.Year%100)<<25;
							// Writes big-endian by walking from the last byte backwards. Each pass
							// stores the low byte and shifts it away, so the most significant byte
							// lands at Address.
							for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
							{
								this[(short) (i-1)] = (Byte) (itemp & 0xFF);
								itemp = itemp>>8;
							}
						}
							break;
						case EMemoryType.EFLOAT:
						{
							float temp = (float) System.Convert.ToSingle(setValue);

							// Reinterprets the float's IEEE bit pattern as an int so that its four
							// bytes can be stored big-endian like the integer types.
							long itemp = System.BitConverter.ToInt32(System.BitConverter.GetBytes(temp), 0);
							for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
							{
								this[(short) (i-1)] = (Byte) (itemp & 0xFF);
								itemp = itemp >> 8;
							}
						}
							break;
						case EMemoryType.EINT:
						{
							// Sizes other than 1, 2 and 4 match no case and write nothing. With
							// Size 2, the value 0x1234 stores 0x12 at Address and 0x34 at
							// Address+1.
							switch(memoryMap.Size)
							{
								case 1:
									this[memoryMap.Address] = System.Convert.ToByte(setValue);
									break;
								case 2:
								{
									// Parses as Int32, so text outside the Int32 range throws
									// OverflowException. At Size 2 only the low 16 bits are kept.
									long lTemp = System.Convert.ToInt32(setValue);
									for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										this[(short) (i-1)] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
								case 4:
								{
									long lTemp = System.Convert.ToInt32(setValue);
									for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										this[(short) (i-1)] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
							}
							break;
						}
						case EMemoryType.EIINT:
						{
							switch(memoryMap.Size)
							{
								case 1:
									this[memoryMap.Address] = System.Convert.ToByte(setValue);
									break;
								case 2:
								{
									long lTemp = System.Convert.ToInt32(setValue);
									// Little-endian order for the EIINT type: the lowest address
									// gets the low byte. With Size 2, 0x1234 stores 0x34 at
									// Address and 0x12 at Address+1.
									for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++) 
									{
										this[i] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
								case 4:
								{
									long lTemp = System.Convert.ToInt32(setValue);
									for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++) 
									{
										this[i] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
							}
						}
							break;
						case EMemoryType.ELONG:
						{
							switch(memoryMap.Size)
							{
								case 1:
									this[memoryMap.Address] = System.Convert.ToByte(setValue);
									break;
								case 2:
								{
									// Parses as Int16, so "40000" throws OverflowException even
									// though it would fit in two unsigned bytes.
									long lTemp = System.Convert.ToInt16(setValue);
									for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										this[(short) (i-1)] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
								case 4:
								{
									long lTemp = System.Convert.ToInt32(setValue);
									for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										this[(short) (i-1)] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
								case 6:
								{
									// At Size 6 the Int64 is cut to its low 48 bits, with the
									// highest kept byte at Address.
									long lTemp = System.Convert.ToInt64(setValue);
									for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										this[(short) (i-1)] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
							}
						}
							break;
						// Same sizes as ELONG, but stored little-endian with the low byte at
						// Address.
						case EMemoryType.EILONG:
							switch(memoryMap.Size)
							{
								case 1:
									this[memoryMap.Address] = System.Convert.ToByte(setValue);
									break;
								case 2:
								{
									long lTemp = System.Convert.ToInt16(setValue);
									for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++) 
									{
										this[i] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
								case 4:
								{
									long lTemp = System.Convert.ToInt32(setValue);
									for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++) 
									{
										this[i] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
								case 6:
								{
									long lTemp = System.Convert.ToInt64(setValue);
									for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++) 
									{
										this[i] = (Byte) (lTemp & 0xFF);
										lTemp = lTemp >> 8;
									}
								}
									break;
							}
							break;
					}
				}
			}
			// Reached on every path, including an empty setValue, an unknown ID and a type that
			// wrote nothing.
			h(memoryId);
			return isItemInMap;
		}
		
		/// <summary>
		/// Returns the entry's low bound as text, or an empty string when the ID is not mapped.
		/// </summary>
		public string MinValue(EMemoryID memoryId)
		{
			string tempString = "";
			MemoryMap memoryMap = MemoryMapItem(memoryId);
			if (memoryMap != null)
			{
				tempString = memoryMap.RangeLow.ToString();
			}
			return tempString;
		}

		/// <summary>
		/// Returns the entry's high bound as text, or an empty string when the ID is not mapped.
		/// </summary>
		public string MaxValue(EMemoryID memoryId)
		{
			string tempString = "";
			MemoryMap memoryMap = MemoryMapItem(memoryId);
			if (memoryMap != null)
			{
				tempString = memoryMap.RangeHigh.ToString();
			}
			return tempString;
		}
		
		/// <summary>
		/// Returns the stored number as plain text without the entry's Value method. For ECONST
		/// entries the RangeLow value replaces the memory content. An unmapped ID gives an empty
		/// string.
		/// </summary>
		public string RawValue(EMemoryID memoryId)
		{
            string.Concat("Value(", memoryId, ")");
            string tempString = "";
			MemoryMap memoryMap = MemoryMapItem(memoryId);
			if (memoryMap != null)
			{
				switch(memoryMap.Type)
				{
					case EMemoryType.EBITS:
					{
						// The field is masked but not shifted down. With Size 3, BitOffset 2 and a
						// byte of 0xF7, the result is 0x14, shown as "20" and not as 5.
						byte itemp = (EListType.ECONST == memoryMap.ListType) ? (byte) memoryMap.RangeLow : this[memoryMap.Address];
            
						byte bitMask = (byte) ((byte) (0xFF) >> (8 - memoryMap.Size));
						bitMask = (byte) (bitMask << memoryMap.BitOffset);
						itemp &= bitMask;
						tempString = itemp.ToString();
					}
						break;
					case EMemoryType.EBIT:
					{
						byte itemp = (EListType.ECONST == memoryMap.ListType) ? (byte) memoryMap.RangeLow : this[memoryMap.Address];
            
						byte bitMask = (byte) (((byte) 0x01) << memoryMap.BitOffset);

						// Renders the bit as "True" or "False", text that the setter's
						// Convert.ToBoolean path accepts back.
						bool bitSet = ((itemp & bitMask) == bitMask);

						tempString = bitSet.ToString();
					}
						break;
					case EMemoryType.EBYTE:
					{
						Byte itemp = (EListType.ECONST == memoryMap.ListType) ? 
							(byte) memoryMap.RangeLow : 
						this[memoryMap.Address];
						tempString = itemp.ToString();
					}
						break;
					case EMemoryType.EDATE:
					{
						uint itemp;
                        if(EListType.ECONST == memoryMap.ListType)
                        {
							itemp = (uint) memoryMap.RangeLow;
						}
						else
						{
							itemp = 0;
							// Assembles the bytes big-endian: bytes 0x12 and 0x34 at Address and
							// Address+1 give 0x1234.
							for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
							{
								itemp = itemp<<8;
								itemp += (Byte) this[i];
							}
						}

						// An all-zero or all-ones word is treated as unset. The '#' placeholder
						// returned here is skipped by the setter.
						if(0 != itemp && uint.MaxValue != itemp) 
						{
							// Extracts the fields from the same bit positions the setter packs
							// into and adds 2000 to the year. The seconds field is used as stored.
							int tempSec = (int) ((itemp >>  0) & 0x01F);
							int tempMin = (int) ((itemp >>  5) & 0x03F);
							int tempHrs = (int) ((itemp >> 11) & 0x01F);
							int tempDay = (int) ((itemp >> 16) & 0x01F);
							int tempMth = (int) ((itemp >> 21) & 0x00F);
							int tempYrs = (int) (((itemp >> 25) & 0x07F) + 2000);

							try
							{
								System.DateTime dtTemp = new System.DateTime(tempYrs, tempMth, tempDay, tempHrs, tempMin, tempSec);
								tempString = dtTemp.ToShortDateString() + " " + dtTemp.ToShortTimeString();
							}
							catch(System.ArgumentOutOfRangeException)
							{
								tempString = "##/##/## ##:##:##";
							}
						}
						else
						{
							tempString = "##/##/## ##:##:##";
						}
					}
						break;
					case EMemoryType.EFLOAT:
					{
						float ftemp = 0;
						if(EListType.ECONST == memoryMap.ListType)
						{
							ftemp = (float) memoryMap.RangeLow;
                            
						}
						else
						{
							uint itemp = (UInt32) 0x00;
                            for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
							{
								itemp = itemp<<8;
								itemp += (Byte) this[i];
							}
							// Turns the assembled big-endian word back into a float through
							// BitConverter, reversing the setter's bit copy.
							ftemp = (float) System.BitConverter.ToSingle(System.BitConverter.GetBytes(itemp), 0);
						}
						tempString = ftemp.ToString();
					}
						break;
					case EMemoryType.EINT:
					{
						uint itemp;
                        if(EListType.ECONST == memoryMap.ListType)
						{
							itemp = (uint) memoryMap.RangeLow;
						}
						else
						{
							itemp = 0;
							switch(memoryMap.Size)
							{
								case 1:
									itemp = (Byte) this[memoryMap.Address];
									break;
								case 2:
									itemp = 0;
                                    for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
									{
										itemp = itemp<<8;
										itemp += (Byte) this[i];
									}
									break;
								case 4:
									itemp = 0;
                                    for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
									{
										itemp = itemp<<8;
										itemp += (Byte) this[i];
									}
									break;
							}
						}
						tempString = itemp.ToString();
					}
						break;
					case EMemoryType.EIINT:
					{
						uint itemp;
                        if(EListType.ECONST == memoryMap.ListType)
						{
							itemp = (uint) memoryMap.RangeLow;
						}
						else
						{
							itemp = 0;
							switch(memoryMap.Size)
							{
								case 1:
									itemp = (Byte) this[memoryMap.Address];
									break;
								case 2:
									itemp = 0;
                                    // Reads from the highest address down, so that byte becomes
                                    // most significant: 0x34 at Address and 0x12 at Address+1 give
                                    // 0x1234.
                                    for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										itemp = itemp<<8;
										itemp += (Byte) (this[(short) (i - 1)]);
									}
									break;
								case 4:
									itemp = 0;
                                    for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
									{
										itemp = itemp<<8;
										itemp += (Byte) (this[(short) (i - 1)]);
									}
									break;
							}
						}
						tempString = itemp.ToString();
					}
						break;
					case EMemoryType.ELONG:
					{
						ulong ltemp;
                        if(EListType.ECONST == memoryMap.ListType)
						{
							// A negative RangeLow wraps when cast to ulong, so -1 prints as
							// 18446744073709551615.
							ltemp = (ulong) memoryMap.RangeLow;
						}
						else
						{
							ltemp = 0;
                            for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
							{
								ltemp = ltemp<<8;
								ltemp += (Byte) this[i];
							}
						}
						tempString = ltemp.ToString();
					}
						break;
					case EMemoryType.EILONG:
					{
						ulong ltemp;
                        if(EListType.ECONST == memoryMap.ListType)
						{
							ltemp = (ulong) memoryMap.RangeLow;
						}
						else
						{
							ltemp = 0;
                            for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
							{
								ltemp = ltemp<<8;
								ltemp += (Byte) (this[(short) (i - 1)]);
							}
						}
						tempString = ltemp.ToString();
					}
						break;
				}
			}
			return tempString;
		}

		/// <summary>
		/// EBIT, EBYTE, EINT and EIINT text passes through the entry's Value method. Unlike
		/// RawValue, the cases other than EBITS and EFLOAT always read memory and ignore ECONST.
		/// </summary>
		public string Value(EMemoryID memoryId)
		{
			string.Concat("Value(", memoryId, ")");
			string tempString = "";
			MemoryMap memoryMap = MemoryMapItem(memoryId);
			if (memoryMap != null)
			{
				switch(memoryMap.Type)
				{
					case EMemoryType.EBITS:
					{
						byte itemp = (EListType.ECONST == memoryMap.ListType) ? (byte) memoryMap.RangeLow : this[memoryMap.Address];
            
						byte bitMask = (byte) ((byte) (0xFF) >> (8 - memoryMap.Size));
						bitMask = (byte) (bitMask << memoryMap.BitOffset);
						itemp &= bitMask;
						tempString = itemp.ToString();
					}
						break;
					case EMemoryType.EBIT:
					{
						byte itemp = this[memoryMap.Address];
            
						byte bitMask = (byte) (((byte) 0x01) << memoryMap.BitOffset);

						bool bitSet = ((itemp & bitMask) == bitMask);

						// Passes the bit as "1" or "0", the same digits the setter accepts.
						tempString = memoryMap.Value((bitSet)?("1"):("0"));
					}
						break;
					case EMemoryType.EBYTE:
					{
						Byte itemp = this[memoryMap.Address];
						tempString = memoryMap.Value(itemp.ToString());
					}
						break;
					case EMemoryType.EDATE:
					{
						int itemp = 0;
						for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
						{
							itemp = itemp<<8;
							itemp += (Byte) this[i];
						}

						// With an int accumulator, a 4-byte all-ones word is -1. Unset words show
						// the default resource text, and undecodable ones show "unknown".
						if(0 != itemp && -1 != itemp) 
						{
							int tempSec = (int) ((itemp >>  0) & 0x01F);
							int tempMin = (int) ((itemp >>  5) & 0x03F);
							int tempHrs = (int) ((itemp >> 11) & 0x01F);
							int tempDay = (int) ((itemp >> 16) & 0x01F);
							int tempMth = (int) ((itemp >> 21) & 0x00F);
							int tempYrs = (int) (((itemp >> 25) & 0x07F) + 2000);

							try
							{
								System.DateTime dtTemp = new System.DateTime(tempYrs, tempMth, tempDay, tempHrs, tempMin, tempSec);
								tempString = dtTemp.ToShortDateString() + " " + dtTemp.ToShortTimeString();
							}
							catch(System.ArgumentOutOfRangeException)
							{
								tempString = "unknown";
							}
						}
						else
						{
							tempString = ZalvaRel.CyneNo.ResString(ZalvaRel.ResID.DefaultDateTime);
						}
					}
						break;
					case EMemoryType.EFLOAT:
					{
						float ftemp = 0;
						if(EListType.ECONST == memoryMap.ListType)
						{
							ftemp = memoryMap.RangeLow;
                            
						}
						else
						{
							int itemp = 0x00;
							for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
							{
								itemp = itemp<<8;
								itemp += (Byte) this[i];
							}
							ftemp = (float) System.BitConverter.ToSingle(System.BitConverter.GetBytes(itemp), 0);
						}
						tempString = ftemp.ToString();
					}
						break;
					case EMemoryType.EINT:
					{
						// The accumulator is signed, so a 4-byte word of 0xFFFFFFFE yields -2
						// here, while RawValue's uint yields 4294967294.
						int itemp = 0;
						switch(memoryMap.Size)
						{
							case 1:
								itemp = (Byte) this[memoryMap.Address];
								break;
							case 2:
								itemp = 0;
								for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
								{
									itemp = itemp<<8;
									itemp += (Byte) this[i];
								}
								break;
							case 4:
								itemp = 0;
								for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
								{
									itemp = itemp<<8;
									itemp += (Byte) this[i];
								}
								break;
						}
						tempString = memoryMap.Value(itemp.ToString());
					}
						break;
					case EMemoryType.EIINT:
					{
						int itemp = 0;
						switch(memoryMap.Size)
						{
							case 1:
								itemp = (Byte) this[memoryMap.Address];
								break;
							case 2:
								itemp = 0;
								for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
								{
									itemp = itemp<<8;
									itemp += (Byte) (this[(short) (i - 1)]);
								}
								break;
							case 4:
								itemp = 0;
								for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
								{
									itemp = itemp<<8;
									itemp += (Byte) (this[(short) (i - 1)]);
								}
								break;
						}
						tempString = memoryMap.Value(itemp.ToString());
					}
						break;
					case EMemoryType.ELONG:
					{
						// Builds the value big-endian in a long. A 6-byte item fills the low 48
						// bits.
						long ltemp = 0;
						for(short i = memoryMap.Address; i < memoryMap.Address + memoryMap.Size; i++)
						{
							ltemp = ltemp<<8;
							ltemp += (Byte) this[i];
						}
						tempString = ltemp.ToString();
					}
						break;
					case EMemoryType.EILONG:
					{
						long ltemp = 0;
						for(short i = (short) (memoryMap.Address + memoryMap.Size); i > memoryMap.Address; i--)
						{
							ltemp = ltemp<<8;
							ltemp += (Byte) (this[(short) (i - 1)]);
						}
						tempString = ltemp.ToString();
					}
						break;
				}
			}
			return tempString;
		}

		
		/// <summary>
		/// Treats the voltage type as a bit mask and returns true only if every bit it sets is also
		/// set in the command's stored mask. With a stored mask of 0x03, a query of 0x02 gives true
		/// and a query of 0x04 gives false. An unknown command gives false.
		/// </summary>
		public bool CommandAvailable(EVoltageType voltageType, ESensorCMD item)
		{
			if (m_CmdMap.ContainsKey(item))
			{
				byte itemp = (byte) voltageType;
				byte itempCmd = (byte) m_CmdMap[item];
				return ((itempCmd & itemp) == itemp);
			}
			return false;
		}



		/// <summary>
		/// If Add rejects the key with ArgumentException, the exception is ignored and the existing
		/// entry stays in place.
		/// </summary>
		private void AddCmdMapItem(EVoltageType volttype, ESensorCMD item)
		{
			try
			{
                m_CmdMap.Add(item, volttype);
			}
			catch (System.ArgumentException)
			{
                
			}
		}

		private void AddMemMapItem(EMemoryID configItem, short iAddress, EReadWrite iReadWrite, EMemoryType iType, byte iSize)
		{
			AddMemMapItem(configItem, iAddress, iReadWrite, iType, iSize, 0, 0, 0, EListType.None);
		}

		private void AddMemMapItem(EMemoryID configItem, short iAddress, EReadWrite iReadWrite, EMemoryType iType, byte iSize, byte bBitOffset, long lRangeLow, long lRangeHigh)
		{
			AddMemMapItem(configItem, iAddress, iReadWrite, iType, iSize, bBitOffset, lRangeLow, lRangeHigh, EListType.None);
		}

		/// <summary>
		/// The shorter overloads forward to this one with a bit offset of zero, zero bounds and
		/// EListType.None. Hashtable.Add throws ArgumentException for a duplicate configItem; that
		/// exception is swallowed here, so the first entry for an ID wins.
		/// </summary>
		private void AddMemMapItem(EMemoryID configItem, short iAddress, EReadWrite iReadWrite, EMemoryType iType, byte iSize, byte bBitOffset, long lRangeLow, long lRangeHigh, EListType iListType, params int[] iList)
		{
			try
			{
                m_MemoryMap.Add(configItem, new MemoryMap(configItem,iAddress,iReadWrite,iType,iSize,bBitOffset, lRangeLow, lRangeHigh, iListType, iList));
			}
			catch (System.ArgumentException)
			{
                
			}
		}

		private void AddCloneTestMapItem(EMemoryID iConfigItem, params EMemoryID[] eConfigList)
		{
			AddCloneTestMapItem(ETestType.Match, iConfigItem, eConfigList);
		}
        /// <summary>
        /// A duplicate iConfigItem is ignored in the same way, keeping the first matrix entry. The
        /// one-list overload uses ETestType.Match.
        /// </summary>
        private void AddCloneTestMapItem(ETestType eTestType, EMemoryID iConfigItem, params EMemoryID[] eConfigList)
		{
			try
			{
                m_CloneTestMap.Add(iConfigItem, new CloneTestMatrixItem(eTestType, iConfigItem, eConfigList));
			}
			catch (System.ArgumentException)
			{
                
			}
		}

		/// <summary>
		/// Finds the clone-test entry whose list contains ID and stores that entry's ID with the
		/// config item. The lookup only sees entries already added, so an item added before its
		/// clone-test entry gets EMemoryID.None.
		/// </summary>
		private void AddConfigListItem(EMemoryID ID, int Access, int eModes, byte ChannelMask, int Category, int Description)
		{
			try
			{
				EMemoryID IDCloneTest = EMemoryID.None;

				foreach (DictionaryEntry entry in m_CloneTestMap)
				{
					CloneTestMatrixItem item = (CloneTestMatrixItem) entry.Value;
					
					foreach	(EMemoryID testID in item.MemoryIdList)
					{
						if (testID == ID)
						{
							IDCloneTest = item.MemoryId;
							// The break leaves only the inner loop. The outer loop keeps going,
							// and any later entry that also lists ID overwrites the match, in
							// Hashtable enumeration order.
							break;
						}
					}
				}
            
				m_ConfigList.Add(new ConfigItem(ID, IDCloneTest, Access, eModes, ChannelMask, Category, Description));
			}
			catch (System.ArgumentException)
			{
                
			}
		}

		
		public short BufferSize
		{
			get
			{
				return m_BufferSize;
			}
		}

		public Byte SensorSWVersion
		{
			get
			{
				return m_SensorSoftwareVersion;
			}
		}
		public short ADDataAddress
		{
			get
			{
				return m_ADDataAddress;
			}
		}
		public short ADDataSize
		{
			get
			{
				return m_ADDataSize;
			}
		}


		public short SwapDataAddress
		{
			get
			{
				return m_SwapDataAddress;
			}
		}
		public short SwapDataSize
		{
			get
			{
				return m_SwapDataSize;
			}
		}
		
		public ArrayList ConfigList
		{
			get
			{
				return m_ConfigList;
			}
		}
		public Hashtable MemoryList
		{
			get
			{
				return m_MemoryMap;
			}
		}
		public Hashtable ConfigTestList
		{
			get
			{
				return m_CloneTestMap;
			}
		}

		public EModes MemoryMode
		{
			get
			{
				return m_MemoryMode;
			}
			set
			{
                m_MemoryMode = value;
			}
		}

		/// <summary>
		/// An address outside the array throws IndexOutOfRangeException. Every write also marks the
		/// address valid, so the multi-byte writes in Value mark each byte they touch.
		/// </summary>
		public Byte this[short address]
		{
			get
			{
				return m_MemoryArray[address];
			}
			set
			{
				m_MemoryArray[address] = value;
				ValidMemoryData(address, true);
			}
		}
		/// <summary>
		/// When true, Deserialize rebuilds both validity bitmaps at the stored sizes. When false,
		/// the stored sizes must fit the current bitmaps.
		/// </summary>
		public bool RetainMemorySizeOnDeserialize
		{
			get
			{
				return m_RetainMemorySizeOnDeserialize;
			}
			set
			{
				m_RetainMemorySizeOnDeserialize = value;
			}
		}
		


		/// <summary>
		/// Writes version 2, the sensor type, the software version and the mode as single bytes. It
		/// then writes each bitmap as a bit count, a byte count and the packed bytes, and finally
		/// the memory image with a length prefix. An IOException returns false after a partial
		/// write.
		/// </summary>
		public bool Serialize(BinaryWriter bw)
		{
			bool bResult = false;
			try
			{

				// Write current sensor map veresion to element 0
				bw.Write((short) 2);

				//Write the sensor type to element 1
				bw.Write((byte) m_eSensorType);
				
				//store the sw version from mc to the sensor
				bw.Write((byte) m_SensorSoftwareVersion);
				
				bw.Write((byte) m_MemoryMode);
				
				bw.Write((int) m_ValidEMemoryIdData.Count);
                // Rounds the bit count up to whole bytes: 13 bits give 1 and then 2 bytes, with
                // the spare bits left zero.
                int byteCount = m_ValidEMemoryIdData.Count / 8;
				byteCount += (0 == (m_ValidEMemoryIdData.Count % 8)) ? 0 : 1;
				byte[] buffer = new byte[byteCount]; 
                m_ValidEMemoryIdData.CopyTo(buffer, 0);
				bw.Write(buffer.Length);
				bw.Write(buffer);

				bw.Write((int) m_ValidMemoryData.Count);
				byteCount = m_ValidMemoryData.Count / 8;
				byteCount += (0 == (m_ValidMemoryData.Count % 8)) ? 0 : 1;
				buffer = new byte[byteCount]; 
				m_ValidMemoryData.CopyTo(buffer, 0);
				bw.Write(buffer.Length);
				bw.Write(buffer);

				bw.Write(m_MemoryArray.Length);
				bw.Write(m_MemoryArray);

				bResult = true;
			}
			catch (IOException)
			{
			
			}

			return bResult;
		}
		/// <summary>
		/// Reads fields in the order Serialize writes them. The version is read but does not change
		/// the layout. A false return can come after the header fields and the first bitmap have
		/// already been overwritten.
		/// </summary>
		public bool Deserialize(BinaryReader br)
		{
			bool bResult = false;
			try
			{
				// Read sensor map version from element 0
				m_Version = br.ReadInt16();
				
				

				//Read the sensor type from element 1
				m_eSensorType = (ESensorType) br.ReadByte();

				m_SensorSoftwareVersion = br.ReadByte();
				
				m_MemoryMode = (EModes) br.ReadByte();
				
				
				int iSize;
				int bytesToRead;

				iSize = br.ReadInt32();
				bytesToRead = br.ReadInt32();
				byte[] buffer = ReadSizedBytes(br, bytesToRead);
				if (buffer == null)
					return false;
                BitArray temparray = new BitArray(buffer);
				// The stored bit count must fit in the bytes actually read. Without
				// RetainMemorySizeOnDeserialize it must also fit the existing bitmap.
				if (iSize < 0 || iSize > temparray.Length)
					return false;
				if (!m_RetainMemorySizeOnDeserialize && iSize > m_ValidEMemoryIdData.Length)
					return false;
				if(m_RetainMemorySizeOnDeserialize)
				{
					m_ValidEMemoryIdData = new BitArray(iSize);
				}
				// Clears every bit first, so bits beyond the stored count read as false when the
				// existing, longer bitmap is kept.
				m_ValidEMemoryIdData.SetAll(false);
				for(int i = 0; i < iSize; i++) 
				{
					m_ValidEMemoryIdData[i] = temparray[i];
				}

				
				iSize = br.ReadInt32();
				bytesToRead = br.ReadInt32();
				buffer = ReadSizedBytes(br, bytesToRead);
				if (buffer == null)
					return false;
				temparray = new BitArray(buffer);
				if (iSize < 0 || iSize > temparray.Length)
					return false;
				if (!m_RetainMemorySizeOnDeserialize && iSize > m_ValidMemoryData.Length)
					return false;
				if(m_RetainMemorySizeOnDeserialize)
				{
					m_ValidMemoryData = new BitArray(iSize);
				}
				m_ValidMemoryData.SetAll(false);

				for (int i = 0; i < iSize; i++)
				{
					m_ValidMemoryData[i] = temparray[i];
				}

				iSize = br.ReadInt32();
				// The image may be shorter than the current array; bytes past iSize keep their
				// previous contents.
				if (iSize < 0 || iSize > m_MemoryArray.Length)
					return false;
				byte[] tempbuffer = br.ReadBytes(iSize);
				if (tempbuffer.Length != iSize)
					return false;
				// Copies from the end towards index 0. This loop writes the array directly, so it
				// does not go through the indexer's validity marking.
				while(0 < iSize--)
					m_MemoryArray[iSize] = tempbuffer[iSize];

				bResult = true;
			}
			catch (EndOfStreamException)
			{
				bResult = false;
			}
			catch (IOException)
			{
                bResult = false;
			}
			return bResult;
		}

		/// <summary>
		/// Returns the requested bytes, or null for a negative count or a short read, so that
		/// callers can reject a corrupt length.
		/// </summary>
		private static byte[] ReadSizedBytes(BinaryReader br, int count)
		{
			if (count < 0)
				return null;
			Stream stream = br.BaseStream;
			// On a seekable stream, rejects a count larger than the bytes remaining before
			// ReadBytes allocates a buffer of that size.
			if (stream.CanSeek && count > stream.Length - stream.Position)
				return null;
			byte[] data = br.ReadBytes(count);
			// ReadBytes returns fewer bytes at end of stream instead of throwing, so the length
			// check catches truncation.
			return (data.Length == count) ? data : null;
		}

	}
}
