/*
 * On Start, lays out the level buttons in a row across the screen. Each button is sized to a third
 * of the width left after the gaps, then placed by turning a screen x coordinate into world space.
 * Each button's y and z positions stay as set in the scene.
 */
using UnityEngine;

public class ScaleMenu : MonoBehaviour
{ 
    private float screenWidth;
    private float screenHeight;
    private float btnWidth;
    private float btnHeight;
    private float newBtnWidth;
    private float newBtnHeight;
    public Camera cam;
    public GameObject[] levelBtns;
    public float distanceBetweenBtns = 20;
    // Use this for initialization
    void Start()
    {
        

        screenWidth = Screen.width;
        screenHeight = Screen.height;
        for (int i = 0; i < levelBtns.Length; i++)
        {
            Vector3 btnSize = SizeOfGameObject(levelBtns[i]);
            btnWidth = btnSize.x;
            btnHeight = btnSize.y;
            // Three columns with four gaps: on an 800-pixel-wide screen with a 20-pixel gap, each
            // button gets (800 - 4*20) / 3 = 240 pixels.
            newBtnWidth = (screenWidth - 4*distanceBetweenBtns)/3;
            newBtnHeight = (screenHeight - 4* distanceBetweenBtns) / 3;
            // The centre of button i comes after i+1 gaps, i full widths and half a width. With
            // the numbers above, button 1 lands at 40 + 240 + 120 = 400 pixels.
            levelBtns[i].transform.position = new Vector3(cam.ScreenToWorldPoint(new Vector3((distanceBetweenBtns*(i+1) + (newBtnWidth*(i)+ newBtnWidth/2)), 0, 0)).x, levelBtns[i].transform.position.y, levelBtns[i].transform.position.z);
            // Both x and y use the width ratio (target pixels / measured pixels), so the sprite
            // keeps its proportions.
            levelBtns[i].transform.localScale = new Vector3(newBtnWidth / btnWidth, newBtnWidth/ btnWidth, levelBtns[i].transform.localScale.z);
            
        }       
    }

    private Vector3 SizeOfGameObject(GameObject gameObj)
    {
        // Measures the sprite of the first SpriteRenderer found in the button or its children,
        // projected into screen pixels through cam.
        Sprite sprite = gameObj.GetComponentInChildren<SpriteRenderer>().sprite;
        Vector3 corner0 = gameObj.transform.position +
                          sprite.bounds.min;

        Vector3 corner1 = gameObj.transform.position +
                          sprite.bounds.max;

        Vector3 screenCorner0 = cam.WorldToScreenPoint(corner0);
        Vector3 screenCorner1 = cam.WorldToScreenPoint(corner1);

        Vector3 screenSize = screenCorner1 - screenCorner0;

        return screenSize;
    }
}
