using UnityEngine;

public class KeepOnbjectOnLoad : MonoBehaviour {

    static bool created = false;

    // Use this for initialization
    void Start () {

        // Static flag: the first instance persists across scene loads and every later copy
        // destroys itself.
        if (!created) {
            DontDestroyOnLoad(this.gameObject);
            created = true;
        } else
        {
            Destroy(this.gameObject);
        }
	}

    public void DestroyThisNow()
    {
        // Lets the next scene's copy persist in its place.
        created = false;
        Destroy(this.gameObject);
    }
}
