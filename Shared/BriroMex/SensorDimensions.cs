/*
 * Holds a sensor package's type code and four lengths, and writes them to or reads them from a
 * binary stream. Serialize writes a version short, the package-type char and each length as an
 * Int32 count of hundredths. Deserialize reads that layout back in the same order and takes the
 * lengths only when the stored version is at least 2. Equals compares the type and all four
 * lengths.
 */
using System;
using System.IO;

namespace BriroMex
{
	/// <summary>
	/// Creates a collection of package dimension
	/// </summary>
	/// 
	public class SensorDimensions
	{
		/// <summary>
		/// Version that Serialize writes. Deserialize reads the four lengths only when a stream's
		/// version is at least this value.
		/// </summary>
		private const short m_cVersion = 2;

		/// <summary>
		/// Version read from the last stream. Serialize writes the constant instead, and Equals
		/// ignores this field.
		/// </summary>
		private short	m_version;
		private char	m_packageType;

		private decimal	m_overallLength;
		private decimal	m_threadLength;
		private decimal	m_capLength;
		private decimal	m_barrelLength;
		
		public SensorDimensions(char packageType, decimal overallLength, decimal threadLength, decimal capLength, decimal barrelLength)
		{
			m_packageType = packageType;
			m_overallLength = overallLength;
			m_threadLength = threadLength;
			m_capLength = capLength;
			m_barrelLength = barrelLength;
		}

		public bool Serialize(BinaryWriter bw)
		{
			bool bResult = false;
			try
			{
				// Write serialization version to element 0
				bw.Write(m_cVersion);
				bw.Write(m_packageType);
				// Each length is stored as whole hundredths. Convert.ToInt32 rounds a decimal
				// midpoint to the even neighbour, so 12.345 becomes 1234 and reads back as 12.34.
				// Lengths above about 21474836.47 overflow Int32 and throw OverflowException,
				// which the IOException handler does not catch.
				bw.Write(Convert.ToInt32(m_overallLength * 100));
				bw.Write(Convert.ToInt32(m_threadLength * 100));
				bw.Write(Convert.ToInt32(m_capLength * 100));
				bw.Write(Convert.ToInt32(m_barrelLength * 100));


				bResult = true;
			}
			catch (IOException)
			{
			}

			return bResult;
		}

		public bool Deserialize(BinaryReader br)
		{
			bool bResult = false;

			try
			{
				// Read serialization version from element 0
				m_version = br.ReadInt16();

				m_packageType = br.ReadChar();

				// Streams older than version 2 carry no length fields, so the current lengths are
				// left unchanged.
				if (m_version >= m_cVersion)
				{
					m_overallLength = (decimal) br.ReadInt32()/100;
					m_threadLength = (decimal) br.ReadInt32()/100;
					m_capLength = (decimal) br.ReadInt32()/100;
					m_barrelLength = (decimal) br.ReadInt32()/100;
				}
				bResult = true;
			}
			catch (EndOfStreamException)
			{
				throw;
			}
			catch (IOException)
			{
				throw;
			}
			return bResult;
		}

		public char PackageType
		{
			get
			{
				return m_packageType;
			}
			set
			{
				m_packageType = value;
			}
		}
		public decimal OverallLength
		{
			get
			{
				return m_overallLength;
			}
			set
			{
				m_overallLength = value;
			}
		}
		public decimal ThreadLength
		{
			get
			{
				return m_threadLength;
			}
			set
			{
				m_threadLength = value;
			}
		}
		public decimal CapLength
		{
			get
			{
				return m_capLength;
			}
			set
			{
				m_capLength = value;
			}
		}
		public decimal Barell
		{
			get
			{
				return m_barrelLength;
			}
			set
			{
				m_barrelLength = value;
			}
		}
		/// <summary>
		/// Decimal equality ignores scale, so 1.0 and 1.00 compare equal here.
		/// </summary>
		public bool Equals(SensorDimensions sensorDimensions)
		{
			bool bRet = false;

			bRet = m_packageType == sensorDimensions.m_packageType
				&& m_overallLength == sensorDimensions.m_overallLength
				&& m_threadLength == sensorDimensions.m_threadLength
				&& m_capLength == sensorDimensions.m_capLength
				&& m_barrelLength == sensorDimensions.m_barrelLength;

			return bRet;
		}
	}
}
