using UnityEngine;

/// <summary>
/// An item a monster dropped, lying where it died.
/// </summary>
public class CDropItem : MonoBehaviour
{
    public stDropItem sDropItem;
}
