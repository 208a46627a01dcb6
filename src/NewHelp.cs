/*
 * A step-by-step tutorial overlay that tells the player where to tap and moves the player for
 * them. Create builds one shared instance under the root canvas, and its lazy getters find named
 * child objects on first use and cache their components. Each tap on the clickable image runs
 * ClickButton, which picks a target from the step counter, sends the player there, hides the
 * prompt and nearly clears the dim mask. Update waits for the third step, saved progress 2 and the
 * player arriving near the target, then saves progress 3 and shows the prompt again over enemy 0.
 * Create must run first, because the static helpers and Update work through the shared instance.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class NewHelp : MonoBehaviour {
    /// <summary>
    /// The one shared overlay, assigned only by Create. SetleftMaskImageColor and Update read
    /// through it, so it must be set before either of them runs.
    /// </summary>
    public static NewHelp instace =null;

    private GameObject mNewHelp;
    private Transform mNewHelpTransform;
    private RectTransform mNewHelp_RectTransform;
    private Canvas mNewHelp_Canvas;
    private GraphicRaycaster mNewHelp_GraphicRaycaster;
    private GameObject mleft;
    private Transform mleftTransform;
    private RectTransform mleft_RectTransform;
    private CanvasRenderer mleft_CanvasRenderer;
    private MaskImage mleft_MaskImage;
    private GameObject mCanClickImage;
    private Transform mCanClickImageTransform;
    private RectTransform mCanClickImage_RectTransform;
    private CanvasRenderer mCanClickImage_CanvasRenderer;
    private Image mCanClickImage_Image;
    private Button mCanClickImage_Button;
    private GameObject mfinger;
    private Transform mfingerTransform;
    private RectTransform mfinger_RectTransform;
    private CanvasRenderer mfinger_CanvasRenderer;
    private Image mfinger_Image;
    private Canvas mfinger_Canvas;
    private Animator mfinger_Animator;
    private GameObject mfingerText;
    private Transform mfingerTextTransform;
    private RectTransform mfingerText_RectTransform;
    private CanvasRenderer mfingerText_CanvasRenderer;
    private Text mfingerText_Text;
    private GameObject mmovefinger;
    private Transform mmovefingerTransform;
    private RectTransform mmovefinger_RectTransform;
    private CanvasRenderer mmovefinger_CanvasRenderer;
    private Image mmovefinger_Image;
    private Canvas mmovefinger_Canvas;
    private GameObject mmovetips;
    private Transform mmovetipsTransform;
    private RectTransform mmovetips_RectTransform;
    private CanvasRenderer mmovetips_CanvasRenderer;
    private Text mmovetips_Text;

    /// <summary>
    /// The tap counter that picks the move target. ClickButton raises it from 0 to 1 and from 1 to
    /// 2, and after that it stays at 2. Update only acts when it is 2.
    /// </summary>
    int mStep = 0;

    /// <summary>
    /// ClickButton sets this to true on every tap, and nothing in this class sets it back to false.
    /// </summary>
    public static bool IsClick = false;
    /// <summary>
    /// The fixed target for the second tap. Create assigns it only when it builds the instance.
    /// </summary>
    public static Vector3 secondPos;

    /// <summary>
    /// Each getter checks its field and fills it only while it is empty, so the lookup runs once.
    /// For Unity objects the null test also treats a destroyed object as empty, so a destroyed
    /// child is looked up again.
    /// </summary>
    public GameObject ccNewHelp
    {
        get
        {
            if (!mNewHelp)
            {
                mNewHelp = gameObject;
            }
            return mNewHelp;
        }
    }

    public Transform ccNewHelpTransform
    {
        get
        {
            if (!mNewHelpTransform)
            {
                mNewHelpTransform = ccNewHelp.transform;
            }
            return mNewHelpTransform;
        }
    }

    public RectTransform ccNewHelp_RectTransform
    {
        get
        {
            if (mNewHelp_RectTransform == null)
            {
                mNewHelp_RectTransform = ccNewHelp.GetComponent<RectTransform>();
            }
            return mNewHelp_RectTransform;
        }
    }

    public Canvas ccNewHelp_Canvas
    {
        get
        {
            if (mNewHelp_Canvas == null)
            {
                mNewHelp_Canvas = ccNewHelp.GetComponent<Canvas>();
            }
            return mNewHelp_Canvas;
        }
    }

    public GraphicRaycaster ccNewHelp_GraphicRaycaster
    {
        get
        {
            if (mNewHelp_GraphicRaycaster == null)
            {
                mNewHelp_GraphicRaycaster = ccNewHelp.GetComponent<GraphicRaycaster>();
            }
            return mNewHelp_GraphicRaycaster;
        }
    }

    /// <summary>
    /// Finds the child named "left" anywhere below this object. Because the name is matched as
    /// written, renaming that child in the prefab means changing this string too. The component
    /// getters below all build on this lookup.
    /// </summary>
    public GameObject ccleft
    {
        get
        {
            if (!mleft)
            {
                mleft = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "left");
            }
            return mleft;
        }
    }

    public Transform ccleftTransform
    {
        get
        {
            if (!mleftTransform)
            {
                mleftTransform = ccleft.transform;
            }
            return mleftTransform;
        }
    }

    public RectTransform ccleft_RectTransform
    {
        get
        {
            if (mleft_RectTransform == null)
            {
                mleft_RectTransform = ccleft.GetComponent<RectTransform>();
            }
            return mleft_RectTransform;
        }
    }

    public CanvasRenderer ccleft_CanvasRenderer
    {
        get
        {
            if (mleft_CanvasRenderer == null)
            {
                mleft_CanvasRenderer = ccleft.GetComponent<CanvasRenderer>();
            }
            return mleft_CanvasRenderer;
        }
    }

    /// <summary>
    /// This mask's alpha is the only value this class changes on the "left" object. Start and
    /// Update set it to 0.5, and ClickButton lowers it to 1/255.
    /// </summary>
    public MaskImage ccleft_MaskImage
    {
        get
        {
            if (mleft_MaskImage == null)
            {
                mleft_MaskImage = ccleft.GetComponent<MaskImage>();
            }
            return mleft_MaskImage;
        }
    }

    public GameObject ccCanClickImage
    {
        get
        {
            if (!mCanClickImage)
            {
                mCanClickImage = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "CanClickImage");
            }
            return mCanClickImage;
        }
    }

    public Transform ccCanClickImageTransform
    {
        get
        {
            if (!mCanClickImageTransform)
            {
                mCanClickImageTransform = ccCanClickImage.transform;
            }
            return mCanClickImageTransform;
        }
    }

    public RectTransform ccCanClickImage_RectTransform
    {
        get
        {
            if (mCanClickImage_RectTransform == null)
            {
                mCanClickImage_RectTransform = ccCanClickImage.GetComponent<RectTransform>();
            }
            return mCanClickImage_RectTransform;
        }
    }

    public CanvasRenderer ccCanClickImage_CanvasRenderer
    {
        get
        {
            if (mCanClickImage_CanvasRenderer == null)
            {
                mCanClickImage_CanvasRenderer = ccCanClickImage.GetComponent<CanvasRenderer>();
            }
            return mCanClickImage_CanvasRenderer;
        }
    }

    public Image ccCanClickImage_Image
    {
        get
        {
            if (mCanClickImage_Image == null)
            {
                mCanClickImage_Image = ccCanClickImage.GetComponent<Image>();
            }
            return mCanClickImage_Image;
        }
    }

    /// <summary>
    /// Start attaches ClickButton to this button, so every tap on the clickable image goes through
    /// that one handler.
    /// </summary>
    public Button ccCanClickImage_Button
    {
        get
        {
            if (mCanClickImage_Button == null)
            {
                mCanClickImage_Button = ccCanClickImage.GetComponent<Button>();
            }
            return mCanClickImage_Button;
        }
    }

    /// <summary>
    /// The finger and the clickable image are shown and hidden together, and Update gives both the
    /// same position.
    /// </summary>
    public GameObject ccfinger
    {
        get
        {
            if (!mfinger)
            {
                mfinger = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "finger");
            }
            return mfinger;
        }
    }

    public Transform ccfingerTransform
    {
        get
        {
            if (!mfingerTransform)
            {
                mfingerTransform = ccfinger.transform;
            }
            return mfingerTransform;
        }
    }

    public RectTransform ccfinger_RectTransform
    {
        get
        {
            if (mfinger_RectTransform == null)
            {
                mfinger_RectTransform = ccfinger.GetComponent<RectTransform>();
            }
            return mfinger_RectTransform;
        }
    }

    public CanvasRenderer ccfinger_CanvasRenderer
    {
        get
        {
            if (mfinger_CanvasRenderer == null)
            {
                mfinger_CanvasRenderer = ccfinger.GetComponent<CanvasRenderer>();
            }
            return mfinger_CanvasRenderer;
        }
    }

    public Image ccfinger_Image
    {
        get
        {
            if (mfinger_Image == null)
            {
                mfinger_Image = ccfinger.GetComponent<Image>();
            }
            return mfinger_Image;
        }
    }

    public Canvas ccfinger_Canvas
    {
        get
        {
            if (mfinger_Canvas == null)
            {
                mfinger_Canvas = ccfinger.GetComponent<Canvas>();
            }
            return mfinger_Canvas;
        }
    }

    public Animator ccfinger_Animator
    {
        get
        {
            if (mfinger_Animator == null)
            {
                mfinger_Animator = ccfinger.GetComponent<Animator>();
            }
            return mfinger_Animator;
        }
    }

    public GameObject ccfingerText
    {
        get
        {
            if (!mfingerText)
            {
                mfingerText = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "fingerText");
            }
            return mfingerText;
        }
    }

    public Transform ccfingerTextTransform
    {
        get
        {
            if (!mfingerTextTransform)
            {
                mfingerTextTransform = ccfingerText.transform;
            }
            return mfingerTextTransform;
        }
    }

    public RectTransform ccfingerText_RectTransform
    {
        get
        {
            if (mfingerText_RectTransform == null)
            {
                mfingerText_RectTransform = ccfingerText.GetComponent<RectTransform>();
            }
            return mfingerText_RectTransform;
        }
    }

    public CanvasRenderer ccfingerText_CanvasRenderer
    {
        get
        {
            if (mfingerText_CanvasRenderer == null)
            {
                mfingerText_CanvasRenderer = ccfingerText.GetComponent<CanvasRenderer>();
            }
            return mfingerText_CanvasRenderer;
        }
    }

    public Text ccfingerText_Text
    {
        get
        {
            if (mfingerText_Text == null)
            {
                mfingerText_Text = ccfingerText.GetComponent<Text>();
            }
            return mfingerText_Text;
        }
    }

    public GameObject ccmovefinger
    {
        get
        {
            if (!mmovefinger)
            {
                mmovefinger = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "movefinger");
            }
            return mmovefinger;
        }
    }

    public Transform ccmovefingerTransform
    {
        get
        {
            if (!mmovefingerTransform)
            {
                mmovefingerTransform = ccmovefinger.transform;
            }
            return mmovefingerTransform;
        }
    }

    public RectTransform ccmovefinger_RectTransform
    {
        get
        {
            if (mmovefinger_RectTransform == null)
            {
                mmovefinger_RectTransform = ccmovefinger.GetComponent<RectTransform>();
            }
            return mmovefinger_RectTransform;
        }
    }

    public CanvasRenderer ccmovefinger_CanvasRenderer
    {
        get
        {
            if (mmovefinger_CanvasRenderer == null)
            {
                mmovefinger_CanvasRenderer = ccmovefinger.GetComponent<CanvasRenderer>();
            }
            return mmovefinger_CanvasRenderer;
        }
    }

    public Image ccmovefinger_Image
    {
        get
        {
            if (mmovefinger_Image == null)
            {
                mmovefinger_Image = ccmovefinger.GetComponent<Image>();
            }
            return mmovefinger_Image;
        }
    }

    public Canvas ccmovefinger_Canvas
    {
        get
        {
            if (mmovefinger_Canvas == null)
            {
                mmovefinger_Canvas = ccmovefinger.GetComponent<Canvas>();
            }
            return mmovefinger_Canvas;
        }
    }

    public GameObject ccmovetips
    {
        get
        {
            if (!mmovetips)
            {
                mmovetips = WJUtils.FindGameObjectByNameInAllChildren(gameObject, "movetips");
            }
            return mmovetips;
        }
    }

    public Transform ccmovetipsTransform
    {
        get
        {
            if (!mmovetipsTransform)
            {
                mmovetipsTransform = ccmovetips.transform;
            }
            return mmovetipsTransform;
        }
    }

    public RectTransform ccmovetips_RectTransform
    {
        get
        {
            if (mmovetips_RectTransform == null)
            {
                mmovetips_RectTransform = ccmovetips.GetComponent<RectTransform>();
            }
            return mmovetips_RectTransform;
        }
    }

    public CanvasRenderer ccmovetips_CanvasRenderer
    {
        get
        {
            if (mmovetips_CanvasRenderer == null)
            {
                mmovetips_CanvasRenderer = ccmovetips.GetComponent<CanvasRenderer>();
            }
            return mmovetips_CanvasRenderer;
        }
    }

    public Text ccmovetips_Text
    {
        get
        {
            if (mmovetips_Text == null)
            {
                mmovetips_Text = ccmovetips.GetComponent<Text>();
            }
            return mmovetips_Text;
        }
    }

    /// <summary>
    /// Builds the overlay only on the first call. It instantiates the prefab under the root canvas,
    /// adds this component and assigns secondPos. Later calls return the same instance and do not
    /// touch secondPos again.
    /// </summary>
    public static NewHelp Create()
    {
        if (instace == null)
        {
            instace = Common.InstantiateDump("UI/Prefab/NewHelp", Root.instance.ccCanvas).AddComponent<NewHelp>();
            secondPos = new Vector3(3, 0, 6);
        }
        return instace;
    }

    /// <summary>
    /// Runs once, after Create has assigned instace, so SetleftMaskImageColor can reach the mask
    /// through it here. Adding the listener here instead of in ClickButton keeps the handler from
    /// being registered more than once.
    /// </summary>
    void Start () {

        ccCanClickImage_Button.onClick.AddListener(ClickButton);
        // Starts the mask at half alpha, which dims the area until the first tap.
        SetleftMaskImageColor(0.5f);

    }
    /// <summary>
    /// Picks the move target from mStep. For example, the first tap goes to EnemiesTras[1].position
    /// and mStep becomes 1. The second tap goes to secondPos (3, 0, 6) and mStep becomes 2. Every
    /// later tap goes to EnemiesTras[0].position.
    /// </summary>
    private void ClickButton ()
    {
        if(mStep == 0)
        {
            // The target is stored in m_HitInfo.point first and then passed to SetPos, so the hit
            // point and the player's move always hold the same position.
            Root.instance.player.m_HitInfo.point = Root.instance.EnemiesTras[1].position;
            Root.instance.player.SetPos(Root.instance.player.m_HitInfo.point);
            mStep += 1;
        }
       else if (mStep == 1)
        {
            Root.instance.player.m_HitInfo.point = secondPos;
            Root.instance.player.SetPos(Root.instance.player.m_HitInfo.point);
            mStep += 1;
        }
        else
        {
            // mStep stays 2 here, so any further tap also lands on EnemiesTras[0].
            Root.instance.player.m_HitInfo.point = Root.instance.EnemiesTras[0].position;
            Root.instance.player.SetPos(Root.instance.player.m_HitInfo.point);
        }


        // This runs after every branch. The image and finger are hidden so the player cannot tap
        // again until something shows them. In this class only Update shows them again, and only
        // at mStep 2.
        IsClick = true;
        ccCanClickImage.SetActive(false);
        ccfinger.SetActive(false);

        // Color is a struct, so the alpha is changed on a copy and then assigned back. Writing to
        // .color.a directly would not compile.
        Color leftColor = ccleft_MaskImage.color;
        // This lowers the mask to 1 of 255 alpha levels, so it is almost invisible but not fully
        // transparent.
        leftColor.a = 1f / 255f;
        ccleft_MaskImage.color = leftColor;

    }
	/// <summary>
	/// Checked every frame, but it acts only when all three conditions hold. For example, with the
	/// player at (3, 0, 5.5) and targetpos at (3, 0, 6) the distance is 0.5, which is under 1, so
	/// the block runs.
	/// </summary>
	void Update () 
	{
        // UserData.GetIsNewHelp() reads the saved tutorial progress. Requiring it to be 2 ties
        // this step to saved state as well as to the in-memory tap counter.
        if(mStep == 2 && UserData.GetIsNewHelp() == 2 && Vector3.Distance(Root.instance.ccPlayerTransform.position, Root.instance.player.targetpos) < 1f)
        {
            // mStep stays 2 after this step. Moving saved progress to 3 is the only thing that
            // keeps this block from running again each frame.
            UserData.IsNewHelp.SetValue(3, true);
            // The enemy goes from world space to screen space with the main camera, then into the
            // canvas's local space with the UI camera. This puts the marker over the enemy on
            // screen.
            Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(Camera.main, Root.instance.EnemiesTras[0].position);
            // Receives the enemy's point in the canvas RectTransform's own local space. The UI
            // camera is passed so the conversion also works when the canvas is rendered by a
            // camera.
            Vector2 finPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(Root.instance.ccCanvasTransform as RectTransform, screenPoint, Root.instance.ccUICamera_Camera, out finPoint);
            // The point is relative to the canvas, but it is written to localPosition, which is
            // relative to each object's own parent. The two objects line up with the enemy only
            // while their parents share the canvas's origin and scale.
            instace.ccCanClickImageTransform.localPosition = new Vector3(finPoint.x, finPoint.y, 0);
            instace.ccfingerTransform.localPosition = new Vector3(finPoint.x, finPoint.y, 0);
            // Shows the prompt again over enemy 0, which lets the player make the next tap.
            instace.ccfinger.SetActive(true);
             instace.ccCanClickImage.SetActive(true);
            // Puts back the half-alpha dim that ClickButton lowered to 1/255.
            SetleftMaskImageColor(0.5f);
        }
    }

    /// <summary>
    /// Changes only the alpha and keeps the mask's RGB. It goes through the static instace, so
    /// calling it before Create has run throws a NullReferenceException.
    /// </summary>
    public static void SetleftMaskImageColor(float a)
    {
        Color leftColor = instace.ccleft_MaskImage.color;
        leftColor.a = a;
        instace.ccleft_MaskImage.color = leftColor;
    }
    
}
