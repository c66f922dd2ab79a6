/// <summary>
/// Earning table of house 2: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_2_data
{
    public static int[][] Level =
    {
        new[] { 30, 300 },
        new[] { 38, 480 },
        new[] { 45, 768 },
        new[] { 53, 1229 },
        new[] { 60, 1966 },
        new[] { 68, 3146 },
        new[] { 75, 5033 },
        new[] { 83, 8053 },
        new[] { 90, 12885 },
        new[] { 98, 20616 },
        new[] { 105, 32985 },
        new[] { 113, 52777 },
    };
}
