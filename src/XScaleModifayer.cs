using UnityEngine;

/**
 * Scales a sprite, rectangle, or box so that its width becomes a percentage of the screen width.
 * 
 */
public class XScaleModifayer : MonoBehaviour
{

    public bool scaleDownOnly;
    public bool calulateStartOnly;
    public float XMaxSize = 10;

    // Use this for initialization
    void Awake()
    {
        Calculate();
    }

    void FixedUpdate()
    {
        if (!calulateStartOnly)
        {
            Calculate();
        }
    }

    public void Calculate()
    {
        
        Rect rect = PreviewScreenUtil.getObjectBounds(gameObject);

        // XMaxSize is a percentage of screen width. For example, 1080 pixels at 10 gives 108.
        float desiredWidth = (Screen.width / 100f) * XMaxSize;
        // With scaleDownOnly, narrower objects keep their size, but wider ones still shrink.
        if (rect.width < desiredWidth && scaleDownOnly)
        {
            return;
        }
        float ratio = desiredWidth / rect.width;


        var currScale = transform.localScale;
        transform.localScale = currScale * ratio;
    }


}
