using UnityEngine;

/// <summary>
/// The scene's root script. The cc* properties look up children by name on first use and cache the
/// result.
/// </summary>
public class Root : MonoBehaviour {
    public static Root instance = null;

    /// <summary>
    /// Filled in by the scene, as the Inspector does.
    /// </summary>
    public Player player;
    public Transform[] EnemiesTras;

    private GameObject mCanvas;
    private Transform mCanvasTransform;
    private Camera mUICamera_Camera;
    private Transform mPlayerTransform;

    public GameObject ccCanvas
    {
        get
        {
            if (!mCanvas)
            {
                mCanvas = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Canvas");
            }
            return mCanvas;
        }
    }

    public Transform ccCanvasTransform
    {
        get
        {
            if (!mCanvasTransform)
            {
                mCanvasTransform = ccCanvas.transform;
            }
            return mCanvasTransform;
        }
    }

    public Camera ccUICamera_Camera
    {
        get
        {
            if (mUICamera_Camera == null)
            {
                mUICamera_Camera = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "UICamera").GetComponent<Camera>();
            }
            return mUICamera_Camera;
        }
    }

    public Transform ccPlayerTransform
    {
        get
        {
            if (!mPlayerTransform)
            {
                mPlayerTransform = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "Player").transform;
            }
            return mPlayerTransform;
        }
    }

    void Awake ()
    {
        instance = this;
    }

    void Start ()
    {
        // NewHelp writes 3 when its last step shows; from then on the scene starts without it.
        if (UserData.GetIsNewHelp() < 3)
        {
            NewHelp.Create();
        }
    }
}
