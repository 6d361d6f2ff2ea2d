// Stand-in for the in-app store (billing): a purchase answers unpaid. Only a test's own call to
// AnswerPaidInTest makes it answer paid; no start, setting or other stand-in does.
public static class Store
{
    static bool paid;

    /// <summary>Asks the store to sell the product; true only when it was paid.</summary>
    public static bool Buy(string product)
    {
        System.Console.WriteLine($"store: {product} {(paid ? "paid" : "not paid")}");
        return paid;
    }

    /// <summary>For tests only: the store answers paid from now on, or unpaid again.</summary>
    public static void AnswerPaidInTest(bool answer) => paid = answer;
}
