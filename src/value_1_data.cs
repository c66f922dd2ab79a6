/// <summary>
/// Earning table of house 1: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_1_data
{
    public static int[][] Level =
    {
        new[] { 10, 100 },
        new[] { 13, 160 },
        new[] { 15, 256 },
        new[] { 18, 410 },
        new[] { 20, 655 },
        new[] { 23, 1049 },
        new[] { 25, 1678 },
        new[] { 28, 2684 },
        new[] { 30, 4295 },
        new[] { 33, 6872 },
        new[] { 35, 10995 },
        new[] { 38, 17592 },
    };
}
