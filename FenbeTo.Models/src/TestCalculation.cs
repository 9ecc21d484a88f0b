/*
 * Three options with implicit values Best 0, Average 1 and Last 2.
 */
namespace FenbeTo.Models
{
    public enum TestCalculation
    {
        Best,
        Average,
        Last
    }
}
