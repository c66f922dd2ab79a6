/// <summary>
/// Earning table of house 9: row L is earning level L, { money a car pays, cost of the upgrade to L+1 }.
/// </summary>
public static class value_9_data
{
    public static int[][] Level =
    {
        new[] { 65610, 656100 },
        new[] { 82013, 1049760 },
        new[] { 98415, 1679616 },
        new[] { 114818, 2687386 },
        new[] { 131220, 4299817 },
        new[] { 147623, 6879707 },
        new[] { 164025, 11007531 },
        new[] { 180428, 17612050 },
        new[] { 196830, 28179280 },
        new[] { 213233, 45086849 },
        new[] { 229635, 72138958 },
        new[] { 246038, 115422333 },
    };
}
