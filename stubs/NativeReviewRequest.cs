// Stand-in for the app store's review prompt: writes `review requested` to standard output.
public static class NativeReviewRequest
{
    public static void RequestReview() => System.Console.WriteLine("review requested");
}
