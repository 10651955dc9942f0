using UnityEngine;

/// <summary>
/// A node of the AI path (tagged AIPathObject): the node after it, the better line a skilled rider
/// takes, and the layers an AI rider's look-ahead ray treats as barriers.
/// </summary>
public class AIPathObjectScript : MonoBehaviour
{
    public GameObject NextPathObject;
    public GameObject BestPathObject;
    public LayerMask BarrierLayerMask;
}
