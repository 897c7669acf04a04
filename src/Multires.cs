/*
 * Stretches this sprite's width and x position to fit the current screen's aspect ratio, measured
 * against an 800×480 reference, and forces landscape orientation. The factor is
 * (480/800)·(width/height). On 800×480 it is 1; on 1920×1080 it is 0.6·1.778 ≈ 1.067, so a local x
 * scale of 3 becomes 3.2.
 */
using UnityEngine;

public class Multires : MonoBehaviour {

    float referenceWidth, referenceHeight;

    SpriteRenderer render;


    // Use this for initialization
    void Start()
    {

        referenceWidth = 800;
        referenceHeight = 480;

        float screenWidth, screenHeight;

        screenWidth = Screen.width;
        screenHeight = Screen.height;

        Screen.orientation = ScreenOrientation.LandscapeLeft;

        render = GetComponent<SpriteRenderer>();

       Vector3 size = Camera.main.WorldToScreenPoint(render.transform.localScale);

       //Calculate object sizes
       //________________Calculate sizes_____________

       float localX = transform.localScale.x;
       float newLocalX = localX * referenceHeight / referenceWidth * screenWidth / screenHeight;

       transform.localScale = new Vector3(newLocalX,transform.localScale.y,transform.localScale.z);

       //________________End______________________

       //Calculate objects positions
       //________________Calculate positions______________

       float newPosX = transform.localPosition.x * referenceHeight / referenceWidth * screenWidth / screenHeight;
       // Position uses the same factor, so an object at x 5 moves to about 5.33 on a 1920×1080
       // screen.
       transform.localPosition = new Vector3(newPosX,transform.localPosition.y,transform.localPosition.z);

       //______________End_____________________
    }
}
