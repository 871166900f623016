using UnityEngine;

public class Chest : MonoBehaviour {
    public UISprite ChestIcon;
    public UILabel ChestName;
    public UILabel CostKey;
}
