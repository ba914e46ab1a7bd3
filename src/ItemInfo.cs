/// <summary>
/// Plain data holder: an item's score, hit-blocked flag, hit sound and type.
/// </summary>
public class ItemInfo : UnityEngine.MonoBehaviour {

    public int scores;
    public bool block;
    public string soundOnHit;
    public ItemType itemType;
}
