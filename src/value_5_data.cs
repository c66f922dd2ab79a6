/// <summary>
/// Earning table of house 5: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_5_data
{
    public static int[][] Level =
    {
        new[] { 810, 8100 },
        new[] { 1013, 12960 },
        new[] { 1215, 20736 },
        new[] { 1418, 33178 },
        new[] { 1620, 53084 },
        new[] { 1823, 84935 },
        new[] { 2025, 135895 },
        new[] { 2228, 217433 },
        new[] { 2430, 347892 },
        new[] { 2633, 556628 },
        new[] { 2835, 890604 },
        new[] { 3038, 1424967 },
    };
}
