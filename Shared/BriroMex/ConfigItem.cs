/*
 * Stores one configuration entry: memory ids, access, resource numbers, a channel mask and a mode
 * bit set that Mode can change later.
 */
namespace BriroMex
{
	public class ConfigItem
	{
		BralaVex.EMemoryID m_ID;
		BralaVex.EMemoryID m_PrgMatrixId;
		int m_Access;
		int m_eModes = 0;
		int m_Category;
		int m_iDescription;
		byte m_ChannelMask;

		public ConfigItem(BralaVex.EMemoryID memoryId, BralaVex.EMemoryID programMatrixId, int access, int modes, byte channelMask, int categoryID, int descriptionID)
		{
			m_ID =	memoryId;
			m_PrgMatrixId = programMatrixId;
			m_Access = access;
			m_eModes = modes;
			m_ChannelMask =	channelMask;
			m_Category = categoryID;
			m_iDescription = descriptionID;
		}

		public bool ValidMode(BralaVex.EModes mode)
		{	
			// Both sides are cut to their low byte, and every bit of mode must be set, e.g. mode
			// 0x03 against modes 0x01 gives 0x01 and returns false.
			return (((byte)mode & (byte)this.m_eModes) == (byte)mode);
		}

		public bool ValidMode(BralaVex.EModes mode, bool upper)
		{	
			if (((byte)mode & (byte)this.m_eModes) == (byte)mode)
				return true;
			else
			{
				// Any bit from 0x100 up accepts every mode.
				if (upper && ((m_eModes & 0xFF00) != 0)) //where Algo is valid, other configs are also valid.
					return true;
				return false;
			}
		}

		public int Access
		{
			get {return m_Access;}
		}

		public int Mode
		{
			get {return m_eModes;}
			set {m_eModes = value;}
		}

		public BralaVex.EMemoryID MemoryId
		{
			get{return m_ID;}
		}

		public BralaVex.EMemoryID ProgramMatrixId
		{
			get{return m_PrgMatrixId;}
		}

		public byte ChannelMask
		{
			get {return m_ChannelMask;}
		}

		public string Category
		{
			// Resolved through ResString on each read, not cached.
			get{return ZalvaRel.CyneNo.ResString(m_Category);}
		}

		public string Description
		{
			get{return ZalvaRel.CyneNo.ResString(m_iDescription);}
		}
	}
}
