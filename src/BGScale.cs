/*
 * Stretches this object's sprite to exactly cover the main orthographic camera's view, and
 * publishes half the view's width and height in camSize.
 */
using UnityEngine;

public class BGScale : MonoBehaviour
{
    public static Vector2 camSize;
    void Start()
    {
        SpriteRenderer mySpriteRenderer = GetComponent<SpriteRenderer>();
        Vector3 theScale = transform.localScale;

        float spriteHeight = mySpriteRenderer.bounds.size.y;
        float spriteWidth = mySpriteRenderer.bounds.size.x;

        float cameraHeight = Camera.main.orthographicSize * 2;
        // Multiplying before dividing keeps this a float division; for example, an
        // orthographicSize of 5 on 1920x1080 gives a view 10 high and 17.78 wide, so camSize is
        // (8.89, 5).
        float cameraWidth = cameraHeight * Screen.width / Screen.height;
        camSize = new Vector2(cameraWidth/2,cameraHeight/2);

        theScale.y = cameraHeight / spriteHeight;
        theScale.x = cameraWidth / spriteWidth;

        transform.localScale = theScale;
    }
} 
