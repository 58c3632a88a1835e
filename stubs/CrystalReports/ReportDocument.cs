// Stand-in for the Crystal Reports engine (CrystalDecisions.CrystalReports.Engine), which has no
// build for Mono: a report is the rows of the data source given to SetDataSource, in the order
// of that table's DefaultView; its layout (.rpt, named by ResourceName) is not read. The
// sections are those of a plain report layout. Compiled into the program from source.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using CrystalDecisions.Shared;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class ReportDocument : Component
	{
		private DataTable m_Data;
		private readonly ReportDefinition m_ReportDefinition = new ReportDefinition();

		public virtual string ResourceName { get; set; }

		public ReportDefinition ReportDefinition { get { return m_ReportDefinition; } }

		/// <summary>The rows the report shows.</summary>
		public DataView Rows { get { return m_Data == null ? null : m_Data.DefaultView; } }

		public void SetDataSource(DataSet dataSet)
		{
			m_Data = dataSet.Tables.Count > 0 ? dataSet.Tables[0] : null;
		}

		public void SetDataSource(DataTable dataTable)
		{
			m_Data = dataTable;
		}

		public void Close()
		{
			m_Data = null;
		}
	}

	public class ReportClass : ReportDocument
	{
	}

	public class ReportDefinition
	{
		private readonly Sections m_Sections = new Sections();

		public Sections Sections { get { return m_Sections; } }
	}

	public class Sections : IEnumerable
	{
		private readonly Section[] m_Sections = new Section[] {
			new Section("Section1", AreaSectionKind.ReportHeader),
			new Section("Section2", AreaSectionKind.PageHeader),
			new Section("Section3", AreaSectionKind.Detail),
			new Section("Section4", AreaSectionKind.ReportFooter),
			new Section("Section5", AreaSectionKind.PageFooter) };

		public Section this[int index] { get { return m_Sections[index]; } }

		public int Count { get { return m_Sections.Length; } }

		public IEnumerator GetEnumerator()
		{
			return m_Sections.GetEnumerator();
		}
	}

	public class Section
	{
		private readonly string m_Name;
		private readonly AreaSectionKind m_Kind;

		internal Section(string name, AreaSectionKind kind)
		{
			m_Name = name;
			m_Kind = kind;
		}

		public string Name { get { return m_Name; } }

		public AreaSectionKind Kind { get { return m_Kind; } }
	}
}
