using UnityEngine;

/// <summary>
/// The player's script: walks towards targetpos, and gives the tutorial its click area back once it
/// arrives after a tutorial tap.
/// </summary>
public class Player : MonoBehaviour {
    public RaycastHit m_HitInfo;
    public Vector3 targetpos;
    /// <summary>
    /// Units per second.
    /// </summary>
    public float speed = 5f;

    void Awake ()
    {
        targetpos = transform.position;
    }

    public void SetPos (Vector3 pos)
    {
        targetpos = pos;
    }

    void Update ()
    {
        transform.position = Vector3.MoveTowards(transform.position, targetpos, speed * Time.deltaTime);
        // A tutorial tap hid the click area and the finger; nothing else shows them again.
        if (NewHelp.IsClick && Vector3.Distance(transform.position, targetpos) < 0.001f)
        {
            NewHelp.IsClick = false;
            NewHelp.instace.ccCanClickImage.SetActive(true);
            NewHelp.instace.ccfinger.SetActive(true);
            NewHelp.SetleftMaskImageColor(0.5f);
        }
    }
}
