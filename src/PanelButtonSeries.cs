/*
 * Scales its own object with an iTween bounce each time the global series selection changes: full
 * size when the selection plus one equals index, 0.7 otherwise. Because lastSeriesIndex starts at
 * -99, the first Update always applies one of the two scales.
 */
#region

using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class PanelButtonSeries : MonoBehaviour
{
    public List<PlaceholderButtonSeries> seriesButtonList;
    public int index;
    public int lastIndex;
    public int lastSeriesIndex = -99;


    // Use this for initialization
    private void Awake()
    {
        LoadControls();
    }

    private void LoadControls()
    {
    }

    private void Update()
    {
        if (GameDatas.Current.currentSeriesSetIndex != lastSeriesIndex)
        {
            lastSeriesIndex = GameDatas.Current.currentSeriesSetIndex;
            // PanelSeriesList assigns index starting at 1, so selection 0 matches the panel whose
            // index is 1.
            if (lastSeriesIndex + 1 != index)
            {
                gameObject.ScaleTo(new Vector3(0.7f, 0.7f, 0.7f), 0.5f, 0.2f, EaseType.easeOutBounce);
            }
            else
            {
                gameObject.ScaleTo(new Vector3(1.0f, 1.0f, 1.0f), 0.5f, 0.2f, EaseType.easeOutBounce);
            }
        }
    }
}
