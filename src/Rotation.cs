/*
 * Stores the main camera's full view width and height in world units in Camsize during Awake,
 * before any Start reads it.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public static Vector2 Camsize;
    void Awake()
    {
        float height;
        height = Camera.main.orthographicSize * 2;
        Debug.Log(Screen.width);
        float width = ((float)Screen.width / Screen.height) * height;

        Camsize = new Vector2(width, height);
    }
    void Update()
    {

    }
}
