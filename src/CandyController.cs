/*
 * Keeps one static count of swept candies for the whole app run: IncreaseCandiesSwept adds to it
 * and GetCandiesSwept reads it.
 */
using UnityEngine;

public static class CandyController
{
   private static int candiesSwept;

    public static void IncreaseCandiesSwept(int count)
    {
        candiesSwept += count;
    }

    public static int GetCandiesSwept()
    {
        return candiesSwept;
    }
}
