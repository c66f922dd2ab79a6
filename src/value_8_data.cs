/// <summary>
/// Earning table of house 8: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_8_data
{
    public static int[][] Level =
    {
        new[] { 21870, 218700 },
        new[] { 27338, 349920 },
        new[] { 32805, 559872 },
        new[] { 38273, 895795 },
        new[] { 43740, 1433272 },
        new[] { 49208, 2293236 },
        new[] { 54675, 3669177 },
        new[] { 60143, 5870683 },
        new[] { 65610, 9393093 },
        new[] { 71078, 15028950 },
        new[] { 76545, 24046319 },
        new[] { 82013, 38474111 },
    };
}
