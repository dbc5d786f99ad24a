/*
 * Walks every index combination of a multi-dimensional array like an odometer, starting with all
 * positions at zero.
 */
using System;

namespace System.ArrayExtensions;

class ArrayTraverse
{
    public int[] Position;
    private int[] maxLengths;
    public ArrayTraverse(Array array)
    {
            maxLengths = new int[array.Rank];
        for (int i = 0; i < array.Rank; ++i)
        {
                maxLengths[i] = array.GetLength(i) - 1;
        }
            Position = new int[array.Rank];
    }

    public bool Step()
    {
        for (int i = 0; i < Position.Length; ++i)
        {
            // Advances the lowest dimension that is not yet at its last index and resets all lower
            // dimensions to zero. It returns false once every position is at its maximum.
            if (Position[i] < maxLengths[i])
            
            {
                Position[i]++;
                for (int j = 0; j < i; j++)
                {
                    Position[j] = 0;
                    }
                return true;
            }
        }
        return false;
    }
 }
