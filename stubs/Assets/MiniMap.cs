// Stand-in for the minimap asset (bl_MiniMap, bl_MiniMapItem): only the members src/ calls. Nothing
// is drawn; the map keeps the object it follows, and an item removed from the map is destroyed.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    // Removes the item from the map; the argument (at once or faded out) makes no difference here.
    public void DestroyItem(bool inmediate)
    {
        Destroy(this);
    }
}
