/*
 * Builds the career series list once on Awake, and only when GameGlobal.isReady. It instantiates
 * one container panel per filtered event container, stacked downward, and one item button per
 * event inside each panel. Each panel gets a 1-based index that PanelButtonSeries compares with
 * the current selection. Nothing is built if placeholderSeries or the container prefab is unset.
 */
#region

using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

#endregion

public class PanelSeriesList : MonoBehaviour
{
    public PlaceholderSeries placeholderSeries;
    public Object prefabSeriesListContainerObject;
    public Object prefabSeriesListItemObject;
    public List<GameCareerEvent> events;
    public List<GameCareerEventContainer> eventListFiltered;
    public float currentYPosition;
    public float currentItemHeight = 13;

    // Use this for initialization
    private void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (GameGlobal.isReady)
        {
            LoadData();
            LoadControls();
        }
    }

    private void LoadData()
    {
        events = GameCareers.Current.GetAllEvents();
        // Only the filtered containers drive the layout below.
        eventListFiltered = GameCareers.Current.GetAllEventsFiltered();
    }

    private void LoadControls()
    {
        if (placeholderSeries != null && prefabSeriesListContainerObject != null)
        {
            int i = 0;
            foreach (GameCareerEventContainer eventContainer in eventListFiltered)
            {
                LogUtil.Log("container:" + eventContainer.name);
                // Rows stack downward: with a height of 13, container 0 sits at y 0, container 1
                // at y -13 and container 2 at y -26; x is always 4.8.
                Vector3 v = new Vector3(4.8f, i * -currentItemHeight, 0f);
                i = i + 1;
                GameObject go = Instantiate(prefabSeriesListContainerObject, v, Quaternion.identity) as GameObject;
                PanelButtonSeries panelButtonSeries = go.GetComponent<PanelButtonSeries>();
                // i was already incremented, so indices run 1, 2, 3 and so on.
                panelButtonSeries.index = i;
                if (placeholderSeries.IsReady() && panelButtonSeries.IsReady())
                {
                    panelButtonSeries.gameObject.transform.parent = placeholderSeries.gameObject.transform;
                }
                int j = 0;
                foreach (GameCareerEvent careerEvent in eventContainer.events)
                {
                    GameObject itemObject = Instantiate(prefabSeriesListItemObject, new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
                    ButtonSeriesItem buttonSeriesItem = itemObject.GetComponent<ButtonSeriesItem>();
                    LogUtil.Log("panelButtonSeries:" + panelButtonSeries.name);
                    if (buttonSeriesItem.IsReady() && panelButtonSeries.IsReady())
                    {
                        buttonSeriesItem.gameObject.transform.parent = panelButtonSeries.gameObject.transform;
                        buttonSeriesItem.LoadCareerEventData(careerEvent);
                        // Items step 4.1 downward, starting 4.1 above their row: for a row at y
                        // -13 the items land at -8.9, -13 and -17.1. j advances only for items
                        // that were parented, so a skipped item leaves no gap.
                        buttonSeriesItem.gameObject.transform.position = new Vector3(4.8f, j * -4.1f + v.y + 4.1f, 0f);
                        j = j + 1;
                    }
                }
            }
        }
    }
}
