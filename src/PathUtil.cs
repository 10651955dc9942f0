/*
 * Locations of the app's files.
 */
using System;
using UnityEngine;

public class PathUtil
{
    /// File URI of the app's content folder, e.g. file://localhost/.../Resources/
    public static Uri AppContentDataUri
    {
        get
        {
            return new Uri("file://localhost" + Application.dataPath + "/");
        }
    }
}
