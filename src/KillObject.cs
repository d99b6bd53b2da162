using UnityEngine;

public class KillObject : MonoBehaviour
{
    public float KillTime = 4f;

    // Use this for initialization
    void Start()
    {
        // Removes this object KillTime seconds after it starts (4 seconds by default).
        Destroy(this.gameObject, KillTime);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
