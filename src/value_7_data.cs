/// <summary>
/// Earning table of house 7: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_7_data
{
    public static int[][] Level =
    {
        new[] { 7290, 72900 },
        new[] { 9113, 116640 },
        new[] { 10935, 186624 },
        new[] { 12758, 298598 },
        new[] { 14580, 477757 },
        new[] { 16403, 764412 },
        new[] { 18225, 1223059 },
        new[] { 20048, 1956894 },
        new[] { 21870, 3131031 },
        new[] { 23693, 5009650 },
        new[] { 25515, 8015440 },
        new[] { 27338, 12824704 },
    };
}
