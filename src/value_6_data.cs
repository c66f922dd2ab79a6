/// <summary>
/// Earning table of house 6: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_6_data
{
    public static int[][] Level =
    {
        new[] { 2430, 24300 },
        new[] { 3038, 38880 },
        new[] { 3645, 62208 },
        new[] { 4253, 99533 },
        new[] { 4860, 159252 },
        new[] { 5468, 254804 },
        new[] { 6075, 407686 },
        new[] { 6683, 652298 },
        new[] { 7290, 1043677 },
        new[] { 7898, 1669883 },
        new[] { 8505, 2671813 },
        new[] { 9113, 4274901 },
    };
}
