/*
 * A typed report wrapper that ties the report class to one fixed .rpt resource name. It also
 * exposes the first five sections of the report definition as read-only properties hidden from the
 * designer, so calling code can reach a section by property instead of by index.
 */
namespace TrayProgrammer.Crystal_Reports
{
    public class CrystalReportBySerialNumber : CrystalDecisions.CrystalReports.Engine.ReportClass
    {
        public CrystalReportBySerialNumber()
        {
        }

        /// <summary>
        /// The getter always returns the same resource name and assignments are ignored, so the
        /// report cannot be pointed at another resource through this property.
        /// </summary>
        public override string ResourceName
        {
            get
            {
                return "CrystalReportBySerialNumber.rpt";
            }
            set
            {
                // Do nothing
            }
        }

        /// <summary>
        /// These attributes keep each section out of the property grid and out of
        /// designer-generated code.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section1
        {
            get
            {
                return this.ReportDefinition.Sections[0];
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section2
        {
            get
            {
                return this.ReportDefinition.Sections[1];
            }
        }

        /// <summary>
        /// Sections are picked by position, not by the number in the name: Section12 is the third
        /// section (index 2), Section4 the fourth and Section5 the fifth.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section12
        {
            get
            {
                return this.ReportDefinition.Sections[2];
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section4
        {
            get
            {
                return this.ReportDefinition.Sections[3];
            }
        }

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public CrystalDecisions.CrystalReports.Engine.Section Section5
        {
            get
            {
                return this.ReportDefinition.Sections[4];
            }
        }
    }
}
