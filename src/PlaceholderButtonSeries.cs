/*
 * Holds a list of series item buttons and a button prefab set in the inspector; Awake calls a
 * LoadControls with an empty body.
 */
#region

using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class PlaceholderButtonSeries : MonoBehaviour
{
    public List<ButtonSeriesItem> buttonsList;
    public Object prefabButtonObject;

    // Use this for initialization
    private void Awake()
    {
        LoadControls();
    }

    private void LoadControls()
    {
    }
}
