/// <summary>
/// Earning table of house 10: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_10_data
{
    public static int[][] Level =
    {
        new[] { 196830, 1968300 },
        new[] { 246038, 3149280 },
        new[] { 295245, 5038848 },
        new[] { 344453, 8062157 },
        new[] { 393660, 12899451 },
        new[] { 442868, 20639121 },
        new[] { 492075, 33022594 },
        new[] { 541283, 52836151 },
        new[] { 590490, 84537841 },
        new[] { 639698, 135260546 },
        new[] { 688905, 216416874 },
        new[] { 738113, 346266998 },
    };
}
