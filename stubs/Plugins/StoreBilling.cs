// Stand-in for the phone store's billing service. No store is reached and nothing is paid: every
// purchase answers unpaid, unless a test's own call has set answerPaid (internal to the tests).
using System;

public static class StoreBilling
{
    internal static bool answerPaid;

    /// <summary>True when the item was paid for.</summary>
    public static bool Purchase(string sku)
    {
        Console.WriteLine("Purchase " + sku + ": " + (answerPaid ? "paid" : "unpaid"));
        return answerPaid;
    }
}
