// Stand-in for CrystalDecisions.Shared (Crystal Reports, no build for Mono): the kinds of the
// report stand-in's sections.
namespace CrystalDecisions.Shared
{
	public enum AreaSectionKind
	{
		ReportHeader = 1,
		PageHeader = 2,
		GroupHeader = 3,
		Detail = 4,
		GroupFooter = 5,
		PageFooter = 7,
		ReportFooter = 8,
	}
}
