/*
 * Adds a PolygonCollider2D with one fixed four-point outline to a given game object.
 */
using System.Collections.Generic;
using UnityEngine;

public class TiledMapCollision
{
    private Dictionary<int, Vector3> collision_Dic = new Dictionary<int, Vector3>();

    public void AddCollision(GameObject obj)
    {
        PolygonCollider2D collider =  obj.AddComponent<PolygonCollider2D>();

        List<Vector2> pos = new List<Vector2>();
        pos.Add(new Vector2(-0.009398783f,0.2766717f));
        pos.Add(new Vector2(-0.494486f,-0.07336137f));
        pos.Add(new Vector2(-0.00922218f,-0.4194521f));
        pos.Add(new Vector2(0.4802632f,-0.07292926f));

        // SetPath replaces path 0 with these points, taken in the order they were added.
        collider.SetPath(0, pos.ToArray());
    }
}
