/// <summary>
/// Earning table of house 4: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_4_data
{
    public static int[][] Level =
    {
        new[] { 270, 2700 },
        new[] { 338, 4320 },
        new[] { 405, 6912 },
        new[] { 473, 11059 },
        new[] { 540, 17695 },
        new[] { 608, 28312 },
        new[] { 675, 45298 },
        new[] { 743, 72478 },
        new[] { 810, 115964 },
        new[] { 878, 185543 },
        new[] { 945, 296868 },
        new[] { 1013, 474989 },
    };
}
