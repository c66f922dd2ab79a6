/// <summary>
/// Earning table of house 3: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_3_data
{
    public static int[][] Level =
    {
        new[] { 90, 900 },
        new[] { 113, 1440 },
        new[] { 135, 2304 },
        new[] { 158, 3686 },
        new[] { 180, 5898 },
        new[] { 203, 9437 },
        new[] { 225, 15099 },
        new[] { 248, 24159 },
        new[] { 270, 38655 },
        new[] { 293, 61848 },
        new[] { 315, 98956 },
        new[] { 338, 158330 },
    };
}
