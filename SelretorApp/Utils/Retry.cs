/*
 * Runs a synchronous or asynchronous delegate again after any exception, pausing longer as
 * attempts accumulate. It returns the first successful result, or default once the attempts run
 * out.
 */
namespace SelretorApp.Utils;

internal class Retry
{
    /// <summary>
    /// Maps the zero-based attempt index to a pause in milliseconds: attempts 0 and 1 wait 500,
    /// attempts 2 to 9 wait 1000, and later attempts wait 2000.
    /// </summary>
    private static int SleepDuration(int i)
    {
        if (i < 2)
            return 500;
        if (i < 10)
            return 1000;
        return 2000;
    }

    /// <summary>
    /// NumTries = 0 for ever
    /// </summary>
    public static T? Do<T>(Func<T> func, int NumTries = 3)
    {
        // When NumTries is 0, the condition stays true, so the loop repeats until func succeeds.
        for (var i = 0; i < NumTries || NumTries == 0; i++)
        {
            try
            {
                return func.Invoke();
            }
            catch (Exception)
            {
                Thread.Sleep(SleepDuration(i));
            }
        }

        return default;
    }

    public static async Task<T?> DoAsync<T>(Func<Task<T>> func, int NumTries = 3)
    {
        for (var i = 0; i < NumTries || NumTries == 0; i++)
        {
            try
            {
                return await func.Invoke();
            }
            catch (Exception ex)
            {
                await Task.Delay(SleepDuration(i));
            }
        }

        return default;
    }
}
