// Stand-in for the Crystal Reports viewer control (CrystalDecisions.Windows.Forms), which has no
// build for Mono: shows the rows of its ReportSource (a report of the stand-in engine) in a
// read-only grid. Compiled into the program from source.
using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
	public class CrystalReportViewer : UserControl
	{
		private readonly DataGridView m_Grid = new DataGridView();
		private object m_ReportSource;

		public CrystalReportViewer()
		{
			m_Grid.Dock = DockStyle.Fill;
			m_Grid.ReadOnly = true;
			m_Grid.AllowUserToAddRows = false;
			m_Grid.AllowUserToDeleteRows = false;
			Controls.Add(m_Grid);
		}

		public object ReportSource
		{
			get { return m_ReportSource; }
			set
			{
				m_ReportSource = value;
				RefreshReport();
			}
		}

		public void RefreshReport()
		{
			ReportDocument report = m_ReportSource as ReportDocument;
			m_Grid.DataSource = report == null ? null : report.Rows;
		}
	}
}
