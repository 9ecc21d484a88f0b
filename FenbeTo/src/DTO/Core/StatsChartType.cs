/*
 * Chart kinds, implicitly numbered from Radar as 0 through CustomGradient as 5.
 */
namespace FenbeTo.DTO.Core
{
    public enum StatsChartType
    {
        Radar,
        Pie,
        Bar,
        Polar,
        Line,
        CustomGradient,
    }
}
