/*
 * Each frame clamps this object's position to the visible screen area, inset by a margin; the
 * shared static chgBound widens the horizontal limits on both sides.
 */
using UnityEngine;

public class PlayerBound : MonoBehaviour
{
    private float _minX, _maxX, _minY, _maxY;
    public static float chgBound;
    private void Start()
    {
        Vector3 upperCorner = new Vector3(Screen.width, Screen.height, 0.0f);
        Vector3 targetWidth = Camera.main.ScreenToWorldPoint(upperCorner);
        // Limits mirror the top-right screen corner through the origin; e.g. a corner at (3, 5)
        // gives x in [-2, 2] and y in [-4.2, 4.2].
        _minX = -targetWidth.x + 1f;
        _maxX = targetWidth.x - 1f;
        _minY = -targetWidth.y + 0.8f;
        _maxY = targetWidth.y - 0.8f;
    }
    private void Update()
    {
        var pos = transform.position;
        if (pos.x < _minX - chgBound)
            pos.x = _minX - chgBound;
        else if (pos.x > _maxX + chgBound)
            pos.x = _maxX + chgBound;
        if (pos.y < _minY)
            pos.y = _minY;
        else if (pos.y > _maxY)
            pos.y = _maxY;

        transform.position = pos;
    }
}
