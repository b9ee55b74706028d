/*
 * Extension methods that move a GameObject or Transform to one of nine screen anchors, optionally
 * inset by a pixel offset and using a given camera instead of Camera.main. Every overload forwards
 * to DoScreenPlacement, which converts the anchor's screen point to world space while keeping the
 * target's depth from the camera.
 */
using UnityEngine;

/// <summary>
/// The order follows a 3x3 grid read row by row from the top.
/// </summary>
public enum ScreenPosition { UpperLeft, UpperMiddle, UpperRight, Left, Middle, Right, LowerLeft, LowerMiddle, LowerRight }; //9 positions

public static class ScreenPlacementExtension
{
    public static void ScreenPlacement(this GameObject target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, Vector2.zero, renderingCamera);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, Camera.main);
    }

    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        DoScreenPlacement(target.transform, position, pixelsFromEdge, renderingCamera);
    }



    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        Vector3 vec = Vector3.zero;
        // ScreenToWorldPoint takes z as distance from the camera, so this is the target's z minus
        // the camera's. A camera at -10 and a target at 0 give 10, which keeps the target on its
        // current plane for a camera looking along +z.
        float zPos = -renderingCamera.transform.position.z + target.position.z;

        // Offsets push inward from the named edges: x from the left or right edge, y down from the
        // top or up from the bottom. On the middle column x adds to the right, and on the middle
        // row y subtracts, moving down.
        switch (position)
        {
            case ScreenPosition.UpperLeft:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division, so a 1081-pixel-wide screen puts the
                // middle column at 540.
                vec = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width / 2) + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.UpperRight:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.Left:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.Middle:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width / 2) + pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.Right:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, (Screen.height / 2) - pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.LowerLeft:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.LowerMiddle:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3((Screen.width / 2) + pixelsFromEdge.x, pixelsFromEdge.y, zPos));
                break;
            case ScreenPosition.LowerRight:
                vec = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zPos));
                break;
            // Any other value leaves vec at zero, which places the target at the world origin.
            default:
                break;
        }

        target.transform.position = vec;

    }
}
