using UnityEngine;

public class Multires : MonoBehaviour {

    float x, y;

    SpriteRenderer render;


    // Use this for initialization
    void Start()
    {

        x = 800;
        y = 480;

        float pos_x, pos_y;

        pos_x = Screen.width;
        pos_y = Screen.height;

        Screen.orientation = ScreenOrientation.LandscapeLeft;

        render = (SpriteRenderer)gameObject.GetComponent<SpriteRenderer>().GetComponent<Renderer>();

       Vector3 size = Camera.main.WorldToScreenPoint(render.transform.localScale);

       //Calculate object sizes
       //________________Calculate sizes_____________

       float localX = base.transform.localScale.x;
       float localY = base.transform.localScale.y;
       // Width is scaled by the screen aspect relative to 800x480. At 1920x1080 this is 0.6 ×
       // 1.778 = 1.067, about 7% wider. Y scale is kept.
       float newLocalX = localX * 480f / 800f * pos_x / pos_y;
       float newLocalY = localY * 800f / 480f * pos_x / pos_y;

       base.transform.localScale = new Vector3(newLocalX,base.transform.localScale.y,base.transform.localScale.z);

       //________________End______________________

       //Calculate objects positions
       //________________Calculate positions______________

       float newPosX = base.transform.localPosition.x * 480f / 800f * pos_x / pos_y;
       // X position is scaled by the same factor as the width, so placement stays proportional.
       base.transform.localPosition = new Vector3(newPosX,base.transform.localPosition.y,base.transform.localPosition.z);

       //______________End_____________________
    }
}
