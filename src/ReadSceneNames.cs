/*
 * Returns a new empty list on every call; it reads nothing.
 */
using System.Collections.Generic;

public static class ReadSceneNames 
{
    public static List<string> ReadNames()
    {
        return new List<string>();
    }
}
